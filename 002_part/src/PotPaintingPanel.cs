/*
 * Drives the pot-painting screen. Start resets the selected pot, pattern and colour in GameManager
 * to 50, which OnDoneButtonClicked treats as no pot chosen. Once a pot is chosen, Done copies its
 * pattern and colour into this panel's fields, loads its textures and slides in the colour grid.
 * Tapping a pattern or colour applies it at once if unlocked; a locked one is held in selectedItem
 * for a purchase popup. Slot purchases follow the same confirm-then-buy flow through
 * GameManager.PurchasePot. Painting Done writes the pot id, pattern, colour and colour id into the
 * saved gallery arrays at the chosen slot, then returns to the map.
 */
using UnityEngine;

public class PotPaintingPanel : BaseMenu {

	public TweenPosition colorGridTween;

	public GameObject potGalleryWindow;
	public GameObject patternPurchasePopUp;
	public GameObject colorPurchasePopUp;
	public GameObject slotPurchasePopUp;
	public GameObject NotEnoughCoinsPopUp;

	public UILabel purchasePatternLabel;
	public UILabel purchaseColorLabel;
	public UILabel purchaseSlotLabel;
	
	public UITexture potTexture;
	public UITexture potPatternTexture;
	
	/// <summary>
	/// Tint table indexed by ApplyPotColor. It needs at least nine entries, ordered Yellow through
	/// Orange as listed above that method.
	/// </summary>
	public Color[] potColors;

	public LockUnlockItem selectedItem;
	/// <summary>
	/// Slot awaiting the purchase confirmation; cleared by No and after a successful purchase.
	/// </summary>
	public CeramicPot selectedSlot;

	/// <summary>
	/// Working pattern and colour choices that OnPaintingDoneButtonClicked saves into the gallery.
	/// Start sets both ids to 50 and potColor to white.
	/// </summary>
	private int patternNumber;
	private int colorId;
	Color potColor;

	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("Pot Painting");

		patternNumber = 50;
		colorId = 50;

		GameManager.Instance.selectedPotId = 50;
		GameManager.Instance.selectedPotPatternId = 50;
		GameManager.Instance.selectedPotColorId = 50;

		potColor = Color.white;

