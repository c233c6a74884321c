/*
 * Checks the payment catalogue, store purchases and config-driven settings across channels and
 * skins. Each test restarts the host with an edit to the environment, then reads the payment
 * manager's item list, its paying method, or the store and wait windows. Purchases end through the
 * channel binding's success, failure or cancel callbacks, or through the in-app purchase path
 * failing on its own. The wait window is shown when a buy starts and hidden when it ends.
 */
using System.Globalization;
using System.Linq;
using Xunit;

public class PaymentTests
{
    private static PaymentManager.PaymentItem Item(int id)
    {
        // Single throws unless exactly one catalogue item has this id, so a duplicate or missing
        // id fails the test at the lookup.
        return PaymentManager.GetInstance().Items.Single(p => p.Id == id);
    }

    [Fact]
    public void CatalogueIsTheChannelsOrTheGooglePlaySkins()
    {
        // The channel named here gets a seven-item catalogue, ids 0 to 6, with a heart bonus of 6
        // on items 3 to 6 only.
        Host.Start(e => e.ChannelName = "MG");
        Assert.Equal(PurchaseMethod.WP_MG, PaymentManager.GetInstance().PayingMethod);
        Assert.Equal(Enumerable.Range(0, 7), PaymentManager.GetInstance().Items.Select(p => p.Id));
        Assert.Equal("DB9C940E56140FA", Item(3).ProductId);
        Assert.Equal("$74.00", Item(6).PriceStr);
        Assert.Equal(16000, Item(6).Coins);
        Assert.Equal(new[] { 0, 0, 0, 6, 6, 6, 6 }, PaymentManager.GetInstance().Items.Select(p => p.GetDefaultSubItem().AddMaxHeartCount));

        // A store channel with a skin switches to the in-app purchase method and that skin's
        // sixteen items; the skin also sets the client version number.
        Host.Start(e => { e.ChannelName = "GooglePlay"; e.CurSkin = SkinName.JewelMania; });
        Assert.Equal(PurchaseMethod.Unity_IAP, PaymentManager.GetInstance().PayingMethod);
        Assert.Equal(Enumerable.Range(0, 16), PaymentManager.GetInstance().Items.Select(p => p.Id));
        Assert.Equal("com.jewel.mania.crush.pop.free.coins500", Item(1).ProductId);
        Assert.Equal(4.99f, Item(1).Price);
        Assert.Equal(500, Item(1).Coins);
        Assert.Equal(0, Item(2).GetDefaultSubItem().AddMaxHeartCount);
        Assert.Equal(6, Item(3).GetDefaultSubItem().AddMaxHeartCount);
        Assert.Equal(143151, CustomConfig.clientVersionNumber);
    }

    [Fact]
    public void MGStoreBuyPaidByTheAppCreditsTheBranchsItemAndCallbacksEndTheWait()
    {
        Host.Start(e => e.ChannelName = "MG");
        UIWait wait = UIWindowManager.Singleton.GetUIWindow<UIWait>();

        LoginState.Instance.PopUpStoreUI(UIStore.StoreTab.COIN);
        // Buying item 3 shows the wait window until the binding reports back.
        Host.Click("UIStore/Item3/BuyBtn");
        Assert.True(wait.Visible);
        // Success for item 3's product id credits 1300 coins, raises the max hearts to 6 and hides
        // the wait.
        WP_MGBinding.GetInstance().OnPaySuc("DB9C940E56140FA");
        Assert.Equal(1300, PaymentManager.GetInstance().Coins);
        Assert.Equal(6, HeartManager.MaxHeartCount);
        Assert.False(wait.Visible);

        // A product id not in this catalogue credits nothing.
        WP_MGBinding.GetInstance().OnPaySuc("com.landetro.cookie.100coins");
        Assert.Equal(1300, PaymentManager.GetInstance().Coins);

        // Failure and cancel each hide the wait window again.
        wait.ShowWindow();
        WP_MGBinding.GetInstance().OnPayFailed();
        Assert.False(wait.Visible);
        wait.ShowWindow();
        WP_MGBinding.GetInstance().OnPayCanceled();
        Assert.False(wait.Visible);
    }

    [Fact]
    public void StoreOpenedFromTheLuckyDrawListsTheCoinPacksAndABuyEndsUnpaid()
    {
        // 30 coins is below the 35-coin draw price, so the draw button opens the store instead.
        Host.Start(e => e.ChannelName = "MG", Host.Saved("Coins=30"));
        LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIActivityDraw>());
        Host.Click("UIActivityDraw/DrawTrans/DrawBtn");
        Assert.Equal("100 gold coins", Host.Find<UILabel>("UIStore/Item1/Name").text);
        Assert.Equal("$74.00", Host.Find<UILabel>("UIStore/Item6/Price").text);
        // Items 1 and 6 are listed on the coin tab, but item 0 isn't.
        Assert.Null(Host.Find<UILabel>("UIStore/Item0/Name"));

