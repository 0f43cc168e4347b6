/*
 * The mission stage table: one row per mission id (NrTable).
 */
public class NrTableMissionManager : NrTable<NrTableMissionManager.Row>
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
        public float ScrollSpeedMin;
        public float ScrollSpeedMax;
    }
}
