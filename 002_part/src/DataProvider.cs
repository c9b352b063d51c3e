using System.Globalization;
using UnityEngine;

/// <summary>
/// Item data of the shop grids and the gallery, and the gallery's saved contents in PlayerPrefs.
/// Free items cost 0 and are unlocked; priced ones stay locked until bought.
/// </summary>
public static class DataProvider
{
    private const int GALLERY_SLOTS = 6;
    private const int EMPTY_ID = 50;                    // Id of "none" for pot, pattern and colour

    #region -- ITEM DATA --

    public static CeramicPot[] GetGallerySlotsData()
    {
        int[] prices = { 0, 0, 0, 500, 750, 1000 };
        CeramicPot[] slots = new CeramicPot[GALLERY_SLOTS];

        for (int i = 0; i < slots.Length; i++)
        {
            string slotName = "Slot" + (i + 1);
            slots[i] = new CeramicPot("" + (i + 1), slotName, slotName, prices[i], prices[i] != 0, false);

            // A free slot is saved as unlocked, the way a bought one is, so GameManager counts it free
            if (prices[i] == 0)
                PlayerPrefs.SetString(slotName + "_" + slotName, "True");
        }

        return slots;
    }

    public static BaseItem[] GetPotToSelectData()
    {
        return MakeItems(new[] { "1", "2", "3", "4", "5", "6", "7", "8" },
            new[] { "Pot1", "Pot2", "Pot3", "Pot4", "Pot5", "Pot6", "Pot7", "Pot8" },
            new[] { 0, 0, 200, 300, 400, 500, 600, 800 });
    }

    public static BaseItem[] GetPotPatternsData()
    {
        return MakeItems(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" },
            new[] { "Pattern-1", "Pattern-2", "Pattern-3", "Pattern-4", "Pattern-5", "Pattern-6", "Pattern-7", "Pattern-8", "Pattern-9" },
            new[] { 0, 0, 0, 100, 150, 200, 250, 300, 400 });
    }

    // In the order of PotPaintingPanel.potColors, with the ids that ApplyPotColor gives them
    public static BaseItem[] GetPotColorsData()
    {
        return MakeItems(new[] { "9", "3", "2", "1", "7", "4", "6", "8", "5" },
            new[] { "Yellow", "Green", "Cyan", "Blue", "Purple", "Magenta", "Pink", "Red", "Orange" },
            new[] { 0, 0, 0, 0, 100, 100, 100, 100, 100 });
    }

    // The array is a BaseItem[] itself, as the lock managers pass its entries by ref
    private static BaseItem[] MakeItems(string[] ids, string[] names, int[] prices)
    {
        BaseItem[] items = new BaseItem[ids.Length];
        for (int i = 0; i < items.Length; i++)
            items[i] = new BaseItem(ids[i], names[i], names[i], prices[i], prices[i] != 0);
        return items;
    }
    #endregion

    #region -- GALLERY ARRAYS, ONE ENTRY A SLOT --

    public static int[] GetGalleryPots() { return GetIds("GalleryPots"); }
    public static void SetGalleryPots(int[] potIds) { SetIds("GalleryPots", potIds); }

    public static int[] GetGalleryPotsPatterns() { return GetIds("GalleryPotsPatterns"); }
    public static void SetGalleryPotsPatterns(int[] patternIds) { SetIds("GalleryPotsPatterns", patternIds); }

    public static int[] GetGalleryPotColorsId() { return GetIds("GalleryPotsColorsId"); }
    public static void SetGalleryPotsColorsId(int[] colorIds) { SetIds("GalleryPotsColorsId", colorIds); }

    public static Color[] GetGalleryPotColors()
    {
        Color[] colors = new Color[GALLERY_SLOTS];
        string[] saved = PlayerPrefs.GetString("GalleryPotsColors", "").Split(';');

        for (int i = 0; i < colors.Length; i++)
        {
            if (saved.Length < GALLERY_SLOTS)
            {
                colors[i] = Color.white;
                continue;
            }
            string[] rgba = saved[i].Split(',');
            colors[i] = new Color(ToFloat(rgba[0]), ToFloat(rgba[1]), ToFloat(rgba[2]), ToFloat(rgba[3]));
        }

        return colors;
    }

    public static void SetGalleryPotsColors(Color[] colors)
    {
        string[] saved = new string[colors.Length];
        for (int i = 0; i < colors.Length; i++)
            saved[i] = string.Join(",", ToText(colors[i].r), ToText(colors[i].g), ToText(colors[i].b), ToText(colors[i].a));

        PlayerPrefs.SetString("GalleryPotsColors", string.Join(";", saved));
        PlayerPrefs.Save();
    }

    // Method to read a saved id array; empty slots hold 50
    private static int[] GetIds(string key)
    {
        int[] ids = new int[GALLERY_SLOTS];
        string[] saved = PlayerPrefs.GetString(key, "").Split(',');

        for (int i = 0; i < ids.Length; i++)
            ids[i] = saved.Length < GALLERY_SLOTS ? EMPTY_ID : int.Parse(saved[i]);

        return ids;
    }

    private static void SetIds(string key, int[] ids)
    {
        PlayerPrefs.SetString(key, string.Join(",", ids));
        PlayerPrefs.Save();
    }

    private static float ToFloat(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
    private static string ToText(float value) { return value.ToString(CultureInfo.InvariantCulture); }
    #endregion
}
