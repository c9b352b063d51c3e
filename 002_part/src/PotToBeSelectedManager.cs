/*
 * On Start, each selectable pot slot is bound to the pot data at the same index, so the data array
 * needs at least as many entries as there are slots.
 */
using UnityEngine;

public class PotToBeSelectedManager : MonoBehaviour
{
    public GameObject[] potsTobeSelected;

    void Start()
    {
        BaseItem[] items = DataProvider.GetPotToSelectData();
        for (int i = 0; i < potsTobeSelected.Length; i++)
        {
			LockUnlockItem c = potsTobeSelected[i].GetComponent<LockUnlockItem>();
			c.MakeClone(ref items[i]);
            c.ApplyUIChanges();
            // Renamed so that SaveData's name-based key matches the key ValidateItem checks.
            c.transform.name = c.itemName;
            c.InitializeItem();
        }
    }
}
