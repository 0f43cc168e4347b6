/*
 * Checks the world map and the stage gateway from saves that start at the main menu. The tests
 * cover star counts and star gates on the map, quick select of the last open stage, endless mode's
 * need for stage 10, and the gateway's scores, star values and missions. They also cover buying
 * items and skills with coins, and the stamina that starting a stage takes. Menu builds each save
 * with the tutorial done and the chosen stamina, with endTime set to match it. Part cuts Output
 * into the shown screens.
 */
using System;
using Xunit;

public class MapTests
{
    /// <summary>A save at the main menu holding `joom` stamina (the top bar counts it from endTime, 5 minutes a point of 10).</summary>
    static PlayerRun Menu(int joom, Action<UserData> edit = null)
    {
        return new PlayerRun().WithSave(d =>
        {
            d.tuto_data[0].istuto = true;
            d.userinfo.Joom = joom;
            // Each missing point adds 300 seconds, and the extra 150 is half of one point. Joom 10
            // gives now - 150, joom 5 gives now + 1350, and joom 0 gives now + 2850.
            d.endTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (9 - joom) * 300 + 150;
            edit?.Invoke(d);
        });
    }
    static string Part(PlayerRun run, int show) { return run.Output.Split("scene ")[show]; }

    [Fact]
    public void The_world_map_counts_the_saved_stars_and_gates_and_locks_stages()
    {
        var run = Menu(10, d => { for (int i = 0; i < 5; i++) d.stage_data[i].star = 1; })
            .Play("click MissionModel", "show", "click stage_06", "show", "click stage_07", "click lock_31", "show");
        Assert.Contains("m_starnum: 5/90", Part(run, 1));
        // Button labels are checked up to stage 40, past lock_31, which this test finds closed.
        Assert.Contains("stage_40/m_stage_btn_text: 40", Part(run, 1));
        Assert.Contains("TimeText: 10颗星解锁", Part(run, 2));
        Assert.Contains("TimeText: 尚未开启，敬请期待", Part(run, 3));
        // None of the three clicks, on stage 6, stage 7 or lock_31, opens the gateway with only
        // five stars.
        Assert.DoesNotContain("panel 55_game_gateway", run.Output);
    }

    [Fact]
    public void Quick_select_opens_the_last_open_stage_and_back_to_the_main_menu_hides_the_map_and_the_gateway()
    {
        // Stages 1 to 10 are starred once, and stage 11 lies past the 25-star gate: stage 10 is the last open one.
        // The gateway's tab and item drawer leave with it, by the back key or the bar, and come back with the next stage.
        var run = Menu(10, d => { for (int i = 0; i < 10; i++) d.stage_data[i].star = 1; d.stage_data[9].score = 4321; d.userinfo.Coin = 5000; })
            .Play("click MissionModel", "key Escape", "show", "click MissionModel", "send 30_world_map Start_Endless", "key Escape", "show",
                  "click MissionModel", "send 31_world_bottom Quick_Select_StageRank", "send 57_game_gateway_mission Set_StageNow", "show",
                  "key Escape", "send menu_gateway_shop Set_BuyItem_01", "click MissionModel", "click stage_01",
                  "send 57_game_gateway_mission Set_StageNow", "show", "send 31_world_bottom Set_MainMenu", "show");
        // Escape from the map returns to the menu without the bottom bar. The second run does the
        // same from the endless gateway and also takes the gateway away.
        Assert.DoesNotContain("panel 31_world_bottom", Part(run, 1));
        Assert.DoesNotContain("panel 31_world_bottom", Part(run, 2));
        Assert.DoesNotContain("panel 55_game_gateway", Part(run, 2));
        // Stage 10's saved 4321, shown with a comma, proves that quick select opened stage 10.
        Assert.Contains("10_stage_info_score: 4,321", Part(run, 3));
        // The refusal falls in part 3 because each part runs to the next heading. It comes after
        // that show, once Escape has closed the gateway, so no shop is there to take the buy.
        Assert.Contains("refused: no button here sends Set_BuyItem_01 to menu_gateway_shop", Part(run, 3));
        // The trailing newline matches only a panel listed on screen, not one marked "(off
        // screen)".
        Assert.Contains("panel 57_game_gateway_mission\n", Part(run, 4));
        Assert.Contains("panel menu_gateway_shop\n", Part(run, 4));
        Assert.DoesNotContain("panel 31_world_bottom", Part(run, 5));
        Assert.DoesNotContain("panel 55_game_gateway", Part(run, 5));
        Assert.DoesNotContain("panel 57_game_gateway_mission", Part(run, 5));
        // After the bar's Set_MainMenu, the shop panel is still listed, but off screen.
        Assert.Contains("panel menu_gateway_shop (off screen)", Part(run, 5));
        Assert.DoesNotContain("has no receiver", run.Log);
        // The 5000 coins are untouched because the one buy in this script was refused.
        Assert.Equal(5000, run.Save().userinfo.Coin);
    }

