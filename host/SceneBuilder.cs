// Builds in code what the game's scenes would hold: the managers, the particles, the score label,
// the draw surface, and under an inactive Prefabs object one prefab per panel and the gallery pot.
// No game rule lives here: objects are made and wired the way the game's scripts read them.
using UnityEngine;

public static class SceneBuilder
{
    #region -- SCENE ROOTS --

    public static void Build()
    {
        GameObject prefabs = new GameObject("Prefabs");
        // Children of this inactive root are inactive in the hierarchy, so the panel prefabs and
        // the gallery pot run no Start or Update themselves; MenuManager.PushMenu instantiates
        // copies of the panels to show them.
        prefabs.SetActive(false);
        // Made before the panels, since the painting and selling windows both take this one object
        // as their potPrefab.
        GameObject galleryPot = GalleryPot(prefabs);

        GameObject manager = new GameObject("GameManager");
        // Kept inactive while its components are added, so their Awake and OnEnable wait until it
        // is activated below, after player, clips and menus are set; on an active object Awake
        // would run inside AddComponent, before those fields are assigned.
        manager.SetActive(false);
        manager.tag = "GameManager";
        // A fresh Player loses no coins, as its score is read from PlayerPrefs on every access.
        manager.AddComponent<GameManager>().player = new Player();

        SoundManager sound = manager.AddComponent<SoundManager>();
        sound.mainMenuBGMAudioSource = Child(manager, "BGMSource").AddComponent<AudioSource>();
        sound.sfxAudioSource = Child(manager, "SFXSource").AddComponent<AudioSource>();
        sound.bgmClips = new[] { new AudioClip("MainMenuBGM", 60) };
        // Twelve clips, each named after the SoundManager.SoundClipName value of its index, so
        // clip i belongs to value i; an index past the enum's last value would be named by the
        // number itself, as C# prints undefined enum values.
        sound.sfxClips = new AudioClip[12];
        for (int i = 0; i < sound.sfxClips.Length; i++)
            sound.sfxClips[i] = new AudioClip(((SoundManager.SoundClipName)i).ToString(), 1);

        // One prefab per GameManager.GameState, in the enum's order.
        manager.AddComponent<MenuManager>().menus = new[]
        {
            Home(prefabs), Map(prefabs), Kneading(prefabs), PotMaking(prefabs), Baking(prefabs),
            Painting(prefabs, galleryPot), Selling(prefabs, galleryPot),
            Panel<ExitPopUp>(prefabs, "ExitPopUp").gameObject, Panel<StorePanel>(prefabs, "StorePanel").gameObject,
            Panel<NoSpaceInGalleryPopUp>(prefabs, "NoSpaceInGalleryPopUp").gameObject
        };
        // Activation runs the manager's components with every field in place; MenuManager.Start
        // then opens the initial panel on the first frame.
        manager.SetActive(true);

        GameObject stars = new GameObject("StarParticles");
        stars.AddComponent<ParticleEmitter>();
        stars.AddComponent<EmitParticles>();

        GameObject score = new GameObject("ScoreLabel");
        score.tag = "ScoreLabel";
        score.AddComponent<UILabel>();

        DrawSurface();
    }

    // The drawing scene: a camera looking at a 1024x1024 ground box in front of the UI.
    private static void DrawSurface()
    {
        // The camera sits at z -20 and the ground at z -10, so the ground lies 10 units along the
        // camera's default forward axis, +z.
        Camera camera = new GameObject("DrawCamera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -20);

        GameObject ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, 0, -10);
        ground.transform.localScale = new Vector3(1024, 1024, 1);
        ground.AddComponent<Collider>();
        Texture2D texture = new Texture2D(1024, 1024);
        texture.name = "GroundTexture";
        // The material holds the same texture object that the drawer gets below, so pixels the
        // drawer sets show on the ground.
        ground.AddComponent<Renderer>().material = new Material { mainTexture = texture };

        // A null parent leaves the drawer at the scene root, outside every panel, so pushing and
        // popping panels never deactivates it.
        DrawByTexSetPixel draw = Child(null, "Drawer").AddComponent<DrawByTexSetPixel>();
        draw.texture = texture;
        draw.cam = camera;
    }
    #endregion

    #region -- PANELS --

