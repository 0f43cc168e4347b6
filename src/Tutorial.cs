/*
 * Shows tutorial panels once each and records in the SaveLoad data which ones have run. One
 * overload checks a flag per TUTORIAL_MENU_STATE. The other checks tuto_data entries gated by play
 * count and groups tutorials 2 to 4, so requesting a later one shows the earliest unseen one and
 * marks the group as seen.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    private static Tutorial _instance = null;
    public static Tutorial instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new Tutorial();
            }
            return _instance;
        }
    }

    public void CheckTuto(TUTORIAL_MENU_STATE rate)
    {
        // The flag is set before the panel message is sent; nothing here writes it to disk.
        if (!SaveLoad.instance.Get_Data().TutorialData[(int)rate])
        {
            BaseGame.isTuto = true;
            SaveLoad.instance.Get_Data().TutorialData[(int)rate] = true;
            Util.SendMessage_UiPanel("74_menu_toturial" , "Show_Tutorial_Menu" , rate.ToString());
        }
    }
    public void CheckTuto(int tuto)
    {
        // Runs only when the requested tutorial is unseen and play_numbers has reached its
        // limit_num. For tutorials other than 3 and 4, istuto is not set here.
        if (!SaveLoad.instance.Get_Data().tuto_data[tuto].istuto && SaveLoad.instance.Get_Data().play_numbers >= SaveLoad.instance.Get_Data().tuto_data[tuto].limit_num)
        {
            BaseGame.isTuto = true;
            // For example, tuto 4 with 2 unseen shows 2; with 2 seen and 3 unseen it shows 3. In
            // both cases entries 2, 3 and 4 end up marked seen.
            if (tuto == 4)
            {
                if (!SaveLoad.instance.Get_Data().tuto_data[2].istuto) { tuto = 2; }
                else if (!SaveLoad.instance.Get_Data().tuto_data[3].istuto) { tuto = 3; }
                SaveLoad.instance.Get_Data().tuto_data[2].istuto = true;
                SaveLoad.instance.Get_Data().tuto_data[3].istuto = true;
                SaveLoad.instance.Get_Data().tuto_data[4].istuto = true;
            }
            else if (tuto == 3)
            {
                if (!SaveLoad.instance.Get_Data().tuto_data[2].istuto) { tuto = 2; }
                SaveLoad.instance.Get_Data().tuto_data[2].istuto = true;
                SaveLoad.instance.Get_Data().tuto_data[3].istuto = true;
            }
            Util.SendMessage_UiPanel("74_menu_toturial", "Show_Tutorial_Menu", tuto.ToString());
        }
    }
}
