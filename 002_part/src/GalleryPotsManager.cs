/*
 * Builds the gallery view at startup: one prefab pot per slot in GameManager's gallerySlotsData,
 * each cloned from that slot's data and then given the stored pot, pattern and color values for
 * the same index. The pots become children of this object, and a UITable lays them out.
 * UpdateSpriteName resets a pot's slot sprite and ignores a null pot.
 */
using UnityEngine;

public class GalleryPotsManager : MonoBehaviour
{
    public GameObject potPrefab;

    #region -- START METHOD, SETS INITIAL VALUES --
    // Method to set values
    void Start()
    {
        CeramicPot[] ceramicPots = Singleton<GameManager>.Instance.gallerySlotsData;
        int[] potIDs = DataProvider.GetGalleryPots();
        int[] potPatternIDs = DataProvider.GetGalleryPotsPatterns();
        Color[] potColors = DataProvider.GetGalleryPotColors();
        int[] potColorsIds = DataProvider.GetGalleryPotColorsId();
        // The DataProvider arrays are indexed by slot number, so each must be at least as long as
        // gallerySlotsData.
        for (int i = 0; i < ceramicPots.Length; i++)
        {
            GameObject pot = Instantiate(potPrefab) as GameObject;

            CeramicPot pot_component = pot.GetComponent<CeramicPot>();
            pot_component.makeClone(ref ceramicPots[i]);
            pot_component.ApplyUIChanges();
            pot_component.potID = potIDs[i];
            pot_component.potPatternID = potPatternIDs[i];
            pot_component.potPaintedColor = potColors[i];
            pot_component.potPaintedColorId = potColorsIds[i];
            pot_component.InitializePot();
            pot.name = pot_component.itemName;
            pot.transform.parent = transform;
            pot.transform.localScale = Vector3.one;
        }

        GetComponent<UITable>().Reposition();
    }
    #endregion

    #region -- CHANGES SLOTS TEXTURE --
    // Method to change Textures
    public void UpdateSpriteName(CeramicPot pot)
    {
        if (pot != null)
        {
            pot.slotSprite.spriteName = "Unselected-slot";
        }
    }
    #endregion
}
