// The play scenes' wiring: the runner, its pet, the board with its prefabs, the effects and the
// game panels' widgets that the scripts look up by name, and the user triggers the missing animation clips raise.
using System.Collections.Generic;
using System.Linq;
using SmoothMoves;
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        /// <summary>The game panels of UiGame_Control and their scripts.</summary>
        static readonly Dictionary<string, System.Type[]> gamePanels = new Dictionary<string, System.Type[]>
        {
            { "53_game_result_new", new[] { typeof(menu_result_new) } },
            { "00_game_ui_panel", new[] { typeof(game_ui) } },
            { "01_game_pause", new[] { typeof(menu_pause) } },
            { "02_game_revival", new[] { typeof(menu_revival) } },
            { "03_GameResult", new[] { typeof(GameResult) } },
            { "05_game_mission", new[] { typeof(menu_missionpopup) } },
        };

        static partial void GameObjects(bool tutorial)
        {
            // The countdown and effect clips end with the trigger that menu_ready waits for.
            foreach (string clip in new[] { "fx_rd_new", "pause_count" })
            {
                // Each clip raises ready_end at 3 seconds, and the length set next is also 3
                // seconds, so the trigger falls on the clip's last moment.
                BoneAnimation.ClipTriggers[clip] = new List<(float, string, string)> { (3f, "ready_end", "") };
                BoneAnimation.ClipLengths[clip] = 3f;
            }
            // These clips raise the same ready_end after 1 second; no length is set for them here.
            foreach (string clip in new[] { "fx_fever", "fx_last_fever", "fx_continue_font", "fx_dragon_font", "fx_revive_font", "fx_attract_font",
                                            "fx_bar_font", "fx_life_font", "fx_light_font", "fx_reward_font" })
                BoneAnimation.ClipTriggers[clip] = new List<(float, string, string)> { (1f, "ready_end", "") };

            // The runner: its body collider (tag chr) rides a kinematic rigidbody, so boxes it meets raise triggers.
            GameObject chrControl = Root("Chr_Control");
            // Chr sits under Chr_Control at y -0.1. Its rigidbody is made kinematic next, so
            // scripts move it rather than physics, while it still lets its child trigger colliders
            // report contacts.
            GameObject chr = Child(chrControl, "Chr", typeof(chr_script), typeof(Rigidbody));
            chr.transform.localPosition = new Vector3(0, -0.1f, 0);
            chr.GetComponent<Rigidbody>().isKinematic = true;
            var chrScript = chr.GetComponent<chr_script>();
            // The visible body carries both the clips and the hit box: a 0.3 by 0.4 trigger tagged
            // chr, which other colliders can test against.
            GameObject hero = Child(chr, "chr_collider", typeof(BoneAnimation), typeof(BoxCollider));
            hero.tag = "chr";
            hero.GetComponent<BoxCollider>().isTrigger = true;
            hero.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.4f, 1);
            chrScript.hero_animation = hero.GetComponent<BoneAnimation>();
            // The three helper colliders come from Trigger, so each starts as a disabled trigger
            // until a script switches it on.
            chrScript.magnet_collider = Trigger(chr, "00_magnet_collider");
            chrScript.break_collider = Trigger(chr, "00_break_collider");
            chrScript.power_collider = Trigger(chr, "01_power_collider");

            GameObject pet = Root("Game_Pet", typeof(game_pet));
            Child(pet, "pivot");
            // Animation adds a child named animation holding a BoneAnimation, so the pet,
            // OverPlayer and the ready panel each own their clips.
            pet.GetComponent<game_pet>().pet_animation = Animation(pet);
            GameObject over = Root("OverPlayer", typeof(over_chr_script));
            // OverPlayer starts 5 units to the left of the origin on x.
            over.transform.localPosition = new Vector3(-5, 0, 0);
            over.GetComponent<over_chr_script>().hero_animation = Animation(over);

            // The board and its prefabs, one a kind: roads stand on Road_Layer for the runner's floor test.
            var board = Root("Board_Control", typeof(Board_Control)).GetComponent<Board_Control>();
            // The road keeps a solid, non-trigger collider on Road_Layer, while the item, wall and
            // event prefabs below get trigger colliders.
            board.create_road = Prefab("road", typeof(game_road), typeof(tk2dSprite));
            board.create_road.layer = LayerMask.NameToLayer("Road_Layer");
            board.create_road.AddComponent<BoxCollider>();
            board.create_item = Prefab("item", typeof(game_item));
            board.create_item.AddComponent<BoxCollider>().isTrigger = true;
            board.create_item.GetComponent<game_item>().sprite = board.create_item.AddComponent<tk2dSprite>();
            board.create_item.GetComponent<game_item>().flash = Child(board.create_item, "flash");
            // There is one wall kind. Its single piece, w1, has a rigidbody and a collider that
            // starts disabled, and it is listed as the wall's sub_transform.
            board.create_wall = new[] { Prefab("wall", typeof(game_wall)) };
            board.create_wall[0].AddComponent<BoxCollider>().isTrigger = true;
            GameObject piece = Child(board.create_wall[0], "w1", typeof(Rigidbody), typeof(BoxCollider));
            piece.GetComponent<BoxCollider>().enabled = false;
            board.create_wall[0].GetComponent<game_wall>().sub_transform = new[] { piece.transform };
            // Empty arrays give the board no traps or cannons to pick from, rather than null
            // entries.
            board.create_trap = new GameObject[0];
            board.create_cannon = new GameObject[0];
            board.create_event = Prefab("event", typeof(game_event));
            board.create_event.AddComponent<BoxCollider>().isTrigger = true;
            board.MapLoad_Collier = Root("MapLoad_Collier", typeof(game_mapload_collier)).GetComponent<game_mapload_collier>();
            board.reward_hand = Child(board.gameObject, "reward_hand");

            Root("Garbage_Control", typeof(Garbage_Control));
            GameObject bg = Root("Bg_Control", typeof(Bg_Control));
            bg.blank = true;
            // Twelve background layer sprites, layer_0 to layer_11, in index order.
            bg.GetComponent<Bg_Control>().m_layer_sprite = Enumerable.Range(0, 12).Select(i => Child(bg, "layer_" + i, typeof(tk2dSprite)).GetComponent<tk2dSprite>()).ToArray();
            // One lucky bag, and four meteors: a wave fires two to four of them.
            GameObject luck = Root("LuckBag_Control", typeof(LuckBag_Control)), meteo = Root("Meteo_Control", typeof(Meteo_Control));
            luck.blank = meteo.blank = true;
            luck.GetComponent<LuckBag_Control>().m_luckbag_list = Blanks<game_luckbag>(luck, "luckbag", 1);
            meteo.GetComponent<Meteo_Control>().m_meteo_list = Blanks<game_meteo>(meteo, "meteo", 4);

            GameObject effects = Root("GameEffect_Manager", typeof(effect_font), typeof(effect_sprite));
            effects.blank = true;
            // The effect objects are created under the names the effect scripts find them by; the
            // widget types match what each name is used for.
            foreach (string n in new[] { "00_font_score", "01_font_score", "02_font_score" }) Child(effects, n, typeof(UILabel));
            foreach (string n in new[] { "20_speed_text", "10_font_text" }) Child(effects, n, typeof(UISprite));
            foreach (string n in new[] { "cloud_line", "kwangguan_attack", "cloud_line2" }) Child(effects, n);

            // The game panel's widgets.
            GameObject ui = PanelNamed("00_game_ui_panel");
            // Each name is created once under 00_game_ui_panel, and the UI component it carries is
            // added with it.
            foreach (string n in new[] { "04_score_label", "05_distance_label", "00_combo_count", "03_mission_text_title", "04_mission_text_sub", "13_mission_text_title", "14_mission_text_sub" })
                Child(ui, n, typeof(UILabel));
            foreach (string n in new[] { "01_hp_gauge", "02_jump_gauge", "03_fever_gauge", "05_warp_gauge" }) Child(ui, n, typeof(UISlider));
            foreach (string n in new[] { "05_mission_mark", "15_mission_mark", "game_gauge_main_fx1", "game_gauge_main_fx2", "game_gauge_main_fx3" })
                Child(ui, n, typeof(UISprite));
            Child(ui, "00_combo_gauge", typeof(game_combo), typeof(UISlider), typeof(Animation));
            var game = ui.GetComponent<game_ui>();
            // Three star sprites, star_0 to star_2. m_gameskill is left empty, so the panel has no
            // skill buttons.
            game.m_game_star = Enumerable.Range(0, 3).Select(i => Child(ui, "star_" + i, typeof(UISprite)).GetComponent<UISprite>()).ToArray();
            game.m_gameskill = new UIButton[0];

            // The touch areas: the left half jumps, the right half punches, and the warp button.
            GameObject left = Child(ui, "touch_left", typeof(game_touch));
            // Both touch areas react on OnPress, not on a tap. Only the left one has m_isleft set,
            // which tells the two apart.
            left.GetComponent<game_touch>().m_isleft = true;
            left.GetComponent<game_touch>().trigger = UIButtonMessage.Trigger.OnPress;
            Child(ui, "touch_right", typeof(game_touch)).GetComponent<game_touch>().trigger = UIButtonMessage.Trigger.OnPress;
            // The warp button's slider is the 05_warp_gauge made above. GameObject.Find only sees
            // active objects, so the gauge must be active at this point.
            Child(ui, "skill_warp", typeof(skill_warp)).GetComponent<skill_warp>().m_slider = GameObject.Find("05_warp_gauge").GetComponent<UISlider>();

            var mission = PanelNamed("05_game_mission").GetComponent<menu_missionpopup>();
            // Three mission labels, mission_label_0 to mission_label_2, on the mission popup
            // panel.
            mission.m_mission_label = Enumerable.Range(0, 3).Select(i => Child(mission.gameObject, "mission_label_" + i, typeof(UILabel)).GetComponent<UILabel>()).ToArray();
            GameObject uiRoot = GameObject.Find("UI Root");
            // The ready panel and the result reward are children of UI Root itself, not of a
            // registered game panel.
            GameObject ready = Child(uiRoot, "00_game_ready", typeof(menu_ready));
            ready.blank = true;
            ready.GetComponent<menu_ready>()._animation = Animation(ready);
            Child(uiRoot, "04_result_reward", typeof(menu_resultreward)).blank = true;
            // A 3-star clear or a high endless score turns the prize wheel.
            PanelNamed("03_GameResult").GetComponent<GameResult>().turntable = PanelNamed("53_game_result_new").GetComponent<menu_result_new>().turntable = Wheel(uiRoot);
        }

        /// <summary>Each animated object plays its own clips.</summary>
        static BoneAnimation Animation(GameObject owner) { return Child(owner, "animation", typeof(BoneAnimation)).GetComponent<BoneAnimation>(); }
        /// <summary>
        /// Adds a child box collider as a trigger and disables it. The caller stores the collider
        /// and decides when it turns on.
        /// </summary>
        static BoxCollider Trigger(GameObject parent, string name)
        {
            var c = Child(parent, name, typeof(BoxCollider)).GetComponent<BoxCollider>();
            c.isTrigger = true;
            // Disabled, the collider takes part in no trigger contacts until it is enabled again.
            c.enabled = false;
            return c;
        }
        /// <summary>
        /// Takes the object PlayerLoop.Prefab gives for the tag and gives the object that same tag,
        /// so copies of the road prefab are tagged road. It parks the object at x -10 and adds each
        /// script in order, recording it in made.
        /// </summary>
        static GameObject Prefab(string tag, params System.Type[] scripts)
        {
            GameObject g = PlayerLoop.Prefab(tag);
            g.tag = tag;
            g.blank = false;
            // MapPiece sets its own position and scale on each copy, so this x of -10 does not
            // carry over to the tutorial's pieces.
            g.transform.localPosition = new Vector3(-10, 0, 0);
            foreach (System.Type t in scripts) made.Add(g.AddComponent(t));
            return g;
        }
    }
}
