/*
 * Drives the colouring scene through the test host: strokes on the 200 by 150 paper, a press
 * during the intro, the tutorial, the colour and pattern strips, the instrument buttons and the
 * switch between screen layouts. Each test loads the scene through Game, feeds mouse input with
 * Host and steps frames with Program, then reads the paper's pixels or scene objects.
 * Screen(world) adds half the screen size, so world (0, 0) on the 800 by 480 screen becomes the
 * point (400, 240).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ColoringTests : Game
{
    /// <summary>
    /// Pixels() reads this same texture, so snapshots taken with it compare directly with later
    /// ones.
    /// </summary>
    static Texture2D Paper => Globals.mainImage.texture;

    /// <summary>
    /// A stroke here lands on pixel (100, 75), the middle of the 200 by 150 picture.
    /// </summary>
    static Vector2 PaperCentre => Screen(Scenes.coloring.paper.transform.position);

    /// <summary>
    /// The tests treat slot 7 as the slot at the strip's centre.
    /// </summary>
    static Color Slot(ColorsScript cs, int i) => cs.colorParent.transform.GetChild(i).GetChild(0).GetComponent<Image>().color;

    static Sprite SlotSprite(ColorsScript cs, int i) => cs.colorParent.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite;

    /// <summary>
    /// True when, of the first four buttons, only button item has its first child active.
    /// </summary>
    static bool Selected(ButtonsScript b, int item) => Enumerable.Range(0, 4).All(i => b.transform.GetChild(i).GetChild(0).gameObject.activeSelf == (i == item));

    /// <summary>
    /// The strip's onClick and onRelease are called by hand beside the host press and release, one
    /// frame after each, so the strip gets a whole tap at one point.
    /// </summary>
    static void TapStrip(ColorsScript cs, Vector2 point)
    {
        Host.PressMouse(point);
        cs.onClick();
        Host.RunFrame(Program.Frame);
        Host.ReleaseMouse(point);
        cs.onRelease();
        Host.RunFrame(Program.Frame);
    }

    [Fact]
    public void Painting_colour_and_pattern_stays_in_the_picture_and_undoes_stroke_by_stroke()
    {
        // blank, first and second snapshot the paper before each stroke, so each undo can be
        // checked against the state one stroke earlier.
        ColoringScene s = LoadColoring();
        Color[] blank = Pixels();
        // A 20 pixel stroke right from the centre paints row 75 from x 100 to 110 in the selected
        // colour, while row 90 stays white.
        Program.Stroke(PaperCentre, PaperCentre + new Vector2(20, 0));
        Assert.Equal(Globals.selectedColor, Paper.GetPixel(100, 75));
        Assert.Equal(Globals.selectedColor, Paper.GetPixel(110, 75));
        Assert.Equal(Color.white, Paper.GetPixel(100, 90));
        Color[] first = Pixels();

        // Brush 0 paints the pattern: the pixel takes the pattern texture's pixel at the same
        // place, here black, and (100, 75) turns white again.
        Globals.brush = 0;
        Program.Stroke(PaperCentre);
        Assert.Equal(Globals.sprSelectedPattern.texture.GetPixel(100, 72), Paper.GetPixel(100, 72));
        Assert.Equal(Color.black, Paper.GetPixel(100, 72));
        Assert.Equal(Color.white, Paper.GetPixel(100, 75));
        Color[] second = Pixels();

        // just left of the picture: its left edge is painted, the right edge (where x -1 would wrap) is not
        Globals.brush = 1;
        Program.Stroke(PaperCentre - new Vector2(203, 0));
        Assert.Equal(Globals.selectedColor, Paper.GetPixel(3, 75));
        Assert.Equal(Color.black, Paper.GetPixel(199, 75));
        // The tap on the colour strip adds no undo step: the next undo brings back the paper as it
        // was after the second stroke.
        Tap(Screen(s.colors_l.transform.position));

        s.coloring.undo();
        Assert.Equal(second, Pixels());
        s.coloring.undo();
        Assert.Equal(first, Pixels());
        s.coloring.undo();
        Assert.Equal(blank, Pixels());
        // An undo with nothing left leaves the blank paper unchanged.
        s.coloring.undo();
        Assert.Equal(blank, Pixels());
    }

    [Fact]
    public void A_press_during_the_intro_paints_nothing()
    {
        // Loads the scene by hand instead of through LoadColoring, so the press starts before
        // canUseInstruments turns true.
        Globals.canShowTutorial = false;
        Globals.mainImage = Scenes.Art("paper", 200, 150, true);
        SceneManager.LoadScene(Scenes.Coloring);
        Program.Frames(30);
        Color[] blank = Pixels();
        Host.PressMouse(PaperCentre);
        // The press is held until the intro ends and three frames more; after the release the
        // paper must still match the blank snapshot.
        Assert.True(Program.RunUntil(Scenes.coloring.modes.canUseInstruments, 90));
        Program.Frames(3);
        Host.ReleaseMouse(PaperCentre);
        Host.RunFrame(Program.Frame);
        Assert.Equal(blank, Pixels());
    }

    [Fact]
    public void Tutorial_picks_an_instrument_drags_the_strip_paints_undoes_and_starts_again()
    {
        // Each tutorial step must come within its frame limit: brush 6 with item 0 on both button
        // sets, the strip moving, paint appearing and then undone, the cursor fading and
        // returning.
        ColoringScene s = LoadColoring(tutorial: true);
        Color[] before = Pixels();
        Assert.True(Program.RunUntil(() => Globals.brush == 6, 90));
        Assert.True(Selected(s.buttons_l, 0) && Selected(s.buttons_p, 0));
        Assert.True(Program.RunUntil(() => s.colors_l.colorParent.transform.localPosition.y != 0, 60));
        Assert.True(Program.RunUntil(() => !Pixels().SequenceEqual(before), 150));
        Assert.True(Program.RunUntil(() => Pixels().SequenceEqual(before), 60));
        Image cursor = s.cursor.GetComponent<Image>();
        Assert.True(Program.RunUntil(() => cursor.color.a < .5f, 60));
        Assert.True(Program.RunUntil(() => cursor.color.a == 1f, 20));
        // The cursor comes back within 20 units of (0, 0, 10), moves right again five frames
        // later, and the tutorial is still active.
        Assert.True(Vector3.Distance(new Vector3(0, 0, 10), s.cursor.transform.localPosition) < 20);
        Program.Frames(5);
        Assert.True(s.cursor.transform.localPosition.x > 0);
        Assert.True(s.tutorial.activeSelf);
    }

    [Fact]
    public void A_tap_ends_the_tutorial_and_leaves_the_paper_as_before()
    {
        // Waits, up to 400 frames, for the tutorial to paint before tapping.
        ColoringScene s = LoadColoring(tutorial: true);
        Color[] before = Pixels();
        Assert.True(Program.RunUntil(() => !Pixels().SequenceEqual(before), 400));

        // The tap ends the tutorial, selects item 3 on both sets and brush 0, and the paper
        // matches the snapshot from before the tutorial painted.
        Tap(PaperCentre);

        Assert.False(s.tutorial.activeSelf);
        Assert.True(Selected(s.buttons_l, 3) && Selected(s.buttons_p, 3));
        Assert.Equal(0, Globals.brush);
        Assert.Equal(before, Pixels());
        Vector3 cursor = s.cursor.transform.localPosition;
        Vector3 strip = s.colors_l.colorParent.transform.localPosition;
        // After 20 frames the cursor has not moved, and moving the cursor up by 100 leaves the
        // strip where it was.
        Program.Frames(20);
        Assert.Equal(cursor, s.cursor.transform.localPosition);
        s.cursor.transform.localPosition += new Vector3(0, 100);
        Program.Frames(3);
        Assert.Equal(strip, s.colors_l.colorParent.transform.localPosition);
    }

    [Fact]
    public void Colour_strip_scrolls_snaps_selects_and_swaps_to_patterns()
    {
        ColoringScene s = LoadColoring();
        ColorsScript cs = s.colors_l;
        Vector2 centre = Screen(cs.transform.position);
        Color five = Slot(cs, 5);
        // Drags up from the strip centre 10 pixels a frame for 10 frames, 100 in all.
        Host.PressMouse(centre);
        cs.onClick();
        for (int k = 1; k <= 10; k++)
        {
            Host.HoldMouse(centre + new Vector2(0, 10 * k));
            Host.RunFrame(Program.Frame);
        }
        // The content snaps back to zero and slot 7 shows what slot 5 showed, now selected: 100
        // pixels moved two slots, 50 each.
        Host.ReleaseMouse(centre + new Vector2(0, 100));
        cs.onRelease();
        Assert.Equal(Vector3.zero, cs.colorParent.transform.localPosition);
        Assert.Equal(five, Slot(cs, 7));
        Assert.Equal(five, Globals.selectedColor);

        // A tap 100 above the centre, two slots, selects slot 9's colour.
        Color nine = Slot(cs, 9);
        TapStrip(cs, centre + new Vector2(0, 100));
        Assert.Equal(nine, Globals.selectedColor);

        // In pattern mode a tap 50 above the centre selects slot 8's sprite and brings it to slot
        // 7.
        cs.swapToPattern();
        Assert.Contains(SlotSprite(cs, 7), cs.sprPatterns);
        Sprite eight = SlotSprite(cs, 8);
        TapStrip(cs, centre + new Vector2(0, 50));
        Assert.Same(eight, Globals.sprSelectedPattern);
        Assert.Same(eight, SlotSprite(cs, 7));

        // Back in colour mode, slot 7 shows the colour chosen before the swap.
        cs.swapToColors();
        Assert.Equal(nine, Slot(cs, 7));
    }

    [Fact]
    public void Portrait_strip_tap_keeps_the_centre_on_its_left_half_and_takes_the_left_neighbour()
    {
        ColoringScene s = LoadColoring();
        Host.SetScreen(480, 800);
        Program.Frames(2);
        ColorsScript cs = s.colors_p;
        Vector2 centre = Screen(cs.transform.position);
        Color seven = Slot(cs, 7), six = Slot(cs, 6);
        // At 480 by 800 the strip runs along x: a tap 10 pixels left still selects slot 7, one 50
        // left selects slot 6.
        TapStrip(cs, centre - new Vector2(10, 0));
        Assert.Equal(seven, Globals.selectedColor);
        TapStrip(cs, centre - new Vector2(50, 0));
        Assert.Equal(six, Globals.selectedColor);
    }

    [Fact]
    public void Instrument_shown_as_selected_follows_into_the_other_layout()
    {
        ColoringScene s = LoadColoring();
        // After the switch to 480 by 800, buttons_p shows the item chosen on buttons_l.
        s.buttons_l.showItem(2);
        Assert.True(Selected(s.buttons_l, 2));
        Assert.Equal(2, Globals.iSelectedItemIdx);
        Host.SetScreen(480, 800);
        Program.Frames(2);
        Assert.True(Selected(s.buttons_p, 2));
    }

    [Fact]
    public void Turning_the_screen_switches_the_layout_only_with_rotation_index_2()
    {
        ColoringScene s = LoadColoring();
        RectTransform placed = (RectTransform)s.stickersHolder.transform.GetChild(0);
        Color centre = Slot(s.colors_l, 7);
        // With rotationIdx 1 the tall screen keeps the _l objects; only after setting it to 2, as
        // Game does, do the _p objects take over.
        Globals.rotationIdx = 1;
        Host.SetScreen(480, 800);
        Program.Frames(2);
        Assert.True(s.colors_l.gameObject.activeInHierarchy);

        Globals.rotationIdx = 2;
        Program.Frames(2);
        Assert.True(s.colors_p.gameObject.activeInHierarchy && s.buttons_p.gameObject.activeInHierarchy && s.stickers_p.gameObject.activeInHierarchy);
        Assert.False(s.colors_l.gameObject.activeInHierarchy || s.buttons_l.gameObject.activeInHierarchy || s.stickers_l.gameObject.activeInHierarchy);
        // The placed sticker moves to (-260, 210), slot 0 of colors_p sits at x -350, slot 7 keeps
        // its colour and strokes still land on the centre pixel.
        Assert.Equal(new Vector2(-260, 210), placed.anchoredPosition);
        Assert.Equal(-350f, s.colors_p.colorParent.transform.GetChild(0).localPosition.x);
        Assert.Equal(centre, Slot(s.colors_p, 7));
        Program.Stroke(PaperCentre);
        Assert.Equal(Globals.selectedColor, Paper.GetPixel(100, 75));

        // Back at 800 by 480 the _l objects return and the sticker is at (-100, 50) again.
        Host.SetScreen(800, 480);
        Program.Frames(2);
        Assert.True(s.colors_l.gameObject.activeInHierarchy);
        Assert.False(s.colors_p.gameObject.activeInHierarchy);
        Assert.Equal(new Vector2(-100, 50), placed.anchoredPosition);
    }
}
