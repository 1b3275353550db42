using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows Globals.mainImage on the paper and paints it under the tutorial's cursor or, once the
/// intro is over and no tutorial runs, under the player's pointer. Each stroke can be undone.
/// </summary>
public class ColoringScript : MonoBehaviour
{
    public Canvas cvs;
    public Image paper;
    public ModeManagerScript modeManager;
    /// <summary>
    /// Brush radius in picture pixels.
    /// </summary>
    public int radius = 5;

    private Texture2D _tex;
    private Vector2 _paperMin;
    private Vector2 _paperSize;
    private GameObject _goPainter;
    private bool _bTutorial;
    private bool _bPressed;
    private bool _bStroke;
    private bool _bHasLast;
    private Vector2 _lastPoint;
    private Stack<Color[]> _undoStack = new Stack<Color[]>();

    void Start()
    {
        paper.sprite = Globals.mainImage;
        _tex = Globals.mainImage.texture;
        // The tutorial, if it is to be shown, runs until releaseTutorial.
        _bTutorial = Globals.canShowTutorial;
        reloadValues();
    }

    void Update()
    {
        if (_goPainter != null)
        {
            paint(_goPainter.transform.position);
            return;
        }

        // A stroke starts with a press; a press during the intro or the tutorial never paints.
        if (Input.GetMouseButtonDown(0))
        {
            _bPressed = !_bTutorial && modeManager.canUseInstruments();
            newStroke();
        }
        if (_bPressed && Input.GetMouseButton(0))
        {
            // screen pixels from the bottom left to world units from the screen centre
            paint(Input.mousePosition - new Vector3(Screen.width / 2f, Screen.height / 2f));
        }
        else
        {
            _bPressed = false;
        }
    }

    /// <summary>
    /// Re-reads the paper's place and size on the screen, e.g. after a rotation. Its own scale is
    /// left out, as the intro animates it.
    /// </summary>
    public void reloadValues()
    {
        float scale = cvs.scaleFactor;
        Rect rect = paper.rectTransform.rect;
        _paperSize = rect.size * scale;
        _paperMin = (Vector2)paper.transform.position + rect.position * scale;
    }

    /// <summary>
    /// Paints under the given object (the tutorial's cursor) until releaseGameObject.
    /// </summary>
    public void setGameObject(GameObject go)
    {
        _goPainter = go;
        newStroke();
    }

    public void releaseGameObject()
    {
        _goPainter = null;
    }

    /// <summary>
    /// Ends the tutorial: from here the player's pointer paints.
    /// </summary>
    public void releaseTutorial()
    {
        releaseGameObject();
        _bTutorial = false;
    }

    /// <summary>
    /// Takes back the last stroke; without one nothing changes.
    /// </summary>
    public void undo()
    {
        if (_undoStack.Count == 0)
            return;
        _tex.SetPixels(_undoStack.Pop());
        _tex.Apply();
    }

    void newStroke()
    {
        _bStroke = false;
        _bHasLast = false;
    }

    // paints the brush along the way from the last point to this one (world units)
    void paint(Vector3 world)
    {
        Vector2 point = new Vector2((world.x - _paperMin.x) / _paperSize.x * _tex.width, (world.y - _paperMin.y) / _paperSize.y * _tex.height);
        Vector2 from = _bHasLast ? _lastPoint : point;
        int steps = 1 + (int)(Vector2.Distance(from, point) / radius);
        bool painted = false;
        for (int s = 1; s <= steps; s++)
        {
            Vector2 p = from + (point - from) * ((float)s / steps);
            for (int y = (int)p.y - radius; y <= (int)p.y + radius; y++)
            {
                for (int x = (int)p.x - radius; x <= (int)p.x + radius; x++)
                {
                    // only pixels inside the picture and the brush's circle
                    if (x < 0 || y < 0 || x >= _tex.width || y >= _tex.height || (x - (int)p.x) * (x - (int)p.x) + (y - (int)p.y) * (y - (int)p.y) > radius * radius)
                        continue;
                    if (!_bStroke)
                    {
                        // the picture as it was before the stroke, for undo
                        _undoStack.Push(_tex.GetPixels());
                        _bStroke = true;
                    }
                    _tex.SetPixel(x, y, (Globals.brush == 0) ? Globals.sprSelectedPattern.texture.GetPixel(x, y) : Globals.selectedColor);
                    painted = true;
                }
            }
        }
        _lastPoint = point;
        _bHasLast = true;
        if (painted)
            _tex.Apply();
    }
}
