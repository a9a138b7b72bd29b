/*
 * Tests that visual effect components change the objects they are attached to over time. The
 * effects covered are rotation, scaling, pumping, flashing, movement, fading, click feedback,
 * render order, texture setup, the storage bar and a counting label. Tests that name objects by
 * scene path, such as StarEmitterManager2D/starIcon, first call Scene.Open. Tests that need only
 * their own objects call Engine.Reset and build bare GameObjects with Make. Each test runs a short
 * command script through Scene.Run ("add", "set", "call", "menu", "click", "wait", "show"). It
 * then checks substrings of the state text that "show" prints, often once before and once after a
 * wait.
 */
using System;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Creates a GameObject with the given name and adds the listed component types in the order
    /// given. With no types it returns a bare object.
    /// </summary>
    private static GameObject Make(string name, params Type[] components)
    {
        GameObject gameObject = new GameObject(name);
        foreach (Type type in components) gameObject.AddComponent(type);
        return gameObject;
    }

    [Theory]
    [InlineData(typeof(SelfRotatingImage), "rot ")]
    [InlineData(typeof(SelfScalingImage), "scale 1.")]
    [InlineData(typeof(SelfPumpingImage), "at 0,-")]
    [InlineData(typeof(SelfFlashingItemLight), "scale 1.")]
    [InlineData(typeof(SelfFlashingCust), "flash 0.")]
    [InlineData(typeof(SelfRepeatMoveUI), "at 0,")]
    [InlineData(typeof(SelfREpeatMoveUI_3D), "at 0,")]
    [InlineData(typeof(SelfFadingScaleImage), "colour 1,1,1,0.")]
    public void SelfEffectsChangeTheirObjectOverFrames(Type type, string seen)
    {
        Scene.Open();
        // The "before" snapshot is taken straight after the effect is added, with no wait, so no
        // frame has yet moved anything. Types that declare a max_Y field get it set to 10. For
        // other types an empty string takes that slot in the script.
        string before = Scene.Run("add " + type.Name + " StarEmitterManager2D/starIcon", type.GetField("max_Y") != null ? "set " + type.Name + ".max_Y 10" : "", "show " + type.Name);
        string after = Scene.Run("wait 0.3", "show " + type.Name);
        // The expected fragment must be absent before the wait and present after 0.3 s. For
        // example, SelfScalingImage must not print "scale 1." at first, but must print it once its
        // scale has grown past 1.
        Assert.DoesNotContain(seen, before);
        Assert.Contains(seen, after);
    }

    [Theory]
    [InlineData(typeof(UIClickEffect))]
    [InlineData(typeof(UIClickEffectII))]
    [InlineData(typeof(UIClickEffectIII))]
    public void ClickEffectsShrinkOnPressSwellOnClickAndSettle(Type type)
    {
        Scene.Open();
        // The 0.1 s wait lets the click effect set itself up on btnStorage before the press is
        // sent.
        Scene.Run("add " + type.Name + " ActorInforBar2DUI/btnStorage", "wait 0.1");
        // The press goes straight to the button's EventTrigger, with a PointerEventData built from
        // a null EventSystem, so the pressed state can be checked before any click.
        Commands.Live("ActorInforBar2DUI/btnStorage").GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(null));
        // The pressed state shrinks to 0.9, a click swells to 1.2, and one second later no scale
        // is printed at all. A missing scale in the printed state marks a transform back at its
        // default size.
        Assert.Contains("btnStorage: image none, scale 0.9", Scene.Run("show ActorInforBar2DUI/btnStorage"));
        Assert.Contains("btnStorage: image none, scale 1.2", Scene.Run("click ActorInforBar2DUI.btnStorage", "show ActorInforBar2DUI/btnStorage"));
        Assert.DoesNotContain("scale", Scene.Run("wait 1", "show ActorInforBar2DUI/btnStorage"));
    }

    [Fact]
    public void UIButtonEffectShrinksOnTouchPopsOnReleaseAndSettles()
    {
        Engine.Reset();
        GameObject button = Make("button", typeof(UIButtonII));
        // The UIButtonII targets its own object with isOnRelease set. The OnTouch and OnRelease
        // messages sent below therefore reach the same object that carries UIButtonEffect.
        button.GetComponent<UIButtonII>().isOnRelease = true;
        button.GetComponent<UIButtonII>().target = button;
        button.AddComponent<UIButtonEffect>();
        Scene.Run("wait 0.1");
        button.SendMessage("OnTouch");
        Assert.Contains("scale 0.9", Scene.Run("show UIButtonEffect"));
        button.SendMessage("OnRelease");
        Assert.Contains("scale 1.2", Scene.Run("show UIButtonEffect"));
        // The release pop must settle within 0.5 s, faster than the one second allowed for the
        // click effects above.
        Assert.DoesNotContain("scale", Scene.Run("wait 0.5", "show UIButtonEffect"));
    }

    [Theory]
    [InlineData("HighlightButton")]
    [InlineData("HighlightButton_2D")]
    public void HighlightButtonsFlashWhilePressed(string type)
    {
        Engine.Reset();
        // Commands.GameType looks the component type up from its name string, so the theory can
        // pass plain type names.
        Make("building", Commands.GameType(type));
        // After 0.2 s of being pressed the button prints a flash value of 0.3. After
        // UnClickConstruction and another 0.2 s it prints no flash at all.
        Assert.Contains("flash 0.3", Scene.Run("call " + type + " OnPressConstruction", "wait 0.2", "show " + type));
        Assert.DoesNotContain("flash", Scene.Run("call " + type + " UnClickConstruction", "wait 0.2", "show " + type));
    }

    [Fact]
    public void Scale3DUIPulsesTheSpeedUpButtonOfTheWorkingBox()
    {
        Scene.Open();
        // Clicking the BUILDING floor box opens the popup. Two snapshots one second apart are
        // compared to see the speed-up button pulse.
        string before = Scene.Run("call FloorBox Clicked BUILDING", "wait 0.5", "show PopupFuncationBox");
        string after = Scene.Run("wait 1", "show PopupFuncationBox");
        // Captures the number after "tranChild: scale" on the animBtnSpeedUp line. If the line is
        // not found, the captured value is empty, float.Parse throws, and the test fails.
        Regex pulse = new Regex(@"animBtnSpeedUp\s+tranSelf\s+tranChild: scale ([\d.]+)");
        Assert.True(float.Parse(pulse.Match(after).Groups[1].Value) > float.Parse(pulse.Match(before).Groups[1].Value));
    }

    [Fact]
    public void LightBG3DUITurnsAndPulsesBehindADroppedItem()
    {
        Scene.Open();
        // The two clicks, 31 s apart, come before a GameObjItem is shown. The item's light3DUI
        // child is what gets checked.
        Scene.Run("call FloorBox Clicked BUILDING", "wait 31", "call FloorBox Clicked BUILDING");
        // Captures the whole rest of the light3DUI line. The two captures, 0.3 s apart, must
        // differ, and the later one must include a rotation.
        Regex light = new Regex(@"light3DUI\s+tranSelf\s+tranChild: (.*)");
        string before = light.Match(Scene.Run("wait 0.3", "show GameObjItem")).Groups[1].Value;
        string after = light.Match(Scene.Run("wait 0.3", "show GameObjItem")).Groups[1].Value;
        Assert.Contains("rot ", after);
        Assert.NotEqual(before, after);
    }

    [Fact]
    public void StarObjControllerShowsTheNewLevelOnItsFloorBoxAndCloses()
    {
        Scene.Open();
        // ShowLevelUpBox 12 writes "12" as text and also as two digit sprites. The second digit is
        // offset to 0.5,0.
        string shown = Scene.Run("call FloorBox ShowLevelUpBox 12", "show StarObjController");
        Assert.Contains("txtLevel: text \"12\"", shown);
        Assert.Contains("sprite Sprites/Number/1", shown);
        Assert.Contains("sprite Sprites/Number/2, at 0.5,0", shown);
        // Carriage returns are stripped so the trailing "\n" matches under either line-ending
        // convention. The newline proves the scale is exactly 0 and not 0.6 or larger.
        Assert.Contains("tranLevelBox: scale 0\n", shown.Replace("\r", ""));
        Assert.Contains("tranLevelBox: scale 0.6", Scene.Run("wait 0.3", "show StarObjController"));
        // Five seconds after showing, the controller no longer exists, so "show" reports no live
        // instance.
        Assert.Contains("no live StarObjController", Scene.Run("wait 5", "show StarObjController"));
    }

    [Fact]
    public void StateUISizeFollowsTheCameraZoom()
    {
        Scene.Open();
        // tranOther is pointed at starIcon itself, so the object whose size follows the camera is
        // the same one that is printed.
        string shown = Scene.Run("add StateUISize StarEmitterManager2D/starIcon", "set StateUISize.tranOther StarEmitterManager2D/starIcon", "wait 0.1", "show StateUISize");
        // Before any zoom change the icon prints no scale. After SetCameraSizeWithMaxSize it
        // prints 2,2,1: x and y doubled, z unchanged.
        Assert.Contains("starIcon: image none\n", shown.Replace("\r", ""));
        Assert.Contains("starIcon: image none, scale 2,2,1", Scene.Run("call CameraMove SetCameraSizeWithMaxSize", "wait 0.1", "show StateUISize"));
    }

    [Fact]
    public void SortingComponentsSetTheOrderOfTheirRenderers()
    {
        Engine.Reset();
        GameObject sprites = Make("sprites", typeof(SpriteSortingLayer));
        Make("a", typeof(SpriteRenderer)).transform.SetParent(sprites.transform);
        Make("b", typeof(SpriteRenderer)).transform.SetParent(sprites.transform);
        Make("mesh", typeof(MeshRenderer), typeof(MeshOrdering));
        // SearchALLSprite, run from the menu, gathers the child SpriteRenderers a and b.
        // SetOrderLayer 7 then sets both. The separate mesh object gets order 99 from its own
        // MeshOrdering, with no call.
        string shown = Scene.Run("menu SpriteSortingLayer SearchALLSprite", "call SpriteSortingLayer SetOrderLayer 7", "wait 0.1", "show SpriteSortingLayer", "show MeshOrdering");
        Assert.Contains("a: sprite none order 7", shown);
        Assert.Contains("b: sprite none order 7", shown);
        Assert.Contains("mesh: renderer order 99", shown);
    }

    [Fact]
    public void ActorModelPutsItsMeshesOnTheObjectLayerInTheAskedOrderWithTheActorTextures()
    {
        Scene.Open();
        // A MeshRenderer is added to Actor_2/Box before ActorModel. That way InitRenderer finds a
        // mesh to set the layer, the order and both textures on.
        string shown = Scene.Run("add MeshRenderer ActorController/Actor_2/Box", "add ActorModel ActorController/Actor_2", "menu ActorModel InitRenderer",
            "call ActorModel SetMeshRendererTexture Sprites/ActorMaterial/0 Sprites/ActorMaterial/0alpha", "call ActorModel SetOrderLayer 5", "show ActorModel");
        // Expected texture names come from IconLoader rather than literals, so the check follows
        // whatever textures index 0 maps to.
        Assert.Contains("Box: renderer layer Object2D order 5 texture " + IconLoader.GetActorMaterialTexture(0).name + " alpha " + IconLoader.GetActorMaterialAlphaTexture(0).name, shown);
    }

    [Fact]
    public void InventoryBarShowsTheStorageFillAndTurnsRedWhenFull()
    {
        Scene.Open();
        Make("inventory", typeof(InventoryBarManager));
        // The percentage uses integer division, as the bar is expected to. For example, 10 items
        // in a storage of 30 gives 1000 / 30 = 33.
        long percent = StaticHelper.GetALLItemCount() * 100 / StaticHelper.GetStorageSize();
        string shown = Scene.Run("call InventoryBarManager RefreshInventory", "show InventoryBarManager");
        Assert.Contains("currentRatioText: text \"" + percent + "%\"", shown);
        Assert.Contains("barTransform: image none colour 0.7,1,0.01,0.68", shown);
        // Adding a whole storage size of fill guarantees the bar is full. Its colour then moves
        // from 0.7,1,0.01 to 1,0.11,0.01, while alpha stays 0.68.
        shown = Scene.Run("call InventoryBarManager AddFill " + StaticHelper.GetStorageSize(), "show InventoryBarManager");
        Assert.Contains("barTransform: image none colour 1,0.11,0.01,0.68", shown);
    }

    [Fact]
    public void SelfTextCountingLabelCountsUpToItsValue()
    {
        Engine.Reset();
        Make("label", typeof(Text), typeof(SelfTextCountingLabel));
        string counting = Scene.Run("call SelfTextCountingLabel AssignValue 100", "wait 0.25", "show SelfTextCountingLabel");
        // After 0.25 s of counting toward 100, the text must be a two-digit number from 10 to 99,
        // neither the start value nor the end.
        Assert.Matches("text \"[1-9][0-9]\"", counting);
        Assert.Contains("text \"100\"", Scene.Run("wait 2", "show SelfTextCountingLabel"));
    }
}
