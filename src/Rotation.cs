using UnityEngine;
using UnityEngine.UI;

public class Rotation : MonoBehaviour {
	#region members

	public Canvas cvs;

	// gos set up by inspector
	public GameObject goInstruments_l;
	public GameObject goInstruments_p;
	public GameObject goColors_l;
	public GameObject goColors_p;
	public GameObject goStickers_l;
	public GameObject goStickers_p;
	public GameObject goArrow_l;
	public GameObject goArrow_p;

	// scripts defined by inspectors
	public Stickers stickerScript_l;
	public Stickers stickerScript_p;
	public ColorsScript colorScript_l;
    public ColorsScript colorScript_p;
    public ColoringScript coloringScript;
	public ButtonsScript btnScript_l;
	public ButtonsScript btnScript_p;
	public RotateStickers rotateStickerScript;

	// another values that must be set up by the code
	private bool bLandscape = true;
	public RectTransform rt;
	private int iRunCnt;
	private CanvasScaler c;
	public TutorialScript ts;
	private float aspectRatio;

	#endregion members

	#region monobehaviour
	void Awake() {
		c = cvs.GetComponent<CanvasScaler>();
		// Set in Awake so layouts computed before Start already use the right reference
		// resolution.
		c.referenceResolution = (bLandscape  = Screen.width > Screen.height )
				? new Vector2(800, 480) : new Vector2(480, 800);
	}
	
	// Use this for initialization
	void Start() {
		c = cvs.GetComponent<CanvasScaler>();
		c.referenceResolution = (bLandscape = Screen.width > Screen.height)
				? new Vector2(800, 480) : new Vector2(480, 800);
		switchOrientation(bLandscape);
		iRunCnt = 0;
	}

	// works well, but on standard rotation controls only
	// idea: is that this automatic rotation is controlled
	// by OS (initial window in Tizen)
	void LateUpdate() {
		// we dont call these method if we have menu rotation centralised
		// otherwise the sprite could be somewhere delayed when menu is
		// rotated
		if (Globals.rotationIdx != 2) {
			return;
		}
		// On the first run, one frame lays out the current orientation without rotating stickers,
		// because nothing has moved yet.
		if (iRunCnt < 1) {
			switchOrientation(Screen.width > Screen.height);
			iRunCnt++;
			return;
		}
		// Acts only when the orientation changes; a square screen matches neither branch and keeps
		// the current layout.
		if (Screen.width > Screen.height && !bLandscape) {
			iRunCnt = 0;
			switchOrientation(Screen.width > Screen.height);
			rotateStickerScript.rotate(Screen.width > Screen.height);
		} else if (Screen.width < Screen.height && bLandscape) {
			iRunCnt = 0;
			switchOrientation(Screen.width > Screen.height);
			rotateStickerScript.rotate(Screen.width > Screen.height);
		}
	}
	#endregion monobehaviour

	// switch the orientation - fire up the elements for landscape goLandscapeMode
	// otherwise fire up the others objects (with the vertical elements)
	private void switchOrientation(bool landscape) {
		if (landscape) {
			aspectRatio = (float)Screen.width/(float)Screen.height;
			// Exact float comparison, so only an exact 4:3 screen changes the match mode.
			if (aspectRatio == 4f/3f) {
				c.matchWidthOrHeight = 0f;
			}
			c.referenceResolution = new Vector2(800, 480);
			// set false first the HW colors and sticker
			// then sethe SW colors and stick - in order to
			// save their properties valuesG
			goInstruments_p.SetActive(false);
			goColors_p.SetActive(false);
			goStickers_p.SetActive(false);
			goArrow_p.SetActive(false);
			goInstruments_l.SetActive(true);
			goColors_l.SetActive(true);
			goStickers_l.SetActive(true);
			goArrow_l.SetActive(true);

			// update thru recalculate the stickers first before the colors
			// for matching the right color for the sticker
			stickerScript_l.Recalculate();
			// Only the active orientation's ColorsScript rebuilds the shared static slots.
			colorScript_l.recalculateColors();
            coloringScript.reloadValues();
			btnScript_l.showLastUsedItem();

			// set the global flag that we did it
			bLandscape = true;

			// tohle ukryje tutorial na mobilech, bohuzel s .enable.false nefunguje
			ts.orientationChanged();
		}
		else
		{
			if (Screen.width > Screen.height) {
				aspectRatio = (float)Screen.width/(float)Screen.height;
			} else {
				// Uses long side over short side so the ratio stays at or above 1 in both
				// orientations.
				aspectRatio = (float)Screen.height/(float)Screen.width;
			}
			if (aspectRatio == 4f/3f) {
				c.matchWidthOrHeight = 1f;
			} 
			c.referenceResolution = new Vector2(480, 800);
			goInstruments_l.SetActive(false);
			goColors_l.SetActive(false);
			goStickers_l.SetActive(false);
			goArrow_l.SetActive(false);
			goInstruments_p.SetActive(true);
			goColors_p.SetActive(true);
			goStickers_p.SetActive(true);
			goArrow_p.SetActive(true);	
			stickerScript_p.Recalculate();
			colorScript_p.recalculateColors();
            coloringScript.reloadValues();
			btnScript_p.showLastUsedItem();

			bLandscape = false;

			ts.orientationChanged();
		}
	}

	
}
