/*
 * Switches the canvas layout between landscape and portrait whenever the screen's aspect changes.
 * Update compares the current width and height with the cached _bLandscape flag and calls
 * changeOrientation only when they disagree. changeOrientation then swaps the canvas reference
 * resolution, the background size and sprite, and which erase button and which scroll view are
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;

public class RotationManagerScript : MonoBehaviour
{    
    public Sprite backgroundImage_L,backgroundImage_P;
    public GameObject goBackground;
    public GameObject buttonErase_l,buttonErase_p;
    public Canvas cvs;
    bool _bLandscape;
	CanvasScaler c;
	public HorizontalScrollSnap script;
	public GameObject scroll_l, scroll_p;
	
    // Use this for initialization
    void Start()
    {
		c = cvs.GetComponent<CanvasScaler> ();
		// The assignment inside the condition also sets _bLandscape, and the next line sets it
		// again to the same value.
		c.referenceResolution = (_bLandscape=Screen.width>Screen.height)?new Vector2 (1920, 1080):new Vector2 (1080, 1920);
		
		_bLandscape = Screen.width > Screen.height;
		changeOrientation ();
    }

    void Update()
    {
        if ((Screen.width > Screen.height) && _bLandscape) return;
        // A square screen matches neither check, so changeOrientation runs every frame and picks
        // the portrait layout.
        if ((Screen.width < Screen.height) && !_bLandscape) return;
        changeOrientation();
    }
    
    private void changeOrientation ()
    {
        _bLandscape = (Screen.width > Screen.height);
        if (_bLandscape)
        {
            c.referenceResolution = new Vector2 (1920, 1080);
            goBackground.GetComponent<RectTransform> ().sizeDelta = new Vector2(2048,1536);
            goBackground.GetComponent<Image> ().sprite = backgroundImage_L;
            buttonErase_l.SetActive(true);
            buttonErase_p.SetActive(false);
            scroll_p.SetActive(false);
			scroll_l.SetActive(true);
			// The scroll is switched on before setCurrentPage is called on its first child's
			// HorizontalScrollSnap.
			scroll_l.transform.GetChild(0).GetComponent<HorizontalScrollSnap> ().setCurrentPage ();
        }
        else
        {
            c.referenceResolution = new Vector2 (1080, 1920);
            goBackground.GetComponent<RectTransform> ().sizeDelta = new Vector2(1536,2048);
            goBackground.GetComponent<Image> ().sprite = backgroundImage_P;
            buttonErase_l.SetActive(false);
            buttonErase_p.SetActive(true);
            scroll_p.SetActive(true);
			scroll_l.SetActive(false);
			scroll_p.transform.GetChild(0).GetComponent<HorizontalScrollSnap> ().setCurrentPage ();

        }
    }
    
}