    private static GameObject Home(GameObject prefabs)
    {
        GameObject panel = Panel<HomeScreenPanel>(prefabs, "HomeScreenPanel").gameObject;
        GameObject policy = Child(panel, "PrivacyPolicy");
        // Disabled so the tween does not run as soon as the panel is created; the button's
        // controller is handed the policy object that carries it.
        policy.AddComponent<TweenPosition>().enabled = false;
        Child(panel, "PrivacyPolicyButton").AddComponent<PrivacyPolicyController>().privacyPolicy = policy;
        return panel;
    }

    private static GameObject Map(GameObject prefabs)
    {
        MapScreenPanel map = Panel<MapScreenPanel>(prefabs, "MapScreenPanel");
        map.levelAnimations = new Animation[5];
        // Level objects Level01 to Level05, with their animations stored in the same order; for i
        // = 2 the name is Level03.
        for (int i = 0; i < 5; i++)
            map.levelAnimations[i] = Child(map.gameObject, "Level0" + (i + 1)).AddComponent<Animation>();
        return map.gameObject;
    }

    private static GameObject Kneading(GameObject prefabs)
    {
        KneadingScreenPanel kneading = Panel<KneadingScreenPanel>(prefabs, "KneadingScreenPanel");
        GameObject panel = kneading.gameObject;
        kneading.DiscardDoughPopUp = PopUp(panel, "DiscardDoughPopUp");
        UIProgressBar progress = Child(panel, "ToolProgress").AddComponent<UIProgressBar>();
        // The rock starts at alpha 1 and the soil and water at alpha 0, so only the rock shows
        // before any tool is used.
        UISprite rock = Widget<UISprite>(panel, "Rock", 1);
        UISprite soil = Widget<UISprite>(panel, "Soil", 0);
        UISprite water = Widget<UISprite>(panel, "WaterSprite", 0);
        Touchable(rock, "Rock");
        Touchable(soil, "Soil");
        // The water sprite is tagged Hands and its collider starts off, so it takes no input and a
        // trigger naming its collider as the contact is refused until that collider is enabled;
        // the rock and soil colliders start on.
        Touchable(water, "Hands").enabled = false;
        // Both cues start hidden and each is shared: the water pot cue is also the hammer's next
        // cue, and the hands cue is also the water pot's next cue.
        GameObject waterPotCue = PopUp(panel, "WaterPotCue"), handsCue = PopUp(panel, "HandsCue");

        GameObject rockParticles = Child(panel, "RockParticles");
        rockParticles.AddComponent<EmitRockParticles>().rockParticles = rockParticles.AddComponent<ParticleEmitter>();

        // The water pot: enabled by the hammer, dropped on the soil; child 0 is its splash.
        GameObject pot = Child(panel, "WaterPot");
        WaterPotHandler waterPot = pot.AddComponent<WaterPotHandler>();
        pot.AddComponent<UISprite>();
        // The three tweens start disabled so none runs when the panel is made; the scale tween is
        // the one handed to the hammer as nextItemTween.
        pot.AddComponent<TweenScale>().enabled = false;
        pot.AddComponent<TweenPosition>().enabled = false;
        pot.AddComponent<TweenRotation>().enabled = false;
        pot.AddComponent<SpringPosition>();
        pot.AddComponent<UIDragObject>();
        // With its collider off the pot takes no clicks, presses or drags until the collider is
        // enabled.
        pot.AddComponent<Collider>().enabled = false;
        // WaterSplash is the pot's only child, so it stays child 0 as long as no other child is
        // added before it.
        PopUp(pot, "WaterSplash");

        GameObject handsButton = Child(panel, "HandsButton");
        handsButton.AddComponent<TweenScale>().enabled = false;
        // Like the pot, the hands button starts with tween and collider off; its TweenScale
        // becomes the water pot's nextItemTween, giving the chain hammer, water pot, hands button.
        handsButton.AddComponent<Collider>().enabled = false;
        waterPot.waterPotVisualCue = waterPotCue;
        waterPot.nextItemVisualCue = handsCue;
        waterPot.nextItemTween = handsButton.GetComponent<TweenScale>();
        waterPot.waterSprite = water;
        // One progress bar is shared by the hammer, the water pot and the hands.
        waterPot.toolProgress = progress;

        GameObject hammerObject = Child(panel, "Hammer");
        HammerHandler hammer = hammerObject.AddComponent<HammerHandler>();
        hammer.hammerSprite = hammerObject.AddComponent<UISprite>();
        // Unlike the water pot and the hands button, the hammer keeps its scale tween and collider
        // enabled, so it can take input as soon as the panel opens.
        hammerObject.AddComponent<TweenScale>();
        hammerObject.AddComponent<TweenRotation>().enabled = false;
        hammerObject.AddComponent<SpringPosition>();
        hammerObject.AddComponent<Collider>();
        // Made through Child rather than PopUp, the hammer cue is active from the start, unlike
        // the other two cues.
        hammer.hammerVisualCue = Child(panel, "HammerCue");
        hammer.nextItemVisualCue = waterPotCue;
        hammer.nextItemTween = pot.GetComponent<TweenScale>();
        hammer.rockParticle = rockParticles;
        hammer.rock = rock;
        hammer.soil = soil;
        hammer.toolProgress = progress;

        // The hands panel opens from the hands button; the hands knead the watered soil.
        GameObject handsPanel = PopUp(panel, "HandsPanel");
        // The hands sit inside the inactive hands panel, so GameObject.Find does not return them
        // and they take no commands until that panel is activated.
        GameObject handsObject = Child(handsPanel, "Hands");
        KneadingHandsHandler hands = handsObject.AddComponent<KneadingHandsHandler>();
        handsObject.AddComponent<UIDragObject>();
        handsObject.AddComponent<Collider>();
        hands.handsVisualCue = handsCue;
        hands.doughNotReadyTexture = Widget<UISprite>(handsPanel, "DoughNotReady", 0);
        hands.doughReadyTexture = Widget<UISprite>(handsPanel, "DoughReady", 0);
        hands.waterTexture = water;
        hands.DoughCompletePopUp = PopUp(panel, "DoughCompletePopUp");
        hands.toolProgress = progress;
        return panel;
    }