		UILabel label = GameObject.FindGameObjectWithTag("ScoreLabel").GetComponent<UILabel>();
		if(label != null)
		{
			label.text = "" + GameManager.Instance.player.score;
		}
	}
	
	public void PurchaseSlot(CeramicPot slot)
	{
		selectedSlot = slot;
		purchaseSlotLabel.text = "Do You Want To Purchae This Slot For " + slot.coin_price + " Coins ?";
		slotPurchasePopUp.SetActive(true);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
	}
	
	public void OnCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}
	
	public void OnCrossButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		// Clears the pot choice shared through GameManager before returning to the map.
		GameManager.Instance.selectedPotId = 50;
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
	
	public void OnSlotPurchaseNoButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		selectedSlot = null;
		slotPurchasePopUp.SetActive(false);
	}
	
	public void OnSlotPurchaseYesButtonClicked()
	{
		if(selectedSlot != null)
		{
			// A null selectedSlot, as after No, makes Yes do nothing. If the purchase fails, the
			// slot stays selected while the not-enough-coins popup replaces the confirmation.
			bool _isPurchased = GameManager.Instance.PurchasePot(selectedSlot);
			if(_isPurchased)
			{
				slotPurchasePopUp.SetActive(false);
				selectedSlot = null;
			}
			else
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				NotEnoughCoinsPopUp.SetActive(true);
				slotPurchasePopUp.SetActive(false);
			}
		}
	}

	public void OnPaintingDoneButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_SELECTION, "Level Selection", 0);
		
		// Gallery slot ids are one-based, so id "1" writes index 0 of each saved array.
		int index = int.Parse(GameManager.Instance.selectedPotObject.id) - 1;
		
		// Each of the four parallel arrays is read, patched at the same index and written back, so
		// after this method all four describe the same slot.
		int[] _pots = DataProvider.GetGalleryPots();
		_pots[index] = GameManager.Instance.selectedPotId;
		DataProvider.SetGalleryPots(_pots);
		
		_pots = DataProvider.GetGalleryPotsPatterns();
		_pots[index] = patternNumber;
		DataProvider.SetGalleryPotsPatterns(_pots);
		
		Color[] _colors = DataProvider.GetGalleryPotColors();
		_colors[index] = potColor;
		DataProvider.SetGalleryPotsColors(_colors);

		int[] _colorIds = DataProvider.GetGalleryPotColorsId();
		_colorIds[index] = colorId;
		DataProvider.SetGalleryPotsColorsId(_colorIds);
		
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}
	
	public void OnDoneButtonClicked()
	{
		// 50 is the value Start and OnCrossButtonClicked leave behind; while it holds, Done only
		// plays a tap and the gallery window stays open.
		if(GameManager.Instance.selectedPotId != 50)
		{
			// Copying the GameManager selection into the fields makes the chosen pot's current
			// pattern and colour the starting point. Painting Done then saves them unchanged if
			// nothing else is tapped.
			patternNumber = GameManager.Instance.selectedPotPatternId;
			
			colorId = GameManager.Instance.selectedPotColorId;
			
			potColor = GameManager.Instance.selectedPotColor;
			
			// For pot 4 with pattern 2 this loads PaintedPots/Pot4 and PotPatterns/Pot4/Pattern-2.
			potTexture.mainTexture = Resources.Load<Texture>("PaintedPots/Pot" + GameManager.Instance.selectedPotId);
			potPatternTexture.mainTexture = Resources.Load<Texture>("PotPatterns/Pot" + GameManager.Instance.selectedPotId + "/Pattern-" + GameManager.Instance.selectedPotPatternId);
			
			potTexture.MakePixelPerfect();
			potPatternTexture.MakePixelPerfect();
			
			potTexture.color = GameManager.Instance.selectedPotColor;
			
			potGalleryWindow.SetActive(false);
			// The colour grid slides in only on this branch, after the pot's textures and tint are
			// in place.
			colorGridTween.PlayForward();
		}
		else
		{
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		}
	}

	public void OnResetButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.PotPaintingPanel);
	}
	public void OnMapButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Loose);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScreenPanel);
	}


	public void OnPatternPurchaseNoButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		selectedItem = null;
		patternPurchasePopUp.SetActive(false);
	}
	
	public void OnPatternPurchaseYesButtonClicked()
	{
		if(selectedItem != null)
		{
			bool _isPurchased = GameManager.Instance.PurchaseItem(selectedItem);
			if(_isPurchased)
			{
				// Only the last character of itemName is parsed, so "Pattern-3" gives 3; a name
				// ending in a non-digit makes int.Parse throw.
				patternNumber = int.Parse(selectedItem.itemName.Substring(selectedItem.itemName.Length - 1, 1));
				// The path joins the current pot's folder with the full item name, e.g.
				// PotPatterns/Pot4/Pattern-3 when selectedPotId is 4.
				potPatternTexture.mainTexture = Resources.Load<Texture>("PotPatterns/Pot" + GameManager.Instance.selectedPotId + "/" + selectedItem.itemName);
				potPatternTexture.MakePixelPerfect();
				
				patternPurchasePopUp.SetActive(false);
				selectedItem = null;
			}
			else
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				NotEnoughCoinsPopUp.SetActive(true);
				patternPurchasePopUp.SetActive(false);
			}
		}
	}


	public void OnPatternClicked(LockUnlockItem pattern)
	{
		if(pattern.isLocked)
		{
			selectedItem = pattern;
			purchasePatternLabel.text = "Do You Want To Purchae This Pattern For " + pattern.coin_price + " Coins ?";
			patternPurchasePopUp.SetActive(true);
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		}
		else
		{
			// Unlocked patterns apply immediately, with the same parsing and path as the purchase
			// branch.
			patternNumber = int.Parse(pattern.itemName.Substring(pattern.itemName.Length - 1, 1));
			potPatternTexture.mainTexture = Resources.Load<Texture>("PotPatterns/Pot" + GameManager.Instance.selectedPotId + "/" + pattern.itemName);
			potPatternTexture.MakePixelPerfect();
		}
	}
	

	public void OnColorPurchaseNoButtonClicked()
	{
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Tap);
		selectedItem = null;
		colorPurchasePopUp.SetActive(false);
	}
	
	public void OnColorPurchaseYesButtonClicked()
	{
		if(selectedItem != null)
		{
			bool _isPurchased = GameManager.Instance.PurchaseItem(selectedItem);
			if(_isPurchased)
			{
				// colorId keeps the item's own id for the gallery, while ApplyPotColor separately
				// sets GameManager's selectedPotColorId from the colour name.
				colorId = int.Parse(selectedItem.id);
				ApplyPotColor(selectedItem.itemName);
				colorPurchasePopUp.SetActive(false);
			}
			else
			{
				SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
				NotEnoughCoinsPopUp.SetActive(true);
				colorPurchasePopUp.SetActive(false);
			}
		}
	}


	public void OnPotColorClicked(LockUnlockItem color)
	{
		if(color.isLocked)
		{
			selectedItem = color;
			purchaseColorLabel.text = "Do You Want To Purchae This Color For " + color.coin_price + " Coins ?";
			colorPurchasePopUp.SetActive(true);
			SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		}
		else
		{
			colorId = int.Parse(color.id);
			ApplyPotColor(color.itemName);
		}
	}
	
	
	public void OnGetCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_STORE, "IAP_Store_Opened", 0);
		SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.PopUp);
		NotEnoughCoinsPopUp.SetActive(false);
		MenuManager.Instance.PushMenu(GameManager.GameState.StorePanel);
	}
	
	

	//"Yellow", "Green", "Cyan", "Blue", "Purple", "Magenta", "Pink", "Red", "Orange"
	public void ApplyPotColor(string colorName)
	{
		// Each named colour sets the widget tint, the saved potColor and
		// GameManager.Instance.selectedPotColorId together. For example, "Green" tints with
		// potColors[1] and sets the id to 3. Any other name falls back to white and 50.
		switch(colorName)
		{
		case "Yellow":
			potTexture.color = potColors[0];
			potColor = potColors[0];
			GameManager.Instance.selectedPotColorId = 9;
			break;
		case "Green":
			potTexture.color = potColors[1];
			potColor = potColors[1];
			GameManager.Instance.selectedPotColorId = 3;
			break;
		case "Cyan":
			potTexture.color = potColors[2];
			potColor = potColors[2];
			GameManager.Instance.selectedPotColorId = 2;
			break;
		case "Blue":
			potTexture.color = potColors[3];
			potColor = potColors[3];
			GameManager.Instance.selectedPotColorId = 1;
			break;
		case "Purple":
			potTexture.color = potColors[4];
			potColor = potColors[4];
			GameManager.Instance.selectedPotColorId = 7;
			break;
		case "Magenta":
			potTexture.color = potColors[5];
			potColor = potColors[5];
			GameManager.Instance.selectedPotColorId = 4;
			break;
		case "Pink":
			potTexture.color = potColors[6];
			potColor = potColors[6];
			GameManager.Instance.selectedPotColorId = 6;
			break;
		case "Red":
			potTexture.color = potColors[7];
			potColor = potColors[7];
			GameManager.Instance.selectedPotColorId = 8;
			break;
		case "Orange":
			potTexture.color = potColors[8];
			potColor = potColors[8];
			GameManager.Instance.selectedPotColorId = 5;
			break;
		default:
			potTexture.color = Color.white;
			potColor = Color.white;
			GameManager.Instance.selectedPotColorId = 50;
			break;
		}
	}
}
