using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes with the game's shared state as at a fresh start.</summary>
public abstract class Game : IDisposable
{
    readonly int exceptions = Host.Exceptions;

    protected Game()
    {
        Globals.brush = 1;
        Globals.rotationIdx = 2;
        Globals.canShowTutorial = true;
        Globals.iActualPage = 0;
        Globals.selectedColor = Color.black;
        Globals.sprSelectedPattern = null;
        Globals.iLastColorIdx = Globals.iLastPatternIdx = 0;
        Host.SetScreen(800, 480);
        Scenes.Register();
    }

    // No script threw along the way.
    public void Dispose() => Assert.Equal(exceptions, Host.Exceptions);

    protected static MenuScene LoadMenu()
    {
        SceneManager.LoadScene(Scenes.Menu);
        Program.Frames(2);
        return Scenes.menu;
    }

    /// <summary>The colouring scene on a fresh picture, run until the intro is over.</summary>
    protected static ColoringScene LoadColoring(bool tutorial = false)
    {
        Globals.canShowTutorial = tutorial;
        Globals.mainImage = Scenes.Art("paper", 200, 150, true);
        SceneManager.LoadScene(Scenes.Coloring);
        Assert.True(Program.RunUntil(() => Scenes.coloring.modes.canUseInstruments(), 120));
        return Scenes.coloring;
    }

    protected static Color[] Pixels() => Globals.mainImage.texture.GetPixels();

    /// <summary>The screen point (pixels from the bottom left) of a world point.</summary>
    protected static Vector2 Screen(Vector3 world) => new Vector2(world.x + UnityEngine.Screen.width / 2f, world.y + UnityEngine.Screen.height / 2f);

    protected static void Tap(Vector2 point)
    {
        Host.PressMouse(point);
        Host.RunFrame(Program.Frame);
        Host.ReleaseMouse(point);
        Host.RunFrame(Program.Frame);
    }
}
