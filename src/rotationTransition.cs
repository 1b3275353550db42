/*
 * Fades a full-screen image to black, changes the screen orientation while the image is opaque,
 * holds for half a second, fades back out and then deactivates itself. startTransition starts each
 * cycle, and sign sets the direction of the fade on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotationTransition : MonoBehaviour {

    Color colTransition;
    int sign;
    int _nextStateRotation;
    float timer;

	// Use this for initialization
	void Start () {
        colTransition = Color.black;
        colTransition.a = 0f;
        GetComponent<Image>().color = colTransition;
    }
	
	// Update is called once per frame
	void Update () {
        if (!gameObject.activeSelf)
            return;

        // Alpha moves by 0.1 per frame, so each fade takes about ten frames no matter how long a
        // frame lasts.
        colTransition.a += 0.1f * sign;
        if (colTransition.a > 1f)
        {
            // Alpha is kept just above 1 so that this branch keeps running on the held frames
            // while sign is 0.
            colTransition.a = 1.01f;

            if (timer <= 0f)
            {
                sign = 0;
                // 0 selects landscape left, 1 selects portrait, and any other value selects
                // auto-rotation.
                if (_nextStateRotation == 0)
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                else if (_nextStateRotation == 1)
                    Screen.orientation = ScreenOrientation.Portrait;
                else
                    Screen.orientation = ScreenOrientation.AutoRotation;

                Globals.rotationIdx = _nextStateRotation;
            }
            
            if (timer < .5f)
            {
                timer += Time.deltaTime;
            }
            else
            {
                colTransition.a = 1f;
                sign = -1;
            }
        }
        if (colTransition.a < 0f)
        {
            gameObject.SetActive(false);
            sign = 0;
        }

        GetComponent<Image>().color = colTransition;
    }

    public void startTransition (int idx)
    {
        _nextStateRotation = idx;
        gameObject.SetActive(true);

        sign = 1;
        timer = 0;
    }
}