    [Fact]
    public void Quick_select_steps_back_past_every_star_gate_that_the_stars_do_not_open()
    {
        // Twelve stages starred once: twelve stars open the 10-star gate but not the 25-star one, so stage 10 is the last open stage.
        var run = Menu(10, d => { for (int i = 0; i < 12; i++) d.stage_data[i].star = 1; d.stage_data[9].score = 4321; d.stage_data[11].score = 1234; })
            .Play("click MissionModel", "click stage_12", "send 31_world_bottom Quick_Select_StageRank", "send 57_game_gateway_mission Set_StageNow", "show",
                  "key Escape", "click MissionModel", "click stage_10", "show");
        Assert.Contains("TimeText: 25颗星解锁", Part(run, 1));
        Assert.Contains("10_stage_info_score: 4,321", Part(run, 1));
        // Clicking stage 10 itself opens the gateway directly, which confirms that it is open.
        Assert.Contains("panel 55_game_gateway\n", Part(run, 2));
    }

    [Fact]
    public void Endless_needs_stage_10()
    {
        var run = Menu(10).Play("click MissionModel", "send 30_world_map Start_Endless", "show");
        Assert.Contains("TimeText: 该功能需要闯关模式通过第10关后才能开启哦！", run.Output);
        // After the refusal, the gateway stays closed.
        Assert.DoesNotContain("panel 55_game_gateway", run.Output);
    }

    [Fact]
    public void A_stage_opens_the_gateway_with_its_best_score_star_scores_and_missions()
    {
        var run = Menu(10, d => { d.stage_data[0].star = 3; d.stage_data[1].star = 1; d.stage_data[2].star = 2; d.stage_data[2].score = 12345; })
            .Play("click MissionModel", "click stage_03", "send 57_game_gateway_mission Set_StageNow", "show");
        Assert.Contains("panel 55_game_gateway\n", run.Output);
        // The gateway shows scores with thousands commas: 12345 appears as 12,345.
        Assert.Contains("10_stage_info_score: 12,345", run.Output);
        Assert.Contains("00_stage_star_value: 2,000", run.Output);
        Assert.Contains("02_stage_star_value: 8,000", run.Output);
        Assert.Contains("02_stage_mission_text: 连击 7次", run.Output);
        Assert.Contains("12_stage_mission_text: 得分 800分", run.Output);
        Assert.Contains("item_0/price: 500", run.Output);
    }

    [Fact]
    public void A_pre_run_item_is_bought_with_coins_and_too_few_coins_buy_nothing()
    {
        // 700 coins pay for one item at the listed price of 500 and leave 200, which is too few
        // for the second buy. That buy shows the shortage message and adds no second item.
        var run = Menu(10, d => d.userinfo.Coin = 700)
            .Play("click MissionModel", "click stage_01", "send menu_gateway_shop Set_BuyItem_01", "send menu_gateway_shop Set_BuyItem_01", "show");
        Assert.Contains("item_0/count: 1", run.Output);
        Assert.Contains("TimeText: 铜钱不足，请到商店购买", run.Output);
        Assert.Equal(200, run.Save().userinfo.Coin);
        Assert.Equal(1, run.Save().menuitem_buy[0]);
    }

    [Fact]
    public void A_skill_is_bought_with_coins_through_SHOP_BUY()
    {
        // One skill purchase takes the 1000 coins to 500 and sets the first skill's count to 1.
        var run = Menu(10, d => d.userinfo.Coin = 1000)
            .Play("click MissionModel", "click stage_01", "send 58_game_gateway_skill Set_StageNow", "send 58_game_gateway_skill Set_BuySkill_00",
                  "send 58_game_gateway_skill Set_BuyItem_Btn", "show");
        Assert.Contains("skill_0/00_item_text_cnt: 1", run.Output);
        Assert.Equal(500, run.Save().userinfo.Coin);
        Assert.Equal(1, run.Save().pc_chrinfo[0].skill_count[0]);
    }

    [Fact]
    public void The_start_takes_one_stamina_and_loads_Game_Main_through_Menu_Loading()
    {
        // Five stamina become four: the start takes one point. The eight seconds cover the pass
        // through Menu_Loading into Game_Main.
        var run = Menu(5).Play("click MissionModel", "click stage_01", "send 55_game_gateway Set_GameStart", "wait 8", "show");
        Assert.Contains("Loaded scene Menu_Loading", run.Log);
        Assert.StartsWith("Game_Main", Part(run, 1));
        Assert.Equal(4, run.Save().userinfo.Joom);
    }

    [Fact]
    public void With_no_stamina_the_start_is_refused()
    {
        // With zero stamina, the start shows the shortage message, never loads Menu_Loading and
        // keeps the save at 0.
        var run = Menu(0).Play("click MissionModel", "click stage_01", "send 55_game_gateway Set_GameStart", "wait 3", "show");
        Assert.Contains("TimeText: 当前拳头不足，请到商店购买！", run.Output);
        Assert.StartsWith("Menu_Main", Part(run, 1));
        Assert.DoesNotContain("Menu_Loading", run.Log);
        Assert.Equal(0, run.Save().userinfo.Joom);
    }
}
