/*
 * The dungeon stage table: one row per mission id (NrTable).
 */
public class NrTableDungeonManager : NrTable<NrTableDungeonManager.Row>
{
    /// <summary>
    /// One dungeon stage's values, found by mission id through GetMissionName, which gives null for
    /// an id not in the table. Unlike the mission table's row, it adds Lv and character speeds.
    /// </summary>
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
}
