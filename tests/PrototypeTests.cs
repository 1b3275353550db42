/*
 * Checks small components in scenes or objects of their own: TestImage marking a copy of its
 * picture, ButtonScript toggling the brush, the rotationTransition fade, test showing a loaded
 * image and RT_test running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PrototypeTests : Game
{
    [Fact]
    public void TestImage_click_paints_a_three_pixel_red_mark_on_a_copy()
    {
        Host.SetScreen(1920, 1080);
        Sprite original = Scenes.Art("test", 300, 200, false);
        GameObject go = null;
        Host.RegisterScene("TestImage", () =>
        {
            go = new GameObject("Image", typeof(RectTransform), typeof(Image));
            go.AddComponent<TestImage>().mainImage = original;
        });
        SceneManager.LoadScene("TestImage");
        Program.Frames(1);
        // The 300 by 200 sprite shows at 600 by 400. The expected pixel fits that image centred on
        // 1920 by 1080: lower left at (660, 340), the tap 10 screen pixels in on each axis, which
        // is pixel (5, 5) at two screen pixels per texel.
        Assert.Equal(new Vector2(600, 400), ((RectTransform)go.transform).sizeDelta);

        Tap(new Vector2(670, 350));

        Texture2D copy = go.GetComponent<Image>().sprite.texture;
        Color red = new Color(1, 0, 0, 1);
        // The mark covers x 4 to 6 on row 5 only, on a new texture, while the original stays
        // white.
        Assert.Equal(red, copy.GetPixel(4, 5));
        Assert.Equal(red, copy.GetPixel(5, 5));
        Assert.Equal(red, copy.GetPixel(6, 5));
        Assert.Equal(Color.white, copy.GetPixel(7, 5));
        Assert.Equal(Color.white, copy.GetPixel(5, 6));
        Assert.Equal(Color.white, original.texture.GetPixel(5, 5));
    }

    [Fact]
    public void ButtonScript_starts_on_red_and_toggles_to_pattern_and_back()
    {
        SceneManager.LoadScene(Scenes.Coloring);
        // brush is 0 before the first frame, yet after it the label reads RED and brush is 1;
        // changeBrush switches between PATTERN with 0 and RED with 1.
        Globals.brush = 0;
        Program.Frames(1);
        ButtonScript b = Scenes.coloring.brush;
        Text label = b.transform.GetChild(0).GetComponent<Text>();
        Assert.Equal(("RED", 1), (label.text, Globals.brush));
        b.changeBrush();
        Assert.Equal(("PATTERN", 0), (label.text, Globals.brush));
        b.changeBrush();
        Assert.Equal(("RED", 1), (label.text, Globals.brush));
    }

    [Fact]
    public void RotationTransition_fades_in_turns_to_portrait_holds_and_fades_out()
    {
        ColoringScene s = LoadColoring();
        Image overlay = s.transition.GetComponent<Image>();
        // The overlay's alpha must rise every frame until rotationIdx turns 1, within 10 to 12
        // frames, when the screen is already 480 by 800.
        s.transition.GetComponent<rotationTransition>().startTransition(1);

        int fadeIn = 0;
        float alpha = 0;
        while (Globals.rotationIdx != 1 && fadeIn < 20)
        {
            Host.RunFrame(Program.Frame);
            Assert.True(overlay.color.a > alpha);
            alpha = overlay.color.a;
            fadeIn++;
        }
        Assert.InRange(fadeIn, 10, 12);
        Assert.Equal((480, 800), (UnityEngine.Screen.width, UnityEngine.Screen.height));
        Assert.Equal(0f, overlay.color.r);

        // Fourteen frames later the overlay is fully opaque; it is hidden within 15 more, with
        // alpha below .1.
        Program.Frames(14);
        Assert.True(overlay.color.a >= 1f);
        Assert.True(Program.RunUntil(() => !s.transition.activeSelf, 15));
        Assert.True(overlay.color.a < .1f);
    }

    [Fact]
    public void Test_shows_the_first_loaded_image()
    {
        LoadMenu();
        GameObject go = new GameObject("test", typeof(RectTransform), typeof(Image));
        go.AddComponent<test>();
        Program.Frames(1);
        Assert.Same(Globals.loadedImages[0], go.GetComponent<Image>().sprite);
    }

    [Fact]
    public void RT_test_runs_frame_after_frame()
    {
        // With its fields filled in, RT_test runs five frames and leaves no active RenderTexture.
        RT_test rt = new GameObject("RT").AddComponent<RT_test>();
        rt.mat = new Material();
        rt.sprTes = Scenes.Art("rt", 450, 450, false);
        rt.rt = new RenderTexture();
        rt.brush = new Texture2D(30, 30);
        Program.Frames(5);
        Assert.Null(RenderTexture.active);
    }
}
