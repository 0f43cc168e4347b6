/*
 * Loads two text packs and checks that an index reads the key whose number is raised by it: TIP_1
 * at 2 reads TIP_3, and MISSION_TITLE_000 at 5 reads _005. An unknown key gives an empty string.
 */
using Xunit;

public class LanguagePackTests
{
    [Fact]
    public void A_key_and_an_indexed_key_read_from_a_pack()
    {
        LanguagePack common = Text_Game._LoadToPack("common_chn");
        Assert.True(common.PackLoaded);
        Assert.NotEqual("", common.GetString("TIP_1", 0));
        Assert.Equal(common.GetString("TIP_3", 0), common.GetString("TIP_1", 2));
        Assert.Equal("", common.GetString("NO_SUCH_KEY", 0));

        LanguagePack mission = Text_Game._LoadToPack("mission_chn");
        Assert.NotEqual("", mission.GetString("MISSION_TITLE_005", 0));
        Assert.Equal(mission.GetString("MISSION_TITLE_005", 0), mission.GetString("MISSION_TITLE_000", 5));
    }
}
