/*
 * Drives each of the game's jobs end to end through host commands: the first launch at home,
 * kneading, shaping, firing, painting and selling, and also the store, the back key, sound, pause,
 * scene switching, drawing, particles and a restart. Every test starts from the first launch that
 * GameTest's constructor builds with no saved PlayerPrefs, so coins start at 0. Many tests set
 * GameConstants flags or gallery data directly before OpenStage, so a stage can be entered without
 * playing the ones before it. Results are read from the printed state, the log, active objects and
 * the saved gallery arrays.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, from the start to the saved progress.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartOpensHomeWithMusicPolicyOnceAndDirtyUi()
    {
        Assert.Equal(6, Manager.gallerySlotsData.Length);
        Assert.Equal("HomeScreenPanel", State);
        AudioSource music = SoundManager.Instance.mainMenuBGMAudioSource;
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("MainMenuBGM", music.clip.name);
        Assert.Equal(0.6f, music.volume);
        // The privacy policy tween runs on a first launch; the end of this test shows it off once
        // saved prefs are carried across a restart.
        Assert.True(Find<TweenPosition>("PrivacyPolicy").enabled);
        // The UI dirty flag is still set after 118 frames and is cleared by frame 120, so the
        // clear falls in the last two frames.
        Engine.RunFrames(118);
        Assert.True(Manager.isUIStateDirty);
        Engine.RunFrames(2);
        Assert.False(Manager.isUIStateDirty);

        // Yes on the exit popup reaches Application.Quit, which in the stub saves PlayerPrefs;
        // Restart keeps that file, so the second start reads it back.
        Run("key Escape", "ExitPopUp OnYesButtonClicked");
        Restart();
        Assert.False(Find<TweenPosition>("PrivacyPolicy").enabled);
    }

    [Fact]
    public void HomeButtonsRateStoreAndPlay()
    {
        Run("HomeScreenPanel RateUsButtonYesHandler", "HomeScreenPanel MoreFunButtonHandler");
        // The stub's OpenURL only logs, so the store link is checked in the log text.
        Assert.Contains("Application.OpenURL market://details?id=", log.ToString());
        Assert.Contains("MoreFun Clicked", log.ToString());
        Assert.Equal("HomeScreenPanel", State);

        Run("HomeScreenPanel StoreButtonHandler");
        Assert.Equal("StorePanel", State);
        Run("StorePanel OnCrossButtonClicked", "HomeScreenPanel PlayButtonHandler");
        Assert.Equal("MapScreenPanel", State);
        Assert.Equal("Shimmer", SoundManager.Instance.sfxAudioSource.clip.name);
        Assert.True(Find<ParticleEmitter>("StarParticles").emit);
    }

    [Fact]
    public void MapShowsScoreAnimatesAndOpensEachStage()
    {
        Manager.player.UpdatePlayerScore(300);
        Run("HomeScreenPanel PlayButtonHandler");
        Assert.Equal("300", Find<UILabel>("ScoreLabel").text);
        Engine.RunFrames(120);
        Assert.Contains(Find<MapScreenPanel>("MapScreenPanel").levelAnimations, a => a.isPlaying);

        string[] stages = { "KneadingScreenPanel", "PotMakingPanel", "PotBakingPanel", "PotPaintingPanel", "PotSellingPanel" };
        // Level buttons 01 to 05 open the stages in job order, and each stage is popped back to
        // the map before the next; an unknown level such as 09 leaves the map showing.
        for (int level = 1; level <= 5; level++)
        {
            Run("MapScreenPanel LevelButtonClicked Level0" + level);
            Assert.Equal(stages[level - 1], State);
            Run("GameManager PopMenu");
        }
        Run("MapScreenPanel LevelButtonClicked Level09");
        Assert.Equal("MapScreenPanel", State);
        Run("MapScreenPanel OnCoinsButtonClicked");
        Assert.Equal("StorePanel", State);
    }

    [Fact]
    public void KneadingBreaksRockWatersSoilAndMakesDough()
    {
        OpenStage(1);
        // Holding the hammer on the rock through 1000 trigger-stay calls fills the tool bar to at
        // least 0.99 and enables the water pot's collider for the next step.
        Run("Hammer OnPress true", "Hammer OnTriggerEnter Rock");
        Repeat("Hammer OnTriggerStay Rock", 1000);
        Assert.True(Progress("ToolProgress") >= 0.99f);
        Assert.True(GameObject.Find("WaterPot").collider.enabled);

        Run("WaterPot OnTriggerEnter Soil", "WaterPot EnableRotationTween", "frames 600");
        Assert.True(IsActive("HandsCue"));
        Run("KneadingScreenPanel OnHandsButtonClicked HandsPanel HandsButton");
        // Here 41 hand passes finish the dough: RulesTests shows that 40 passes complete the
        // crossfade without the popup and that the 41st brings it.
        Repeat("Hands OnTriggerEnter WaterSprite", 41);
        Assert.True(IsActive("DoughCompletePopUp"));
        Assert.True(GameConstants.Instance.Dough_Already_Made);

        Run("KneadingScreenPanel OnDoughDoneButtonClicked");
        Assert.Equal("PotMakingPanel", State);
        Assert.True(IsActive("SelectPotPopUp"));
    }

    [Fact]
    public void PotMakingShapesTheChosenPotAndProceedsToFiring()
    {
        GameConstants.Instance.Dough_Already_Made = true;
        OpenStage(2);
        Run("PotMakingPanel OnGoButtonClicked");
        Assert.True(IsActive("MadePot1"));
        Assert.Equal(1, GameConstants.Instance.Selected_Pot_ID);

        // Holding the made pot for 900 frames fills the shaping bar to exactly 1 and shows the
        // firing popup.
        Run("MadePot1 OnPress true", "frames 900");
        Assert.Equal(1f, Progress("PotMakingProgress"));
        Assert.True(IsActive("ProceedToFiringPopUp"));
        Run("PotMakingPanel OnProceedButtonClicked");
        Assert.Equal("PotBakingPanel", State);
        Assert.True(GameConstants.Instance.Pot_Already_Made);
        Assert.False(GameConstants.Instance.Dough_Already_Made);
    }

    [Fact]
    public void FiringInTheWindowSavesThePotInTheNextFreeSlot()
    {
        GameConstants.Instance.Pot_Already_Made = true;
        GameConstants.Instance.Selected_Pot_ID = 3;
        OpenStage(3);
        // The stub's Resources.Load names each placeholder by its path, so these names show which
        // assets Selected_Pot_ID 3 asked for.
        Assert.Equal("RawPots/Pot3", Find<UITexture>("RawPot").mainTexture.name);
        Assert.Equal("BakedPots/Pot-3", Find<UITexture>("BakedPot").mainTexture.name);

        // Stopping 110 frames after the start falls between the 101 frames that RulesTests finds
        // to be the first frame in the window and the 150 frames it finds too late.
        Run("Bellow OnClick", "frames 110", "Bellow OnClick");
        Assert.True(IsActive("PotBakeSuccessPopUp"));
        // The pot goes into slot 0, the first free slot; its pattern and colour stay 50, the value
        // of an empty slot, and its colour reads as white.
        Assert.Equal(new[] { 3, 50, 50, 50, 50, 50 }, DataProvider.GetGalleryPots());
        Assert.Equal(50, DataProvider.GetGalleryPotsPatterns()[0]);
        Assert.Equal(50, DataProvider.GetGalleryPotColorsId()[0]);
        Assert.Equal(Color.white, DataProvider.GetGalleryPotColors()[0]);
        Assert.True(Manager.gallerySlotsData[0].GetDirtyStatus());
        Assert.False(GameConstants.Instance.Pot_Already_Made);

        Run("PotBakingPanel OnProceedPaintingButtonClicked");
        Assert.Equal("PotPaintingPanel", State);
    }

    [Fact]
    public void PaintingSavesPatternAndColourIntoTheChosenSlot()
    {
        PotInFirstSlot(2, 50, 50);
        OpenStage(4);
        Run("Slot1 OnClick", "PotPaintingPanel OnDoneButtonClicked");
        Assert.Equal("PaintedPots/Pot2", Find<UITexture>("PaintedPotTexture").mainTexture.name);
        Assert.False(IsActive("PotGalleryWindow"));

        Run("PotPaintingPanel OnPatternClicked Pattern-2", "PotPaintingPanel OnPotColorClicked Blue");
        Assert.Equal("PotPatterns/Pot2/Pattern-2", Find<UITexture>("PaintedPatternTexture").mainTexture.name);
        Run("PotPaintingPanel OnPaintingDoneButtonClicked");
        // Done writes pattern 2 and colour id 1, blue saved as (0, 0, 1), into slot 0, keeps pot 2
        // there and returns to the map.
        Assert.Equal(2, DataProvider.GetGalleryPots()[0]);
        Assert.Equal(2, DataProvider.GetGalleryPotsPatterns()[0]);
        Assert.Equal(1, DataProvider.GetGalleryPotColorsId()[0]);
        Assert.Equal(new Color(0, 0, 1), DataProvider.GetGalleryPotColors()[0]);
        Assert.Equal("MapScreenPanel", State);
    }

    [Fact]
    public void SellingPaysThePotsValueAndEmptiesItsSlot()
    {
        // Pot 8 with pattern 9 and colour 9 is worth 1200 coins, the same sum RulesTests checks
        // through CalculatePotValue.
        PotInFirstSlot(8, 9, 9);
        OpenStage(5);
        Run("Slot1 OnClick", "PotSellingPanel OnDoneButtonClicked", "PotSellingPanel OnPotSellButtonClicked");
        Assert.Equal("1200 Coins", Find<UILabel>("PotCostLabel").text);

        // Confirming adds 1200 to a start of 0 coins and empties slot 0: the pot and colour go
        // back to 50 and the slot is no longer dirty.
        Run("PotSellingPanel OnYesButtonClicked");
        Assert.Equal(1200, Coins);
        Assert.Equal(50, DataProvider.GetGalleryPots()[0]);
        Assert.Equal(50, DataProvider.GetGalleryPotColorsId()[0]);
        Assert.False(Manager.gallerySlotsData[0].GetDirtyStatus());
        Assert.Equal("MapScreenPanel", State);
    }

    [Fact]
    public void StoreBundleUnpaidGivesNoCoinsAndCloses()
    {
        // The chest is coins_bundle_3. Billing answers unpaid, which GameTest.Dispose restores
        // after each test, so no coins arrive and the store closes back to home.
        Run("HomeScreenPanel StoreButtonHandler", "StorePanel OnCoinsChestButtonClicked");
        Assert.Contains("Billing: coins_bundle_3 unpaid", log.ToString());
        Assert.Equal(0, Coins);
        Assert.Equal("HomeScreenPanel", State);
    }

    [Fact]
    public void BackKeyAtHomeAsksToExit()
    {
        // On the map the back key leaves the map showing; only at home does it open the exit
        // popup.
        Run("HomeScreenPanel PlayButtonHandler", "key Escape");
        Assert.Equal("MapScreenPanel", State);
        Run("GameManager PopMenu", "key Escape");
        Assert.Equal("ExitPopUp", State);
        Run("ExitPopUp OnNoButtonClicked");
        Assert.Equal("HomeScreenPanel", State);
        Run("key Escape", "ExitPopUp OnYesButtonClicked");
        Assert.Contains("Application.Quit", log.ToString());
    }

    [Fact]
    public void SoundPlaysEffectsByNameMutesResumesAndStops()
    {
        SoundManager sound = SoundManager.Instance;
        Run("GameManager PlaySFXClip Hammer true");
        Assert.Equal("Hammer", sound.sfxAudioSource.clip.name);
        Assert.True(sound.sfxAudioSource.isPlaying && sound.sfxAudioSource.loop);

        Run("GameManager MuteAllSounds");
        Assert.False(sound.mainMenuBGMAudioSource.isPlaying);
        Assert.Equal(0, sound.sfxAudioSource.volume);
        Run("GameManager ResumeAllSounds");
        Assert.True(sound.mainMenuBGMAudioSource.isPlaying);
        Assert.Equal(1, sound.sfxAudioSource.volume);
        Run("GameManager StopAllSounds");
        Assert.False(sound.mainMenuBGMAudioSource.isPlaying || sound.sfxAudioSource.isPlaying);
    }

    [Fact]
    public void PauseHoldsInvokesUntilUnpaused()
    {
        // The stub's Time.Advance scales game time by timeScale, so at 0 the 300 frames do not
        // move Time.time and the flag stays set; after unpausing, 121 frames clear it.
        Run("GameManager PauseGame", "GameManager makeUIDirtyState", "frames 300");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Manager.isUIStateDirty);
        Run("GameManager UnPauseGame", "frames 121");
        Assert.False(Manager.isUIStateDirty);
    }

    [Fact]
    public void SceneSwitchLoadsTheLevelAndRaisesTheState()
    {
        Run("GameManager navigationManager.SwitchSceneAndState Pottery PotSellingPanel");
        Assert.Equal("Pottery", Application.loadedLevelName);
        Assert.Equal("PotSellingPanel", State);
    }

    [Fact]
    public void DrawingPaintsARedSquareAndUploadsOnRelease()
    {
        // Pressing at screen point (512, 384) paints a red square on the ground texture from 512
        // to 521 on each axis, 10 pixels wide; column 522 stays unpainted.
        Texture2D texture = (Texture2D)GameObject.Find("Ground").GetComponent<Renderer>().material.mainTexture;
        Run("mouse 512 384 down");
        Assert.Equal(Color.red, texture.GetPixel(512, 512));
        Assert.Equal(Color.red, texture.GetPixel(521, 521));
        Assert.NotEqual(Color.red, texture.GetPixel(522, 512));
        // Pixels change while the button is held, but Apply, which the stub logs with the texture
        // name, runs only on release.
        Assert.DoesNotContain("Texture2D.Apply", log.ToString());

        Run("mouse 512 384 up");
        Assert.Contains("Texture2D.Apply GroundTexture", log.ToString());
    }

    [Fact]
    public void StarsBurstBrieflyAndRockParticlesRepeatUntilStopped()
    {
        ParticleEmitter stars = Find<ParticleEmitter>("StarParticles");
        Singleton<EmitParticles>.Instance.EmitStarParticles(new Vector3(1, 2, 0));
        Assert.True(stars.emit);
        Assert.Equal(1, stars.transform.position.x);
        Engine.RunFrames(42);
        Assert.False(stars.emit);

        OpenStage(1);
        ParticleEmitter rock = Find<ParticleEmitter>("RockParticles");
        // Rock particles still emit 18 frames after they start. After StopParticles they are still
        // on 30 frames later; after StopEmittingParticles they are off within 60 frames.
        Run("RockParticles EmitTheParticles", "frames 18");
        Assert.True(rock.emit);
        Run("RockParticles StopParticles", "frames 30");
        Assert.True(rock.emit);
        Run("RockParticles StopEmittingParticles", "frames 60");
        Assert.False(rock.emit);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Manager.player.UpdatePlayerScore(1000);
        GameConstants.Instance.Dough_Already_Made = true;
        OpenStage(2);
        Run("PotMakingPanel OnSelectedPotClicked Pot3", "PotMakingPanel OnConfirmPurchaseYesButtonClicked");
        PotInFirstSlot(3, 50, 50);
        // With 1000 coins, buying pot 3 for 200 leaves 800. Quitting from home saves PlayerPrefs
        // and Restart keeps them, so the coins, the dough flag, slot 0 and pot 3's unlock all
        // return.
        Run("GameManager PopMenuToState HomeScreenPanel", "key Escape", "ExitPopUp OnYesButtonClicked");

        Restart();
        Assert.Equal(800, Coins);
        Assert.True(GameConstants.Instance.Dough_Already_Made);
        Assert.Equal(3, DataProvider.GetGalleryPots()[0]);
        Assert.True(Manager.gallerySlotsData[0].GetDirtyStatus());
        OpenStage(2);
        Assert.False(Find<LockUnlockItem>("Pot3").isLocked);
    }
}
