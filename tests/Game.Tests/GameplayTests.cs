/*
 * Plays scripted runs of stage 1, stage 7 and the endless mode and checks the screens, the log and
 * the save they leave. Play builds each save with the tutorial done, ten stamina and an endTime
 * 150 seconds back, applies the caller's edit, and joins the step arrays in order into one script.
 * Part splits Output at each "scene " heading: part 0 is what comes before the first heading and
 * part n is the n-th screen shown. Number reads a labelled number from such a screen, dropping the
 * thousands commas.
 */
using System;
using System.Linq;
using Xunit;

public class GameplayTests
{
    /// <summary>Stage 1 started from the gateway; after `Go` the ready countdown has just ended and the runner runs.</summary>
    static readonly string[] Stage1 = { "click MissionModel", "click stage_01", "send 55_game_gateway Set_GameStart", "wait 8" };
    /// <summary>
    /// The first test expects the distance label to be empty one second after Set_GameReady and to
    /// hold a number three seconds after it, so 2.6 seconds falls between the two.
    /// </summary>
    static readonly string[] Go = { "send 05_game_mission Set_GameReady", "wait 2.6" };
    static string[] Punches(int n) { return Enumerable.Repeat("press touch_right", n).ToArray(); }

    static PlayerRun Play(Action<UserData> edit, params string[][] parts)
    {
        return new PlayerRun { Seed = "1" }.WithSave(d =>
        {
            d.tuto_data[0].istuto = true;
            d.userinfo.Joom = 10;
            // With Joom 10 this is the same endTime that MapTests' Menu gives for 10 stamina: (9 -
            // 10) * 300 + 150 = -150 seconds, so the time and the saved stamina agree.
            d.endTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 150;
            // The edit runs last, so it can override the tutorial flag, stamina or time set above.
            edit?.Invoke(d);
        }).Play(parts.SelectMany(p => p).ToArray());
    }
    static string Part(PlayerRun run, int show) { return run.Output.Split("scene ")[show]; }
    static int Number(string screen, string label)
    {
        // The label must be followed by ": " and digits, so "UIMOneyCount: 1,250" gives 1250. A
        // label that is missing leaves Groups[1] empty, and int.Parse then throws, which fails the
        // test.
        return int.Parse(System.Text.RegularExpressions.Regex.Match(screen, label + ": ([0-9,]+)").Groups[1].Value.Replace(",", ""));
    }

    [Fact]
    public void The_stage_shows_its_level_row_then_the_countdown_then_the_run()
    {
        // There are three shows: the level row before Set_GameReady, then one second into the
        // countdown, then three seconds in.
        var run = Play(null, Stage1, new[] { "show", "send 05_game_mission Set_GameReady", "wait 1", "show", "wait 2", "show" });
        Assert.Contains("mission_label_0: 击碎墙壁*5面", Part(run, 1));
        Assert.Contains("mission_label_1: 需要跑300米", Part(run, 1));
        Assert.Contains("m_score_label: 一星目标：1000分", Part(run, 1));
        Assert.Contains("05_distance_label: 米", Part(run, 2));
        Assert.DoesNotContain("panel 05_game_mission", Part(run, 2));
        Assert.Matches("05_distance_label: [1-9][0-9]*米", Part(run, 3));
    }

    [Fact]
    public void Punching_breaks_the_walls_picks_up_coins_and_clears_the_stage()
    {
        var run = Play(null, Stage1, Go, Punches(12), new[] { "wait 6", "show" });
        Assert.Contains("panel 03_GameResult", run.Output);
        // The pattern is not anchored, so it only checks that the count begins with 3 followed by
        // at least two more digits.
        Assert.Matches("UIDistanceCount: 3[0-9][0-9]", run.Output);
        Assert.Matches("UIMOneyCount: [1-9][0-9]*", run.Output);
    }

    [Fact]
    public void Holding_jump_floats_over_the_walls_and_a_warp_leaves_them_behind()
    {
        // Neither run punches: holding jump alone, or two warps, must still reach the result.
        Assert.Contains("panel 03_GameResult", Play(null, Stage1, Go, new[] { "press touch_left", "wait 8", "show" }).Output);
        Assert.Contains("panel 03_GameResult", Play(null, Stage1, Go, new[] { "press skill_warp", "press skill_warp", "wait 8", "show" }).Output);
    }

