/*
 * Checks the first screens of a game built from a save. A fresh save passes the title scene and
 * lands in the tutorial scene. A save with the tutorial done opens the main menu and keeps its
 * user id and nickname. Escape there asks before quitting: No keeps the menu, and Yes logs out and
 * quits, after which a show prints nothing.
 */
using Xunit;

public class BootTests
{
    [Fact]
    public void A_new_save_starts_with_the_guided_run()
    {
        var run = new PlayerRun().Play();
        Assert.Contains("Loaded scene Menu_Title", run.Log);
        Assert.StartsWith("scene Game_Tutorial", run.Output);
    }

    [Fact]
    public void With_the_guided_run_done_and_no_server_the_main_menu_shows_and_the_saved_user_stays()
    {
        var run = new PlayerRun().WithSave(d => { d.tuto_data[0].istuto = true; d.userinfo.userid = "77"; d.userinfo.nickname = "老王"; }).Play();
        Assert.StartsWith("scene Menu_Main", run.Output);
        Assert.Contains("panel 12_menu_main", run.Output);
        Assert.Equal("77", run.Save().userinfo.userid);
        Assert.Equal("老王", run.Save().userinfo.nickname);
    }

    [Fact]
    public void Escape_on_the_main_menu_asks_and_No_stays()
    {
        var run = new PlayerRun().TutorialDone().Play("key Escape", "show", "click No", "show");
        Assert.Contains("您确定要退出游戏吗", run.Output);
        Assert.DoesNotContain("Application.Quit", run.Log);
        // Only the text from the last "scene " heading on is checked, so the earlier show, where
        // the question was on screen, does not count.
        string after = run.Output.Substring(run.Output.LastIndexOf("scene "));
        Assert.StartsWith("scene Menu_Main", after);
        Assert.DoesNotContain("您确定要退出游戏吗", after);
    }

    [Fact]
    public void Escape_then_Yes_quits()
    {
        var run = new PlayerRun().TutorialDone().Play("key Escape", "click Yes", "show");
        Assert.Contains("DCAccount.logout", run.Log);
        Assert.Contains("Application.Quit", run.Log);
        Assert.Equal("", run.Output);
    }
}
