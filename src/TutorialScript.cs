/*
 * Plays a repeating demo of the coloring screen with a cursor image. The demo is a chain of
 * LeanTween tweens in which each completion callback starts the next step. The cursor picks item 0
 * and brush 6, drags along the color strip of the current layout, paints a stroke on the paper
 * through cs, then presses the back button, after which the stroke is undone. Half a second later
 * the cursor fades out and ResetTutorial starts the chain again. A mouse press ends the demo,
 * resets brush and item, and deactivates this object.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

public class TutorialScript : MonoBehaviour
{
    public Canvas cvs;
    public GameObject cursor;

    public ColoringScript cs;
    public ButtonsScript btns_l;
    public ButtonsScript btns_p;
    public ColorsScript cs_l;
    public ColorsScript cs_p;

    public GameObject button_back_l;
    public GameObject button_back_p;

    /// <summary>
    /// World position of the active back button. moveToButton aims at it and orientationChanged
    /// refreshes it.
    /// </summary>
    Vector3 vecButtonPos;
    float cursorW;
    float cursorH;

    // delegat na metody
    private delegate void delegateMethod();

    /// <summary>
    /// Step that callMethod runs when scaleDown or moveToPoint completes.
    /// </summary>
    delegateMethod tmpMethod;

    Action testAction;

    /// <summary>
    /// Seconds left before the fade starts; zero or less means no countdown is running.
    /// </summary>
    float _fTimer = 0;
    bool bStartFade = false;
    Color col = Color.white;
    Image tmpImg;
    Vector2 vecSize;
    bool bLandscape;
    // True while the demo stroke is on the paper and not yet undone.
    bool bPainted = false;

    /// <summary>
    /// Target for moveToPoint, filled by fillTargetPoint with the same z of 10 that the other steps
    /// use.
    /// </summary>
    Vector3 targetVector = new Vector3();

    /////////////////////////////////////////////////////////////////
    // EXAMPLE
    void mainMethod()
    {
        print("metoda 1");
    }

    void mainMethod2()
    {
        print("metoda 2");
    }

    void mainMethod3()
    {
        print("metoda 3");
    }

    void callMethod()
    {
        tmpMethod();
    }
    /////////////////////////////////////////////////////////////////

    
    void fillTargetPoint (int x, int y)
    {
        targetVector.x = x;
        targetVector.y = y;
        targetVector.z = 10;    // default jak ma byt object v scene.
    }
    
    // Use this for initialization
    void Start()
    {
        // Orientation is read once here. The local coordinates below are set separately for the
        // landscape and portrait layouts.
        bLandscape = Screen.width > Screen.height;

        tmpImg = cursor.gameObject.GetComponent<Image>();
        vecSize = tmpImg.rectTransform.rect.size;
        
        
        if (bLandscape)
            LeanTween.moveLocal(cursor.gameObject, new Vector3(380, 155, 10), 1).setOnComplete(clickOnItem);
        else
            LeanTween.moveLocal(cursor.gameObject, new Vector3(205, -400, 10), 1).setOnComplete(clickOnItem);

        if (bLandscape)
            vecButtonPos = button_back_l.gameObject.transform.position;
        else
            vecButtonPos = button_back_p.gameObject.transform.position;
        Globals.canShowTutorial = false;
    }

    /// <summary>
    /// Updates only the orientation flag and the button target. Tweens already running keep their
    /// targets, and later steps choose their branch from the new bLandscape.
    /// </summary>
    public void orientationChanged()
    {
        bLandscape = Screen.width > Screen.height;
        if (bLandscape)
            vecButtonPos = button_back_l.gameObject.transform.position;
        else
            vecButtonPos = button_back_p.gameObject.transform.position;
    }

    void clickOnItem()
    {
        // Scaling to 0.7 and back to 1 in scaleUp is the cursor's tap gesture, reused for each
        // press in the chain.
        LeanTween.scale(cursor.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.2f).setOnComplete(scaleUp);
    }

    void scaleUp()
    {


        LeanTween.scale(cursor.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete(moveToColors);
        btns_l.showItem(0);
        btns_p.showItem(0);
        Globals.brush = 6;
    }

    void moveToColors()
    {

        if (bLandscape)
            LeanTween.moveLocal(cursor.gameObject, new Vector3(295f, -40, 10f), 1).setOnComplete(scaleDownColor);
        else
            LeanTween.moveLocal(cursor.gameObject, new Vector3(20f, -320, 10f), 1).setOnComplete(scaleDownColor);
    }

    void scaleDownColor()
    {
        LeanTween.scale(cursor.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.2f).setOnComplete(moveDownColor);
        // Hands the cursor to the color strip of the current layout at the moment of the press.
        // scaleBack later calls onRelease on both strips.
        if (bLandscape)
            cs_l.onClickTutorial(cursor);
        else
            cs_p.onClickTutorial(cursor);
    }

    void moveDownColor()
    {
        if (bLandscape)
            LeanTween.moveLocal(cursor.gameObject, new Vector3(295f, -165f, 10f), 1).setOnComplete(moveUpColor);
        else
            LeanTween.moveLocal(cursor.gameObject, new Vector3(-155f, -320f, 10f), 1).setOnComplete(moveUpColor);
    }

    void moveUpColor()
    {
        if (bLandscape)
            LeanTween.moveLocal(cursor.gameObject, new Vector3(295f, 55f, 10f), 1).setOnComplete(scaleBack);
        else
            LeanTween.moveLocal(cursor.gameObject, new Vector3(95f, -320f, 10f), 1).setOnComplete(scaleBack);
    }

    void scaleBack()
    {
        cs_l.onRelease();
        cs_p.onRelease();
        LeanTween.scale(cursor.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete(moveToPaint);
    }

    void moveToPaint()
    {
        LeanTween.moveLocal(cursor.gameObject, new Vector3(-40, 150, 10), 1).setOnComplete(startPaint);
    }

    void startPaint()
    {
        // From here until releaseGameObject in stopPaint, cs holds the cursor while continuePaint
        // through continuePaint4 move it. bPainted records that there is now a stroke to undo.
        cs.setGameObject(cursor);
        bPainted = true;
        LeanTween.scale(cursor.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.2f).setOnComplete(continuePaint);
    }

    void continuePaint()
    {
        LeanTween.moveLocal(cursor.gameObject, new Vector3(-145, 150, 10), 0.3f).setOnComplete(continuePaint2);
    }
    void continuePaint2()
    {
        LeanTween.moveLocal(cursor.gameObject, new Vector3(-52f, 130, 10), 0.2f).setOnComplete(continuePaint3);
    }
    void continuePaint3()
    {
        LeanTween.moveLocal(cursor.gameObject, new Vector3(-100, 130, 10), 0.1f).setOnComplete(continuePaint4);
    }
    void continuePaint4()
    {
        LeanTween.moveLocal(cursor.gameObject, new Vector3(-50, 100, 10), 0.1f).setOnComplete(stopPaint);
    }
    void stopPaint()
    {
        cs.releaseGameObject();
        LeanTween.scale(cursor.gameObject, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(moveToButton);
    }

    void moveToButton()
    {
        // Uses world-space move, unlike the other steps, because vecButtonPos comes from
        // transform.position. The target is offset by +0.3 in x and -0.5 in y from the button.
        LeanTween.move(cursor.gameObject, new Vector3(vecButtonPos.x+0.3f , vecButtonPos.y-0.5f, 10), 0.4f).setOnComplete(pressButton);
    }
    void pressButton()
    {
        LeanTween.scale(cursor.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.05f).setOnComplete(releaseButton).setDelay(0.15f);
    }
    void releaseButton()
    {
        LeanTween.scale(cursor.gameObject, new Vector3(1f, 1f, 1f), 0.05f).setOnComplete(eraseTutorialPaint).setDelay(0.15f);
    }

    void eraseTutorialPaint()
    {
        // Starts the 0.5 second countdown handled in Update. No tween follows this step, so the
        // fade is what restarts the chain.
        _fTimer = 0.5f;

        cs.undo();
        bPainted = false;
    }

    void moveToPaper()
    {
        LeanTween.scale(cursor.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
    }

    void scaleDown()
    {
        LeanTween.scale(cursor.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.2f).setOnComplete(callMethod);
    }

    // ako scitac pre fill
    void moveToPoint()
    {
        LeanTween.moveLocal(cursor.gameObject, targetVector, 0.4f).setOnComplete(callMethod);
    }

    // reset tutorial from current position
    void ResetTutorial()
    {
        // Restores full opacity and scale and places the cursor at local (0, 0, 10) before the
        // first tween, so each loop starts from the same place.
        bStartFade = false;
        col = Color.white;
        tmpImg.color = col;
        cursor.gameObject.transform.localScale = new Vector3(1, 1, 1);

        cursor.gameObject.transform.localPosition = new Vector3(0, 0, 10);


        if (bLandscape)
            LeanTween.moveLocal(cursor.gameObject, new Vector3(380, 155, 10), 1).setOnComplete(clickOnItem);
        else
            LeanTween.moveLocal(cursor.gameObject, new Vector3(205, -400, 10), 1).setOnComplete(clickOnItem);
    }

    void turnOffTutorial()
    {
        btns_l.showItem(3);
        btns_p.showItem(3);
        Globals.brush = 0;
        cs_l.onRelease();
        cs_p.onRelease();
        cs.releaseTutorial();
        // Cancels every LeanTween tween, not only the cursor's, so no pending callback can
        // continue the chain after the object is turned off.
        LeanTween.cancelAll();

        // Undoes the demo paint, if it is on the paper.
        if (bPainted)
            cs.undo();
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // A click anywhere ends the demo. The return skips the timer and the fade for this frame.
        if (Input.GetMouseButtonDown(0))
        {
            turnOffTutorial();

            return;
        }

        // The countdown uses real frame time, and crossing zero sets bStartFade once.
        if (_fTimer > 0)
        {
            _fTimer -= Time.deltaTime;

            if (_fTimer <= 0)
            {
                bStartFade = true;
            }
        }

        fadeOut();
    }

    void fadeOut()
    {
        if (!bStartFade) return;

        // Alpha drops by 0.1 per frame, so starting from 1 the fade takes about ten frames at any
        // frame rate. After ResetTutorial, col is white again, so the assignment below leaves the
        // cursor visible.
        col.a -= 0.1f;
        if (col.a <= 0)
        {
            col.a = 0;
            bStartFade = false;
            ResetTutorial();
        }
        tmpImg.color = col;
    }
}
