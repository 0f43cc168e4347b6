/*
 * Hands a stage's start values to the objects of the running game: the start health to the
 * character (chr_script) and the backgrounds to Bg_Control.
 */
public class GameObjectManager : NrTSingleton<GameObjectManager>
{
    public class ObjectBGManager
    {
        public void StartBGs(GameStageInfo _info)
        {
            BaseGame.bgcontrol.Set_GameStart();
        }
    }

    public ObjectBGManager _objectBGManager = new ObjectBGManager();

    public void ChrSetStartHP(int _hp)
    {
        BaseGame.chrscript.Change_Energe(_hp - BaseGame.chrscript.Get_Energe(0));
    }
}
