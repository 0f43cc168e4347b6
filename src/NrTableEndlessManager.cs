/*
 * The endless stage table: one row per mission id; GetMissionName gives the row, or null when the
 * id is not in the table.
 */
using System.Collections.Generic;

public class NrTableEndlessManager : NrTSingleton<NrTableEndlessManager>
{
    public class Row
    {
        public int Endless;
        public int StartHp;
        public string SceneType;
        public string MapType;
        public string MapHard;
        public int ValidTime;
        public int ValidDistance;
        public int BlackShield;
        public float ScrollSpeed;
    }

    private Dictionary<int, Row> rows = new Dictionary<int, Row>();

    public Row GetMissionName(int id)
    {
        Row row;
        return rows.TryGetValue(id, out row) ? row : null;
    }
}
