using UnityEngine;

/// <summary>
/// The instrument buttons of one layout; each button's first child marks it as selected.
/// </summary>
public class ButtonsScript : MonoBehaviour
{
    public void showItem(int idx)
    {
        Globals.iSelectedItemIdx = idx;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(i == idx);
        }
    }

    /// <summary>
    /// Shows the remembered instrument again, e.g. in the other layout after a rotation.
    /// </summary>
    public void showLastUsedItem()
    {
        showItem(Globals.iSelectedItemIdx);
    }
}
