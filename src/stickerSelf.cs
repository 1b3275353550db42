using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Keeps a sticker's list index, image index and home position. moveAndDestroy tweens the object
/// back to the position given by setPosition over 0.4 seconds, then destroys it when it arrives.
/// </summary>
public class stickerSelf : MonoBehaviour
{
    Vector3 mainPos;
    int index = 0;  // index v liste
    int realIdx = 0;    // index sticker obrazku

    public void moveAndDestroy()
    {
        LeanTween.move(this.gameObject, mainPos, 0.4f).setOnComplete(SelfDestruction);
    }

    void SelfDestruction()
    {
        Destroy(gameObject);
    }

    public void setPosition(Vector3 pos)
    {
        mainPos = pos;
    }
    public void setIndex(int idx)
    {
        index = idx;
    }

    public int getIndex()
    {
        return index;
    }

    public void setRealImgIdx (int idx)
    {
        realIdx = idx;
    }

    public int getImgIdx()
    {
        return realIdx;
    }
}
