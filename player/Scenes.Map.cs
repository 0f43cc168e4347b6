// The world map's and the gateway's wiring: the stage buttons, the locks over the stages not yet
// open, the gateway's item drawer and tabs, and the objects that the gateway looks up by name.
using System.Linq;
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        static partial void MapPanels()
        {
            // The map waits active above the screen, as Hide_WorldMap parks it: the main screen's start button (menu_bottom)
            // reaches its item drawer by name.
            GameObject map = PanelNamed("30_world_map");
            map.transform.localPosition = new Vector3(0, 1000, -1);
            var worldmap = map.GetComponent<menu_worldmap>();
            // One button a stage (Init_WorldMap reaches index 39): a tap sends Select_StageRank to its menu_stage.
            worldmap.stage_info = new menu_stage[BaseGame.stage_max];
            for (int i = 0; i < BaseGame.stage_max; i++)
            {
                GameObject button = Child(map, string.Format("stage_{0:00}", i + 1), typeof(menu_stage), typeof(UIButton), typeof(UIButtonMessage));
                button.blank = true;
                var stage = button.GetComponent<menu_stage>();
                stage.m_stage_btn = button.GetComponent<UIButton>();
                stage.m_stage_star = Enumerable.Range(0, 3).Select(s => BlankChild(button, "star_" + s).AddComponent<UISprite>()).ToArray();
                button.GetComponent<UIButtonMessage>().functionName = "Select_StageRank";
                worldmap.stage_info[i] = stage;
            }
            // Stages 31-40 are not open yet: the lock over each answers a tap with LockMessage.
            worldmap.Lock = Enumerable.Range(30, 10).Select(i => Button(worldmap.stage_info[i].gameObject, string.Format("lock_{0}", i + 1), "LockMessage", map)).ToArray();

            // The gateway's item drawer is the object the code calls "menu_gateway_shop" (Menu_Control, menu_worldmap):
            // not a name of Ui_Control's list, so it stays active and slides in and out by its tween. It is a part of the
            // map's screen, whose shop button brings it in, and leaves with the map. The tabs 57-59 wait active off screen
            // too, as Util.Move_Panel leaves them; the gateway's tab buttons send them Set_StageNow.
            GameObject drawer = PanelNamed("56_game_gateway_shop");
            drawer.name = "menu_gateway_shop";
            drawer.transform.SetParent(map.transform, false);
            drawer.GetComponent<menu_gateway_shop>().m_stage_item = Enumerable.Range(0, 7).Select(i => BlankChild(drawer, "item_" + i)).ToArray();
            string[] tabs = { "57_game_gateway_mission", "58_game_gateway_skill", "59_game_gateway_dungeon" };
            foreach (string n in tabs.Prepend("menu_gateway_shop"))
                PanelNamed(n).transform.localPosition = new Vector3(-1100, 0, 0);
            foreach (string n in tabs)
            {
                var tab = Child(PanelNamed("55_game_gateway"), n + "_tab", typeof(TabToggle), typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
                tab.target = PanelNamed(n);
                tab.functionName = "Set_StageNow";
            }

            GameObject mission = PanelNamed("57_game_gateway_mission");
            mission.GetComponent<menu_gateway_mission>().m_stage_star = Enumerable.Range(0, 3).Select(s => BlankChild(mission, "star_" + s).AddComponent<UISprite>()).ToArray();
            for (int k = 0; k < 2; k++)
            {
                Child(mission, k + "2_stage_mission_text", typeof(UILabel));
                Child(mission, k + "3_stage_item_value", typeof(UILabel));
                Child(mission, k + "4_stage_item_img", typeof(UISprite));
            }

            // Four equipment items and four skills (Chr_Info's item_level and skill_count), with the box that marks the chosen one.
            GameObject skill = PanelNamed("58_game_gateway_skill");
            var skills = skill.GetComponent<menu_gateway_skill>();
            skills.m_chr_item = Enumerable.Range(0, 4).Select(i => BlankChild(skill, "item_" + i)).ToArray();
            skills.m_chr_skill = Enumerable.Range(0, 4).Select(i => BlankChild(skill, "skill_" + i)).ToArray();
            Child(skill, "00_stage_item_sel");
        }

        /// <summary>A gateway tab's button, as NGUI's tab toggles are: a tap brings back the tab's panel, which its
        /// Hide_StageRank takes down, before the button's message shows it.</summary>
        public class TabToggle : MonoBehaviour
        {
            void OnClick() { GetComponent<UIButtonMessage>().target.SetActive(true); }
        }
    }
}
