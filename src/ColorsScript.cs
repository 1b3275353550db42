using UnityEngine;
using UnityEngine.UI;

public class ColorsScript : MonoBehaviour
{

	#region members
	/// <summary>
	/// Fifteen slots are shown at once; the strip scrolls by reassigning colors to these fixed
	/// slots, not by moving through all colors.
	/// </summary>
	private static int ARRAY_SIZE	= 15;
	/// <summary>
	/// Index 7 is the centered slot, and whatever sits there becomes the selection on release.
	/// </summary>
	private static int SELECTED_COLOR = ARRAY_SIZE/2;
	/// <summary>
	/// Static, so every ColorsScript instance, landscape and portrait, shares one set of slot
	/// objects and the last one to run recalculateColors owns them.
	/// </summary>
	private static GameObject[] colors = new GameObject[ARRAY_SIZE];

	// main
	public GameObject goBoarder;
	public Canvas cvs;
	public GameObject colorPrefab;

	// must be public
	public Sprite img;
	public Sprite[] sprPatterns = new Sprite[4];
	public Sprite sprArrow;

	/// <summary>
	/// Shared across instances like colors; the slot Images are looked up again on every rebuild.
	/// </summary>
	private static Image[] allImages = new Image[ARRAY_SIZE];

	// main vars
	private Image _tmpImage;
	private Color _tmpColor;
	private int colorsOnScreen;
	private float colorSize;
	private float colorSize2;
	private Vector2 pointerDownPos;
	private Vector2 pointerEndPos;
	private static float _iPageHeight = 100f;
	private bool _bPointerDown = false;
	private float vecResult;
	public bool bLandscape = true;
	public RectTransform BaseScreenRt;
	private const int MAX_COLORS = 50;
	/// <summary>
	/// createColors reads exactly MAX_COLORS entries, so this list must hold at least 50 or parsing
	/// goes past its end.
	/// </summary>
	private string[] strColors = new string[] { "#C5AC96FF",
												"#85550EFF",
												"#633410FF",
												"#3E2201FF",
												"#151515FF",
												"#333435FF",
												"#838588FF",
												"#C3C7CEFF",
												"#DDE1E8FF",
												"#F5F6F7FF",
												"#FFC5E0FF",
												"#FF7AD7FF",
												"#F446A1FF",
												"#FF1285FF",
												"#D5067CFF",
												"#AE074BFF",
												"#8E001BFF",
												"#B10202FF",
												"#D50505FF",
												"#EA0F0FFF",
												"#D13606FF",
												"#E84710FF",
												"#FF8201FF",
												"#F6A327FF",
												"#FDB800FF",
												"#F8CD15FF",
												"#FCE803FF",
												"#FCF800FF",
												"#ACEA5FFF",
												"#4BDC21FF",
												"#30A03EFF",
												"#3B8800FF",
												"#1E7437FF",
												"#08551DFF",
												"#02350EFF",
												"#01172CFF",
												"#002C66FF",
												"#1751A1FF",
												"#257AE6FF",
												"#35ACFAFF",
												"#13C6FFFF",
												"#67C6EEFF",
												"#B979F8FF",
												"#7639ADFF",
												"#601F7BFF",
												"#52107DFF",
												"#6452CFFF",
												"#9793ECFF",
												"#C1C1F4FF",
												"#DFD4C8FF"
	};
	public Image stickerPattern;
	private static int _iMaxColors = 0;
	private static int _iMaxPatterns = 0;
	private GameObject _tmpGO;
	private Vector2 vecFirstTouch;
	private float _fStepCounter;
	private static Color[] _tmpColors = new Color[MAX_COLORS];
	private static bool _bPatternSelection = false;
	/// <summary>
	/// Offset from the slot index to the palette index, kept within one palette length by the wrap
	/// checks; shared between color and pattern modes, and swapping modes reloads it from Globals.
	/// </summary>
	private static int diff = 0;
	private static Vector3 vecUp = new Vector3(0, 1f, 0);
	private static Vector3 vecDn = new Vector3(0, 1f, 0);

	private float _fCanvasScale;
    public GameObject colorParent;
	public GameObject colorBack;
	private float timer;
	private int actIdx;

	private static Vector3 vecMove;
	private float _fScrollSpeed;
	private float _fScrollSpeedInc;
	private Vector3 containerBasePos;
	#endregion members

	#region monobehaviour
	void Start()
    {
		_fCanvasScale = 1f;

		// init size of color texts
		colorSize = 50f*_fCanvasScale;
		// Half a slot, used to round a tap to the nearest slot.
		colorSize2 = colorSize/2f;

		// Colors must be parsed before recalculateColors fills the slots from _tmpColors.
		createColors();
        // create color and pattern items
		recalculateColors();
		// Returns at once on the first run because _bPatternSelection starts false.
		swapToColors();
	}

