/*
 * On Start, each pattern slot is bound to the pattern data at the same index, so the data array
 * needs at least as many entries as there are slots.
 */
using UnityEngine;

public class PotPatternsLocksManager : MonoBehaviour
{
    public GameObject[] potsPatterns;

    void Start()
    {
        BaseItem[] items = DataProvider.GetPotPatternsData();
        for (int i = 0; i < potsPatterns.Length; i++)
        {
			LockUnlockItem c = potsPatterns[i].GetComponent<LockUnlockItem>();
			c.MakeClone(ref items[i]);
            c.ApplyUIChanges();
            // Renamed so that SaveData's name-based key matches the key ValidateItem checks.
            c.transform.name = c.itemName;
			c.InitializeItem();
        }
    }
}
