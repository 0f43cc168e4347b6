/*
 * Drives the main menu through PlayerRun: each test seeds a save with WithSave or TutorialDone,
 * plays a list of typed commands in one player process, then checks the printed screens, the log
 * and the save read back. Each screen dump begins with "scene ", so tests cut Output at that
 * marker, either splitting it into one piece per show or keeping only the final show through Last.
 * Clicks and sends the player turns down print "refused: ..." lines, which tests match or count.
 * Only the first test names a server; the rest run against the default address, where nothing
 * answers.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Unix seconds, the same scale as the save's endTime in the stamina tests.
    /// </summary>
    static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    /// <summary>The text of the last `show` from the marker on.</summary>
    static string Last(PlayerRun run) { return run.Output.Substring(run.Output.LastIndexOf("scene ")); }

    [Fact]
    public void The_main_screen_shows_the_saved_game_gives_an_empty_nickname_a_random_name_and_posts_the_time()
    {
        // A server and a fresh device id per run, so the game meets a new user. The save stores
        // the level as 3 plus BaseGame.special_num, and the menu must show it as 3.
        var run = new PlayerRun { Server = ServerStandIn.Url, Device = Guid.NewGuid().ToString() }
            .WithSave(d => { d.tuto_data[0].istuto = true; d.userinfo.Coin = 1234; d.pc_chrinfo[0].level = 3 + BaseGame.special_num; }).Play("show");
        Assert.Contains("01_top_coin_num: 1234", run.Output);
        Assert.Contains("m_img_chr_name: 阿彪", run.Output);
        Assert.Contains("m_label_chr_lv: 3", run.Output);
        Assert.Contains("m_label_pet_lv: 1", run.Output);
        // The save left the nickname empty, so the run must have drawn one. The regex takes the
        // rest of the Nickname line, and an empty match would fail the length check.
        string name = Regex.Match(run.Output, "  Nickname: (.+)").Groups[1].Value;
        Assert.True(name.Length >= 2);
        Assert.Equal(name, run.Save().userinfo.nickname);
        // The menu tutorial panel shows because only the guided run's flag was set, and its text
        // must not be blank.
        Assert.Matches(@"panel 74_menu_toturial\n  tutorial_explane_box/tutorialexplane: \S+", run.Output);
        // The time post counts as done when the log holds a line reading just ok.
        Assert.Contains("\nok\n", run.Log);
    }

    [Fact]
    public void Feature_buttons_open_their_panels_or_show_the_star_lock()
    {
        // One stage with two stars is under the five-stage lock, so Pet shows the lock message.
        // Click ok closes it, and the three clicks after it must still open their panels.
        var run = new PlayerRun().WithSave(d => { d.tuto_data[0].istuto = true; d.stage_data[1].star = 2; })
            .Play("click Pet", "show", "click ok", "click Role", "click MissionModel", "click RestrictionsBagBtn", "show");
        Assert.Contains("Message/text: 该功能需要在跑酷达到5关后才能开启哦！", run.Output);
        // Only the final show is checked, so the pet panel must be absent there even though the
        // message came first.
        string after = Last(run);
        Assert.Contains("panel 80_menu_role", after);
        Assert.Contains("panel 30_world_map", after);
        Assert.Contains("panel 02_GifBag", after);
        Assert.DoesNotContain("panel 82_menu_pet", after);
    }

    [Fact]
    public void An_empty_or_banned_nickname_is_refused_and_a_good_one_is_saved_and_shown()
    {
        // Three rounds of open, type, confirm, show and dismiss: first empty input, then a banned
        // word, then a valid name.
        var run = new PlayerRun().TutorialDone().Play("click nickname", "send nickName OnInput", "click Ok", "show", "click ok",
                                                      "click nickname", "send nickName OnInput admin", "click Ok", "show", "click ok",
                                                      "click nickname", "send nickName OnInput 小明", "click Ok", "show");
        // Splitting on the scene marker leaves any text before the first show in [0], so [1] to
        // [3] are the three rounds' screens.
        string[] shows = run.Output.Split("scene Menu_Main");
        Assert.Contains("Message/text: 非法字符", shows[1]);
        // The refused empty input must not have overwritten the drawn name with an empty one.
        Assert.DoesNotContain("Nickname: \n", shows[1]);
        Assert.Contains("Message/text: 非法字符", shows[2]);
        Assert.DoesNotContain("Nickname: admin", shows[2]);
        Assert.Contains("  Nickname: 小明", Last(run));
        Assert.Equal("小明", run.Save().userinfo.nickname);
    }

    [Fact]
    public void Top_bar_gives_back_one_stamina_each_five_minutes_with_its_timer_and_opens_its_panels()
    {
        // Three short when saved five minutes and ten seconds ago: one is back, the next in 4:50.
        var run = new PlayerRun().WithSave(d => { d.tuto_data[0].istuto = true; d.userinfo.Joom = 7; d.endTime = Now() + 590; })
            .Play("show", "click Setting", "send 10_menu_top Shop_Joomuck", "show");
        Assert.Contains("m_joomuck_plus: 8/10", run.Output);
        // The pattern accepts 4:4x as well as 4:5x, which leaves room for the seconds the player
        // takes to start.
        Assert.Matches(@"mTimeLabel: 4:[45]\d", run.Output);
        // The returned point is written to the save, not only shown.
        Assert.Equal(8, run.Save().userinfo.Joom);
        Assert.Contains("panel 15_menu_option", Last(run));
        Assert.Contains("panel 23_shop_joomuck", Last(run));
    }

    [Fact]
    public void Stamina_refills_no_further_than_the_limit()
    {
        // An hour past endTime would return twelve points from 2, but the count stops at the limit
        // of 10 and the timer text goes empty.
        var run = new PlayerRun().WithSave(d => { d.tuto_data[0].istuto = true; d.userinfo.Joom = 2; d.endTime = Now() - 3600; }).Play("show");
        Assert.Contains("m_joomuck_plus: 10/10", run.Output);
        Assert.Contains("mTimeLabel: \n", run.Output);
    }

    [Fact]
    public void Bottom_bar_buttons_open_their_panels_and_those_without_a_script_show_blank()
    {
        var run = new PlayerRun().TutorialDone().Play("send 11_menu_bottom Set_Mission", "send 11_menu_bottom Set_Welfare", "show",
                                                      "send 11_menu_bottom Set_Main", "show");
        // The first show's screen: the output up to where the last show starts.
        string first = run.Output.Substring(0, run.Output.LastIndexOf("scene "));
        Assert.Contains("panel 17_menu_wmission", first);
        // The Welfare panel's line is followed straight away by the next panel line, so nothing
        // prints under it.
        Assert.Contains("panel 70_menu_Welfare\npanel", first);
        // The newline keeps a longer panel name from matching.
        Assert.Contains("panel 12_menu_main\n", Last(run));
    }

    [Fact]
    public void Settings_switch_the_sound_open_about_and_help_and_the_more_games_link_then_the_tutorial_again()
    {
        var run = new PlayerRun().TutorialDone().Play("click Setting", "show", "click 15_menu_option/sound",
            "send 15_menu_option dealAboutGame", "send 15_menu_option dealHelpGame", "send 15_menu_option dealMoreGame", "show",
            "click 15_menu_option/close", "show", "click Setting", "click 15_menu_option/learn", "wait 6", "show");
        // Skip(1) drops text printed before the first show. That makes [0] options open, [1] after
        // the sound click and the three sends, [2] after close, and [3] after learn.
        string[] shows = run.Output.Split("scene ").Skip(1).ToArray();
        Assert.Contains("sound/popup_yes_Label: 关闭声音", shows[0]);
        // One click flips the sound button's label.
        Assert.Contains("sound/popup_yes_Label: 开启声音", shows[1]);
        Assert.Contains("mAboutGame/about_title", shows[1]);
        Assert.Contains("mhelpGame/help_title", shows[1]);
        // The more-games link shows only in the log, as the OpenURL line the player writes.
        Assert.Contains("OpenURL http://www.play.cn/", run.Log);
        Assert.DoesNotContain("panel 15_menu_option", shows[2]);
        // Six seconds after learn, the game has switched to the tutorial scene.
        Assert.StartsWith("Game_Tutorial", shows[3]);
    }

    [Fact]
    public void The_teaching_panel_and_the_tutorial_question_start_the_guided_run_once_shown()
    {
        // The first send comes before the teaching panel is open, so it must be refused. No turns
        // down the tutorial question, the panel is then opened and left, and finally Yes starts
        // the guided run.
        var run = new PlayerRun().TutorialDone().Play("send 78_menu_teachpanle EnterBtnOnclick", "send 12_menu_main StartTeaching", "click No",
                                                      "send 78_menu_teachpanle show_teachPanle", "show", "send 78_menu_teachpanle ExitBtnOnclick", "show",
                                                      "send 12_menu_main StartTeaching", "click Yes", "wait 6", "show");
        string[] shows = run.Output.Split("scene ").Skip(1).ToArray();
        // The refusal is the very first output, printed before any show.
        Assert.StartsWith("refused: no button here sends EnterBtnOnclick to 78_menu_teachpanle", run.Output);
        Assert.Contains("panel 78_menu_teachpanle\n", shows[0]);
        Assert.DoesNotContain("panel 78_menu_teachpanle", shows[1]);
        Assert.StartsWith("Menu_Main", shows[1]);
        Assert.StartsWith("Game_Tutorial", shows[2]);
        // A new process on the same save folder. Opening the panel first lets Enter go through,
        // and Output then starts with the show, so neither send was refused.
        run.Play("send 78_menu_teachpanle show_teachPanle", "send 78_menu_teachpanle EnterBtnOnclick", "wait 6", "show");
        Assert.StartsWith("scene Game_Tutorial", run.Output);
    }

    [Fact]
    public void An_award_is_taken_once_and_saved()
    {
        // Coins start at 100, and missions 0 and 2 get enough progress to be claimed. b2 and c1
        // have none, so clicking them must be refused.
        var run = new PlayerRun().WithSave(d =>
        {
            d.tuto_data[0].istuto = true; d.userinfo.Coin = 100;
            d.pc_mission[0].ProgessOne = 1000; d.pc_mission[2].ProgessOne = 100000;
        }).Play("send 11_menu_bottom Set_Mission", "show", "click b2/BtnGet", "click a1/BtnGet", "click a3/BtnGet", "show", "click c1/BtnGet",
                "send 17_menu_wmission Hide_Mission", "show");
        Assert.Contains("achievementGrid/a1/prosessText: 1000/1000", run.Output);
        Assert.Contains("achievementGrid/b2/prosessText: 0/10000", run.Output);
        Assert.Contains("refused: the button is disabled", run.Output);
        // Index 2 is the second show, taken after a1 and a3 were claimed. By then coins have grown
        // from 100 to 600 and stamina from 10 to 13, marked as over the limit.
        string taken = run.Output.Split("scene ")[2];
        Assert.Contains("01_top_coin_num: 600", taken);
        Assert.Contains("m_joomuck_plus: [33ff00]13[-]/10", taken);
        Assert.Contains("achievementGrid/c1/name: 奔跑I", taken);
        // Exactly two refusals: the b2 click and the c1 click.
        Assert.Equal(2, Regex.Matches(run.Output, "refused: the button is disabled").Count);
        Assert.DoesNotContain("panel 17_menu_wmission", Last(run));
        UserData save = run.Save();
        Assert.Equal(600, save.userinfo.Coin);
        Assert.Equal(13, save.userinfo.Joom);
        // The taken flags land on missions 0 and 2 only, matching the two claims.
        Assert.True(save.pc_mission[0].Already && save.pc_mission[2].Already && !save.pc_mission[1].Already);
    }

    [Fact]
    public void The_menu_tutorial_steps_are_marked_done_and_not_shown_again()
    {
        // The first click moves the menu tutorial to its next text, and two more close it.
        var run = new PlayerRun().TutorialDone().Play("click tutorial_btn", "show", "click tutorial_btn", "click tutorial_btn", "show");
        Assert.Contains("tutorialexplane: 准备,商店可购买道具哦", run.Output);
        Assert.DoesNotContain("panel 74_menu_toturial", Last(run));
        UserData save = run.Save();
        // Both the TutorialData list and tuto_data[1] record the step. The next run is a fresh
        // process and must not show the panel.
        Assert.True(save.TutorialData[1] && save.tuto_data[1].istuto);
        run.Play("show");
        Assert.DoesNotContain("panel 74_menu_toturial", run.Output);
    }
}
