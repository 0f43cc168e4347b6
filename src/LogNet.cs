/*
 * One log entry kept in the save (UserData.LogNets), e.g. the play time written on quit.
 */
[System.Serializable]
public class LogNet
{
    public int Type;
    public int Number;
    public string Ext;
    public long ProduceTime;
}
