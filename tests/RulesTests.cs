/*
 * Checks, one at a time, the rules the jobs rest on: pot prices, buying locked pots and gallery
 * slots, slot reservation, the order the stages demand, the firing window, popping the menu stack,
 * the kneading crossfade, paid bundles, sound limits and the painting and selling choices. As in
 * JobTests, each test starts from a fresh first launch with 0 coins and sets GameConstants flags
 * or coins directly to reach a single branch. A failed purchase is usually followed by adding just
 * enough coins and trying again, so both sides of the coin check run.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RulesTests : GameTest
{
    [Fact]
    public void PotValueSumsPotPatternAndColourAndNoneIsWorthNothing()
    {
        // Pot 8, pattern 9 and colour 9 sum to 1200; 50 in all three, the value an emptied slot
        // gets, is worth 0.
        Assert.Equal(1200, Manager.CalculatePotValue(8, 9, 9));
        Assert.Equal(0, Manager.CalculatePotValue(50, 50, 50));
    }

    [Fact]
    public void LockedPotIsBoughtOnlyWithEnoughCoins()
    {
        GameConstants.Instance.Dough_Already_Made = true;
        OpenStage(2);
        Run("PotMakingPanel OnSelectedPotClicked Pot3", "PotMakingPanel OnConfirmPurchaseNoButtonClicked");
        Assert.Null(Find<PotMakingPanel>("PotMakingPanel").selectedPot);
        Assert.False(IsActive("PurchaseConfirmationPopUp"));

        Run("PotMakingPanel OnSelectedPotClicked Pot3");
        Assert.Equal("Do You Want To Purchae This Pots For 200 Coins ?", Find<UILabel>("PurchasePotLabel").text);
        // With 0 coins the 200-coin purchase fails: the pot stays locked, its made pot stays
        // hidden and no coins are taken.
        Run("PotMakingPanel OnConfirmPurchaseYesButtonClicked");
        Assert.True(IsActive("NotEnoughCoinsPopUp"));
        Assert.True(Find<LockUnlockItem>("Pot3").isLocked);
        Assert.False(IsActive("MadePot3"));
        Assert.Equal(0, Coins);
        Run("PotMakingPanel OnGetCoinsButtonClicked");
        Assert.Equal("StorePanel", State);

        Run("StorePanel OnCrossButtonClicked");
        // 250 coins cover the price and leave 50 (250 - 200); the pot unlocks, its lock image
        // hides, it becomes the made pot and Selected_Pot_ID becomes 3.
        Manager.player.UpdatePlayerScore(250);
        Run("PotMakingPanel OnSelectedPotClicked Pot3", "PotMakingPanel OnConfirmPurchaseYesButtonClicked");
        // scrollViewPots is zero-based, so index 2 is Pot3.
        LockUnlockItem pot = Find<PotMakingPanel>("PotMakingPanel").scrollViewPots[2];
        Assert.Equal(50, Coins);
        Assert.False(pot.isLocked || pot.lock_image.activeSelf);
        Assert.True(IsActive("MadePot3"));
        Assert.Equal(3, GameConstants.Instance.Selected_Pot_ID);
    }

    [Fact]
    public void PotMakingAsksForDoughFirstOrOffersToDiscardAMadePot()
    {
        OpenStage(2);
        Assert.True(IsActive("MakeDoughFirstPopUp"));
        Run("PotMakingPanel OnMakeDoughOkButtonClicked");
        Assert.Equal("MapScreenPanel", State);

        // With both flags set, re-entering the stage offers to discard the made pot, and
        // discarding leads on to pot selection.
        GameConstants.Instance.Dough_Already_Made = true;
        GameConstants.Instance.Pot_Already_Made = true;
        Run("MapScreenPanel LevelButtonClicked Level02");
        Assert.True(IsActive("PotAlreadyMadePopUp"));
        Run("PotMakingPanel OnDiscardButtonClicked");
        Assert.False(GameConstants.Instance.Pot_Already_Made);
        Assert.False(IsActive("PotAlreadyMadePopUp"));
        Assert.True(IsActive("SelectPotPopUp"));
    }

    [Fact]
    public void LockedGallerySlotIsBoughtOnlyWithEnoughCoinsAndThenHoldsAPot()
    {
        OpenStage(4);
        Run("Slot4 OnClick");
        Assert.Equal("Do You Want To Purchae This Slot For 500 Coins ?", Find<UILabel>("PurchaseSlotLabel").text);
        Run("PotPaintingPanel OnSlotPurchaseYesButtonClicked");
        Assert.True(IsActive("NotEnoughCoinsPopUp"));
        Assert.True(Find<CeramicPot>("Slot4").isLocked);
        Assert.Equal(0, Coins);

        Manager.player.UpdatePlayerScore(500);
        // Three reservations take slots 0 to 2, the only free ones on a first launch, which fills
        // the gallery; buying slot 4 with exactly 500 coins leaves 0 coins and makes index 3 the
        // next free slot.
        for (int i = 0; i < 3; i++)
            Manager.GetNextAvailableSlot();
        Assert.False(Manager.CheckForAvailableSlot());
        Run("Slot4 OnClick", "PotPaintingPanel OnSlotPurchaseYesButtonClicked");
        Assert.False(Find<CeramicPot>("Slot4").isLocked);
        Assert.Equal(0, Coins);
        Assert.True(Manager.CheckForAvailableSlot());
        Assert.Equal(3, Manager.GetNextAvailableSlot());
    }

    [Fact]
    public void SlotsAreReservedInTurnAndAFullGalleryBlocksFiring()
    {
        // Each call reserves the next free slot in turn: after 0 and 1 a slot is still free, after
        // 2 none is, and a further call returns 0.
        Assert.Equal(0, Manager.GetNextAvailableSlot());
        Assert.Equal(1, Manager.GetNextAvailableSlot());
        Assert.True(Manager.CheckForAvailableSlot());
        Assert.Equal(2, Manager.GetNextAvailableSlot());
        Assert.False(Manager.CheckForAvailableSlot());
        Assert.Equal(0, Manager.GetNextAvailableSlot());

        GameConstants.Instance.Pot_Already_Made = true;
        OpenStage(3);
        Assert.Equal("NoSpaceInGalleryPopUp", State);
        Run("NoSpaceInGalleryPopUp OnOkButtonClicked");
        Assert.Equal("MapScreenPanel", State);
    }

    [Fact]
    public void FiringWithoutAMadePotShowsThePopUp()
    {
        // Without a made pot the firing stage shows the no-pot popup and loads no raw pot texture.
        OpenStage(3);
        Assert.True(IsActive("NoPotPopUp"));
        Assert.Null(Find<UITexture>("RawPot").mainTexture);
    }

    [Fact]
    public void BellowsStopIsJudgedByTheSuccessWindow()
    {
        GameConstants.Instance.Pot_Already_Made = true;
        GameConstants.Instance.Selected_Pot_ID = 5;
        OpenStage(3);

        // Baked pot still at 0.85 or less: nothing is judged, the bellows stay usable.
        Run("Bellow OnClick", "frames 100", "Bellow OnClick");
        // A stop at 100 frames judges nothing: no popup appears, the bellows collider stays
        // enabled and the red oven overlay stays at alpha 0.
        Assert.False(IsActive("PotBakeSuccessPopUp") || IsActive("PotBakeFailurePopUp"));
        Assert.True(GameObject.Find("Bellow").collider.enabled);
        Assert.Equal(0, Find<UITexture>("RedOven").alpha);

        // The cracked pot past 0.2: too late.
        Run("PotBakingPanel OnDiscardButtonClicked", "Bellow OnClick", "frames 150", "Bellow OnClick");
        Assert.True(IsActive("PotBakeFailurePopUp"));
        Assert.False(GameObject.Find("Bellow").collider.enabled);

        // Never stopped: the pot breaks.
        Run("PotBakingPanel OnDiscardButtonClicked", "Bellow OnClick", "frames 260");
        // Left running for 260 frames the pot breaks: the broken pot shows, the cracked pot does
        // not, and slot 0 stays at 50.
        Assert.True(IsActive("BrokenPot") && IsActive("PotBakeFailurePopUp"));
        Assert.False(IsActive("CrackedPot"));
        Assert.Equal(50, DataProvider.GetGalleryPots()[0]);

        // The first frame past 0.85 is in the window.
        Run("PotBakingPanel OnDiscardButtonClicked", "Bellow OnClick", "frames 101", "Bellow OnClick");
        // One frame more than the 100 above falls inside the window, so pot 5 is saved into slot
        // 0.
        Assert.True(IsActive("PotBakeSuccessPopUp"));
        Assert.Equal(5, DataProvider.GetGalleryPots()[0]);
    }

    [Fact]
    public void PopToStateClosesDownToTheStateAndOpensItAnew()
    {
        OpenStage(4);
        // The store opens on top of painting; popping to the map closes both and opens the map
        // anew, which logs its screen view a second time.
        Run("PotPaintingPanel OnCoinsButtonClicked", "GameManager PopMenuToState MapScreenPanel");
        Assert.Equal("MapScreenPanel", State);
        // Splitting on the text gives one piece more than there are matches, hence Length - 1.
        Assert.Equal(2, log.ToString().Split("Analytics screen view: Level Selection").Length - 1);
        Assert.False(IsActive("PotPaintingPanel") || IsActive("StorePanel"));

        Run("GameManager PopMenu");
        Assert.Equal("HomeScreenPanel", State);
        Assert.True(IsActive("HomeScreenPanel"));
    }

    [Fact]
    public void KneadingFirstWetsTheDoughThenCrossfadesToReadyDough()
    {
        OpenStage(1);
        UISprite water = Find<UISprite>("WaterSprite");
        // Setting up the water directly stands in for the pouring step.
        water.alpha = 1;
        water.collider.enabled = true;
        Run("KneadingScreenPanel OnHandsButtonClicked HandsPanel HandsButton");
        // 20 passes give half progress, 0.5, with the dough still wet; 40 complete the crossfade
        // to ready dough; the 41st shows the popup and disables the water's collider.
        Repeat("Hands OnTriggerEnter WaterSprite", 20);
        Assert.Equal(1, Find<UISprite>("DoughNotReady").alpha, 3);
        Assert.Equal(0, Find<UISprite>("DoughReady").alpha);
        Assert.Equal(0.5f, Progress("ToolProgress"), 3);

        Repeat("Hands OnTriggerEnter WaterSprite", 20);
        Assert.Equal(0, Find<UISprite>("DoughNotReady").alpha, 3);
        Assert.Equal(1, Find<UISprite>("DoughReady").alpha, 3);
        Assert.False(IsActive("DoughCompletePopUp"));
        Run("Hands OnTriggerEnter WaterSprite");
        Assert.True(IsActive("DoughCompletePopUp"));
        Assert.False(water.collider.enabled);
    }

    [Fact]
    public void KneadingAgainOffersToDiscardAndReplayStartsOver()
    {
        GameConstants.Instance.Dough_Already_Made = true;
        OpenStage(1);
        // Dough that is already made brings the discard popup; Replay clears the flag and restarts
        // kneading.
        Assert.True(IsActive("DiscardDoughPopUp"));
        Run("KneadingScreenPanel ReplayButtonHandler");
        Assert.False(GameConstants.Instance.Dough_Already_Made);
        Assert.Equal("KneadingScreenPanel", State);
        Assert.False(IsActive("DiscardDoughPopUp"));
    }

    [Fact]
    public void PaidBundlesGiveTheirCoins()
    {
        Billing.AnswerPaidForTest(true);
        // With billing answering paid, the stack gives 500, the bag 1500 (500 to 2000) and the
        // chest 5000 (2000 to 7000); each buy is made from a store reopened from home.
        Run("HomeScreenPanel StoreButtonHandler", "StorePanel OnCoinsStackButtonClicked");
        Assert.Equal(500, Coins);
        Run("HomeScreenPanel StoreButtonHandler", "StorePanel OnCoinsBagButtonClicked");
        Assert.Equal(2000, Coins);
        Run("HomeScreenPanel StoreButtonHandler", "StorePanel OnCoinsChestButtonClicked");
        Assert.Equal(7000, Coins);
    }

    [Fact]
    public void NoEffectStartsWhileMutedOrWhileOneIsPlaying()
    {
        AudioSource effects = SoundManager.Instance.sfxAudioSource;
        // While muted, PlaySFXClip still sets the clip, but nothing plays.
        Run("GameManager MuteAllSounds", "GameManager PlaySFXClip Tap");
        Assert.Equal("Tap", effects.clip.name);
        Assert.False(effects.isPlaying);

        // After resuming, Tap plays; 50 frames later the Shimmer call sets its clip, and 15 frames
        // after that no effect is playing.
        Run("GameManager ResumeAllSounds", "GameManager PlaySFXClip Tap", "frames 50", "GameManager PlaySFXClip Shimmer");
        Assert.Equal("Shimmer", effects.clip.name);
        Engine.RunFrames(15);
        Assert.False(effects.isPlaying);
    }

    [Fact]
    public void LevelAnimationsStopWhenTheMapIsHidden()
    {
        Run("HomeScreenPanel PlayButtonHandler");
        MapScreenPanel map = Find<MapScreenPanel>("MapScreenPanel");
        // With the map left for the store for 300 frames, no level animation is running.
        Run("MapScreenPanel OnCoinsButtonClicked", "frames 300");
        Assert.DoesNotContain(map.levelAnimations, a => a.isPlaying);
    }

    [Fact]
    public void PaintingSelectsOneSlotAtATimeAndAnUnknownColourIsWhite()
    {
        PotInFirstSlot(2, 50, 50);
        Manager.gallerySlotsData[1].SetDirty("True");
        DataProvider.SetGalleryPots(new[] { 2, 4, 50, 50, 50, 50 });
        OpenStage(4);
        // Slot 3 is empty, so choosing it gives the empty id 50; choosing slot 1 and then slot 2
        // leaves only slot 2 selected, with its pot 4.
        Run("Slot3 OnClick");
        Assert.Equal(50, Manager.selectedPotId);
        Run("Slot1 OnClick", "Slot2 OnClick");
        Assert.Equal("Unselected-slot", Find<UISprite>("Slot1").spriteName);
        Assert.Equal("Selected-slot", Find<UISprite>("Slot2").spriteName);
        Assert.Equal(4, Manager.selectedPotId);

        // Red brings the colour purchase popup; applying an unknown colour name such as Black
        // paints white and stores colour id 50.
        Run("PotPaintingPanel OnDoneButtonClicked", "PotPaintingPanel OnPotColorClicked Red");
        Assert.True(IsActive("ColorPurchasePopUp"));
        Run("PotPaintingPanel ApplyPotColor Black");
        Assert.Equal(Color.white, Find<UITexture>("PaintedPotTexture").color);
        Assert.Equal(50, Manager.selectedPotColorId);
    }

    [Fact]
    public void SellingNeedsAChosenPotAndNoKeepsIt()
    {
        PotInFirstSlot(1, 50, 50);
        OpenStage(5);
        // With no slot chosen, selling opens no confirmation; answering No later keeps pot 1 in
        // slot 0, takes no coins and returns to the map.
        Run("PotSellingPanel OnPotSellButtonClicked");
        Assert.False(IsActive("PotSellingConfirmationPopUp"));

        Run("Slot1 OnClick", "PotSellingPanel OnPotSellButtonClicked", "PotSellingPanel OnNoButtonClicked");
        Assert.Equal(0, Coins);
        Assert.Equal(1, DataProvider.GetGalleryPots()[0]);
        Assert.Equal("MapScreenPanel", State);
    }
}
