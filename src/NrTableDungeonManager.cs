/*
 * The dungeon stage table: one row per mission id; GetMissionName gives the row, or null when the
 * id is not in the table.
 */
using System.Collections.Generic;

public class NrTableDungeonManager : NrTSingleton<NrTableDungeonManager>
{
    public class Row
    {
        public int Lv;
        public int StartHp;
        public string SceneType;
        public string MapType;
        public string MapHard;
        public int ValidTime;
        public int ValidDistance;
        public int BlackShield;
        public float ChrSpeed;
        public float ChrSpeedMin;
        public float ChrSpeedDown;
        public float ScrollSpeed;
        public float ScrollSpeedMin;
        public float ScrollSpeedMax;
    }

    private Dictionary<int, Row> rows = new Dictionary<int, Row>();

    public Row GetMissionName(int id)
    {
        Row row;
        return rows.TryGetValue(id, out row) ? row : null;
    }
}
