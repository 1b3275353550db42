using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State shared by the menu and the colouring scene.
/// </summary>
public static class Globals
{
    /// <summary>
    /// 0 paints the selected pattern, any other value the selected colour.
    /// </summary>
    public static int brush = 1;
    public static int rotationIdx = 2;
    public static bool canShowTutorial = true;

    // menu
    /// <summary>
    /// A copy of each picture, filled once the first time the menu needs it.
    /// </summary>
    public static Sprite[] loadedImages;
    public static int iActualPage;
    public static int iSelectedImage;
    public static Sprite sprSelectedImage;
    public static Sprite mainImage;

    // colouring
    public static int iSelectedItemIdx;
    public static Color selectedColor = Color.black;
    public static Sprite sprSelectedPattern;
    public static int iLastColorIdx;
    public static int iLastPatternIdx;

    /// <summary>
    /// Stickers placed on the current picture: sticker image index and position.
    /// </summary>
    public static List<KeyValuePair<int, Vector3>> stickers;
    static Dictionary<int, List<KeyValuePair<int, Vector3>>> placedStickers = new Dictionary<int, List<KeyValuePair<int, Vector3>>>();

    /// <summary>
    /// Makes the stickers placed on picture idx the current ones.
    /// </summary>
    public static void loadStickers(int idx)
    {
        if (!placedStickers.TryGetValue(idx, out stickers))
        {
            stickers = new List<KeyValuePair<int, Vector3>>();
            placedStickers.Add(idx, stickers);
        }
    }

    /// <summary>
    /// Forgets the stickers placed on picture idx.
    /// </summary>
    public static void removeStickers(int idx)
    {
        placedStickers.Remove(idx);
    }
}
