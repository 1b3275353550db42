// The host's part of the scene files: builds the menu and the colouring scene in code as their
// scene files would hold them (objects, components, inspector fields, blank placeholder art) and
// registers them by name with the engine stand-in.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Filled by BuildMenu and kept in Scenes.menu, so other code can reach the menu's built objects.
/// Fields ending in _l belong to the landscape setup (carousel view 1000 x 700) and fields ending
/// in _p to the portrait one (400 x 1000).
/// </summary>
public class MenuScene
{
    public Canvas canvas;
    public TextManagerMenu texts;
    public RotationManagerScript rotation;
    public HorizontalScrollSnap snap_l, snap_p;
    public GameObject scroll_l, scroll_p, background, erase_l, erase_p;
    public SceneLoader loader;
    public AudioSource sound;
}

/// <summary>
/// Filled by BuildColoring and kept in Scenes.coloring. Each _l/_p pair comes from the landscape
/// and the portrait Layout built there.
/// </summary>
public class ColoringScene
{
    public Canvas canvas;
    public GameObject paper, tutorial, cursor, stickersHolder, transition;
    public ColoringScript coloring;
    public ModeManagerScript modes;
    public TutorialScript tutorialScript;
    public Rotation rotation;
    public ColorsScript colors_l, colors_p;
    public ButtonsScript buttons_l, buttons_p;
    public Stickers stickers_l, stickers_p;
    public ButtonScript brush;
}

/// <summary>
/// Each build makes new objects and overwrites menu or coloring. Only pictures survives from one
/// build to the next.
/// </summary>
public static class Scenes
{
    public const string Menu = "menu";
    public const string Coloring = "coloring_book_landscape";
    /// <summary>
    /// Number of menu pictures. It sizes the pictures array and gives each carousel 13 pages and 13
    /// table shadows.
    /// </summary>
    public const int Pictures = 13;

    /// <summary>The objects of the scene that was built last.</summary>
    public static MenuScene menu;
    /// <summary>
    /// Each BuildColoring replaces this field, but menu keeps its last value meanwhile, so neither
    /// field tells which scene is running.
    /// </summary>
    public static ColoringScene coloring;

    /// <summary>
    /// Made anew at the start of each build. Img uses it wherever no sprite is given, and Layout
    /// hands it to ColorsScript.img.
    /// </summary>
    static Sprite blank;
    /// <summary>
    /// Made on the first BuildMenu only and reused afterwards. Each carousel receives its own
    /// shallow Clone of this array.
    /// </summary>
    static Sprite[] pictures;

    public static void Register()
    {
        Host.RegisterScene(Menu, BuildMenu);
        Host.RegisterScene(Coloring, BuildColoring);
    }

    /// <summary>A white texture of w x h, with a black outline if asked.</summary>
    public static Sprite Art(string name, int w, int h, bool outline)
    {
        Texture2D t = new Texture2D(w, h) { name = name };
        Color[] px = new Color[w * h];
        for (int i = 0; i < px.Length; i++)
        {
            // The index is row-major. With w = 200, i = 402 gives x = 2, y = 2, the first white
            // pixel inside the 2-pixel black border. SetPixels reads rows from the bottom, so y =
            // 0 is the bottom row.
            int x = i % w, y = i / w;
            px[i] = outline && (x < 2 || y < 2 || x >= w - 2 || y >= h - 2) ? Color.black : Color.white;
        }
        t.SetPixels(px);
        return Sprite.Create(t, new Rect(0, 0, w, h), new Vector2(.5f, .5f));
    }

    /// <summary>
    /// Anchors and pivot stay at their default centre, so (x, y) offsets the object's centre from
    /// its parent's centre. Passing false to SetParent keeps those local values instead of
    /// preserving a world position.
    /// </summary>
    static GameObject UI(string name, Transform parent, float w, float h, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        RectTransform rt = (RectTransform)go.transform;
        rt.sizeDelta = new Vector2(w, h);
        rt.anchoredPosition = new Vector2(x, y);
        return go;
    }

    /// <summary>
    /// With anchors spanning 0..1 and the sizeDelta of 0 set by UI, the object covers its parent
    /// exactly and resizes with it.
    /// </summary>
    static GameObject Stretched(string name, Transform parent)
    {
        GameObject go = UI(name, parent, 0, 0);
        RectTransform rt = (RectTransform)go.transform;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        return go;
    }

    /// <summary>
    /// A null sprite falls back to blank, so the current build's blank must exist before this is
    /// called; each build sets it on its first line.
    /// </summary>
    static Image Img(GameObject go, Sprite sprite = null)
    {
        Image image = go.AddComponent<Image>();
        image.sprite = sprite ?? blank;
        return image;
    }

