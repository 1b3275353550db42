/*
 * Runs the opening animation chain and reports when it has finished. Start collapses the paper,
 * the stickers holder and both copies of each panel, then grows the stickers holder and the paper.
 * The paper tween's completion starts the instrument tweens, their completions start the sticker
 * panel tween, and that tween's completion calls callTutorial. Only the set whose parent is active
 * gets animated, and canUseInstruments returns false until callTutorial has run.
 */
using UnityEngine;

public class ModeManagerScript : MonoBehaviour
{
    public GameObject tutorial;

    public GameObject paper;

    public GameObject sticker_panel1, sticker_panel2;
    public GameObject instrumentPanelBack1, instrumentPanelBack2;
    public GameObject instruments1, instruments2;
    public GameObject colors1, colors2;
    public GameObject stickersHolder;
    /// <summary>
    /// Set true only in callTutorial, at the end of the chain, and read through canUseInstruments.
    /// </summary>
    public bool _bAllAnimationsAreDone = false;

    Vector3 normalScale = new Vector3(1f, 1f, 1f);

    // Use this for initialization
    void Start()
    {
        // z stays at 1, so only width and height collapse to nothing.
        Vector3 zeroScale = new Vector3(0f, 0f, 1f);
        paper.transform.localScale = zeroScale;

        sticker_panel1.transform.localScale = zeroScale;
        sticker_panel2.transform.localScale = zeroScale;
        instrumentPanelBack1.transform.localScale = zeroScale;
        instrumentPanelBack2.transform.localScale = zeroScale;
        instruments1.transform.localScale = zeroScale;
        instruments2.transform.localScale = zeroScale;
        colors1.transform.localScale = zeroScale;
        colors2.transform.localScale = zeroScale;
        stickersHolder.transform.localScale = zeroScale; 

        LeanTween.scale(stickersHolder, normalScale, 0.8f).setEaseOutQuint();
        // Only the paper tween carries the chain on; the stickers holder tween runs beside it with
        // the same 0.8 s length.
        LeanTween.scale(paper, normalScale, 0.8f).setEaseOutQuint().setOnComplete(startInstrumentScale);

        _bAllAnimationsAreDone = false;
    }

    void startStickers()
    {
        // Set 1 is used when its parent is active, otherwise set 2.
        if (sticker_panel1.transform.parent.gameObject.activeSelf)
        {
            LeanTween.scale(sticker_panel1, normalScale, 1f).setEaseOutExpo().setOnComplete(callTutorial);
        }
        else
        {
            LeanTween.scale(sticker_panel2, normalScale, 1f).setEaseOutExpo().setOnComplete(callTutorial);
        }
        
    }

    void startInstrumentScale ()
    {
        if (instrumentPanelBack1.transform.parent.gameObject.activeSelf)
        {
            // Each of the three tweens calls startStickers when it completes, so startStickers is
            // reached three times.
            LeanTween.scale(instrumentPanelBack1, normalScale, 1f).setEaseOutExpo().setOnComplete(startStickers);
            LeanTween.scale(instruments1, normalScale, 1f).setEaseOutExpo().setOnComplete(startStickers);
            LeanTween.scale(colors1, normalScale, 1f).setEaseOutExpo().setOnComplete(startStickers);
        }
        else
        {
            LeanTween.scale(instrumentPanelBack2, normalScale, 1f).setEaseOutExpo().setOnComplete(startStickers);
            LeanTween.scale(instruments2, normalScale, 1f).setEaseOutExpo().setOnComplete(startStickers);
            LeanTween.scale(colors2, normalScale, 1f).setEaseOutExpo().setOnComplete(startStickers);
        }
        
    }

    void callTutorial ()
    {
        // Both sets are snapped to full scale, not just the animated one; stickersHolder is left
        // to its own tween.
        paper.transform.localScale = normalScale;

        sticker_panel1.transform.localScale = normalScale;
        sticker_panel2.transform.localScale = normalScale;
        instrumentPanelBack1.transform.localScale = normalScale;
        instrumentPanelBack2.transform.localScale = normalScale;
        instruments1.transform.localScale = normalScale;
        instruments2.transform.localScale = normalScale;
        colors1.transform.localScale = normalScale;
        colors2.transform.localScale = normalScale;

        _bAllAnimationsAreDone = true;

        if (sticker_panel1.transform.parent.gameObject.activeSelf)
        {
            // Runs on the Stickers component of whichever panel's parent is active, after that
            // panel has reached full scale.
            sticker_panel1.transform.parent.GetComponent<Stickers>().updateTargetPositions();
        }
        else
        {
            sticker_panel2.transform.parent.GetComponent<Stickers>().updateTargetPositions();
        }

        // The tutorial is shown or hidden according to Globals.canShowTutorial.
        tutorial.SetActive(Globals.canShowTutorial);
    } 

    public bool canUseInstruments ()
    {
        return _bAllAnimationsAreDone;
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    

}
