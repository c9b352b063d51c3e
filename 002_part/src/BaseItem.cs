/*
 * Base data for a shop or unlockable item: id, display name, image name, coin price and lock flag.
 * The three virtual image getters return an empty string unless a subclass overrides them.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour
{
	public string id;
	public string itemName;
	public string imageName;
	public int coin_price;
	public bool isLocked;
	
	public BaseItem(){}
	public BaseItem(string id, string itemName, string imageName, int coin_price, bool isLocked)
	{
		this.id = id;
		this.itemName = itemName;
		this.imageName = imageName;
		this.coin_price = coin_price;
		this.isLocked = isLocked;
	}
	
	public virtual string getAtlasName()
	{
		return string.Empty;
	}

	public virtual string getGridImageName()
	{
		return string.Empty;
	}
	
	public virtual string getInGameImageName()
	{
		return string.Empty;
	}
}
