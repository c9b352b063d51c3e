/*
 * Unlockable entry: a lock manager copies data in, ApplyUIChanges derives the lock from
 * PlayerPrefs, InitializeItem shows the price and SaveData unlocks it.
 */
using UnityEngine;

public class LockUnlockItem : BaseItem
{
    public UITexture texture;
	public UILabel price;
	public GameObject lock_image;
	
	public LockUnlockItem (string id, string itemName, string imageName, int coin_price, bool isLocked) : base (id, itemName, imageName, coin_price, isLocked){	}
	
	public void InitializeItem ()
	{
		price.text = "" + coin_price;
	}

	public void MakeClone (ref BaseItem cloneObject)
	{
		this.id = cloneObject.id;
		this.itemName = cloneObject.itemName;
		this.imageName = cloneObject.imageName;
		this.coin_price = cloneObject.coin_price;
		this.isLocked = cloneObject.isLocked;
	}
	
	public void ApplyUIChanges ()
	{
		if (coin_price != 0)
			isLocked = ValidateItem (itemName, imageName);
		
		if (isLocked) {
			lock_image.SetActive(true);
		} else {
			lock_image.SetActive(false);
		}
	}
	
	public void SaveData ()
	{
		// The key uses the GameObject name, which the lock managers set to itemName, so it matches
		// the itemName + "_" + imageName key that ValidateItem reads.
		PlayerPrefs.SetString (this.name + "_" + imageName,"True");
		PlayerPrefs.Save ();
		this.isLocked = false;
		ApplyUIChanges ();
	}
	
	public bool ValidateItem (string itemName, string imageName)
	{
		// Returns true, meaning locked, unless the key holds exactly "True"; a missing key reads
		// as "false".
		if ("True".CompareTo (PlayerPrefs.GetString (itemName + "_" + imageName, "false")) == 0)
			return false;
		else return true;
	}
}