    /// <summary>
    /// Each canvas comes with its own unparented camera object, so every build makes one camera and
    /// one canvas.
    /// </summary>
    static Canvas MakeCanvas(float refW, float refH)
    {
        new GameObject("Main Camera", typeof(Camera));
        GameObject go = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
        go.GetComponent<CanvasScaler>().referenceResolution = new Vector2(refW, refH);
        return go.GetComponent<Canvas>();
    }

    static void BuildMenu()
    {
        blank = Art("blank", 4, 4, false);
        // Builds 13 outlined 200 x 150 pictures, but only while pictures is still null.
        if (pictures == null)
        {
            pictures = new Sprite[Pictures];
            for (int i = 0; i < Pictures; i++)
                pictures[i] = Art("picture" + i, 200, 150, true);
        }
        // s and menu are the same object, so everything set on s below shows through Scenes.menu.
        MenuScene s = menu = new MenuScene();
        s.canvas = MakeCanvas(1920, 1080);
        Transform root = s.canvas.transform;

        GameObject sound = new GameObject("SoundManager", typeof(AudioSource));
        // The manager plays through the AudioSource created with its object; s.sound refers to
        // that same source.
        SoundManagerScript sm = sound.AddComponent<SoundManagerScript>();
        sm.sfxSource = s.sound = sound.GetComponent<AudioSource>();
        // The click clip is an empty AudioClip that carries only the name click.
        sm.sfxClick = new AudioClip { name = "click" };

        // Larger than the 1920 x 1080 reference resolution on both axes, and centred on the
        // canvas.
        s.background = UI("Background", root, 2048, 1536);
        Img(s.background);

        GameObject loading = Stretched("LoadingScreen", root);
        Img(loading);
        GameObject bar = UI("LoadingBar", loading.transform, 600, 40);
        // The loader sits on its own root object, outside the canvas. It receives the full-canvas
        // loading screen, which starts hidden, and the bar's Slider.
        s.loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        s.loader.loadingScreen = loading;
        s.loader.loadingBar = bar.AddComponent<Slider>();
        loading.SetActive(false);

        // piece-count buttons and their labels
        Image[] pieces = new Image[3];
        TextMeshProUGUI[] counts = new TextMeshProUGUI[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject b = UI("Pieces" + i, root, 120, 120, -200 + 200 * i, -450);
            pieces[i] = Img(b);
            counts[i] = UI("Count", b.transform, 120, 120).AddComponent<TextMeshProUGUI>();
        }

        // The erase button sits at (850, -450) for landscape and (400, -850) for portrait; both
        // are handed to the rotation manager.
        s.erase_l = UI("Erase_L", root, 120, 120, 850, -450);
        Img(s.erase_l);
        s.erase_p = UI("Erase_P", root, 120, 120, 400, -850);
        Img(s.erase_p);

        s.scroll_l = Stretched("Scroll_L", root);
        s.snap_l = Carousel(s, s.scroll_l, 1000, 700);
        s.scroll_p = Stretched("Scroll_P", root);
        s.snap_p = Carousel(s, s.scroll_p, 400, 1000);
        // Only the portrait carousel is hidden, so the menu is built showing its landscape setup.
        s.scroll_p.SetActive(false);

        s.rotation = new GameObject("RotationManager").AddComponent<RotationManagerScript>();
        // Tiny placeholder textures whose 8 x 6 and 6 x 8 sizes keep the landscape and portrait
        // aspect ratios.
        s.rotation.backgroundImage_L = Art("background_l", 8, 6, false);
        s.rotation.backgroundImage_P = Art("background_p", 6, 8, false);
        s.rotation.goBackground = s.background;
        s.rotation.buttonErase_l = s.erase_l;
        s.rotation.buttonErase_p = s.erase_p;
        s.rotation.cvs = s.canvas;
        s.rotation.script = s.snap_l;
        s.rotation.scroll_l = s.scroll_l;
        s.rotation.scroll_p = s.scroll_p;

        GameObject panel = Stretched("Texts", root);
        // The fonts are empty font assets that carry only the names standard and arabic. Each
        // Label is a 600 x 80 TextMeshProUGUI centred on the panel.
        TextManagerMenu t = s.texts = panel.AddComponent<TextManagerMenu>();
        t.standardF = new TMP_FontAsset { name = "standard" };
        t.arabicF = new TMP_FontAsset { name = "arabic" };
        t.headParentalLock = Label(panel, "HeadParentalLock");
        t.parentalLockQuestion = Label(panel, "ParentalLockQuestion");
        t.headInstructions = Label(panel, "HeadInstructions");
        t.instructionText = Label(panel, "InstructionText");
        t.headAbout = Label(panel, "HeadAbout");
        t.aboutVersionTxt = Label(panel, "AboutVersion");
        t.headOptions = Label(panel, "HeadOptions");
        t.buttonOptions = Label(panel, "ButtonOptions");
        t.buttonAbout = Label(panel, "ButtonAbout");
        t.quitText = Label(panel, "QuitText");
        t.buttonYes = Label(panel, "ButtonYes");
        t.buttonNo = Label(panel, "ButtonNo");
        t.btn1 = counts[0];
        t.btn2 = counts[1];
        t.btn3 = counts[2];

        // Both carousels share the same three piece-button Images, not copies of them.
        foreach (HorizontalScrollSnap snap in new[] { s.snap_l, s.snap_p })
        {
            snap.btn1 = pieces[0];
            snap.btn2 = pieces[1];
            snap.btn3 = pieces[2];
        }
    }

