/*
 * The endless stage table: one row per mission id (NrTable).
 */
public class NrTableEndlessManager : NrTable<NrTableEndlessManager.Row>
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
}
