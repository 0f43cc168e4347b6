/*
 * Controls the world map's bottom bar. It slides itself in and out with Move_Panel, and its
 * methods switch to the main menu, start the game, open weekly missions or ask the map for quick
 * stage selection, each playing the button sound.
 */
using UnityEngine;

public class menu_worldbottom : MonoBehaviour
{
    public GameObject go;

    public void Show_WorldBottom()
    {
        Util.Move_Panel(this.gameObject, true, false);
    }

    void Hide_WorldBottom()
    {
        Util.Move_Panel(this.gameObject, false, false);

        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
        }

    }



    void Set_MainMenu()
    {
        // Clears menu_bottom.mark, hides go and the world map, then hides this bar before
        // switching to the main menu state.
        menu_bottom.mark = false;
        go.SetActive(false);
        Util.SendMessage_UiPanel("30_world_map", "Hide_WorldMap");
        Hide_WorldBottom();
        BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
    }

    void Set_Start()
    {
        BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
    }

    void Set_Mission()
    {
        Util.SendMessage_UiPanel("17_menu_wmission", "Show_Mission");
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
    }

    void Quick_Select_StageRank()
    {
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        GameObject.Find("30_world_map").SendMessage("Quick_Select_StageRank");
    }

}
