// The host program: loads the menu on an 800x480 screen, runs frames, and does for a few taps what
// the event system would do, printing what each step changed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Delta time for every frame the program runs; RunFrame copies it into Time.deltaTime, so
    /// scrolling and its slowdown advance by a thirtieth of a second per frame.
    /// </summary>
    public const float Frame = 1f / 30f;

    /// <summary>Runs frames until done() holds; false if it still does not after max frames.</summary>
    public static bool RunUntil(Func<bool> done, int max = 600)
    {
        for (int i = 0; i < max; i++)
        {
            // done is checked before each frame and once more after the last, so at most max
            // frames run and a condition already true costs none.
            if (done()) return true;
            Host.RunFrame(Frame);
        }
        return done();
    }

    /// <summary>
    /// The condition never holds, so exactly count frames run.
    /// </summary>
    public static void Frames(int count) => RunUntil(() => false, count);

    /// <summary>Presses at a screen point, moves to the next points a frame each, and releases.</summary>
    public static void Stroke(params Vector2[] points)
    {
        // The press gets a frame of its own because RunFrame clears the down flag at the end of
        // each frame; the scripts must see the press before any move.
        Host.PressMouse(points[0]);
        Host.RunFrame(Frame);
        // The first point is held again, so n points take n + 2 frames.
        foreach (Vector2 p in points)
        {
            Host.HoldMouse(p);
            Host.RunFrame(Frame);
        }
        // Releasing clears held, which ends the painting in that frame.
        Host.ReleaseMouse(points[points.Length - 1]);
        Host.RunFrame(Frame);
    }

    public static int Main()
    {
        Host.SetScreen(800, 480);
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Menu);
        Frames(10);
        MenuScene menu = Scenes.menu;
        Console.WriteLine("menu: page " + Globals.iActualPage + " of " + Globals.loadedImages.Length + " pictures, heading \"" + menu.texts.headInstructions.text + "\"");

        menu.snap_l.click(Globals.iActualPage + 1);
        RunUntil(() => Globals.iActualPage == 1, 120);
        Frames(60);
        Console.WriteLine("tap on the next page: the carousel moved to page " + Globals.iActualPage);

        menu.snap_l.click(Globals.iActualPage);
        // loaded is false if the scene has not switched within 120 frames; the program then prints
        // and exits with 1.
        bool loaded = RunUntil(() => Host.CurrentScene == Scenes.Coloring, 120);
        Console.WriteLine("tap on the centred page: picture " + Globals.iSelectedImage + " opened, scene " + Host.CurrentScene);
        if (!loaded) return 1;

        ColoringScene game = Scenes.coloring;
        bool tutorial = RunUntil(() => game.tutorial.activeSelf, 200);
        Console.WriteLine("intro over: instruments usable " + game.modes.canUseInstruments() + ", tutorial shown " + tutorial);
        Frames(60);

        Host.PressMouse(new Vector2(400, 240));
        Host.RunFrame(Frame);
        Host.ReleaseMouse(new Vector2(400, 240));
        Host.RunFrame(Frame);
        Console.WriteLine("tap: tutorial shown " + game.tutorial.activeSelf + ", brush " + Globals.brush + ", instrument " + Globals.iSelectedItemIdx);

        Color[] before = Globals.mainImage.texture.GetPixels();
        Stroke(new Vector2(330, 270), new Vector2(360, 270), new Vector2(390, 280));
        Color[] after = Globals.mainImage.texture.GetPixels();
        int changed = 0;
        for (int i = 0; i < after.Length; i++) if (after[i] != before[i]) changed++;
        Console.WriteLine("stroke on the paper: " + changed + " pixels painted");
        game.coloring.undo();
        // The texture matches before again only if undo restored the snapshot taken at the
        // stroke's first painted pixel.
        Console.WriteLine("undo: the stroke is " + (Globals.mainImage.texture.GetPixels().SequenceEqual(before) ? "gone" : "still there"));
        // The exit code is 0 only when the stroke changed at least one pixel.
        return changed > 0 ? 0 : 1;
    }
}
