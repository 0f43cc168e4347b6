// The scene table: what each scene of the game holds (no scene files), its inspector references filled with
// blank objects, as the engine's editor would have saved them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        /// <summary>The panels of the loaded scene, in the order `show` prints them.</summary>
        public static readonly List<GameObject> Panels = new List<GameObject>();
        static readonly List<Component> made = new List<Component>();
        /// <summary>How many blank elements an inspector array holds when the table names no size.</summary>
        const int ArraySize = 10;

        public static void Register()
        {
            PlayerLoop.inspector = Fill;
            Scene("Menu_Splash", () =>
            {
                Root("QQMainPanel", typeof(QQMainPanel));
                Root("Splash", typeof(Splash_Control));
            });
            Scene("Menu_Title", () => Root("Login", typeof(Login)));
            // Leaving the main menu, the loading screen asks its panel 51_menu_loading to show.
            Scene("Menu_Loading", () => { Root("Loading", typeof(Loading_Control)); Root("51_menu_loading", typeof(menu_loading)).blank = true; });
            Scene("Menu_Main", MenuMain);
            Scene("Game_Main", () => GameScene(false));
            Scene("Game_Tutorial", () => GameScene(true));
        }

        static void Scene(string name, Action make)
        {
            PlayerLoop.Scenes[name] = () =>
            {
                Panels.Clear(); made.Clear();
                make();
                foreach (Component c in made.ToList()) Fill(c);
            };
        }

        public static GameObject Root(string name, params Type[] scripts) { return Child(null, name, scripts); }
        public static GameObject Child(GameObject parent, string name, params Type[] scripts)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            foreach (Type t in scripts) made.Add(g.AddComponent(t));
            return g;
        }
        static GameObject Panel(GameObject parent, string name, params Type[] scripts)
        {
            GameObject g = Child(parent, name, scripts);
            g.blank = true;
            Panels.Add(g);
            return g;
        }

        /// <summary>A button of the scene: a tap sends the message to the target (else the parent), as NGUI's UIButtonMessage does.</summary>
        static GameObject Button(GameObject parent, string name, string function, GameObject target = null)
        {
            var message = Child(parent, name, typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
            message.target = target ?? parent;
            message.functionName = function;
            return message.gameObject;
        }

        /// <summary>The buttons of the panels that send a message to their panel by name, one a message and named after it:
        /// each line of the table is "panel: message message ...".</summary>
        static void Buttons(params string[] table)
        {
            foreach (string[] line in table.Select(l => l.Split(':')))
                foreach (string message in line[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    Button(PanelNamed(line[0]), message, message);
        }

        /// <summary>The panel of the scene being built that has the given name.</summary>
        static GameObject PanelNamed(string name) { return Panels.First(p => p.name == name); }

        /// <summary>Fills the named references of a script with blank objects under the given parent, as a prefab nests them.</summary>
        static void FillUnder(Component c, GameObject parent, params string[] fields)
        {
            foreach (string n in fields)
            {
                FieldInfo f = c.GetType().GetField(n);
                f.SetValue(c, Blank(parent, n, f.FieldType));
            }
        }
        /// <summary>The message box that the menus and the game share: its box "Message" hidden until a message opens it.</summary>
        static void MessageBox()
        {
            GameObject box = Root("UIMessage");
            box.blank = true;
            var script = box.AddComponent<UIMessage>();
            made.Add(script);
            GameObject message = Child(box, "Message");
            message.blank = true;
            FillUnder(script, message, "text", "title", "Yes", "No", "ok");
            message.SetActive(false);
            script.message = message;
        }

        /// <summary>Fills each inspector reference left empty: one script of its type in the scene, else a blank object.</summary>
        public static void Fill(Component c)
        {
            for (Type t = c.GetType(); IsGameScript(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null) continue;
                    object value = Blank(c.gameObject, f.Name, f.FieldType);
                    if (value != null) f.SetValue(c, value);
                }
        }
        /// <summary>The game's own scripts, whose references a scene fills; the plug-ins' stand-ins keep their own.</summary>
        static bool IsGameScript(Type t)
        {
            return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(MonoBehaviour) && t.Namespace == null
                && (t.Name.StartsWith("UIMessage") || !System.Text.RegularExpressions.Regex.IsMatch(t.Name, "^(UI[A-Z]|Tween|tk2d|iTween|NGUI)"));
        }
        static object Blank(GameObject owner, string name, Type type)
        {
            if (type == typeof(string)) return "";
            if (type == typeof(GameObject)) return BlankChild(owner, name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component inScene = IsGameScript(type) ? made.FirstOrDefault(type.IsInstanceOfType) : null;
                return inScene ?? BlankChild(owner, name).GetComponent(type);
            }
            if (type.IsArray && (type.GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(type.GetElementType())))
            {
                Array a = Array.CreateInstance(type.GetElementType(), ArraySize);
                for (int i = 0; i < ArraySize; i++) a.SetValue(Blank(owner, name + "_" + i, type.GetElementType()), i);
                return a;
            }
            if (type.IsArray && type.GetArrayRank() == 1) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            return null;
        }
        /// <summary>An inspector array of the given size, filled as Fill fills a reference.</summary>
        static T[] Blanks<T>(GameObject owner, string name, int count)
        {
            return Enumerable.Range(0, count).Select(i => (T)Blank(owner, name + "_" + i, typeof(T))).ToArray();
        }
        static GameObject BlankChild(GameObject owner, string name)
        {
            var g = new GameObject(name) { blank = true };
            g.transform.SetParent(owner.transform, false);
            return g;
        }

        // ---- Menu_Main ----
        static void MenuMain()
        {
            GameObject control = Root("Menu_Control", typeof(Menu_Control), typeof(Sound_Control), typeof(AudioSource));
            GameObject ui = Root("UI Root", typeof(UIRoot));
            MessageBox();
            var panelScripts = new Dictionary<string, Type[]>
            {
                { "10_menu_top", new[] { typeof(menu_top) } },
                { "11_menu_bottom", new[] { typeof(menu_bottom) } },
                { "12_menu_main", new[] { typeof(menu_main) } },
                { "02_GifBag", new[] { typeof(menu_GifBag) } },
                { "14_menu_chr", new[] { typeof(menu_chr) } },
                { "15_menu_option", new[] { typeof(MenuSetting), typeof(DealMoreAboutGame) } },
                { "17_menu_wmission", new[] { typeof(menu_wmission) } },
                { "21_shop_pet", new[] { typeof(menu_pet) } },
                { "23_shop_joomuck", new[] { typeof(menu_joomuck) } },
                { "24_shop_coin", new[] { typeof(menu_coin) } },
                { "30_world_map", new[] { typeof(menu_worldmap) } },
                { "31_world_bottom", new[] { typeof(menu_worldbottom) } },
                { "51_menu_loading", new[] { typeof(menu_loading) } },
                { "55_game_gateway", new[] { typeof(menu_gateway) } },
                { "56_game_gateway_shop", new[] { typeof(menu_gateway_shop) } },
                { "57_game_gateway_mission", new[] { typeof(menu_gateway_mission) } },
                { "58_game_gateway_skill", new[] { typeof(menu_gateway_skill) } },
                { "59_game_gateway_dungeon", new[] { typeof(menu_gateway_dungeon) } },
                { "74_menu_toturial", new[] { typeof(Tutorial_Menu_Control) } },
                { "77_NickName", new[] { typeof(UpDataNickName) } },
                { "78_menu_teachpanle", new[] { typeof(menu_teachpanle) } },
                { "80_menu_role", new[] { typeof(Menu_role) } },
                { "81_menu_equip", new[] { typeof(Menu_equip) } },
                { "82_menu_pet", new[] { typeof(Menu_pet) } },
            };
            var uiControl = control.AddComponent<Ui_Control>();
            made.Add(uiControl);
            string[] names = (string[])typeof(Ui_Control).GetField("_name", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uiControl);
            uiControl.m_uiObj = names.Select(n => Panel(ui, n, panelScripts.TryGetValue(n, out Type[] s) ? s : new Type[0])).ToArray();
            // The popups that their scripts find by name wait active: the confirm popup shows one of its boxes (ShopPanels), the
            // achievement and stage-clear popups fade in, the rank popup and the fight panel (blank) wait off screen.
            Child(ui, "60_menu_popup", typeof(menu_popup)).blank = true;
            foreach (var p in new[] { ("65_achievement_popup", typeof(menu_achievement)), ("66_worldmap_success_popup", typeof(menu_gameclear)),
                                      ("menu_rank", typeof(menu_rank)), ("72_menu_fight", null) })
                Panel(ui, p.Item1, p.Item2 == null ? new Type[0] : new[] { p.Item2 });
            foreach (MonoBehaviour faded in new MonoBehaviour[] { PanelNamed("65_achievement_popup").GetComponent<menu_achievement>(), PanelNamed("66_worldmap_success_popup").GetComponent<menu_gameclear>() })
            {
                FillUnder(faded, faded.gameObject, "popup_obj");
                ((GameObject)faded.GetType().GetField("popup_obj").GetValue(faded)).GetComponent<UIPanel>().alpha = 0;
            }
            foreach (string n in new[] { "menu_rank", "72_menu_fight", "78_menu_teachpanle" })
                PanelNamed(n).transform.localPosition = new Vector3(-1100, 0, 0);
            GameObject top = GameObject.Find("10_menu_top");
            Child(top, "01_top_coin_num", typeof(UILabel));
            GameObject gateway = PanelNamed("55_game_gateway");
            foreach (string n in new[] { "10_stage_info_stage", "10_stage_info_score", "00_stage_star_value", "01_stage_star_value", "02_stage_star_value" })
                Child(gateway, n, typeof(UILabel));
            // The main screen keeps its own rank list; the popup named menu_rank is another one (Menu_Control hides it by name).
            GameObject mainScreen = PanelNamed("12_menu_main");
            var rankList = Child(mainScreen, "rank_list", typeof(menu_rank)).GetComponent<menu_rank>();
            mainScreen.GetComponent<menu_main>().menu_rank = rankList;
            PanelNamed("77_NickName").GetComponent<UpDataNickName>().menu_rank = rankList;
            MainMenuPanels();
            ShopPanels();
            MapPanels();
            Buttons("10_menu_top: Shop_Coin Shop_Joomuck",
                    "11_menu_bottom: Set_Option Set_Welfare Set_Fight Set_Mission Set_Message Set_Invate Set_Main Set_Start",
                    "12_menu_main: StartTeaching",
                    "15_menu_option: dealMoreGame dealAboutGame dealHelpGame dealHelpClose dealAboutClose",
                    "17_menu_wmission: Hide_Mission",
                    "23_shop_joomuck: Set_joomuckBuy_00 Set_joomuckBuy_01 Set_joomuckBuy_02 Set_joomuckBuy_03 Hide_Joomuck",
                    "24_shop_coin: Set_CoinBuy_00 Set_CoinBuy_01 Set_CoinBuy_02 Set_CoinBuy_03 Hide_Coin",
                    "30_world_map: Start_Endless",
                    "31_world_bottom: Set_MainMenu Set_Start Set_Mission Quick_Select_StageRank",
                    "55_game_gateway: Set_GameStart",
                    "menu_gateway_shop: Set_BuyItem_01 Set_BuyItem_02 Set_BuyItem_03 Set_BuyItem_04 Set_BuyItem_05 Set_BuyItem_06 Set_BuyItem_07 Set_BuyItem_Btn Set_StageNow",
                    "58_game_gateway_skill: Set_BuyItem_00 Set_BuyItem_01 Set_BuyItem_02 Set_BuyItem_03 Set_BuySkill_00 Set_BuySkill_01 Set_BuySkill_02 Set_BuySkill_03 Set_BuyItem_Btn",
                    "78_menu_teachpanle: EnterBtnOnclick ExitBtnOnclick",
                    "81_menu_equip: Set_Item_00 Set_Item_01 Set_Item_02 Set_Item_03",
                    "82_menu_pet: Set_BuyPet_00 Set_BuyPet_01 Set_BuyPet_02 Set_BuyPet_03 Set_BuyPet_04 Set_BuyPet_05 Set_BuyPet_06 Set_BuyPet_07");
            // The panels wait hidden until a screen shows them (Util.Check_UiPanel), save those parked off screen (Util.Move_Panel),
            // by the rule that `show` marks them with.
            // The main screen is up from the start, so its Start sets it up before the login answers.
            foreach (GameObject p in uiControl.m_uiObj.Where(p => p.name != "12_menu_main" && Math.Abs(p.transform.localPosition.x) < 1000 && Math.Abs(p.transform.localPosition.y) < 1000)) p.SetActive(false);
        }
        /// <summary>The main menu's own wiring.</summary>
        static partial void MainMenuPanels();
        /// <summary>The shops' wiring.</summary>
        static partial void ShopPanels();
        /// <summary>The world map's and gateway's wiring.</summary>
        static partial void MapPanels();
    
        // ---- Game_Main and Game_Tutorial ----
        static void GameScene(bool tutorial)
        {
            // The guided run has Tutorial_Control in Game_Control's place: it makes the same lookups and starts its own run.
            Type[] scripts = { typeof(Game_Control), typeof(Game_Mgmt), typeof(Sound_Control), typeof(AudioSource) };
            GameObject control = Root("Game_Control", tutorial ? scripts.Skip(1).ToArray() : scripts);
            Child(control, "UiGame_Control", typeof(UiGame_Control));
            GameObject camera = Root("Main Camera", typeof(Camera), typeof(camera_script));
            camera.tag = "MainCamera";
            // Game_Main holds Tutorial_Control too, its script disabled: its Awake sets BaseGame.tutorialcontrol, through
            // which tutorial_touch reads the popup, and it starts no guided run.
            Root("Tutorial_Control", typeof(Tutorial_Control)).GetComponent<Tutorial_Control>().enabled = tutorial;
            GameObject ui = Root("UI Root", typeof(UIRoot));
            ui.blank = true;
            MessageBox();
            GameObject[] panels = ((string[])typeof(UiGame_Control).GetField("_name", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Activator.CreateInstance(typeof(UiGame_Control))))
                .Select(n => Panel(ui, n, gamePanels.TryGetValue(n, out Type[] s) ? s : new Type[0])).ToArray();
            GameObject.Find("UiGame_Control").GetComponent<UiGame_Control>().m_uiObj = panels;
            foreach (string n in new[] { "00_com_hand_sprite", "200_punch_btn", "201_jump_btn" })
                Child(ui, n).blank = true;
            // The tutorial popup waits off screen; a press on its touch area moves the guided run or the stage lesson on.
            GameObject popup = Panel(ui, "50_tutorial_popup", typeof(tutorial_popup));
            popup.transform.localPosition = new Vector3(-1100, 0, 0);
            popup.GetComponent<tutorial_popup>().m_tuto_touch = Child(popup, "tutorial_touch", typeof(tutorial_touch)).GetComponent<tutorial_touch>();
            // The stage lessons: GameTutorial shows them in the popup.
            if (!tutorial) Root("GameTutorial", typeof(GameTutorial));
            GameObjects(tutorial);
            Buttons("05_game_mission: Set_GameReady", "03_GameResult: Set_Result_MainMenu", "53_game_result_new: Set_Result_MainMenu",
                    "02_game_revival: Set_RevivalBtn Set_FreeItem Set_Exit", "01_game_pause: Set_Exit Set_StopGame Set_Mainmneu");
            if (tutorial) TutorialObjects();
            // The game panel is up from the start; the others wait hidden until the game shows them (Util.Check_UiPanel).
            foreach (GameObject p in panels.Where(p => p.name != "00_game_ui_panel")) p.SetActive(false);
        }
        /// <summary>The play scenes' wiring.</summary>
        static partial void GameObjects(bool tutorial);
        /// <summary>The guided run's own wiring.</summary>
        static partial void TutorialObjects();
    }
}
