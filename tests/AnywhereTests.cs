/*
 * Checks behaviour that appears in any scene: the editor guide's timed reveal and locked buttons,
 * screen-width scaling of the title, the staggered grow-in and press punch of buttons, timed
 * hiding of fade objects with objects that survive a scene change, and the moving broadcast. Each
 * test drives the game through Run command strings and then asserts on objects found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The editor guide, and the scripts used in any scene.</summary>
public class AnywhereTests : GameTest
{
    [Fact]
    public void GuideLocksTheEditorAndShowsEachStep()
    {
        // Nothing shows at 0.9 s, but the guide is open by 1.1 s. The inventory list still scrolls
        // at 1.1 s and is locked one second later.
        Run("scene Editor", "wait 0.9");
        Assert.False(Shown("Arrow"));
        Run("wait 0.2");
        Assert.False(Get<Button>("Inventorybtn").enabled || Get<Button>("Testlevelbtn").enabled || Get<Button>("ThemeObj").enabled);
        Assert.True(Get<Button>("InventoryObj").enabled && Shown("HelpHolder") && Shown("Arrow"));
        Assert.Equal("Help1", Get<Image>("Help_images").sprite.name);
        Assert.Equal(new Vector3(-579, 72, 0), Find("Arrow").transform.localPosition);
        Assert.True(Get<ScrollRect>("Inventorylist").enabled);
        Run("wait 1");
        Assert.False(Get<ScrollRect>("Inventorylist").enabled);
        // Helpcount is set before each tap, so the step shown follows the count. A count of 2
        // shows Help2 with no arrow. A count of 8 shows Help7 with the ok button.
        Run("set Tutorialhelp.Helpcount 2", "tap Tutorialhelp Nexthelp", "wait 0.6");
        Assert.Equal("Help2", Get<Image>("Help_images").sprite.name);
        Assert.Equal(new Vector3(-401, 119, 0), Find("Help_images").transform.localPosition);
        Assert.False(Shown("Arrow") || Shown("okBtn"));
        Run("set Tutorialhelp.Helpcount 8", "tap Tutorialhelp Nexthelp", "wait 0.6");
        Assert.True(Shown("okBtn"));
        Assert.Equal("Help7", Get<Image>("Help_images").sprite.name);
        Run("tap Tutorialhelp gotoEditor", "wait 0.1");
        Assert.Equal(2, AllMenuController_BikeMaster.startwithPage);
        Assert.Equal("Menu", Host.SceneName);
    }

    [Fact]
    public void ScreenSizeRemapsPositionAndScale()
    {
        Run("set Screen.width 1280", "scene Menu", "wait 0.1");
        // At width 1280 the expected factor is 0.6667, so an x of 4 becomes about 2.667 and the x
        // scale is 0.6667. The y scale stays 1.
        Assert.Equal(4 * 0.6667f, Find("Title").transform.position.x, 3);
        Assert.Equal(0.6667f, Find("Title").transform.localScale.x, 3);
        Assert.Equal(1, Find("Title").transform.localScale.y);
    }

    [Fact]
    public void ButtonsGrowAfterTheirDelayAndPunchOnPress()
    {
        // The settings button is still at scale 0 at 0.3 s, part grown at 0.8 s and full size at
        // 1.1 s.
        Run("wait 0.3");
        Assert.Equal(0, Find("Settingsbutton").transform.localScale.x);
        Run("wait 0.5");
        Assert.InRange(Find("Settingsbutton").transform.localScale.x, 0.01f, 0.99f);
        Run("wait 0.3");
        Assert.Equal(Vector3.one, Find("Settingsbutton").transform.localScale);
        Run("press Challengesbutton", "wait 0.05");
        Assert.NotEqual(Vector3.one, Find("Challengesbutton").transform.localScale);
        // Turning the object off and on must reset a scale left mid-punch back to one.
        Find("Challengesbutton").SetActive(false);
        Find("Challengesbutton").SetActive(true);
        Assert.Equal(Vector3.one, Find("Challengesbutton").transform.localScale);
    }

    [Fact]
    public void ObjectsHideInTimeKeepAcrossScenesAndShowTheirTheme()
    {
        var fade = Get<Disableit>("Fadeobj");
        // With CheckPos set, Showfadeobj places the object at pos at once. The object is still
        // shown at 0.9 s and hidden by 1.1 s.
        fade.CheckPos = true;
        fade.pos = new Vector3(1, 2, 0);
        Menupage.Showfadeobj();
        Assert.Equal(fade.pos, fade.transform.localPosition);
        Run("wait 0.9");
        Assert.True(Shown("Fadeobj"));
        Run("wait 0.2");
        Assert.False(Shown("Fadeobj"));
        // The AdManager taken before the race must be the very one found afterwards, so it
        // survives the scene change.
        var ads = AdManager.instance;
        Race();
        Assert.Same(ads, Get<AdManager>("AdManager"));
        Assert.True(Shown("Theme"));
    }

    [Fact]
    public void MovingIsToldToEverySubscriber()
    {
        MironoCustomEvent.tellIamMoving(null);
        GameObject heard = null;
        int calls = 0;
        MironoCustomEvent.CustomEvent listener = g => { heard = g; calls++; };
        MironoCustomEvent.onSomeBodyMoving += listener;
        // Two handlers are subscribed, and one call must reach both, giving calls 2, with the
        // first handler receiving the Menupage object.
        MironoCustomEvent.onSomeBodyMoving += g => calls++;
        MironoCustomEvent.tellIamMoving(Find("Menupage"));
        Assert.Equal(Find("Menupage"), heard);
        Assert.Equal(2, calls);
    }
}
