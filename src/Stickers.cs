using UnityEngine;

/// <summary>
/// The sticker panel of one layout (its first child), whose stickers fly back to their places.
/// </summary>
public class Stickers : MonoBehaviour
{
    /// <summary>
    /// Each sticker gets its index and its present position as the place it flies back to.
    /// </summary>
    public void updateTargetPositions()
    {
        int idx = 0;
        foreach (Transform t in transform.GetChild(0))
        {
            stickerSelf sticker = t.GetComponent<stickerSelf>();
            sticker.setIndex(idx++);
            sticker.setPosition(t.position);
        }
    }

    /// <summary>
    /// Called for the layout that has just been shown.
    /// </summary>
    public void Recalculate()
    {
        updateTargetPositions();
    }
}
