/*
 * Shifts each child sticker by half the base rect's width-minus-height gap, the same way whichever
 * orientation flag is passed.
 */
using UnityEngine;

public class RotateStickers : MonoBehaviour {
	#region members
	public RectTransform rtBase;
	private RectTransform rt;
	#endregion members

	#region monobehaviour
	void Start() {
		
	}
	
	void Update() {
		
	}
	#endregion monobehaviour

	public void rotate(bool landscape) {
		// Example: an 800x480 base gives 160, so every child moves 160 right and 160 down.
		float _fStepOffsetDiff = (rtBase.rect.width - rtBase.rect.height)/2;
		foreach(Transform t in this.transform) {
			rt = t.GetComponent<RectTransform>();
			rt.anchoredPosition = new Vector2(rt.anchoredPosition.x+_fStepOffsetDiff, rt.anchoredPosition.y-_fStepOffsetDiff);
		}
	}
}
