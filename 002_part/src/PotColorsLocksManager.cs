/*
 * On Start, each color GameObject is bound to the color data item at the same index. The item's
 * data is copied, its lock is derived, the object is renamed to the item name and its price is
 * shown.
 */
using UnityEngine;

public class PotColorsLocksManager : MonoBehaviour
{
    public GameObject[] potsColors;

    void Start()
    {
        BaseItem[] items = DataProvider.GetPotColorsData();
        for (int i = 0; i < potsColors.Length; i++)
        {
			LockUnlockItem c = potsColors[i].GetComponent<LockUnlockItem>();
			c.MakeClone(ref items[i]);
            c.ApplyUIChanges();
            c.transform.name = c.itemName;
			c.InitializeItem();
        }
    }
}
