/*
 * Plays the guided run a new save starts in, pressing tutorial_touch on a fixed beat to get past
 * each step. Tests then check where the run ends, what it rewards and what the save records. Walk
 * is that beat, and tests add menu clicks after it or repeat it.
 */
using System.Linq;
using Xunit;

public class TutorialTests
{
    /// <summary>The guided run from its start to the closing message: each popup pressed away once it has shown.</summary>
    static readonly string[] Walk = new[] { "wait 1" }.Concat(Enumerable.Repeat(new[] { "press tutorial_touch", "wait 0.5" }, 70).SelectMany(c => c)).ToArray();

    [Fact]
    public void A_new_save_is_walked_through_the_guided_run_to_the_main_menu_and_starts_there_next_time()
    {
        // Walk is one wait followed by 70 press-and-wait pairs, 141 commands that reach the
        // closing message. btn_menu then returns to the menu with the 5000 reward.
        var run = new PlayerRun().Play(Walk.Concat(new[] { "show", "click btn_menu", "wait 2", "show" }).ToArray());
        string[] shows = run.Output.Split("scene ").Skip(1).ToArray();
        Assert.StartsWith("Game_Tutorial", shows[0]);
        Assert.Contains("panel TutoMessage", shows[0]);
        Assert.StartsWith("Menu_Main", shows[1]);
        Assert.Contains("01_top_coin_num: 5000", shows[1]);
        UserData save = run.Save();
        // The first and last of the 20 tutorial flags are set, and a run with no commands opens at
        // the menu.
        Assert.True(save.tuto_data[0].istuto && save.tuto_data[19].istuto);
        Assert.StartsWith("scene Menu_Main", run.Play().Output);
    }

    [Fact]
    public void A_step_holds_back_the_input_it_does_not_teach()
    {
        // Left and right presses during the welcome step leave the runner READY. After three
        // tutorial presses the jump lesson shows, still READY, and only then does touch_left make
        // it jump.
        var run = new PlayerRun().Play("wait 1", "press touch_right", "press touch_left", "show", "release touch_left",
            "press tutorial_touch", "wait 0.5", "press tutorial_touch", "wait 2", "press tutorial_touch", "wait 0.5", "show", "press touch_left", "show");
        string[] shows = run.Output.Split("scene ").Skip(1).ToArray();
        Assert.Contains("runner READY", shows[0]);
        Assert.Contains("m_text_sub: 欢迎！跟着提示学会基本操作吧", shows[0]);
        Assert.Contains("m_text_sub: [ff0000]长按[-]跳跃按钮，可以在空中停留更久", shows[1]);
        Assert.Contains("runner READY", shows[1]);
        Assert.Matches("runner JUMP_(UP|LAND)", shows[2]);
    }

    [Fact]
    public void Again_restarts_without_a_second_reward_and_from_the_settings_the_run_starts_at_the_rate_the_menu_set()
    {
        // Walk runs twice with btn_again between, then the menu follows. Coins stay 5000, so the
        // second pass pays no reward, and learn from the options then restarts the tutorial.
        var run = new PlayerRun().Play(Walk.Concat(new[] { "click btn_again" }).Concat(Walk)
            .Concat(new[] { "click btn_menu", "wait 2", "show", "click Setting", "click 15_menu_option/learn", "wait 8", "show" }).ToArray());
        string[] shows = run.Output.Split("scene ").Skip(1).ToArray();
        Assert.Contains("01_top_coin_num: 5000", shows[0]);
        Assert.Equal(5000, run.Save().userinfo.Coin);
        // ReturnMenu_Main leaves TutorialRate 4: map0 starts 68 to the left, at the punch lesson (TUTORIAL_16).
        Assert.StartsWith("Game_Tutorial", shows[1]);
        Assert.Contains("m_text_sub: 出拳打倒[ff0000]敌人[-]，可以获得更多分数！", shows[1]);
    }
}
