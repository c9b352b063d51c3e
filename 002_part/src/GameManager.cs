/*
 * Keeps game-wide state in a singleton that survives scene loads: the state-change event, pause
 * flags, the selected pot values, the gallery slot data and a NavigationManager. It also prices
 * pots from three lookup tables and handles coin purchases through Player. It reserves, checks and
 * clears gallery slots whose per-slot values live in DataProvider arrays. Code that saves a pot
 * calls GetNextAvailableSlot to reserve an index, and UpdateGallerySlot later resets one.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Screens and pop-ups the game can switch to; the numbers are explicit, so reordering members
    /// keeps their values.
    /// </summary>
    public enum GameState
    {
        HomeScreenPanel = 0,
        MapScreenPanel = 1,
        KneadingScreenPanel = 2,
        PotMakingPanel = 3,
        PotBakingPanel = 4,
        PotPaintingPanel = 5,
        PotSellingPanel = 6,
        ExitPopUp = 7,
        StorePanel = 8,
        NoSpaceInGalleryPopUp = 9

    }

    public delegate void OnGameStateChange(GameState g);
    public event OnGameStateChange GameStateChanged;

    public CeramicPot selectedPotObject;                // Variable to hold clone reference of selected pot

    public CeramicPot[] gallerySlotsData;               // Data of gallery slots

    public GameState initialState = GameState.HomeScreenPanel;

    /// <summary>
    /// Set by makeUIDirtyState and cleared two seconds of scaled time later by stopUIDirtyState.
    /// </summary>
    public bool isUIStateDirty = false;

    public Player player;

    public bool isPaused = false;
    public bool isSoundPaused = false;

    /// <summary>
    /// 50 and Color.white are also the values UpdateGallerySlot writes into a cleared slot.
    /// </summary>
    public int selectedPotId = 50;
    public int selectedPotPatternId = 50;
    public Color selectedPotColor = Color.white;
    public int selectedPotColorId = 50;

    /// <summary>
    /// Does nothing; Awake subscribes it, so the event has a listener when ChangeGameStateTo
    /// invokes it directly.
    /// </summary>
    private void HandleGameStateChanged(GameState g)
    {

    }

    public void ChangeGameStateTo(GameState g)
    {
        // Subscribers run synchronously, in subscription order, before this returns.
        GameStateChanged(g);
    }

    public void PauseGame()
    {
        isPaused = true;
        // A time scale of 0 also holds back Invoke delays such as stopUIDirtyState's until
        // UnPauseGame restores 1.
        Time.timeScale = 0;
    }

    public void UnPauseGame()
    {
        isPaused = false;
        Time.timeScale = 1;
    }

    public NavigationManager navigationManager = new NavigationManager();


    #region -- AWAKE METHOD --

    // Method to save game state, called while object is being instantiated
    void Awake()
    {
        // Find Game Objets with tag GameManager and destroy reference of current object if any existed.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1)
            Destroy(this.gameObject);
        else
            DontDestroyOnLoad(this.gameObject);

        // Destroy takes effect at the end of the frame, so a duplicate being destroyed still runs
        // these lines.
        Singleton<GameManager>.Instance.GameStateChanged += HandleGameStateChanged;
        Singleton<GameManager>.Instance.isSoundPaused = false;

        gallerySlotsData = DataProvider.GetGallerySlotsData();
    }
    #endregion

    #region - START METHOD --

    // Method to initialize values
    void Start()
    {
        makeUIDirtyState();
    }

    public void makeUIDirtyState()
    {
        isUIStateDirty = true;
        // The flag stays true for two seconds of scaled time; calling again schedules another
        // clear, and the earliest one wins.
        Invoke("stopUIDirtyState", 2);
    }

    void stopUIDirtyState()
    {
        isUIStateDirty = false;
    }
    #endregion

    #region - ON DESTROY METHOD --

    // Method to destroy object
    public void OnDestroy()
    {
        // Find Game Objects with tag GameManager and mark application as quitting if none is left
        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1)
        {
            // Set only when no tagged GameManager is found while this object is destroyed.
            GameManager.applicationIsQuitting = true;
        }
    }
    #endregion

    #region  --  PURCHASE ITEM METHOD --

    // Method to purchase item
    public bool PurchaseItem(LockUnlockItem item)
    {
        // Nothing is unlocked or saved unless DeductPlayerCoins reports success; the item is saved
        // before its UI is refreshed.
        if (player.DeductPlayerCoins(item.coin_price))
        {
            item.isLocked = false;

            item.SaveData();
            item.ApplyUIChanges();

            return true;
        }

        return false;

    }

    public bool PurchasePot(CeramicPot item)
    {
        if (player.DeductPlayerCoins(item.coin_price))
        {
            item.isLocked = false;

            item.SaveData();
            item.ApplyUIChanges();

            return true;
        }

        return false;

    }
    #endregion

    #region -- RETURN POT REWARD, POT PATTERN REWARD, POT COLOR REWARD AND CALCULATE FINAL POT PRICE --

    public int ReturnPotReward(int potId)
    {
        int reward = 0;
        // Ids 1 to 7 pay 100 plus 50 per step, id 8 pays 600, and any other id pays 0.
        switch (potId)
        {
            case 1:
                reward = 100;
                break;

            case 2:
                reward = 150;
                break;

            case 3:
                reward = 200;
                break;

            case 4:
                reward = 250;
                break;

            case 5:
                reward = 300;
                break;

            case 6:
                reward = 350;
                break;

            case 7:
                reward = 400;
                break;

            case 8:
                reward = 600;
                break;

            default:
                break;
        }

        return reward;
    }

    public int ReturnPotPatternReward(int potPatternId)
    {
        int reward = 0;
        // Ids 1 to 9 are priced; any other id pays 0. For example, 4 gives 150.
        switch (potPatternId)
        {
            case 1:
                reward = 50;
                break;

            case 2:
                reward = 75;
                break;

            case 3:
                reward = 100;
                break;

            case 4:
                reward = 150;
                break;

            case 5:
                reward = 200;
                break;

            case 6:
                reward = 250;
                break;

            case 7:
                reward = 300;
                break;

            case 8:
                reward = 400;
                break;

            case 9:
                reward = 500;
                break;

            default:
                break;
        }

        return reward;
    }

    public int ReturnPotColorReward(int potColorId)
    {
        int reward = 0;
        // Ids 1 to 9 pay ten times the id plus 10, so 9 gives 100; others pay 0.
        switch (potColorId)
        {
            case 1:
                reward = 20;
                break;

            case 2:
                reward = 30;
                break;

            case 3:
                reward = 40;
                break;

            case 4:
                reward = 50;
                break;

            case 5:
                reward = 60;
                break;

            case 6:
                reward = 70;
                break;

            case 7:
                reward = 80;
                break;

            case 8:
                reward = 90;
                break;

            case 9:
                reward = 100;
                break;

            default:
                break;
        }

        return reward;
    }
    public int CalculatePotValue(int potId, int potPatternId, int potColorId)
    {
        // For example, pot 2, pattern 3 and color 1 give 150 + 100 + 20 = 270; an unknown id adds
        // 0.
        int potValue = ReturnPotReward(potId) + ReturnPotPatternReward(potPatternId) + ReturnPotColorReward(potColorId);

        return potValue;
    }
    #endregion

    #region -- Gallery Pot Slot Methods --
    /// <summary>
    /// Returns the first slot whose item does not validate and is not dirty, and marks it dirty so
    /// later calls skip it.
    /// </summary>
    public int GetNextAvailableSlot()
    {
        CeramicPot[] gallerySlotsData = Singleton<GameManager>.Instance.gallerySlotsData;

        for (int i = 0; i < gallerySlotsData.Length; i++)
        {
            if (!gallerySlotsData[i].ValidateItem(gallerySlotsData[i].itemName, gallerySlotsData[i].imageName)
                && !gallerySlotsData[i].GetDirtyStatus())
            {
                gallerySlotsData[i].SetDirty("True");
                return i;
            }
        }

        // When no slot qualifies this returns 0, the same value as the first slot, so
        // CheckForAvailableSlot is the way to tell the cases apart.
        return 0;
    }

    public bool CheckForAvailableSlot()
    {
        CeramicPot[] gallerySlotsData = Singleton<GameManager>.Instance.gallerySlotsData;

        for (int i = 0; i < gallerySlotsData.Length; i++)
        {
            // Same test as GetNextAvailableSlot but nothing is marked dirty, so calling this
            // reserves no slot.
            if(!gallerySlotsData[i].ValidateItem(gallerySlotsData[i].itemName, gallerySlotsData[i].imageName)
                && !gallerySlotsData[i].GetDirtyStatus())
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateGallerySlot(int index)
    {
        // Clears the dirty mark on selectedPotObject, not on gallerySlotsData[index], so
        // selectedPotObject must be set first.
        selectedPotObject.SetDirty("false");

        // Each of the four stored arrays is read, has one entry reset, and is written back; index
        // must lie within every array.
        int[] potIDs = DataProvider.GetGalleryPots();
        potIDs[index] = 50;
        DataProvider.SetGalleryPots(potIDs);

        int[] potPatternIDs = DataProvider.GetGalleryPotsPatterns();
        potPatternIDs[index] = 50;
        DataProvider.SetGalleryPotsPatterns(potPatternIDs);

        int[] potColorIds = DataProvider.GetGalleryPotColorsId();
        potColorIds[index] = 50;
        DataProvider.SetGalleryPotsColorsId(potColorIds);

        Color[] potColors = DataProvider.GetGalleryPotColors();
        potColors[index] = Color.white;
        DataProvider.SetGalleryPotsColors(potColors);
    }



    #endregion
}
