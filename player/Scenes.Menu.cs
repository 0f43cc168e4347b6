// The main menu's own wiring: the references between its panels that the scene would have saved.
using System.Linq;
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        static partial void MainMenuPanels()
        {
            GameObject main = PanelNamed("12_menu_main");
            var menu = main.GetComponent<menu_main>();
            // The feature buttons answer by their object's name; each holds a Lock and a Background.
            menu.RoleBtn = BlankChild(main, "Role");
            menu.EquipBtn = BlankChild(main, "Equip");
            menu.PetBtn = BlankChild(main, "Pet");
            menu.AchievementBtn = BlankChild(main, "Achievement");
            menu.menu_role = PanelNamed("80_menu_role");
            menu.menu_equip = PanelNamed("81_menu_equip");
            menu.menu_pet = PanelNamed("82_menu_pet");
            menu.menu_achievement = PanelNamed("17_menu_wmission");
            menu.Nickname = Child(main, "Nickname", typeof(UILabel)).GetComponent<UILabel>();

            GameObject top = PanelNamed("10_menu_top");
            top.GetComponent<menu_top>().setting = PanelNamed("15_menu_option");
            menu_bottom bottom = PanelNamed("11_menu_bottom").GetComponent<menu_bottom>();
            bottom.ENDLESS = main.transform.Find("06_ENDLESS").gameObject;

            // The name box writes the name on the main screen's label.
            GameObject nick = PanelNamed("77_NickName");
            var names = nick.GetComponent<UpDataNickName>();
            names.nickName = Child(nick, "nickName", typeof(UIInput)).GetComponent<UIInput>();
            names.Nickname = menu.Nickname;

            // The about and help pages of the settings panel, shown by their (blank) title.
            GameObject option = PanelNamed("15_menu_option");
            var more = option.GetComponent<DealMoreAboutGame>();
            more.mAboutGame = BlankChild(option, "mAboutGame");
            more.mhelpGame = BlankChild(option, "mhelpGame");
            Child(more.mAboutGame, "about_title", typeof(UILabel));
            Child(more.mhelpGame, "help_title", typeof(UILabel));

            // Each achievement row is a copy of this prefab: its award button is the button it disables.
            GameObject row = PlayerLoop.Prefab("mission_item");
            var item = row.AddComponent<Mission_Item>();
            made.Add(item);
            GameObject get = BlankChild(row, "BtnGet");
            item.btnAward = get.AddComponent<UIButton>();
            PanelNamed("17_menu_wmission").GetComponent<menu_wmission>().multiPrefab = row;

            // The main screen's button brings the teaching panel on screen; its Exit hides it.
            GameObject teach = PanelNamed("78_menu_teachpanle");
            teach.GetComponent<menu_teachpanle>().teachPanle = teach;
            Button(main, "show_teachPanle", "show_teachPanle", teach);

            // The main screen's rank list holds each list's grid and a tab button a list.
            menu_rank ranks = menu.menu_rank;
            ranks.allrank_list = BlankChild(ranks.gameObject, "allrank_list");
            ranks.selfrank_list = BlankChild(ranks.gameObject, "selfrank_list");
            ranks.allrank_grid = Child(ranks.allrank_list, "allrank_grid", typeof(UIGrid)).GetComponent<UIGrid>();
            ranks.selfrank_grid = Child(ranks.selfrank_list, "selfrank_grid", typeof(UIGrid)).GetComponent<UIGrid>();
            Button(ranks.gameObject, "ALLRanklist", "ALLRanklist");
            Button(ranks.gameObject, "SelfRanklist", "SelfRanklist");

            // The overlay's button steps the menu tutorial on; its text sits on a box that the steps move.
            GameObject tuto = PanelNamed("74_menu_toturial");
            var steps = tuto.GetComponent<Tutorial_Menu_Control>();
            steps.tutorial_btn = Child(tuto, "tutorial_btn", typeof(tutorial_menutouch));
            steps.tutorialexplane = Child(BlankChild(tuto, "tutorial_explane_box"), "tutorialexplane", typeof(UILabel)).GetComponent<UILabel>();
        }
    }
}