    [Fact]
    public void Walls_cost_health_until_the_runner_dies_a_luck_bag_comes_out_and_too_few_coins_revive_only_through_billing()
    {
        // 500 coins are below the 10000 revival price, so Set_RevivalBtn shows the shortage
        // message. Yes there is expected to go to phone billing, which the log records as refused,
        // and the scripted ACTIVE_ITEM state change is refused because no button sends it.
        // Set_Exit then leads to the result.
        var run = Play(d => d.userinfo.Coin = 500, Stage1, Go, new[] { "show", "wait 3", "show", "send 02_game_revival Set_RevivalBtn", "show", "click Yes",
                                                                       "send 02_game_revival Change_State ACTIVE_ITEM", "send 02_game_revival Set_Exit", "wait 2", "show",
                                                                       "send 03_GameResult Set_Result_MainMenu", "wait 8" });
        // With no punches, the walls cost health: the first screen has no luck bag yet, and the
        // death screen three seconds later shows it.
        Assert.DoesNotContain("luck bag out", Part(run, 1));
        Assert.Contains("panel 02_game_revival", Part(run, 2));
        Assert.Contains("luck bag out", Part(run, 2));
        Assert.Contains("price: 10000", Part(run, 2));
        Assert.Contains("你的铜钱不足！", Part(run, 3));
        Assert.Contains("refused: no button here sends Change_State with an argument to 02_game_revival", run.Output);
        Assert.Contains("Phone billing: payment refused (unpaid)", run.Log);
        Assert.Contains("panel 02_game_revival", Part(run, 3));
        Assert.Contains("panel 03_GameResult", Part(run, 4));
        // The saved coins are the starting 500 plus the run's pickups only: the failed revival
        // took nothing.
        Assert.Equal(500 + Number(Part(run, 4), "UIMOneyCount"), run.Save().userinfo.Coin);
    }

    [Fact]
    public void Ten_thousand_coins_revive_the_runner()
    {
        // 12000 coins cover the 10000 revival, so no revival panel is left after Set_RevivalBtn,
        // and the revived runner punches on to the result.
        var run = Play(d => d.userinfo.Coin = 12000, Stage1, Go, new[] { "wait 3", "send 02_game_revival Set_RevivalBtn", "show" }, Punches(12),
                       new[] { "wait 6", "show", "send 03_GameResult Set_Result_MainMenu", "wait 8" });
        Assert.DoesNotContain("panel 02_game_revival", Part(run, 1));
        Assert.Contains("panel 03_GameResult", Part(run, 2));
        // 12000 - 10000 = 2000, plus the coins counted on the result screen.
        Assert.Equal(2000 + Number(Part(run, 2), "UIMOneyCount"), run.Save().userinfo.Coin);
    }

    [Fact]
    public void Pause_stops_the_run_and_continue_counts_down_and_runs_on()
    {
        var run = Play(null, Stage1, Go, new[] { "key Escape", "show", "wait 2", "show", "send 01_game_pause Set_Continue", "send 01_game_pause Set_Exit", "wait 4", "show" });
        Assert.Contains("panel 01_game_pause", Part(run, 1));
        // Set_Continue is the helper that the resume calls: alone it would leave the run paused, and no button sends it.
        Assert.Contains("refused: no button here sends Set_Continue to 01_game_pause", run.Output);
        // This is the whole distance line of the paused screen. Finding it unchanged two seconds
        // later shows the run stood still, and its absence after Set_Exit and four seconds shows
        // the run moved again.
        string distance = System.Text.RegularExpressions.Regex.Match(Part(run, 1), "05_distance_label: .*").Value;
        Assert.Contains(distance, Part(run, 2));
        Assert.DoesNotContain("panel 01_game_pause", Part(run, 3));
        Assert.DoesNotContain(distance, Part(run, 3));
    }

    [Fact]
    public void Stop_game_goes_to_the_result_and_main_menu_leaves_the_stage()
    {
        Assert.Contains("panel 03_GameResult", Play(null, Stage1, Go, new[] { "key Escape", "send 01_game_pause Set_StopGame", "wait 2", "show" }).Output);
        // Part 1 is the only screen shown in this run, so it must be Menu_Main eight seconds after
        // Set_Mainmneu.
        Assert.StartsWith("Menu_Main", Part(Play(null, Stage1, Go, new[] { "key Escape", "send 01_game_pause Set_Mainmneu", "wait 8", "show" }), 1));
    }

    [Fact]
    public void A_cleared_stage_saves_coins_stars_best_score_and_mission_progress_and_returns_to_the_menu()
    {
        // Eight punches, one warp, then four more punches. The single skill_warp press is the only
        // such action in the script, and USE_ITEM progress is expected to be exactly 1.
        var run = Play(d => d.userinfo.Coin = 100, Stage1, Go, Punches(8), new[] { "press skill_warp" }, Punches(4),
                       new[] { "wait 6", "show", "send 03_GameResult Set_Result_MainMenu", "wait 1", "send turntable HideTurntable", "wait 8", "show" });
        // Coins and score are read back from the result screen, so the checks hold whatever
        // amounts the run produced.
        int coins = Number(Part(run, 1), "UIMOneyCount"), score = Number(Part(run, 1), "UIPresentScore");
        Assert.StartsWith("Menu_Main", Part(run, 2));
        UserData save = run.Save();
        Assert.Equal(100 + coins, save.userinfo.Coin);
        // The distance star, the wall mission's (5 walls) and the score mission's (600): the third brings the wheel, whose exit goes on.
        Assert.Contains("04_mission_text_sub: 5/5", run.Output);
        Assert.Contains("14_mission_text_sub: 600/600", run.Output);
        Assert.Equal(3, save.stage_data[0].star);
        Assert.Equal(score, save.stage_data[0].score);
        // Distance progress is only bounded below, by the stage's 300 m mission.
        Assert.True(save.pc_mission.First(m => m.Mission_kind == (int)MISSION_COUNT.DISTANCE).ProgessOne >= 300);
        Assert.Equal(coins, save.pc_mission.First(m => m.Mission_kind == (int)MISSION_COUNT.GET_FISH).ProgessOne);
        Assert.Equal(1, save.pc_mission.First(m => m.Mission_kind == (int)MISSION_COUNT.USE_ITEM).ProgessOne);
        Assert.Equal(score, save.pc_mission.First(m => m.Mission_kind == (int)MISSION_COUNT.SCORE).ProgessOne);
    }

