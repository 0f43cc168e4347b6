/*
 * Tests SaveLoad directly, without the player. Fresh points GAME_DATA at a folder and loads from
 * it, so an empty new folder yields a default save and a reused folder reads back what was saved.
 * GAME_DATA is process-wide, which relies on the assembly running tests one at a time.
 */
using System;
using System.IO;
using Xunit;

public class SaveLoadTests
{
    static SaveLoad Fresh(string folder)
    {
        Environment.SetEnvironmentVariable("GAME_DATA", folder);
        var save = new SaveLoad();
        save.Load_data();
        return save;
    }

    [Fact]
    public void A_new_save_has_every_slot_filled()
    {
        UserData data = Fresh(Directory.CreateTempSubdirectory().FullName).Get_Data();
        Assert.All(data.pc_chrinfo, Assert.NotNull);
        Assert.All(data.stage_data, s => Assert.NotNull(s.rank_map));
        Assert.All(data.weekms, Assert.NotNull);
        // A new save has 20 tutorial flags, all unset, and 54 missions, each with an award.
        Assert.Equal(20, data.tuto_data.Length);
        Assert.All(data.tuto_data, t => Assert.False(t.istuto));
        Assert.Equal(54, data.pc_mission.Length);
        Assert.All(data.pc_mission, m => Assert.NotEmpty(m.Mission_Award));
    }

    [Fact]
    public void A_save_read_back_keeps_its_values_and_login_keeps_the_coins()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        SaveLoad save = Fresh(folder);
        save.Get_UserInfo().Coin = 1234;
        save.Get_Data().tuto_data[0].istuto = true;
        // The new UserInfo carries only an id and a name, yet the reloaded coins stay 1234, so
        // setUser_Info must leave Coin alone.
        save.setUser_Info(new UserInfo { userid = "42", nickname = "阿福" });
        save.Save_Data();

        SaveLoad again = Fresh(folder);
        Assert.Equal(1234, again.Get_UserInfo().Coin);
        Assert.Equal("42", again.Get_UserInfo().userid);
        Assert.Equal("阿福", again.Get_UserInfo().nickname);
        Assert.True(again.Get_Data().tuto_data[0].istuto);
    }
}
