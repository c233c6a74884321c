/*
 * Registers start-up data with other game managers and builds the world map the first time it is
 * needed. It also fills the in-app purchase catalogue that matches the current build's
 * distribution channel and skin. The class holds no state of its own; each method reads global
 * singletons (GameEnviroment, MapController, PaymentManager, PetManager, UIWindowManager) and
 * pushes data into them. InitPayment picks exactly one branch from the channel string, and for the
 * GooglePlay channel one sub-branch from the skin, so only one set of items is registered per
 * call. CheckMapInit guards on MapController.Instance, so repeat calls while a map exists do
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Static-only helper with no fields, so call order between its methods is set by the callers, not
/// by shared state here.
/// </summary>
public class Initor
{
    /// <summary>
    /// Links four block colours to four pets, one call per pair, in the fixed order purple, green,
    /// blue, yellow. Nothing here checks for an existing mapping, so whether a second call adds
    /// duplicates or overwrites depends entirely on AddPetScoreColorMapping.
    /// </summary>
    public static void InitPetScoreColor()
    {
        // Each colour is paired with a different pet here, so the mapping is one-to-one across
        // these four calls; any other block colour gets no entry from this method.
        PetManager.Singleton.AddPetScoreColorMapping(TBlockColor.Purple, PetEnum.Pet_Anole1);
        PetManager.Singleton.AddPetScoreColorMapping(TBlockColor.Green, PetEnum.Pet_Anole2);
        PetManager.Singleton.AddPetScoreColorMapping(TBlockColor.Blue, PetEnum.Pet_Anole3);
        PetManager.Singleton.AddPetScoreColorMapping(TBlockColor.Yellow, PetEnum.Pet_Anole4);
    }

    /// <summary>
    /// Builds the map and its supporting windows and effects only when no map controller exists
    /// yet. With Instance already set, the whole body is skipped and nothing is refreshed, so it is
    /// cheap to call from several entry points.
    /// </summary>
    public static void CheckMapInit()
    {
        // This null test is the only guard: it makes the method idempotent while a controller is
        // alive, and rebuilds from scratch if Instance has been cleared elsewhere.
        if (MapController.Instance == null)
        {
            // The new object is not stored here; the next lines read MapController.Instance, so
            // they rely on this construction making Instance non-null before Init is reached.
            new CookyMapController();
            // Init runs before ShowMapObj, and both run before the stage checks below, so the
            // controller is set up before its map object is shown or queried.
            MapController.Instance.Init();
            MapController.Instance.ShowMapObj();

            // The returned windows are discarded; these two calls are made only for what
            // GetUIWindow does inside UIWindowManager when a window type is first requested.
            UIWindowManager.Singleton.GetUIWindow<UIStageInfo>();
            UIWindowManager.Singleton.GetUIWindow<UIInGameNotice>();

            // Effect manager setup sits inside the same null guard, so it is triggered only
            // alongside a fresh map build, never on later calls.
            FlyEffectManager.CheckInit();

            // Checked last, after Init and ShowMapObj, so the area-stage query reads a fully
            // set-up controller; when the current stage is not the area's first, the area stages
            // stay as ShowMapObj left them.
            if (MapController.Instance.IsAreaFirstStage())
                MapController.Instance.HideAreaStages();
        }
    }

    /// <summary>
    /// Registers purchasable items with the PaymentManager singleton, choosing one catalogue from
    /// GameEnviroment.Instance.ChannelName and, for GooglePlay, from CurSkin. The arguments to
    /// AddPaymentItem follow one pattern everywhere: an index, a label, an identifier string, a
    /// dollar text, the same price as a float, and a coin count that equals the number in the label
    /// for coin items and is 0 for the rest. Some coin items then get AddMaxHeartCount set to 6 on
    /// their default sub-item.
    /// </summary>
    public static void InitPayment()
    {
        // C# string == is an ordinal, case-sensitive comparison, so a channel name differing only
        // in case falls through to the final else branch.
        if (GameEnviroment.Instance.ChannelName == "AE")
        {
            // This branch and the third channel branch never assign PayingMethod, so
            // PaymentManager keeps whatever value it already held; only the MG, GooglePlay and
            // default branches set it.
            PaymentManager.PaymentItem paymentItem;

            // The fourth argument is an empty string in this branch, while every other branch
            // passes a dollar text that matches the float price, for example "$0.99" with 0.99f.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "MelraRel.ComeOnCooky.StartPackage", "", 0.99f, 0);

            // Indices 0 to 4 are used here, five items in total: a starter item with 0 coins, then
            // coin tiers of 100, 550, 1100 and 2400.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "MelraRel.ComeOnCooky.100CoinsPackage", "", 0.99f, 100);
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "550 gold coins", "MelraRel.ComeOnCooky.550CoinsPackage", "", 4.99f, 550);
            // The heart setting is applied to the item returned on the previous line, so each such
            // line must stay right after its own AddPaymentItem; moving it would attach the value
            // to a different item. Here tiers 2, 3 and 4 get it, and tier 1 does not.
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1100 gold coins", "MelraRel.ComeOnCooky.1100CoinsPackage", "", 9.99f, 1100);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "2400 gold coins", "MelraRel.ComeOnCooky.2400CoinsPackage", "", 19.99f, 2400);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
        }
        else if (GameEnviroment.Instance.ChannelName == "MG")
        {
            // MG is the only branch that selects PurchaseMethod.WP_MG; it is set before any item
            // is added.
            PaymentManager.GetInstance().PayingMethod = PurchaseMethod.WP_MG;
            PaymentManager.PaymentItem paymentItem;

            // This branch passes identifier strings with a different shape from the dotted ones
            // used elsewhere; they are passed through as given.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "2740B32594DD376", "$0.99", 0.99f, 0);

            paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "92D3564934F3974", "$0.99", 0.99f, 100);
            // Unlike the first branch, tier 2 here has no heart line; the value 6 starts at index
            // 3 and runs through index 6.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "600 gold coins", "250AC1B83C22DC0", "$4.99", 4.99f, 600);
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1300 gold coins", "DB9C940E56140FA", "$9.99", 9.99f, 1300);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "2900 gold coins", "9977BC9BC24912F", "$19.99", 19.99f, 2900);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            // This branch has seven items, indices 0 to 6, and its coin counts (600, 1300, 2900,
            // 6000) are higher than the first branch's at matching prices.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6000 gold coins", "FA8875B495C01C9", "$39.99", 39.99f, 6000);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            // The top tier gives 16000 coins for 74.00; the 0.99 tier gives 100, so coins per unit
            // of price rise from about 101 to about 216.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "16000 gold coins", "E568C4605F0A292", "$74.00", 74.00f, 16000);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
        }
        else if (GameEnviroment.Instance.ChannelName == "Android_Apus")
        {
            // This branch keeps the same five-item layout and the same coin counts and heart
            // settings as the first branch, but passes dollar texts and dotted identifiers.
            PaymentManager.PaymentItem paymentItem;

            paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.landetro.cooky.starterpack", "$0.99", 0.99f, 0);

            paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.landetro.cooky.100Coins", "$0.99", 0.99f, 100);
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "550 gold coins", "com.landetro.cooky.550Coins", "$4.99", 4.99f, 550);
            // As in the first branch, hearts are set on tiers 2, 3 and 4 only.
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1100 gold coins", "com.landetro.cooky.1100Coins", "$9.99", 9.99f, 1100);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "2400 gold coins", "com.landetro.cooky.2400Coins", "$19.99", 19.99f, 2400);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
        }
        else if (GameEnviroment.Instance.ChannelName == "GooglePlay")
        {
            // PayingMethod is set to Unity_IAP before the skin is examined, so it is set even when
            // no skin branch below matches and no items get added.
            PaymentManager.GetInstance().PayingMethod = PurchaseMethod.Unity_IAP;
            PaymentManager.PaymentItem paymentItem;

            // Only the listed skins add items; any other CurSkin value leaves this channel with an
            // empty catalogue from this method.
            if (GameEnviroment.Instance.CurSkin == SkinName.CookieCrush)
            {
                // Every skin branch here uses the same index layout: 0 is the starter item, 1 to 6
                // are coin tiers, and 7 to 15 are packs with 0 coins, sixteen items in all.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.landetro.cookiecrush.starterpack", "$0.99", 0.99f, 0);

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.landetro.cookiecrush.coins100", "$0.99", 0.99f, 100);
                // For most skins the coin tiers are 100, 700, 1450, 3000, 6200 and 18000, at 0.99,
                // 4.99, 9.99, 19.99, 39.99 and 99.99.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.landetro.cookiecrush.coins600", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.landetro.cookiecrush.coins1300", "$9.99", 9.99f, 1450);
                // Hearts are set on indices 3 to 6 only; indices 1 and 2 get no heart value.
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.landetro.cookiecrush.coins2900", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.landetro.cookiecrush.coins6000", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.landetro.cookiecrush.coins16000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                // Pack labels end in a number equal to the float price rounded up to whole
                // dollars, for example Economy_Pack_5 at 4.99 and Level_Pack_30 at 29.99. Their
                // last argument is 0, so any reward comes from elsewhere, not from the coin count.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.landetro.cookiecrush.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.landetro.cookiecrush.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.landetro.cookiecrush.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.landetro.cookiecrush.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.landetro.cookiecrush.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.landetro.cookiecrush.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.landetro.cookiecrush.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.landetro.cookiecrush.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.landetro.cookiecrush.pack11", "$0.99", 0.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.CandyWorld)
            {
                // This skin repeats the same sixteen-item layout, prices, coin counts and heart
                // settings as the first skin; only the identifier strings differ.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.lorrofen.candyworld.starterpack", "$0.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.lorrofen.candyworld.coins100", "$0.99", 0.99f, 100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.lorrofen.candyworld.coins600", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.lorrofen.candyworld.coins1300", "$9.99", 9.99f, 1450);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.lorrofen.candyworld.coins2900", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.lorrofen.candyworld.coins6000", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.lorrofen.candyworld.coins16000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.lorrofen.candyworld.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.lorrofen.candyworld.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.lorrofen.candyworld.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.lorrofen.candyworld.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.lorrofen.candyworld.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.lorrofen.candyworld.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.lorrofen.candyworld.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.lorrofen.candyworld.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.lorrofen.candyworld.pack11", "$0.99", 0.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.DessertCrush)
            {
                // This skin is the only one that also looks at EditorChannel: GooglePlay there
                // picks one identifier set, and any other value picks a second. Both sets share
                // labels, prices and coin counts.
                if (GameEnviroment.Instance.EditorChannel == Channel.GooglePlay)
                {
                    // Identifiers in this set and the next end in the coin count itself, for
                    // example coins700 for 700 coins.
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.gardetec.sweet.candy.cookie.starterpack", "$0.99", 0.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.gardetec.sweet.candy.cookie.coins100", "$0.99", 0.99f, 100);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.gardetec.sweet.candy.cookie.coins700", "$4.99", 4.99f, 700);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.gardetec.sweet.candy.cookie.coins1450", "$9.99", 9.99f, 1450);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.gardetec.sweet.candy.cookie.coins3000", "$19.99", 19.99f, 3000);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.gardetec.sweet.candy.cookie.coins6200", "$39.99", 39.99f, 6200);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.gardetec.sweet.candy.cookie.coins18000", "$99.99", 99.99f, 18000);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.gardetec.sweet.candy.cookie.pack3", "$.99", 0.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.gardetec.sweet.candy.cookie.pack4", "$4.99", 4.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.gardetec.sweet.candy.cookie.pack5", "$9.99", 9.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.gardetec.sweet.candy.cookie.pack6", "$29.99", 29.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.gardetec.sweet.candy.cookie.pack7", "$4.99", 4.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.gardetec.sweet.candy.cookie.pack8", "$14.99", 14.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.gardetec.sweet.candy.cookie.pack9", "$29.99", 29.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.gardetec.sweet.candy.cookie.pack10", "$49.99", 49.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.gardetec.sweet.candy.cookie.pack11", "$0.99", 0.99f, 0);
                }
                else
                {
                    // The fallback set mirrors the one above index for index, so switching
                    // EditorChannel changes only the identifier strings sent to PaymentManager.
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.zalletor.candy.cookie.free.starterpack", "$0.99", 0.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.zalletor.candy.cookie.free.coins100", "$0.99", 0.99f, 100);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.zalletor.candy.cookie.free.coins700", "$4.99", 4.99f, 700);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.zalletor.candy.cookie.free.coins1450", "$9.99", 9.99f, 1450);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.zalletor.candy.cookie.free.coins3000", "$19.99", 19.99f, 3000);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.zalletor.candy.cookie.free.coins6200", "$39.99", 39.99f, 6200);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.zalletor.candy.cookie.free.coins18000", "$99.99", 99.99f, 18000);
                    paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.zalletor.candy.cookie.free.pack3", "$.99", 0.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.zalletor.candy.cookie.free.pack4", "$4.99", 4.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.zalletor.candy.cookie.free.pack5", "$9.99", 9.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.zalletor.candy.cookie.free.pack6", "$29.99", 29.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.zalletor.candy.cookie.free.pack7", "$4.99", 4.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.zalletor.candy.cookie.free.pack8", "$14.99", 14.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.zalletor.candy.cookie.free.pack9", "$29.99", 29.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.zalletor.candy.cookie.free.pack10", "$49.99", 49.99f, 0);
                    paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.zalletor.candy.cookie.free.pack11", "$0.99", 0.99f, 0);
                }
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.CookieBlast)
            {
                // Same layout and numbers as the other standard skins; identifiers carry the coin
                // count, as in the branch above.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.lorrofen.cookieblast.starterpack", "$0.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.lorrofen.cookieblast.coins100", "$0.99", 0.99f, 100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.lorrofen.cookieblast.coins700", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.lorrofen.cookieblast.coins1450", "$9.99", 9.99f, 1450);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.lorrofen.cookieblast.coins3000", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.lorrofen.cookieblast.coins6200", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.lorrofen.cookieblast.coins18000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.lorrofen.cookieblast.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.lorrofen.cookieblast.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.lorrofen.cookieblast.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.lorrofen.cookieblast.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.lorrofen.cookieblast.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.lorrofen.cookieblast.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.lorrofen.cookieblast.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.lorrofen.cookieblast.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.lorrofen.cookieblast.pack11", "$0.99", 0.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.FishCrush)
            {
                // Identical structure again, sixteen items with hearts on indices 3 to 6.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.lorrofen.fishcrush.starterpack", "$0.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.lorrofen.fishcrush.coins100", "$0.99", 0.99f, 100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.lorrofen.fishcrush.coins700", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.lorrofen.fishcrush.coins1450", "$9.99", 9.99f, 1450);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.lorrofen.fishcrush.coins3000", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.lorrofen.fishcrush.coins6200", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.lorrofen.fishcrush.coins18000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.lorrofen.fishcrush.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.lorrofen.fishcrush.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.lorrofen.fishcrush.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.lorrofen.fishcrush.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.lorrofen.fishcrush.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.lorrofen.fishcrush.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.lorrofen.fishcrush.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.lorrofen.fishcrush.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.lorrofen.fishcrush.pack11", "$0.99", 0.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.JewelMania)
            {
                // This skin breaks the shared price pattern: the starter item costs 1.99, and the
                // coin tiers run 500, 1100, 2400, 6500, 15000 and 32000 at prices up to 199.99.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.jewel.mania.crush.pop.free.starterpack", "$1.99", 1.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "500 gold coins", "com.jewel.mania.crush.pop.free.coins500", "$4.99", 4.99f, 500);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "1100 gold coins", "com.jewel.mania.crush.pop.free.coins1100", "$9.99", 9.99f, 1100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "2400 gold coins", "com.jewel.mania.crush.pop.free.coins2400", "$19.99", 19.99f, 2400);
                // Hearts still start at index 3 here, which in this skin is the 2400-coin tier
                // rather than 1450.
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "6500 gold coins", "com.jewel.mania.crush.pop.free.coins6500", "$49.99", 49.99f, 6500);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "15000 gold coins", "com.jewel.mania.crush.pop.free.coins15000", "$99.99", 99.99f, 15000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "32000 gold coins", "com.jewel.mania.crush.pop.free.coins32000", "$199.99", 199.99f, 32000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                // Pack suffixes still follow the rounded price rule at these higher prices, for
                // example Super_Valuable_5 at 4.99 and Limited_Luxury_99 at 99.99, with
                // Step_Pack_2 at 1.99.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_5", "com.jewel.mania.crush.pop.free.pack3", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_10", "com.jewel.mania.crush.pop.free.pack4", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_20", "com.jewel.mania.crush.pop.free.pack5", "$19.99", 19.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_50", "com.jewel.mania.crush.pop.free.pack6", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_10", "com.jewel.mania.crush.pop.free.pack7", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_30", "com.jewel.mania.crush.pop.free.pack8", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_50", "com.jewel.mania.crush.pop.free.pack9", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_99", "com.jewel.mania.crush.pop.free.pack10", "$99.99", 99.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_2", "com.jewel.mania.crush.pop.free.pack11", "$1.99", 1.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.CandyMania)
            {
                // Back to the standard layout and prices used by most skins.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.candy.cookie.mania.free.starterpack", "$0.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.candy.cookie.mania.free.coins100", "$0.99", 0.99f, 100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.candy.cookie.mania.free.coins700", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.candy.cookie.mania.free.coins1450", "$9.99", 9.99f, 1450);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.candy.cookie.mania.free.coins3000", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.candy.cookie.mania.free.coins6200", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.candy.cookie.mania.free.coins18000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.candy.cookie.mania.free.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.candy.cookie.mania.free.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.candy.cookie.mania.free.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.candy.cookie.mania.free.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.candy.cookie.mania.free.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.candy.cookie.mania.free.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.candy.cookie.mania.free.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.candy.cookie.mania.free.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.candy.cookie.mania.free.pack11", "$0.99", 0.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.JellyJam)
            {
                // Standard sixteen-item layout with identifiers ending in the coin count.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.landetro.jelly.jam.candy.starterpack", "$0.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.landetro.jelly.jam.candy.coins100", "$0.99", 0.99f, 100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.landetro.jelly.jam.candy.coins700", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.landetro.jelly.jam.candy.coins1450", "$9.99", 9.99f, 1450);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.landetro.jelly.jam.candy.coins3000", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.landetro.jelly.jam.candy.coins6200", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.landetro.jelly.jam.candy.coins18000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.landetro.jelly.jam.candy.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.landetro.jelly.jam.candy.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.landetro.jelly.jam.candy.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.landetro.jelly.jam.candy.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.landetro.jelly.jam.candy.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.landetro.jelly.jam.candy.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.landetro.jelly.jam.candy.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.landetro.jelly.jam.candy.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.landetro.jelly.jam.candy.pack11", "$0.99", 0.99f, 0);
            }
            else if (GameEnviroment.Instance.CurSkin == SkinName.FarmCrush)
            {
                // Last skin branch; same layout, and nothing follows it, so unmatched skins add no
                // items.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.landetro.farm.crush.candy.starterpack", "$0.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.landetro.farm.crush.candy.coins100", "$0.99", 0.99f, 100);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.landetro.farm.crush.candy.coins700", "$4.99", 4.99f, 700);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.landetro.farm.crush.candy.coins1450", "$9.99", 9.99f, 1450);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.landetro.farm.crush.candy.coins3000", "$19.99", 19.99f, 3000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.landetro.farm.crush.candy.coins6200", "$39.99", 39.99f, 6200);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.landetro.farm.crush.candy.coins18000", "$99.99", 99.99f, 18000);
                paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;

                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable_1", "com.landetro.farm.crush.candy.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack_5", "com.landetro.farm.crush.candy.pack4", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack_10", "com.landetro.farm.crush.candy.pack5", "$9.99", 9.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack_30", "com.landetro.farm.crush.candy.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Limited_Valuable_5", "com.landetro.farm.crush.candy.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Limited_Need_15", "com.landetro.farm.crush.candy.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Limited_Fans_30", "com.landetro.farm.crush.candy.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Limited_Luxury_50", "com.landetro.farm.crush.candy.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack_1", "com.landetro.farm.crush.candy.pack11", "$0.99", 0.99f, 0);
            }
        }
        else
        {
            // Any channel string not matched above lands here, including the empty string, and
            // also selects Unity_IAP.
            PaymentManager.GetInstance().PayingMethod = PurchaseMethod.Unity_IAP;
            PaymentManager.PaymentItem paymentItem;
            // Identifiers in this branch put the coin count before the word, for example 100coins,
            // unlike the skin branches.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(0, "starter package", "com.landetro.cookie.starterpack", "$0.99", 0.99f, 0);

            paymentItem = PaymentManager.GetInstance().AddPaymentItem(1, "100 gold coins", "com.landetro.cookie.100coins", "$0.99", 0.99f, 100);
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(2, "700 gold coins", "com.landetro.cookie.700coins", "$4.99", 4.99f, 700);
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(3, "1450 gold coins", "com.landetro.cookie.1450coins", "$9.99", 9.99f, 1450);
            // Coin tiers match the standard skins, 100 to 18000, with hearts on indices 3 to 6.
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(4, "3000 gold coins", "com.landetro.cookie.3000coins", "$19.99", 19.99f, 3000);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(5, "6200 gold coins", "com.landetro.cookie.6200coins", "$39.99", 39.99f, 6200);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(6, "18000 gold coins", "com.landetro.cookie.18000coins", "$99.99", 99.99f, 18000);
            paymentItem.GetDefaultSubItem().AddMaxHeartCount = 6;
            // Most pack items are added only when OpenGift is true; with it false, the catalogue
            // holds indices 0 to 6 plus index 9.
            if (GameEnviroment.Instance.OpenGift)
            {

                // Labels in this branch carry no price suffix, and the limited group is labelled
                // Mega_ here instead of Limited_.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(7, "Super_Valuable", "com.landetro.cookie.pack3", "$.99", 0.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(8, "Economy_Pack", "com.landetro.cookie.pack4", "$4.99", 4.99f, 0);
                // Index 9 is skipped inside this block, so the indices added here are 7, 8 and 10
                // to 15.
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(10, "Level_Pack", "com.landetro.cookie.pack6", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(11, "Mega_Valuable", "com.landetro.cookie.pack7", "$4.99", 4.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(12, "Mega_Need", "com.landetro.cookie.pack8", "$14.99", 14.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(13, "Mega_Fans", "com.landetro.cookie.pack9", "$29.99", 29.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(14, "Mega_Luxury", "com.landetro.cookie.pack10", "$49.99", 49.99f, 0);
                paymentItem = PaymentManager.GetInstance().AddPaymentItem(15, "Step_Pack", "com.landetro.cookie.pack11", "$0.99", 0.99f, 0);
            }

            // Index 9 is added after the OpenGift block and outside it, so it is registered
            // whether the flag is set or not, and it is always the last AddPaymentItem call in
            // this branch.
            paymentItem = PaymentManager.GetInstance().AddPaymentItem(9, "Heart_Pack", "com.landetro.cookie.pack5", "$9.99", 9.99f, 0);
        }
    }
}
