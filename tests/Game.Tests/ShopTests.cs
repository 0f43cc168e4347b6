/*
 * Drives purchases in the role, equipment and pet windows plus the real-money offers, then reads
 * coins, levels and unlocks back from the save. Each test starts from With, which marks the guided
 * run and five stages as done so the feature locks stay open, then sets the coins. Confirmations
 * go through sends to 60_menu_popup, with a wait before the last show so the result message has
 * printed. Levels are written as a level plus 2, the offset these saves carry.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ShopTests
{
    /// <summary>A save past the first five stages (the feature locks) holding the given coins.</summary>
    static PlayerRun With(int coins, System.Action<UserData> more = null)
    {
        return new PlayerRun().WithSave(d =>
        {
            d.tuto_data[0].istuto = true;
            d.userinfo.Coin = coins;
            // Three stars on stages 0 to 4 clear the five-stage lock.
            for (int i = 0; i < 5; i++) d.stage_data[i].star = 3;
            more?.Invoke(d);
        });
    }

    [Fact]
    public void An_upgrade_bought_with_coins_equal_to_its_price_charges_grants_and_saves()
    {
        // 800 coins is exactly the first training price, so the run ends at 0 coins and level 2.
        var run = With(800).Play("click Role", "click 80_menu_role/Role_0/Button", "send 60_menu_popup Set_Yes", "wait 2", "show");
        Assert.Contains("角色训练成功", run.Output);
        Assert.Equal(0, run.Save().userinfo.Coin);
        Assert.Equal(2 + 2, run.Save().pc_chrinfo[0].level);
    }

    [Fact]
    public void Too_few_coins_charge_nothing()
    {
        // 500 is under that price, so the coins and level 1 stay.
        var run = With(500).Play("click Role", "click 80_menu_role/Role_0/Button", "send 60_menu_popup Set_Yes", "wait 2", "show");
        Assert.Contains("铜钱不足", run.Output);
        Assert.Equal(500, run.Save().userinfo.Coin);
        Assert.Equal(1 + 2, run.Save().pc_chrinfo[0].level);
    }

    [Fact]
    public void No_closes_the_confirm_popup_and_charges_nothing()
    {
        // [1] is the screen with the confirm popup open, [2] the one after No.
        var run = With(50000).Play("click Role", "click 80_menu_role/Role_0/Button", "show", "send 60_menu_popup Set_No", "show");
        string[] screens = run.Output.Split("scene ");
        Assert.Contains("panel popup_obj_2", screens[1]);
        Assert.DoesNotContain("panel popup_obj", screens[2]);
        Assert.Equal(50000, run.Save().userinfo.Coin);
        Assert.Equal(1 + 2, run.Save().pc_chrinfo[0].level);
    }

    [Fact]
    public void A_character_bought_with_coins_is_selected_and_saved_and_trained_when_the_window_is_opened_again()
    {
        // The first confirm buys character 1 and clicking Role_1 selects it. Reopening the window
        // makes the same button train it, and 30000 less both charges leaves 8800.
        var run = With(30000).Play("click Role", "show", "click 80_menu_role/Role_1/Button", "send 60_menu_popup Set_Yes", "click Role_1", "click Exit", "show",
                                   "click Role", "click 80_menu_role/Role_1/Button", "send 60_menu_popup Set_Yes");
        // No level may show as a dash, not even for a character not yet bought.
        Assert.DoesNotContain("LV/LV: -", run.Output);
        Assert.Equal(8800, run.Save().userinfo.Coin);
        Assert.Equal(2 + 2, run.Save().pc_chrinfo[1].level);
        Assert.Equal(1, run.Save().selectchr);
        Assert.Contains("m_img_chr_name: 博卡", run.Output);
    }

    [Fact]
    public void Equipment_levels_up_for_coins_after_the_pet_window_was_closed()
    {
        // Closing the pet window first must not break the equipment upgrade. Item 1 goes from 0 to
        // 1 for 1500 coins, taking 50000 to 48500.
        var run = With(50000).Play("click Pet", "click 82_menu_pet/Exit", "click Equip", "send 81_menu_equip Set_Item_01", "click 81_menu_equip/item_obj_1/Role/06_menu_bottom_endless",
            "send 60_menu_popup Set_Yes", "wait 2", "show");
        Assert.Contains("装备强化成功", run.Output);
        Assert.Contains("item_obj_1/10_main_item_lv_value: 1", run.Output);
        Assert.Equal(48500, run.Save().userinfo.Coin);
        Assert.Equal(1, run.Save().pc_chrinfo[0].item_level[1]);
        // pet_unlock[0] is still 1 plus the offset after the pet window was opened and closed.
        Assert.Equal(1 + 2, run.Save().pet_unlock[0]);
    }

    [Fact]
    public void Equipment_stops_at_level_20()
    {
        // Every character's item 1 sits at 20, the cap, so the confirm charges nothing.
        var run = With(50000, d => { foreach (var c in d.pc_chrinfo) c.item_level[1] = 20; })
            .Play("click Equip", "send 81_menu_equip Set_Item_01", "click 81_menu_equip/item_obj_1/Role/06_menu_bottom_endless", "send 60_menu_popup Set_Yes", "wait 2", "show");
        Assert.Contains("等级已满", run.Output);
        Assert.Equal(50000, run.Save().userinfo.Coin);
        Assert.Equal(20, run.Save().pc_chrinfo[0].item_level[1]);
    }

    [Fact]
    public void A_pet_bought_with_coins_is_selected_and_saved()
    {
        // Set_BuyPet_01 picks pet 1 and the confirm buys it: 20000 less 15000 is 5000, and the pet
        // becomes the selected one.
        var run = With(20000).Play("click Pet", "send 82_menu_pet Set_BuyPet_01", "click 82_menu_pet/Pets_1/Button", "send 60_menu_popup Set_Yes");
        Assert.Equal(5000, run.Save().userinfo.Coin);
        Assert.Equal(1 + 2, run.Save().pet_unlock[1]);
        Assert.Equal(1, run.Save().selectpet);
    }

    [Fact]
    public void Real_money_offers_are_refused_and_grant_nothing()
    {
        // Tries each money offer: shop packs, the gift bag, characters, a pet, an injected pay
        // result and a gateway item.
        var run = With(50000).Play("send 10_menu_top Shop_Coin", "send 24_shop_coin Set_CoinBuy_03", "send 10_menu_top Shop_Joomuck", "send 23_shop_joomuck Set_joomuckBuy_01",
            "click RestrictionsBagBtn", "click 02_GifBag/Get", "click Role", "click 80_menu_role/Role_3/Button", "click 80_menu_role/Role_0/Button", "send 60_menu_popup Set_money",
            "send 60_menu_popup Set_No", "click Exit", "click Pet", "send 82_menu_pet Set_BuyPet_05", "click 82_menu_pet/Pets_5/Button", "send QQMainPanel CallbackGamePay {\"payResult\":9000}",
            "send menu_gateway_shop Set_BuyItem 4");
        // Six offers reach phone billing and are refused in the log. The two sends with arguments
        // are refused by the player before any billing.
        Assert.Equal(6, Regex.Matches(run.Log, "Phone billing: payment refused").Count);
        Assert.Contains("refused: no button here sends CallbackGamePay with an argument to QQMainPanel", run.Output);
        Assert.Contains("refused: no button here sends Set_BuyItem with an argument to menu_gateway_shop", run.Output);
        UserData save = run.Save();
        Assert.Equal(50000, save.userinfo.Coin);
        Assert.Equal(10, save.userinfo.Joom);
        Assert.Equal(0 + 2, save.pc_chrinfo[3].level);
        Assert.Equal(1 + 2, save.pc_chrinfo[0].level);
        // Nothing was bought: coins and stamina are unchanged, character 3 is still at 0 plus the
        // offset, and pet 5 is still -1.
        Assert.Equal(-1, save.pet_unlock[5]);
    }
}