	// main method of scrolling by the user
	void Update()
    {
		// based on if the user drags on UI item or not (over the screen free-space)
		// the both scenarios must be handled differently
		if (_tmpGO != null) {
			if (_bPointerDown) {
				// so far so good, we can drag only in the directions here
				if (bLandscape) {
					// Per-frame delta of the dragged object, so the speed is the movement since
					// the last frame, not since the press.
					_fScrollSpeed = _tmpGO.transform.localPosition.y-pointerDownPos.y;
				} else {
					_fScrollSpeed = _tmpGO.transform.localPosition.x-pointerDownPos.x;
				}
				// set the next position where the element was dragged when touching the screen
				// this will tell us in which direction to scroll (vertical or horizontal)
				pointerDownPos = _tmpGO.transform.localPosition;
			} else {
				_fScrollSpeed = 0;
			}
		} else if (_bPointerDown) {
			if (bLandscape) {
				// Same per-frame delta, taken from the pointer, when the drag started on empty
				// space.
				_fScrollSpeed = Input.mousePosition.y-pointerDownPos.y;
			} else {
				_fScrollSpeed = Input.mousePosition.x-pointerDownPos.x;
			}
			pointerDownPos = Input.mousePosition;
		} else {
			_fScrollSpeed = 0;
		}

		// based on Landscape or Horizontal, update the current position with updated increment
		if (bLandscape) {
			colorParent.transform.localPosition += Vector3.up*_fScrollSpeed;
		} else
		{
			colorParent.transform.localPosition += Vector3.right*_fScrollSpeed;
		}

		// count incremental speed and check for array case (if we miniated enough the UI item
		// we are gonna put it upfront or backwards, which is called array rearangement)
		_fStepCounter += _fScrollSpeed;
		if (bLandscape) {
			// Once the container has moved a whole slot (50 units), the colors shift by one slot
			// and the container jumps back, which makes the strip look endless.
			if (Mathf.Abs(colorParent.transform.localPosition.y) >= colorSize) {
				_fStepCounter = 0;
				// Dragging up or right moves the palette back by one, so the content follows the
				// finger.
				rearangeArray((_fScrollSpeed > 0) ? -1 : 1);
				// reset the local position and set it up to the base position
				colorParent.transform.localPosition = containerBasePos;
			}
		} else {
			if (Mathf.Abs(colorParent.transform.localPosition.x) >= colorSize) {
				_fStepCounter = 0;
				rearangeArray((_fScrollSpeed > 0) ? -1 : 1);
				colorParent.transform.localPosition = containerBasePos;
			}
		}
	}
	#endregion monobehaviour

