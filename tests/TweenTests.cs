/*
 * Follows the colouring scene's timed motions frame by frame: a sticker flying to a point and
 * being destroyed, and the intro growing the paper and panels in stages before the instruments can
 * be used, with and without the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TweenTests : Game
{
    [Fact]
    public void Sticker_flies_to_its_position_in_0_4_s_then_is_destroyed()
    {
        LoadColoring();
        GameObject go = Scenes.coloring.stickers_l.transform.GetChild(0).GetChild(2).gameObject;
        stickerSelf sticker = go.GetComponent<stickerSelf>();
        Vector3 target = new Vector3(100, 50, 0);
        sticker.setPosition(target);
        sticker.moveAndDestroy();

        // At 0.05 seconds a frame the sticker never sits on the target while it exists and is gone
        // after 8 or 9 frames, 0.4 to 0.45 seconds; its transform then reads the target.
        int frames = 0;
        while (go != null && frames < 30)
        {
            Assert.NotEqual(target, go.transform.position);
            Host.RunFrame(.05f);
            frames++;
        }
        Assert.InRange(frames, 8, 9);
        Assert.True(go == null);
        Assert.Equal(target, go.transform.position);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Intro_grows_the_panels_in_turn_then_opens_the_instruments(bool tutorial)
    {
        Globals.canShowTutorial = tutorial;
        Globals.mainImage = Scenes.Art("paper", 200, 150, true);
        SceneManager.LoadScene(Scenes.Coloring);
        ColoringScene s = Scenes.coloring;
        ModeManagerScript m = s.modes;
        // After 13 frames only the paper and stickersHolder grow, together; after 28 instruments1
        // and colors1 grow while instruments2 and sticker_panel1 are still 0; after 58
        // sticker_panel1 grows but the instruments are not yet usable.
        Program.Frames(13);
        Assert.InRange(m.paper.transform.localScale.x, .5f, .999f);
        Assert.Equal(m.paper.transform.localScale, m.stickersHolder.transform.localScale);
        Assert.Equal(0f, m.instruments1.transform.localScale.x);

        Program.Frames(15);
        Assert.InRange(m.instruments1.transform.localScale.x, .01f, .999f);
        Assert.InRange(m.colors1.transform.localScale.x, .01f, .999f);
        Assert.Equal(0f, m.instruments2.transform.localScale.x);
        Assert.Equal(0f, m.sticker_panel1.transform.localScale.x);

        Program.Frames(30);
        Assert.InRange(m.sticker_panel1.transform.localScale.x, .01f, .999f);
        Assert.False(m.canUseInstruments());

        Assert.True(Program.RunUntil(m.canUseInstruments, 40));
        // Once usable, every panel is at full scale, and a frame later the tutorial shows only if
        // canShowTutorial was set.
        foreach (GameObject panel in new[] { m.paper, m.sticker_panel1, m.sticker_panel2, m.instrumentPanelBack1, m.instrumentPanelBack2, m.instruments1, m.instruments2, m.colors1, m.colors2 })
            Assert.Equal(Vector3.one, panel.transform.localScale);
        Program.Frames(1);
        Assert.Equal(tutorial, s.tutorial.activeSelf);

        // the stickers fly back to where they stand at full scale, not to the collapsed panel
        Transform sticker = m.sticker_panel1.transform.GetChild(2);
        // The sticker is moved to the origin first so the flight back to its recorded place shows.
        Vector3 place = sticker.position;
        Assert.NotEqual(m.sticker_panel1.transform.position, place);
        sticker.position = Vector3.zero;
        sticker.GetComponent<stickerSelf>().moveAndDestroy();
        Program.RunUntil(() => sticker == null, 30);
        Assert.Equal(place, sticker.position);
    }
}
