// The shops' wiring: the confirm popup, the character, equipment and pet windows and the prize
// wheel, as the scene would have saved them.
using System.Linq;
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        static partial void ShopPanels()
        {
            // The popup's boxes, one for each POPUP_TYPE, hidden until a message opens one: each box is a panel of its own, with
            // its Ok, Yes and No buttons. The upgrade box also holds the one-key max level offer.
            GameObject popup = GameObject.Find("60_menu_popup");
            var box = popup.GetComponent<menu_popup>();
            box.popup_obj = Blanks<GameObject>(popup, "popup_obj", 5);
            Panels.AddRange(box.popup_obj);
            foreach (GameObject b in box.popup_obj)
                foreach (var button in new[] { ("10_popup_ok_btn", "Set_Ok"), ("11_popup_yes_btn", "Set_Yes"), ("12_popup_no_btn", "Set_No") })
                    Button(b, button.Item1, button.Item2, popup).AddComponent<UIButton>();
            box.button_money = Button(box.popup_obj[(int)POPUP_TYPE.SHOP_UPGRADE], "button_money", "Set_money", popup).AddComponent<UIButton>();
            box.popup_money_Label = Child(box.button_money.gameObject, "popup_money_Label", typeof(UILabel)).GetComponent<UILabel>();
            foreach (GameObject b in box.popup_obj) b.SetActive(false);

            // The five roles, named as their buttons are read (Role_0 .. Role_4).
            GameObject role = PanelNamed("80_menu_role");
            role.GetComponent<Menu_role>().Roles = Blanks<GameObject>(role, "Role", 5);

            // The equipment and pet windows hold the item and pet shops that their Exit buttons close: the button also sends
            // Exit_Attend, so the shop lets go of the popup's events.
            GameObject equip = PanelNamed("81_menu_equip"), pet = PanelNamed("82_menu_pet");
            made.Add(equip.AddComponent<menu_chr>());
            made.Add(pet.AddComponent<menu_pet>());
            equip.GetComponent<Menu_equip>().Exit = Button(equip, "Exit", "Exit_Attend");
            pet.GetComponent<Menu_pet>().Exit = Button(pet, "Exit", "Exit_Attend");

            Wheel(GameObject.Find("UI Root"));
        }

        /// <summary>The prize wheel with its eight prizes and the seconds it turns, hidden until menu_main or a result activates it.</summary>
        static GameObject Wheel(GameObject ui)
        {
            GameObject g = Panel(ui, "turntable", typeof(menu_turntable));
            var wheel = g.GetComponent<menu_turntable>();
            wheel.reward_num = Blanks<UILabel>(g, "reward_num", 8);
            wheel.reward_sprite = Blanks<UISprite>(g, "reward_sprite", 8);
            wheel.turntime = 3f;
            wheel.btn_collider = Button(g, "btn_collider", "PayTurntable").AddComponent<BoxCollider>();
            wheel.btn_exit = Button(g, "btn_exit", "HideTurntable").AddComponent<BoxCollider>();
            g.SetActive(false);
            return g;
        }
    }
}