	// set attributes based on userinput and prepare the basic UI items
	public void recalculateColors()
    {
		// set the basic vars for controling ongoing yet scrolling
		_iMaxColors = strColors.Length;
		_iMaxPatterns = sprPatterns.Length;

		// The first slot is centered seven slots before the middle: -(7*50) = -350, so slots run
		// from -350 to +350 and slot 7 sits at 0.
		int _tmpStartYposition = -(int)((ARRAY_SIZE/2)*colorSize);
		float _tmpStartYToXposition = -(colorSize*(ARRAY_SIZE/2));
		float _tmpStartPositionToSet = bLandscape ? _tmpStartYposition : _tmpStartYToXposition;

		// ensuring no overlapping we can use simple star-wars thinking outside the box. we can wipe-out
		// all items, we just need to destoy them for preparing the hole set of items in the right place
		foreach (Transform children in colorParent.transform) {
			// Destroy takes effect at end of frame, so old children remain under colorParent
			// during this call.
			Destroy(children.gameObject);
		}

		// create prefab as a parent with image as a children
		for (int i = 0; i < ARRAY_SIZE; i++) {
			// create colors first
			colors[i] = Instantiate(colorPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			colors[i].transform.SetParent(colorParent.transform, false);
			if (bLandscape) {
				colors[i].transform.localPosition = new Vector3(0, _tmpStartPositionToSet, 0);
			} else {
				colors[i].transform.localPosition = new Vector3(_tmpStartPositionToSet, 0, 0);
			}

			// move to the next child position
			_tmpStartPositionToSet += colorSize;

			// get sprite of the children
			allImages[i] = colors[i].transform.GetChild(0).GetComponent<Image>();

			// set the canvas size according to color variable size we keep
			allImages[i].rectTransform.sizeDelta = new Vector2(colorSize, colorSize);

			// fill patterns/colors base on the bool selection
			if (_bPatternSelection) {
				fillPatternArray(i);
			} else {
				fillColorArray(i);
			}
		}

		// reset the step counter - this is used for the amount of mouse drag per
		// update hit - each array item should be the same size - the parent container
		// should be scrolled just for this amount, not more so we can determine the
		// array rearangement height
		_fStepCounter = 0;

		// based on the orientation, we need to reset it after the rotation
		containerBasePos = colorParent.transform.localPosition;

		// if not values are set over this class, set the initial pattern - this is used
		// for the first center element and enable to start the application without
		// selecting the color or the pattern
		if (Globals.sprSelectedPattern == null) {
			// Indexes sprPatterns with 7, so sprPatterns needs at least 8 entries here despite its
			// default length of 4.
			Globals.sprSelectedPattern = sprPatterns[SELECTED_COLOR];
		}

		// enable color change to black or whatever color we want to see first, but the standard might
		// be disabled to have that blank sheet so we dont have to force the color to apply
		// we always want to set the sprite (color or pattern)
		if (Globals.selectedColor.Equals(Color.black)) {
			Color _tmpCol = default(Color);
			ColorUtility.TryParseHtmlString(strColors[SELECTED_COLOR], out _tmpCol);
			Globals.selectedColor = _tmpCol;
		}
		
		// set the sticker pattern image
		stickerPattern.sprite = Globals.sprSelectedPattern;
	}

	private void fillColorArray(int i)
	{
		actIdx = i+diff;
		// A single add or subtract wraps actIdx only while i+diff stays within one palette length
		// either side; with 15 slots and 4 patterns, i alone can reach 14 and step past that
		// range.
		if (actIdx >= _iMaxColors) {
			actIdx -= _iMaxColors;
		}
		if (actIdx < 0) {
			actIdx += _iMaxColors;
		}
		// diff is reset after actIdx is computed, so this slot still uses the old offset and later
		// slots use zero.
		if (Mathf.Abs(diff) >= _iMaxColors) {
			diff = 0;
		}

		// we dont switch the image, lets keep it this way, but asign the color
		allImages[i].sprite = img;
		allImages[i].color = _tmpColors[actIdx];
	}

	private void fillPatternArray(int i)
	{
		actIdx = i+diff;
		if (actIdx >= _iMaxPatterns) {
			actIdx -= _iMaxPatterns;
		}
		if (actIdx < 0) {
			actIdx += _iMaxPatterns;
		}
		if (Mathf.Abs(diff) >= _iMaxPatterns) {
			diff = 0;
		}
		allImages[i].sprite = sprPatterns[actIdx];
		allImages[i].color = Color.white;
	}

	// for-cycle to create all colors at specific position
	private void createColors()
	{
		// prepare each color for the array
		for (int i = 0; i < MAX_COLORS; i++) {
			// The parse result is ignored; an entry that fails stays as default Color.
			ColorUtility.TryParseHtmlString(strColors[i], out _tmpColors[i]);
		}
	}

	// set the position where the user pressed the screen (as start point), used for ongoing
	// snapping on the grid
	public void onClick()
    {
		_fScrollSpeed = 0f;
		_fStepCounter = 0;

		_bPointerDown = true;

		_tmpGO = null;
		pointerDownPos = Input.mousePosition;

		// preident the false-positive click during scrolling
		vecFirstTouch = Input.mousePosition;
	}

	public void onClickTutorial(GameObject go)
	{
		_fScrollSpeed = 0f;
		_fStepCounter = 0f;

		_bPointerDown = true;

		_tmpGO = go;
		pointerDownPos = _tmpGO.transform.localPosition;
	}

	// set the position where the user released the screen (as the left-off point), used for ongoing
	// snapping on the grid
	public void onRelease()
    {
		_bPointerDown = false;
		_tmpGO = null;

		// prevent the false-positive click during scrolling
		if (Vector2.Distance(vecFirstTouch, Input.mousePosition) <= 10) {
			int _height = Screen.height/2;
			int _width = Screen.width/2;
			int _counter;
			if (bLandscape) {
				float scaleFactor = cvs.scaleFactor;
				// Screen offset from the center becomes canvas units, then is rounded to slots:
				// 120 px above center at scale 1 gives (120+25)/50 = 2 slots.
				_counter = (int)((Input.mousePosition.y - _height)/scaleFactor + colorSize2);
				_counter /= (int)colorSize;
				// Integer division truncates toward zero, so taps below center need one more step
				// down to reach the right slot.
				if (Input.mousePosition.y < _height) {
					if (Mathf.Abs(Input.mousePosition.y-_height) > colorSize2*cvs.scaleFactor) {
						_counter--;
					}
				}
			} else {
				// Portrait uses the 480-wide reference resolution directly instead of the canvas
				// scale factor.
				float scaleFactor = Screen.width/480f;
				_counter = (int)((Input.mousePosition.x - _width)/scaleFactor + colorSize2);
				_counter /= (int)colorSize;
				if (Input.mousePosition.x < _width) {
					if (Mathf.Abs(Input.mousePosition.x-_width) > colorSize2*scaleFactor) {
						_counter--;
					}
				}
			}

			rearangeArray(_counter);


		}

		// Runs after the tap shift so a drag left over half a slot (25 units) moves by one more
		// slot.
		snapOnGrid();


		// updating the private fields of the center pattern is crucial for changing
		// the color/pattern by swiping screen holded mouse
		if (_bPatternSelection) {
			// Reads the center slot after all shifts so the stored selection matches what is
			// shown.
			Globals.sprSelectedPattern = allImages[SELECTED_COLOR].sprite;
			Globals.iLastPatternIdx = diff;
		} else {
			Globals.selectedColor = allImages[SELECTED_COLOR].color;
			Globals.iLastColorIdx = diff;
		}
	}

	// put adjustment to left/right side when scrolling should be stopped (in specific place
	// so the element is in the center of canvas)
	private void snapOnGrid() {

		colorParent.transform.localPosition = containerBasePos;
		if (Mathf.Abs(_fStepCounter) >= 25) {
			rearangeArray((_fStepCounter > 0) ? -1 : 1);
		}
	}

	// update base colors so the user will see the same colors as discovered and used
	// previously
	public void swapToPattern() {
		// dont do it if we are on the same element
		if (_bPatternSelection) {
			return;
		}
		_bPatternSelection = true;
		// Restores the last pattern offset so switching modes returns to where the user left that
		// strip.
		diff = Globals.iLastPatternIdx;
		for (int i = 0; i < ARRAY_SIZE; i++) {
			actIdx = i+diff;
			if (actIdx >= _iMaxPatterns) {
				actIdx -= _iMaxPatterns;
			}
			if (actIdx < 0) {
				actIdx += _iMaxPatterns;
			}

			if (Mathf.Abs(diff) >= _iMaxPatterns) {
				diff = 0;
			}

			allImages[i].sprite = sprPatterns[actIdx];
			allImages[i].color = Color.white;
		}
		// Zero shift only re-applies the fill with the wrap checks; it does not move the strip.
		rearangeArray(0);
	}
	// update base colors so the user will see the same colors as discovered and used
	// previously
	public void swapToColors() {
		if (!_bPatternSelection) {
			return;
		}
		diff = Globals.iLastColorIdx;
		_bPatternSelection = false;
		for (int i = 0; i < ARRAY_SIZE; i++) {
			actIdx = i+diff;
			if (actIdx >= _iMaxColors) {
				actIdx -= _iMaxColors;
			}
			if (actIdx < 0) {
				actIdx += _iMaxColors;
			}

			if (Mathf.Abs(diff) >= _iMaxColors) {
				diff = 0;
			}

			// we dont switch the image, lets keep it this way, but asign the color
			allImages[i].sprite = img;
			allImages[i].color = _tmpColors[actIdx];
		}
		rearangeArray(0);
	}

	// implementing the array rearangement - if the user pressed on different color/pattern than
	// the center one, the center one must be switch to the pressed and as this the index for
	// loop
	private void rearangeArray(int sign) {

		diff += sign;
		if (_bPatternSelection) {
			for (int i = 0; i < ARRAY_SIZE; i++) {
				actIdx = i+diff;
				if (actIdx >= _iMaxPatterns) {
					actIdx -= _iMaxPatterns;
				}
				if (actIdx < 0) {
					actIdx += _iMaxPatterns;
				}

				if (Mathf.Abs(diff) >= _iMaxPatterns) {
					diff = 0;
				}

				allImages[i].sprite = sprPatterns[actIdx];
				allImages[i].color = Color.white;
			}
		} else {
			for (int i = 0; i < ARRAY_SIZE; i++) {
				actIdx = i+diff;
				if (actIdx >= _iMaxColors) {
					actIdx -= _iMaxColors;
				}
				if (actIdx < 0) {
					actIdx += _iMaxColors;
				}

				if (Mathf.Abs(diff) >= _iMaxColors) {
					diff = 0;
				}

				// Color mode only updates the tint, since every slot already shows the plain
				// sprite img.
				allImages[i].color = _tmpColors[actIdx];
			}
		}
	}



}