    static TextMeshProUGUI Label(GameObject panel, string name) => UI(name, panel.transform, 600, 80).AddComponent<TextMeshProUGUI>();

    // A carousel of 13 pages (tab with picture and outline) in a scroll view, with its table shadows.
    static HorizontalScrollSnap Carousel(MenuScene s, GameObject holder, float w, float h)
    {
        // The view sits 60 units above the holder's centre and the shadow row 400 units below it;
        // both take the carousel's width w.
        GameObject view = UI("ScrollView", holder.transform, w, h, 0, 60);
        ScrollRect scroll = view.AddComponent<ScrollRect>();
        GameObject content = Stretched("Content", view.transform);
        ((RectTransform)content.transform).pivot = new Vector2(0, .5f);
        scroll.content = (RectTransform)content.transform;
        GameObject shadows = UI("TableShadows", holder.transform, w, 100, 0, -400);
        for (int i = 0; i < Pictures; i++)
        {
            GameObject page = UI("Page" + i, content.transform, w, h);
            GameObject tab = UI("Tab", page.transform, 800, 600);
            Img(tab);
            Img(UI("Picture", tab.transform, 800, 600));
            // Each page gets its own 4 x 3 outline sprite named outline plus its index. Each
            // shadow gets a new 16 x 4 texture, and all of them are named shadow.
            Img(UI("Outline", tab.transform, 800, 600), Art("outline" + i, 4, 3, false));
            Img(UI("Shadow" + i, shadows.transform, 800, 100), Art("shadow", 16, 4, false));
        }
        HorizontalScrollSnap snap = view.AddComponent<HorizontalScrollSnap>();
        // A shallow copy: a new array holding the same 13 sprites. Replacing an entry in one
        // carousel's array leaves the other carousel's array and pictures unchanged.
        snap.allImages = (Sprite[])pictures.Clone();
        snap.tableShadows = shadows;
        snap.sprActive = Art("active", 4, 4, false);
        snap.sprPassive = Art("passive", 4, 4, false);
        snap.canvas = s.canvas;
        snap.sl = s.loader;
        snap.UseFastSwipe = true;
        return snap;
    }