        Host.Click("UIStore/Item2/BuyBtn");
        UIWait wait = UIWindowManager.Singleton.GetUIWindow<UIWait>();
        Assert.True(wait.Visible);
        // With no payment callback, the wait closes within a second and no coins are added.
        Host.Wait(1f);
        Assert.False(wait.Visible);
        Assert.Equal(30, PaymentManager.GetInstance().Coins);
        Host.Click("UIStore/Close");
        Assert.False(UIWindowManager.Singleton.GetUIWindow<UIStore>().Visible);
    }

    [Fact]
    public void UnityIAPBuyFailsOnTheNextFrameAndAChannelWithoutBindingFailsAtOnce()
    {
        Host.Start();
        UIWait wait = UIWindowManager.Singleton.GetUIWindow<UIWait>();
        // The default start uses in-app purchase: the wait shows, then the purchase fails by the
        // next frame.
        PaymentManager.GetInstance().Purchase(Item(3));
        Assert.True(wait.Visible);
        Host.Wait(0.1f);
        Assert.False(wait.Visible);

        // A channel with no binding fails within the same call: the wait shown just before is
        // hidden and coins stay 0.
        Host.Start(e => e.ChannelName = "AE");
        wait = UIWindowManager.Singleton.GetUIWindow<UIWait>();
        wait.ShowWindow();
        PaymentManager.GetInstance().Purchase(Item(3));
        Assert.False(wait.Visible);
        Assert.Equal(0, PaymentManager.GetInstance().Coins);
    }

    [Fact]
    public void SettingsComeFromTheConfigFiles()
    {
        // Values come from the skin's and channel's config files; the GA version differs with and
        // without the editor channel.
        Host.Start(e => { e.CurSkin = SkinName.CandyWorld; e.EditorChannel = Channel.GooglePlay; });
        Assert.Equal(25, CustomConfig.OpenLuckyDrawStage);
        Assert.Equal(2, CustomConfig.GuideRewards.Count);
        Assert.Equal(PurchasedItem.ItemDrawChance, CustomConfig.GuideRewards[1].Items[0].ItemId);
        Assert.Equal(new[] { 100, 700, 1450, 3000, 6200, 18000 }, CustomConfig.CoinBase);
        Assert.Equal(50, CustomConfig.CoinExtra[1]);
        Assert.Equal(new[] { 120.5f, 260f }, CapsConfig.MapAreaEndPoszArray);
        Assert.Equal("7.00.3151", CustomConfig.GAVersion);

        Host.Start(e => e.CurSkin = SkinName.CandyWorld);
        Assert.Equal("1.0.3115", CustomConfig.GAVersion);

        // A device whose culture writes decimals with a comma reads the same values.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A culture with a comma decimal separator and a dot group separator; the map area
        // positions must still read as 120.5 and 260. The culture is restored in finally so later
        // tests on this thread parse normally.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Host.Start();
            Assert.Equal(new[] { 120.5f, 260f }, CapsConfig.MapAreaEndPoszArray);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ConsumeCoinsRefusesAndKeepsTheCoinsWhenShort()
    {
        Host.Start(null, Host.Saved("Coins=30"));
        // Taking 35 of 30 is refused with the balance untouched; taking exactly the balance is
        // allowed and leaves 0.
        Assert.False(PaymentManager.GetInstance().ConsumeCoins(35));
        Assert.Equal(30, PaymentManager.GetInstance().Coins);
        Assert.True(PaymentManager.GetInstance().ConsumeCoins(30));
        Assert.Equal(0, PaymentManager.GetInstance().Coins);
    }

    [Fact]
    public void FallbackRegistersGiftPacksOnlyWithOpenGiftAndItemNineAlways()
    {
        // Without the gift option, only the base items 0 to 6 and item 9 are registered; with it,
        // the list grows to 16 and item 9 still comes last.
        Host.Start(e => e.OpenGift = false);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 9 }, PaymentManager.GetInstance().Items.Select(p => p.Id));

        Host.Start();
        Assert.Equal(16, PaymentManager.GetInstance().Items.Count);
        Assert.Equal(9, PaymentManager.GetInstance().Items.Last().Id);
    }

    [Fact]
    public void DessertCrushPicksItsProductIdsByEditorChannel()
    {
        // Same skin and store channel: the editor channel alone selects the product id set and the
        // version number.
        Host.Start(e => { e.ChannelName = "GooglePlay"; e.CurSkin = SkinName.DessertCrush; e.EditorChannel = Channel.GooglePlay; });
        Assert.Equal("com.gardetec.sweet.candy.cookie.starterpack", Item(0).ProductId);

        Host.Start(e => { e.ChannelName = "GooglePlay"; e.CurSkin = SkinName.DessertCrush; e.EditorChannel = Channel.TalentWalker; });
        Assert.Equal("com.zalletor.candy.cookie.free.starterpack", Item(0).ProductId);
        Assert.Equal(683, CustomConfig.clientVersionNumber);
    }

    [Fact]
    public void EmptyGuideRewardsAreDroppedAndAMissingCoinBaseKeepsTheOldArray()
    {
        Host.Start();
        int[] coinBase = CustomConfig.CoinBase;
        // Clearing first means the count afterwards comes only from the config below.
        CustomConfig.GuideRewards.Clear();

        // Splitting on the bar gives Gold:1, an empty entry, Gold:2 and another empty entry; the
        // empties are dropped, leaving values 1 and 2.
        CustomConfig.Init(new ConfigOperator("GuideRewards=Gold:1||Gold:2|"));
        CustomConfig.InitBuildConfig(new ConfigOperator("CoinExtra=1,2"));

        Assert.Equal(new[] { 1, 2 }, CustomConfig.GuideRewards.Select(r => r.Items[0].Value));
        // No CoinBase key leaves the same array instance in place, while CoinExtra is replaced by
        // 1, 2.
        Assert.Same(coinBase, CustomConfig.CoinBase);
        Assert.Equal(new[] { 1, 2 }, CustomConfig.CoinExtra);
    }
}
