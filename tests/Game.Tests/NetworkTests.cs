/*
 * Checks the game's traffic with the server at ServerStandIn.Url, reading results from the
 * player's screens and save and by posting straight to the server's rank endpoints. Post sends a
 * URL-encoded form and blocks until the reply text arrives. Each run uses a new device id so the
 * server sees a new user. The rank test first writes a high-scoring row under a fixed id so that
 * it heads the list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xunit;

public class NetworkTests
{
    static string Post(string path, params (string, string)[] form)
    {
        using var client = new HttpClient();
        var fields = new List<KeyValuePair<string, string>>();
        foreach (var (k, v) in form) fields.Add(new KeyValuePair<string, string>(k, v));
        // Blocking on Result keeps the test synchronous. The path is appended to the base URL,
        // which Url always returns ending in a slash.
        return client.PostAsync(ServerStandIn.Url + path, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void Login_gets_an_id_saves_the_user_and_posts_the_best_score_and_nickname()
    {
        // Play with no commands starts the game, lets it log in and save, and ends it once input
        // closes.
        var run = new PlayerRun { Server = ServerStandIn.Url, Device = Guid.NewGuid().ToString() }
            .WithSave(d => { d.tuto_data[0].istuto = true; d.userinfo.nickname = "小明"; d.history_data.list.Add(4321); }).Play();
        Assert.StartsWith("scene Menu_Main", run.Output);
        string id = run.Save().userinfo.userid;
        Assert.True(int.Parse(id) > 0);
        Assert.Equal("小明", run.Save().userinfo.nickname);
        string ranks = Post("kungfu_rank/app/1003.gy", ("id", id));
        Assert.Contains("\"user_account_id\":\"" + id + "\",\"nickname\":\"\\u5C0F\\u660E\",\"score\":4321", ranks);
    }

    [Fact]
    public void The_rank_list_shows_the_server_rows_marks_the_own_row_and_is_kept_for_offline()
    {
        // A score far above any the test writes, so this row comes first.
        Post("kungfu_rank/app/1004.gy", ("id", "900001"), ("score", "99999999"));
        Post("kungfu_rank/app/1005.gy", ("id", "900001"), ("nickname", "高手"));
        var run = new PlayerRun { Server = ServerStandIn.Url, Device = Guid.NewGuid().ToString() }
            .WithSave(d => { d.tuto_data[0].istuto = true; d.userinfo.nickname = "小红"; d.history_data.list.Add(50); }).Play("show");
        string rank = run.Output.Substring(run.Output.IndexOf("panel 12_menu_main"));
        Assert.Contains("001_item_rank_list/m_nickname: 高手", rank);
        Assert.Contains("001_item_rank_list/m_scorevalue: 99,999,999", rank);
        // The own row's position is not fixed: it need only be among the first hundred rows and
        // tinted.
        Assert.Matches(@"0\d\d_item_rank_list/m_nickname: 小红", rank);
        Assert.Matches(@"0\d\d_item_rank_list/m_backimg: tint 09E4F0", rank);
        // The server rows are copied into the save's rank_data.
        Assert.Contains(run.Save().rank_data, r => r.id == "900001" && r.score == 99999999 && r.name == "高手");

        // The default address, where nothing answers, so this run must read the list from the
        // save.
        run.Server = "http://127.0.0.1:9";
        run.Play("show", "send rank_list ALLRanklist", "send rank_list SelfRanklist", "show");
        // [0] holds text before the first show, [1] the list screen, and [2] the screen after
        // switching tabs.
        string[] shows = run.Output.Split("scene ");
        Assert.Contains("001_item_rank_list/m_nickname: 高手", shows[1]);
        // The tabs: the server list is to come; the own list hides the server rows and keeps the saved best scores.
        Assert.Contains("TimeText: 敬请期待！", shows[2]);
        Assert.DoesNotContain("高手", shows[2]);
        Assert.Contains("selfrank_list/selfrank_grid/001_item_rank_list/m_nickname: 小红", shows[2]);
    }
}