    static void BuildColoring()
    {
        // Only blank is renewed here; pictures keeps whatever the last BuildMenu made.
        blank = Art("blank", 4, 4, false);
        ColoringScene s = coloring = new ColoringScene();
        s.canvas = MakeCanvas(800, 480);
        Transform root = s.canvas.transform;

        s.paper = UI("Paper", root, 400, 300);
        RectTransform paperRt = (RectTransform)s.paper.transform;
        // anchorMin equals anchorMax, so the 400 x 300 paper is not stretched. Its centre sits at
        // 45% of the canvas width and 55% of its height.
        paperRt.anchorMin = paperRt.anchorMax = new Vector2(.45f, .55f);
        Image paperImage = Img(s.paper);

        // before the tutorial, so that a tap which ends the tutorial paints nothing
        s.coloring = new GameObject("Coloring").AddComponent<ColoringScript>();
        // ColoringScript's Start sets the paper's sprite and reads cvs.scaleFactor and the paper's
        // rect through reloadValues, so both fields must be assigned before its first frame.
        s.coloring.cvs = s.canvas;
        s.coloring.paper = paperImage;

        s.stickersHolder = Stretched("StickersHolder", root);
        RotateStickers rotateStickers = s.stickersHolder.AddComponent<RotateStickers>();
        rotateStickers.rtBase = (RectTransform)root;
        // A placeholder for a placed sticker, 60 x 60 at (-100, 50) inside the stickers holder.
        Img(UI("PlacedSticker", s.stickersHolder.transform, 60, 60, -100, 50));

        // Fifteen outlined 8 x 8 patterns. Both layouts get this same array, unlike the menu's
        // pictures, which are cloned for each carousel.
        Sprite[] patterns = new Sprite[15];
        for (int i = 0; i < patterns.Length; i++)
            patterns[i] = Art("pattern" + i, 8, 8, true);
        // The colour prefab is a root object outside the canvas with one 50 x 50 Color child; both
        // layouts share it.
        GameObject prefab = new GameObject("ColorPrefab", typeof(RectTransform));
        Img(UI("Color", prefab.transform, 50, 50));

        // l is the landscape set of panels and p the portrait set; both are built active under the
        // canvas root.
        Layout l = new Layout(s, root, true, patterns, prefab);
        Layout p = new Layout(s, root, false, patterns, prefab);
        s.colors_l = l.colors; s.colors_p = p.colors;
        s.buttons_l = l.buttons; s.buttons_p = p.buttons;
        s.stickers_l = l.stickers; s.stickers_p = p.stickers;

        s.tutorial = Stretched("Tutorial", root);
        s.cursor = UI("Cursor", s.tutorial.transform, 60, 60);
        Img(s.cursor);
        // Back buttons sit at (-360, 200) for landscape and (-200, 360) for portrait. The tutorial
        // receives both layouts' buttons and colour strips.
        GameObject back_l = UI("Back_L", s.tutorial.transform, 60, 60, -360, 200);
        GameObject back_p = UI("Back_P", s.tutorial.transform, 60, 60, -200, 360);
        TutorialScript ts = s.tutorialScript = s.tutorial.AddComponent<TutorialScript>();
        ts.cvs = s.canvas;
        ts.cursor = s.cursor;
        ts.cs = s.coloring;
        ts.btns_l = l.buttons; ts.btns_p = p.buttons;
        ts.cs_l = l.colors; ts.cs_p = p.colors;
        ts.button_back_l = back_l; ts.button_back_p = back_p;
        // Deactivated after its fields are set, so TutorialScript gets no Start or Update until
        // something activates the Tutorial object.
        s.tutorial.SetActive(false);

        ModeManagerScript m = s.modes = new GameObject("ModeManager").AddComponent<ModeManagerScript>();
        // ColoringScript calls modeManager.canUseInstruments on each press, so this must be set
        // before the first click.
        s.coloring.modeManager = m;
        m.tutorial = s.tutorial;
        m.paper = s.paper;
        m.stickersHolder = s.stickersHolder;
        // Index 1 is landscape and 2 is portrait. instruments and colors here are the inner
        // InstrumentItems and ColorStrip objects, not the holders that Rotation gets.
        m.sticker_panel1 = l.stickerPanel; m.sticker_panel2 = p.stickerPanel;
        m.instrumentPanelBack1 = l.panelBack; m.instrumentPanelBack2 = p.panelBack;
        m.instruments1 = l.buttons.gameObject; m.instruments2 = p.buttons.gameObject;
        m.colors1 = l.colors.gameObject; m.colors2 = p.colors.gameObject;

        // after both colour strips, so that both have started before it hides one layout
        Rotation r = s.rotation = new GameObject("Rotation").AddComponent<Rotation>();
        r.cvs = s.canvas;
        r.rt = (RectTransform)root;
        // Rotation receives the outer holders (Instruments, Colors, Stickers and Arrow of each
        // side) plus each layout's scripts, the tutorial script, the colouring script and the
        // sticker-rotation script.
        r.goInstruments_l = l.instruments; r.goInstruments_p = p.instruments;
        r.goColors_l = l.colorsHolder; r.goColors_p = p.colorsHolder;
        r.goStickers_l = l.stickers.gameObject; r.goStickers_p = p.stickers.gameObject;
        r.goArrow_l = l.arrow; r.goArrow_p = p.arrow;
        r.stickerScript_l = l.stickers; r.stickerScript_p = p.stickers;
        r.colorScript_l = l.colors; r.colorScript_p = p.colors;
        r.btnScript_l = l.buttons; r.btnScript_p = p.buttons;
        r.coloringScript = s.coloring;
        r.rotateStickerScript = rotateStickers;
        r.ts = ts;

        GameObject brush = UI("BrushButton", root, 120, 50, -330, -200);
        Img(brush);
        // This label is a legacy UI Text, unlike the TextMeshPro labels of the menu.
        UI("Label", brush.transform, 120, 50).AddComponent<Text>();
        s.brush = brush.AddComponent<ButtonScript>();

        s.transition = Stretched("RotationTransition", root);
        Img(s.transition);
        s.transition.AddComponent<rotationTransition>();
        // Like the tutorial, the overlay is hidden after set-up, so rotationTransition does not
        // start until it is shown.
        s.transition.SetActive(false);
    }