    private static GameObject PotMaking(GameObject prefabs)
    {
        PotMakingPanel making = Panel<PotMakingPanel>(prefabs, "PotMakingPanel");
        GameObject panel = making.gameObject;
        making.MakeDoughFirstPopUp = PopUp(panel, "MakeDoughFirstPopUp");
        making.PotAlreadyMadePopUp = PopUp(panel, "PotAlreadyMadePopUp");
        making.PurchaseConfirmationPopUp = PopUp(panel, "PurchaseConfirmationPopUp");
        making.NotEnoughCoinsPopUp = PopUp(panel, "NotEnoughCoinsPopUp");
        making.SelectPotPopUp = PopUp(panel, "SelectPotPopUp");
        making.purchasePotLabel = Widget<UILabel>(making.PurchaseConfirmationPopUp, "PurchasePotLabel", 1);
        UIProgressBar progress = Child(panel, "PotMakingProgress").AddComponent<UIProgressBar>();
        GameObject proceed = PopUp(panel, "ProceedToFiringPopUp");

        // One pot to shape per pot id, each fading through five states.
        making.pots = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Pot i is named MadePot(i+1), so index 0 is MadePot1; each starts hidden.
            GameObject pot = PopUp(panel, "MadePot" + (i + 1));
            PotMaking shaping = pot.AddComponent<PotMaking>();
            pot.AddComponent<UI2DSprite>();
            shaping.visualCue = Child(pot, pot.name + "Cue");
            shaping.potMakingProgressBar = progress;
            shaping.proceedToFiringPopUp = proceed;
            shaping.nextPotStateSprites = new UI2DSprite[5];
            for (int s = 0; s < 5; s++)
            {
                shaping.nextPotStateSprites[s] = Widget<UI2DSprite>(pot, pot.name + "State" + (s + 1), 0);
                // Each state sprite starts with alpha 0 and fill 0, so none shows until both are
                // raised; for MadePot2 they are named MadePot2State1 to MadePot2State5.
                shaping.nextPotStateSprites[s].fillAmount = 0;
            }
            making.pots[i] = pot;
        }

