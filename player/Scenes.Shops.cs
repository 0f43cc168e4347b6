// The shops' wiring (jobs J15-J21): the confirm popup, the character, equipment and pet windows and the prize
// wheel, as the scene would have saved them.
using System.Linq;
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        static partial void ShopPanels()
        {
            // The popup's boxes, one for each POPUP_TYPE, hidden until a message opens one.
            GameObject popup = PanelNamed("60_menu_popup");
            var box = popup.GetComponent<menu_popup>();
            box.popup_obj = Blanks<GameObject>(popup, "popup_obj", 5);
            foreach (GameObject b in box.popup_obj) b.SetActive(false);
            box.popup_money_Label = popup.transform.Find("popup_money_Label").GetComponent<UILabel>();

            // The five roles, named as their buttons are read (Role_0 .. Role_4).
            GameObject role = PanelNamed("80_menu_role");
            role.GetComponent<Menu_role>().Roles = Blanks<GameObject>(role, "Role", 5);

            // The equipment and pet windows hold the item and pet shops that their Exit buttons close.
            made.Add(PanelNamed("81_menu_equip").AddComponent<menu_chr>());
            made.Add(PanelNamed("82_menu_pet").AddComponent<menu_pet>());

            // The wheel's eight prizes, and the seconds it turns.
            var wheel = PanelNamed("turntable").GetComponent<menu_turntable>();
            wheel.reward_num = Blanks<UILabel>(wheel.gameObject, "reward_num", 8);
            wheel.reward_sprite = Blanks<UISprite>(wheel.gameObject, "reward_sprite", 8);
            wheel.turntime = 3f;
        }
    }
}