    [Fact]
    public void An_endless_run_ends_in_the_endless_result_and_saves_its_score_and_coin_mission()
    {
        // An endless run skips the mission popup: the countdown starts at once.
        var run = Play(d => d.stage_data[9].star = 1, new[] { "click MissionModel", "send 30_world_map Start_Endless", "send 55_game_gateway Set_GameStart",
                                                           "wait 14", "send 02_game_revival Set_Exit", "wait 3", "show" });
        Assert.Contains("panel 53_game_result_new", run.Output);
        Assert.DoesNotContain("panel 03_GameResult", run.Output);
        // Numbers are read from the whole Output, since only one screen is shown.
        Assert.Equal(Number(run.Output, "m_gameScore"), run.Save().history_data.get_max());
        Assert.Equal(Number(run.Output, "UIMoneyLabel"), run.Save().userinfo.Coin);
        Assert.Equal(Number(run.Output, "UIMoneyLabel"), run.Save().pc_mission.First(m => m.Mission_kind == (int)MISSION_COUNT.GET_FISH).ProgessOne);
    }

    [Fact]
    public void A_three_star_clear_turns_the_wheel_whose_free_spin_grants_its_prize_and_the_paid_collect_all_is_refused()
    {
        // btn_collider gives the free spin, whose prize text shows after four seconds. AllBtn is
        // expected to log a pay call, and the PayTurntable that the script then sends is refused
        // because no button sends it.
        var run = Play(d => d.userinfo.Coin = 100, Stage1, Go, Punches(12),
                       new[] { "wait 6", "show", "send 03_GameResult Set_Result_MainMenu", "wait 1", "click btn_collider", "wait 4", "show", "click turntable/AllBtn", "send turntable PayTurntable" });
        Assert.Contains("TimeText: 获得铜钱  1000", Part(run, 2));
        Assert.Contains("UnityCallAndroid_Pay 000000000022", run.Log);
        Assert.EndsWith("refused: no button here sends PayTurntable to turntable\n", run.Output);
        UserData save = run.Save();
        // The start of 100, plus the run's pickups, plus the wheel's 1000: the refused collect-all
        // adds nothing.
        Assert.Equal(100 + Number(Part(run, 1), "UIMOneyCount") + 1000, save.userinfo.Coin);
        Assert.Equal(3, save.stage_data[0].star);
        // A replay that raises one saved star to three brings the wheel too.
        run = Play(d => d.stage_data[0].star = 1, Stage1, Go, Punches(12), new[] { "wait 6", "send 03_GameResult Set_Result_MainMenu", "wait 1", "show" });
        Assert.Contains("panel turntable", run.Output);
        Assert.Equal(3, run.Save().stage_data[0].star);
    }

    [Fact]
    public void Stage_7_pauses_at_its_event_box_for_the_jump_lesson_then_runs_on_to_its_clear()
    {
        // Two stars on each of stages 1 to 6 make 12, past the 10-star gate that MapTests finds on
        // stage 6. After four punches the lesson box stops the run, and each tutorial_touch press
        // moves the lesson on.
        var run = Play(d => { for (int i = 0; i < 6; i++) d.stage_data[i].star = 2; },
                       new[] { "click MissionModel", "click stage_07", "send 55_game_gateway Set_GameStart", "wait 8" }, Go, Punches(4),
                       new[] { "show", "press tutorial_touch", "wait 0.5", "show", "press tutorial_touch" }, Punches(30), new[] { "wait 6", "show" });
        Assert.Contains("m_text_sub: 前方有障碍，点击[ff0000]跳跃[-]越过去吧！", Part(run, 1));
        Assert.Contains("m_text_sub: [ff0000]长按[-]跳跃，就能跳得更高更远！", Part(run, 2));
        // Both lesson screens show the same distance, so the runner stands still between the two
        // prompts.
        Assert.Equal(Number(Part(run, 1), "05_distance_label"), Number(Part(run, 2), "05_distance_label"));
        Assert.Contains("panel 03_GameResult", Part(run, 3));
        // The clear distance is only bounded below, at 600.
        Assert.True(Number(Part(run, 3), "UIDistanceCount") >= 600);
    }
}