        PotToBeSelectedManager picker = Child(making.SelectPotPopUp, "PotPicker").AddComponent<PotToBeSelectedManager>();
        picker.potsTobeSelected = new GameObject[8];
        making.scrollViewPots = new LockUnlockItem[8];
        for (int i = 0; i < 8; i++)
        {
            // Each item goes into both arrays, so the panel and the picker hold the same eight
            // objects in the same order, eight being the number of entries GetPotToSelectData
            // returns.
            making.scrollViewPots[i] = Item(picker.gameObject, "PotItem" + (i + 1));
            picker.potsTobeSelected[i] = making.scrollViewPots[i].gameObject;
        }
        return panel;
    }

    private static GameObject Baking(GameObject prefabs)
    {
        PotBakingPanel baking = Panel<PotBakingPanel>(prefabs, "PotBakingPanel");
        GameObject panel = baking.gameObject;
        baking.NoPotPopUp = PopUp(panel, "NoPotPopUp");
        // The raw pot starts at alpha 1 and the baked and cracked pots at alpha 0; the broken pot
        // has alpha 1 but is deactivated, so it stays hidden until its object is activated.
        baking.rawPot = Widget<UITexture>(panel, "RawPot", 1);
        baking.bakedPot = Widget<UITexture>(panel, "BakedPot", 0);
        baking.crackedPot = Widget<UITexture>(panel, "CrackedPot", 0);
        baking.brokenPot = Widget<UITexture>(panel, "BrokenPot", 1);
        baking.brokenPot.gameObject.SetActive(false);

        GameObject bellowObject = Child(panel, "Bellow");
        BellowController bellow = bellowObject.AddComponent<BellowController>();
        bellowObject.AddComponent<Collider>();
        // The textures are listed as raw, baked, cracked, broken, each the same widget the panel
        // holds.
        bellow.nextBakedPotTextures = new[] { baking.rawPot, baking.bakedPot, baking.crackedPot, baking.brokenPot };
        bellow.redOvenTexture = Widget<UITexture>(panel, "RedOven", 0);
        bellow.bellowAnimation = Child(panel, "BellowAnimation").AddComponent<UI2DSpriteAnimation>();
        bellow.bellowAnimation.enabled = false;
        bellow.potBakeFailurePopUp = PopUp(panel, "PotBakeFailurePopUp");
        bellow.potBakeSuccessPopUp = PopUp(panel, "PotBakeSuccessPopUp");
        bellow.bellowSmokeParticles = Child(panel, "BellowSmoke").AddComponent<ParticleEmitter>();
        bellow.heatMeterNeedle = Child(panel, "HeatMeterNeedle").transform;
        return panel;
    }

    private static GameObject Painting(GameObject prefabs, GameObject galleryPot)
    {
        PotPaintingPanel painting = Panel<PotPaintingPanel>(prefabs, "PotPaintingPanel");
        GameObject panel = painting.gameObject;
        // The painting and selling windows are two objects that share this one gallery pot prefab.
        painting.potGalleryWindow = GalleryWindow(panel, galleryPot);
        painting.colorGridTween = Child(panel, "ColorGrid").AddComponent<TweenPosition>();
        painting.colorGridTween.enabled = false;
        painting.patternPurchasePopUp = PopUp(panel, "PatternPurchasePopUp");
        painting.colorPurchasePopUp = PopUp(panel, "ColorPurchasePopUp");
        painting.slotPurchasePopUp = PopUp(panel, "SlotPurchasePopUp");
        painting.NotEnoughCoinsPopUp = PopUp(panel, "NotEnoughCoinsPopUp");
        painting.purchasePatternLabel = Widget<UILabel>(painting.patternPurchasePopUp, "PurchasePatternLabel", 1);
        painting.purchaseColorLabel = Widget<UILabel>(painting.colorPurchasePopUp, "PurchaseColorLabel", 1);
        painting.purchaseSlotLabel = Widget<UILabel>(painting.slotPurchasePopUp, "PurchaseSlotLabel", 1);
        painting.potTexture = Widget<UITexture>(panel, "PaintedPotTexture", 1);
        painting.potPatternTexture = Widget<UITexture>(panel, "PaintedPatternTexture", 1);
        // Order must match GetPotColorsData: index i here pairs with that method's i-th item, so
        // reordering one list without the other mismatches colour and item.
        painting.potColors = new[]
        {
            new Color(1, 0.92f, 0.016f), new Color(0, 1, 0), new Color(0, 1, 1), new Color(0, 0, 1), new Color(0.5f, 0, 0.5f),
            new Color(1, 0, 1), new Color(1, 0.75f, 0.8f), new Color(1, 0, 0), new Color(1, 0.5f, 0)
        };

        PotPatternsLocksManager patterns = Child(panel, "Patterns").AddComponent<PotPatternsLocksManager>();
        // Nine pattern items and, below, nine colour items, the same counts that
        // GetPotPatternsData and GetPotColorsData return.
        patterns.potsPatterns = new GameObject[9];
        for (int i = 0; i < 9; i++)
            patterns.potsPatterns[i] = Item(patterns.gameObject, "PatternItem" + (i + 1)).gameObject;

        PotColorsLocksManager colors = Child(panel, "Colors").AddComponent<PotColorsLocksManager>();
        colors.potsColors = new GameObject[9];
        for (int i = 0; i < 9; i++)
            colors.potsColors[i] = Item(colors.gameObject, "ColorItem" + (i + 1)).gameObject;
        return panel;
    }

    private static GameObject Selling(GameObject prefabs, GameObject galleryPot)
    {
        PotSellingPanel selling = Panel<PotSellingPanel>(prefabs, "PotSellingPanel");
        GameObject panel = selling.gameObject;
        selling.potGalleryWindow = GalleryWindow(panel, galleryPot);
        selling.potSellingConfirmationPopUp = PopUp(panel, "PotSellingConfirmationPopUp");
        selling.potSellingConfirmationPopUp.AddComponent<TweenScale>();
        selling.slotPurchasePopUp = PopUp(panel, "SlotPurchasePopUp");
        selling.NotEnoughCoinsPopUp = PopUp(panel, "NotEnoughCoinsPopUp");
        selling.purchaseSlotLabel = Widget<UILabel>(selling.slotPurchasePopUp, "PurchaseSlotLabel", 1);
        selling.potTexture = Widget<UITexture>(panel, "SoldPotTexture", 1);
        selling.potPatternTexture = Widget<UITexture>(panel, "SoldPatternTexture", 1);
        selling.potCostLabel = Widget<UILabel>(selling.potSellingConfirmationPopUp, "PotCostLabel", 1);
        return panel;
    }

    // The gallery window sits straight under its panel, so a slot's messages reach the panel.
    private static GameObject GalleryWindow(GameObject panel, GameObject galleryPot)
    {
        GameObject window = Child(panel, "PotGalleryWindow");
        // Each window gets the same gallery pot object as potPrefab; the UITable on the window
        // lays out its children.
        window.AddComponent<GalleryPotsManager>().potPrefab = galleryPot;
        window.AddComponent<UITable>();
        return window;
    }

    private static GameObject GalleryPot(GameObject prefabs)
    {
        GameObject slot = Child(prefabs, "GalleryPot");
        CeramicPot pot = slot.AddComponent<CeramicPot>();
        slot.AddComponent<Collider>();
        pot.slotSprite = slot.AddComponent<UISprite>();
        pot.slotSprite.spriteName = "Unselected-slot";
        pot.potTexture = Widget<UITexture>(slot, "SlotPotTexture", 1);
        pot.potPatternTexture = Widget<UITexture>(slot, "SlotPatternTexture", 1);
        // The price label, like both slot textures, starts at alpha 1, and the lock image starts
        // active.
        pot.price = Widget<UILabel>(slot, "SlotPrice", 1);
        pot.lock_image = Child(slot, "SlotLock");
        return slot;
    }
    #endregion

    #region -- HELPERS --

    private static T Panel<T>(GameObject prefabs, string name) where T : BaseMenu
    {
        return Child(prefabs, name).AddComponent<T>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        if (parent != null)
            child.transform.parent = parent.transform;
        return child;
    }

    // Pop-ups, cues and hidden parts start inactive.
    private static GameObject PopUp(GameObject parent, string name)
    {
        GameObject popUp = Child(parent, name);
        popUp.SetActive(false);
        return popUp;
    }

    /// <summary>
    /// Alpha is set at creation: 0 makes the widget start invisible and 1 visible, while its object
    /// stays active.
    /// </summary>
    private static T Widget<T>(GameObject parent, string name, float alpha) where T : UIWidget
    {
        T widget = Child(parent, name).AddComponent<T>();
        widget.alpha = alpha;
        return widget;
    }

    // A tagged collider that the kneading tools touch.
    private static Collider Touchable(Component part, string tag)
    {
        // Setting a component's tag sets the tag of its GameObject; the collider is returned so a
        // caller can disable it, as the water sprite's is.
        part.tag = tag;
        return part.gameObject.AddComponent<Collider>();
    }

    // A shop item: picture, price label and lock image.
    private static LockUnlockItem Item(GameObject parent, string name)
    {
        // Children are named after the item, for example PotItem3Price and PotItem3Lock for
        // PotItem3.
        LockUnlockItem item = Child(parent, name).AddComponent<LockUnlockItem>();
        item.texture = item.gameObject.AddComponent<UITexture>();
        item.price = Widget<UILabel>(item.gameObject, name + "Price", 1);
        item.lock_image = Child(item.gameObject, name + "Lock");
        return item;
    }
    #endregion
}
