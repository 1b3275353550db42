/*
 * Tests the menu's picture carousel, HorizontalScrollSnap, through the test host: the page it
 * opens on, taps and swipes that move it, the bounce of the centred page, opening and erasing a
 * picture, removing and re-adding pages, and the switch between the _l and _p layouts. Tab reaches
 * a page's first child inside the carousel's content, and Centred compares its world x with the
 * carousel's to within one unit.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class MenuTests : Game
{
    static Transform Tab(HorizontalScrollSnap snap, int page) => snap.transform.GetChild(0).GetChild(page).GetChild(0);

    // The page's tab stands at the centre of the carousel.
    static bool Centred(HorizontalScrollSnap snap, int page) => Mathf.Abs(Tab(snap, page).position.x - snap.transform.position.x) < 1f;

    [Fact]
    public void Carousel_opens_on_the_actual_page_with_the_loaded_images()
    {
        Globals.iActualPage = 3;
        HorizontalScrollSnap snap = LoadMenu().snap_l;
        // mainImage is the object in allImages[3] and holds a copy of page 3's texture: equal
        // pixels in another texture.
        Assert.Equal(3, snap.CurrentPage);
        Assert.True(Centred(snap, 3));
        for (int i = 0; i < Scenes.Pictures; i++)
            Assert.Same(Globals.loadedImages[i], Tab(snap, i).GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(snap.allImages[3], Globals.mainImage);
        Assert.Equal(Globals.loadedImages[3].texture.GetPixels(), Globals.mainImage.texture.GetPixels());
        Assert.NotSame(Globals.loadedImages[3].texture, Globals.mainImage.texture);
    }

    [Fact]
    public void Tap_on_a_side_page_and_fast_swipes_move_one_page()
    {
        Globals.iActualPage = 3;
        HorizontalScrollSnap snap = LoadMenu().snap_l;
        // From page 3 a tap on page 9 moves only to page 4, and a tap on page 0 back to page 3:
        // one page toward the tapped side.
        snap.click(9);
        Assert.True(Program.RunUntil(() => Globals.iActualPage == 4 && Centred(snap, 4), 90));
        snap.click(0);
        Assert.True(Program.RunUntil(() => Globals.iActualPage == 3 && Centred(snap, 3), 90));

        foreach (int swipe in new[] { -300, 300 })
        {
            int from = snap.CurrentPage;
            // Shifting the content 300 left during a drag moves to the next page, 300 right to the
            // previous one, and iActualPage follows.
            snap.OnBeginDrag(new PointerEventData());
            snap.transform.GetChild(0).localPosition += new Vector3(swipe, 0);
            Host.RunFrame(Program.Frame);
            snap.OnEndDrag(new PointerEventData());
            Assert.True(Program.RunUntil(() => Centred(snap, from - Math.Sign(swipe)), 90));
            Assert.Equal(from - Math.Sign(swipe), Globals.iActualPage);
        }
    }

    [Fact]
    public void Centred_page_bounces_three_times_then_the_carousel_moves_on()
    {
        HorizontalScrollSnap snap = LoadMenu().snap_l;
        // The tab's scale peaks near .9 while page 0 stays current; the carousel moves on after
        // 10.5 to 12 seconds of Program.Frame steps.
        float highest = 0;
        int frames = 0;
        while (Globals.iActualPage == 0 && frames++ < 600)
        {
            highest = Math.Max(highest, Tab(snap, 0).localScale.x);
            Host.RunFrame(Program.Frame);
        }
        Assert.InRange(highest, .89f, .91f);
        Assert.InRange(frames * Program.Frame, 10.5f, 12f);
        Assert.True(Program.RunUntil(() => Centred(snap, 1), 90));
    }

    [Fact]
    public void Tap_on_the_centred_page_opens_its_picture_but_not_while_moving_fast()
    {
        MenuScene menu = LoadMenu();
        HorizontalScrollSnap snap = menu.snap_l;
        Globals.iSelectedImage = -1;
        // A tap on the current page one frame after the move to page 1 begins opens nothing over
        // the next five frames.
        snap.click(1);
        Host.RunFrame(Program.Frame);
        snap.click(snap.CurrentPage);
        Program.Frames(5);
        Assert.Equal(-1, Globals.iSelectedImage);

        Assert.True(Program.RunUntil(() => Centred(snap, 1), 90));
        // stickers is null before the tap, so the one-entry list seen afterwards was set by the
        // tap.
        Globals.loadStickers(1);
        Globals.stickers.Add(new System.Collections.Generic.KeyValuePair<int, Vector3>(2, Vector3.one));
        Globals.stickers = null;
        snap.click(1);
        Assert.Equal(1, Globals.iSelectedImage);
        Assert.Same(Tab(snap, 1).GetChild(1).GetComponent<Image>().sprite, Globals.sprSelectedImage);
        Assert.Same(snap.allImages[1], Globals.mainImage);
        Assert.Single(Globals.stickers);
        // Nine frames on, the tab is scaled between .81 and 1.2 and the menu is still loaded; the
        // colouring scene follows within 20 frames, with item 3 selected and the loading screen
        // shown.
        Program.Frames(9);
        Assert.InRange(Tab(snap, 1).localScale.x, .81f, 1.2f);
        Assert.Equal(Scenes.Menu, Host.CurrentScene);

        Assert.True(Program.RunUntil(() => Host.CurrentScene == Scenes.Coloring, 20));
        Assert.Equal(3, Globals.iSelectedItemIdx);
        Assert.True(menu.loader.loadingScreen.activeSelf);
    }

    [Fact]
    public void Erase_whitens_the_current_picture_and_forgets_its_stickers()
    {
        Globals.iActualPage = 2;
        HorizontalScrollSnap snap = LoadMenu().snap_l;
        // After eraseImage the sound plays, both coloured pixels are white, pixel (0, 0) is black,
        // the tab and allImages keep the same sprite, and reloading page 2's stickers gives none.
        Texture2D picture = Globals.loadedImages[2].texture;
        picture.SetPixel(50, 50, new Color(1, 0, 0, 1));
        picture.SetPixel(51, 50, new Color(.2f, .5f, .1f, .5f));
        Globals.loadStickers(2);
        Globals.stickers.Add(new System.Collections.Generic.KeyValuePair<int, Vector3>(0, Vector3.zero));

        snap.eraseImage();

        Assert.True(Scenes.menu.sound.isPlaying);
        Assert.Equal(Color.white, picture.GetPixel(50, 50));
        Assert.Equal(Color.white, picture.GetPixel(51, 50));
        Assert.Equal(Color.black, picture.GetPixel(0, 0));
        Assert.Same(Globals.loadedImages[2], Tab(snap, 2).GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(Globals.loadedImages[2], snap.allImages[2]);
        Globals.loadStickers(2);
        Assert.Empty(Globals.stickers);
    }

    [Fact]
    public void Pages_removed_and_added_are_laid_out_again()
    {
        Globals.iActualPage = 12;
        HorizontalScrollSnap snap = LoadMenu().snap_l;
        Transform content = snap.transform.GetChild(0);
        // There are 13 pages: removing the last makes page 11 current and detaches it, an index
        // past the end returns null, and adding it back restores index 12 and its
        // anchoredPosition.
        Vector2 last = ((RectTransform)content.GetChild(12)).anchoredPosition;

        snap.RemoveChild(12, out GameObject removed);
        Assert.Equal(12, content.childCount);
        Assert.Equal(11, snap.CurrentPage);
        Assert.Null(removed.transform.parent);
        snap.RemoveChild(20, out GameObject none);
        Assert.Null(none);

        snap.AddChild(removed);
        Assert.Same(removed.transform, content.GetChild(12));
        Assert.Equal(last, ((RectTransform)removed.transform).anchoredPosition);

        // setCurrentPage centres iActualPage, with the centred tab at scale .8 and its neighbour
        // at .4.
        Globals.iActualPage = 5;
        snap.setCurrentPage();
        Assert.Equal(5, snap.CurrentPage);
        Assert.True(Centred(snap, 5));
        Assert.Equal(.8f, Tab(snap, 5).localScale.x, 3);
        Assert.Equal(.4f, Tab(snap, 4).localScale.x, 3);

        // down to one page and back: 0 over 0 pages leaves the content where it is
        snap.RemoveAllChildren(out GameObject[] all);
        foreach (GameObject page in all)
            snap.AddChild(page);
        // After every page is removed and added again, page 9 centres with the same scales.
        Globals.iActualPage = 9;
        snap.setCurrentPage();
        Assert.True(Centred(snap, 9));
        Assert.Equal(.8f, Tab(snap, 9).localScale.x, 3);
        Assert.Equal(.4f, Tab(snap, 10).localScale.x, 3);
    }

    [Fact]
    public void Turning_the_screen_swaps_the_menu_layout_on_the_same_page()
    {
        Globals.iActualPage = 4;
        MenuScene menu = LoadMenu();
        // At 480 by 800 the background gets the 1536 by 2048 size and the _P image, the _p erase
        // and scroll objects show, and snap_p opens on page 4; turning back reverses each of
        // these.
        Host.SetScreen(480, 800);
        Program.Frames(3);
        Assert.Equal(new Vector2(1536, 2048), ((RectTransform)menu.background.transform).sizeDelta);
        Assert.Same(menu.rotation.backgroundImage_P, menu.background.GetComponent<Image>().sprite);
        Assert.Equal((false, true, false, true), (menu.erase_l.activeSelf, menu.erase_p.activeSelf, menu.scroll_l.activeSelf, menu.scroll_p.activeSelf));
        Assert.Equal(4, menu.snap_p.CurrentPage);
        Assert.True(Centred(menu.snap_p, 4));

        Host.SetScreen(800, 480);
        Program.Frames(3);
        Assert.Equal(new Vector2(2048, 1536), ((RectTransform)menu.background.transform).sizeDelta);
        Assert.Same(menu.rotation.backgroundImage_L, menu.background.GetComponent<Image>().sprite);
        Assert.Equal((true, false, true, false), (menu.erase_l.activeSelf, menu.erase_p.activeSelf, menu.scroll_l.activeSelf, menu.scroll_p.activeSelf));
        Assert.Equal(4, menu.snap_l.CurrentPage);
        Assert.True(Centred(menu.snap_l, 4));
    }
}