    // The panels of one orientation: instruments, colour strip, stickers and arrow.
    class Layout
    {
        public GameObject instruments, panelBack, colorsHolder, stickerPanel, arrow;
        public ButtonsScript buttons;
        public ColorsScript colors;
        public Stickers stickers;

        /// <summary>
        /// Positions swap axes between orientations. For example, the instrument back is 80 x 320
        /// at (380, 80) in landscape and 320 x 80 at (0, -400) in portrait.
        /// </summary>
        public Layout(ColoringScene s, Transform root, bool landscape, Sprite[] patterns, GameObject prefab)
        {
            string side = landscape ? "_L" : "_P";
            instruments = Stretched("Instruments" + side, root);
            panelBack = UI("InstrumentPanelBack", instruments.transform, landscape ? 80 : 320, landscape ? 320 : 80, landscape ? 380 : 0, landscape ? 80 : -400);
            Img(panelBack);
            GameObject items = UI("InstrumentItems", instruments.transform, 80, 80, landscape ? 380 : 205, landscape ? 155 : -400);
            for (int i = 0; i < 4; i++)
            {
                // Items lie 75 apart from the InstrumentItems centre. In landscape they sit at y =
                // 0, -75, -150, -225 below (380, 155); in portrait at x = 0 to -225, left of (205,
                // -400).
                GameObject item = UI("Item" + i, items.transform, 70, 70, landscape ? 0 : -75 * i, landscape ? -75 * i : 0);
                Img(item);
                // The 74 x 74 Selected mark is each item's first child, the one
                // ButtonsScript.showItem switches. All four marks start visible until showItem
                // runs.
                Img(UI("Selected", item.transform, 74, 74));
            }
            // ButtonsScript walks the children of InstrumentItems, which are exactly the four
            // items.
            buttons = items.AddComponent<ButtonsScript>();

            colorsHolder = Stretched("Colors" + side, root);
            // The strip is 50 x 750 at x = 295 in landscape and 750 x 50 at y = -320 in portrait.
            GameObject strip = UI("ColorStrip", colorsHolder.transform, landscape ? 50 : 750, landscape ? 750 : 50, landscape ? 295 : 0, landscape ? 0 : -320);
            GameObject parent = UI("ColorParent", strip.transform, 50, 50);
            colors = strip.AddComponent<ColorsScript>();
            colors.bLandscape = landscape;
            colors.cvs = s.canvas;
            colors.colorPrefab = prefab;
            colors.colorParent = parent;
            colors.img = blank;
            colors.sprPatterns = patterns;
            // The border is 54 x 54, two units wider on each side than a 50 x 50 swatch.
            colors.goBoarder = UI("Border", strip.transform, 54, 54);
            colors.BaseScreenRt = (RectTransform)root;
            colors.stickerPattern = Img(UI("StickerPattern", colorsHolder.transform, 60, 60, landscape ? 200 : 150, landscape ? -200 : -250));

            GameObject stickersGo = Stretched("Stickers" + side, root);
            stickers = stickersGo.AddComponent<Stickers>();
            // StickerPanel must be the first child made under this holder, because
            // Stickers.updateTargetPositions iterates GetChild(0).
            stickerPanel = UI("StickerPanel", stickersGo.transform, landscape ? 100 : 400, landscape ? 400 : 100, landscape ? -340 : 0, landscape ? 0 : 330);
            for (int i = 0; i < 3; i++)
            {
                // Stickers lie 100 apart, at -100, 0 and 100 along y in landscape or along x in
                // portrait.
                GameObject sticker = UI("Sticker" + i, stickerPanel.transform, 60, 60, landscape ? 0 : -100 + 100 * i, landscape ? -100 + 100 * i : 0);
                Img(sticker);
                // The image index given here follows the child order, so it starts equal to the
                // index that updateTargetPositions later assigns.
                sticker.AddComponent<stickerSelf>().setRealImgIdx(i);
            }

            // The arrow sits at the left edge, (-380, 0), in landscape and at the bottom, (0,
            // -380), in portrait.
            arrow = UI("Arrow" + side, root, 40, 40, landscape ? -380 : 0, landscape ? 0 : -380);
            Img(arrow);
        }
    }
}
