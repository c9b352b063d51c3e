/*
 * A selectable pot slot whose lock state, selection and dirty flag are kept in PlayerPrefs. A
 * click on an unlocked slot makes it GameManager's selected pot, and a click on a locked slot asks
 * an ancestor to buy it. makeClone copies item data in, ApplyUIChanges reads the unlock key to
 * show or hide the price and lock image, and SaveData writes that key. InitializePot loads
 * textures for the pot and its pattern.
 */
using UnityEngine;

public class CeramicPot : BaseItem
{
	public int potID = 50;
    public int potPatternID = 50;
    public Color potPaintedColor = Color.white;
	public UISprite slotSprite;
	public UITexture potTexture;
	public UITexture potPatternTexture;
	public int potPaintedColorId;
	public UILabel price;
	public bool isDirty = false;
	public GameObject lock_image;
	
	public CeramicPot (string id, string itemName, string imageName, int coin_price, bool isLocked, bool isDirty) : base (id, itemName, imageName, coin_price, isLocked)
	{
		this.isDirty = isDirty;
	}
	
	/// <summary>
	/// Only the exact stored string "True" counts as dirty; a missing key reads as "false".
	/// </summary>
	public bool GetDirtyStatus () {
		if ("True".CompareTo (PlayerPrefs.GetString ("IS_DIRTY_" + imageName, "false")) == 0)
			return true;
		else return false;
	}
	
	public void SetDirty (string status) {
		PlayerPrefs.SetString ("IS_DIRTY_" + imageName, status);
		PlayerPrefs.Save ();
	}
	
	void OnClick ()
	{
		if (!isLocked) {
				// With a potID of 50 the slot ignores clicks, and InitializePot also loads nothing
				// for it.
				if (slotSprite.spriteName.Equals ("Unselected-slot") && potID != 50) {
					slotSprite.spriteName = "Selected-slot";
					if(Singleton<GameManager>.Instance.selectedPotObject != null) 
						SendMessageUpwards ("UpdateSpriteName",Singleton<GameManager>.Instance.selectedPotObject);
					Singleton<GameManager>.Instance.selectedPotObject = this;
					Singleton<GameManager>.Instance.selectedPotId = potID;
                    Singleton<GameManager>.Instance.selectedPotPatternId = potPatternID;
					Singleton<GameManager>.Instance.selectedPotColor = potPaintedColor;
					Singleton<GameManager>.Instance.selectedPotColorId = potPaintedColorId;
				}
		} else {
			SendMessageUpwards ("PurchaseSlot", this, SendMessageOptions.RequireReceiver);
		}
	}

	public void makeClone (ref CeramicPot cloneObject)
	{
		this.id = cloneObject.id;
		this.itemName = cloneObject.itemName;
		this.imageName = cloneObject.imageName;
		this.coin_price = cloneObject.coin_price;
		this.isLocked = cloneObject.isLocked;
		// This must come after imageName is copied, since the dirty key is built from it.
		this.isDirty = GetDirtyStatus();
	}
	
	public void ApplyUIChanges ()
	{
		// Free items keep whatever isLocked they already had. A priced item stays locked until its
		// unlock key reads "True": with price 200 and no key stored, it shows "200" and the lock
		// image.
		if (coin_price != 0)
			isLocked = ValidateItem (itemName, imageName);
		
		if (isLocked) {
				price.text = "" + coin_price;
				lock_image.SetActive(true);
		} else {
			lock_image.SetActive(false);
		}
	}
	
	public void SaveData ()
	{
		PlayerPrefs.SetString (this.name + "_" + imageName,"True");
		PlayerPrefs.Save ();
		this.isLocked = false;
		ApplyUIChanges ();
	}
	
	public void InitializePot ()
	{
		if (potID != 50)
        {
			potTexture.mainTexture = Resources.Load<Texture>("PaintedPots/Pot" + potID);
			// With potID 3 and potPatternID 7, this loads "PaintedPots/Pot3" and
			// "PotPatterns/Pot3/Pattern-7".
			if(potPatternID != 50)
                potPatternTexture.mainTexture = Resources.Load<Texture>("PotPatterns/Pot" + potID + "/Pattern-" + potPatternID);

			potTexture.color = this.potPaintedColor;
            potTexture.MakePixelPerfect();
			potPatternTexture.MakePixelPerfect();
			potTexture.transform.localScale = Vector3.one * 0.25f;
        }
	}
	
	public bool ValidateItem (string itemName, string imageName)
	{
		if ("True".CompareTo (PlayerPrefs.GetString (itemName + "_" + imageName, "false")) == 0)
			return false;
		else return true;
	}
}
