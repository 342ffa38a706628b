/*
 * Checks the small stand-alone behaviours one component at a time: timed panels and object
 * switches, platform and date gates, movers and random start tweaks, sprite looks and screenshots,
 * and the static helpers for shuffling, remapping, weighted picks and HSV conversion. Most tests
 * add bare components, set their public fields, advance the engine by a set time and assert on
 * transforms, active flags or renderer state. The helper tests call the static methods directly
 * and check exact outputs or counts over many draws.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests : EngineTest
{
    /// <summary>
    /// The times straddle each delay: at 0.6 s the 0.5 s waits and the 0.3 s disable have all fired
    /// and the panel is open, and by 1.1 s the panel has closed again.
    /// </summary>
    [Fact]
    public void PanelsAndTimedObjects_OpenCloseEnableDisableAndDestroy()
    {
        AnimationManager panel = null;
        Build(() =>
        {
            panel = Scenes.Make<Animator>("Panel").gameObject.AddComponent<AnimationManager>();
            panel.isOpenOnStart = panel.closeAfterStart = true;
            panel.waitingTimeOnStart = 0.5f;
            panel.waitingTimeToClose = 1;
        });
        Animator anim = panel.GetComponent<Animator>();
        UpdateInfoPanel info = Add<Animator>().gameObject.AddComponent<AnimationManager>().gameObject.AddComponent<UpdateInfoPanel>();
        info.initialWaitingTime = 0.5f;
        Add<Animator>().gameObject.AddComponent<WaitAndDisableAnimator>().secondsToWait = 0.5f;
        WaitAndDisableObjects disabler = Add<WaitAndDisableObjects>();
        disabler.objectsToDisable = new[] { new WaitAndDisableObjects.ObjectsAndTime { o = new GameObject("Off"), t = 0.3f } };
        GameObject timed = Add<WaitAndDestroy>().gameObject;
        timed.GetComponent<WaitAndDestroy>().timeToWait = 0.5f;
        Engine.Run(0.6f);
        Assert.True(anim.GetBool("isOpen"));
        Assert.True(info.GetComponent<Animator>().GetBool("isOpen"));
        // UpdateInfoPanel opens its own animator and writes 1 to Update_Topic.
        Assert.Equal(1, PlayerPrefs.GetInt("Update_Topic"));
        Assert.False(Find<WaitAndDisableAnimator>().GetComponent<Animator>().enabled);
        Assert.False(disabler.objectsToDisable[0].o.activeSelf);
        Assert.False(timed);
        Engine.Run(0.5f);
        Assert.False(anim.GetBool("isOpen"));

        // ButtonAnimationControl sets isOpen on the same animator at once, with no frame needed.
        panel.gameObject.AddComponent<ButtonAnimationControl>().SetAnimatorIsOpen(true);
        Assert.True(anim.GetBool("isOpen"));
        DestroyObjectButton destroyer = Add<DestroyObjectButton>();
        destroyer.objectToDestroy = panel.gameObject;
        destroyer.DestroyObject();
        GameObject onInput = Add<DestroyObjectOnInput>().gameObject;
        Engine.Frame();
        // DestroyObjectButton removes its target within a frame, while DestroyObjectOnInput stays
        // until Space is held.
        Assert.False(panel);
        Assert.True(onInput);
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame();
        Assert.False(onInput);

        // With time frozen, useRealtime lets the 0.5 s wait still finish within 0.6 s of engine
        // time.
        Time.timeScale = 0;
        WaitAndEnableObject enabler = Add<WaitAndEnableObject>();
        enabler.useRealtime = true;
        enabler.waitingTime = 0.5f;
        enabler.objectsToEnable = new[] { new GameObject("On") };
        enabler.objectsToEnable[0].SetActive(false);
        Engine.Run(0.6f);
        Assert.True(enabler.objectsToEnable[0].activeSelf);
    }

    /// <summary>
    /// Shown adds a gate, lets the caller set its fields, runs one frame and reports whether the
    /// gate's object stayed active. The default platform is neither iOS nor Android, so the
    /// iOS-only button and the Android-only object hide while DisableIfIOS stays. The date gates
    /// count the given day itself as reached: DisableAfterDate hides on it and DisableBeforeDate
    /// shows on it.
    /// </summary>
    [Fact]
    public void PlatformAndDateGates_HideOnTheWrongPlatformOrDay()
    {
        bool Shown<T>(Action<T> set = null) where T : MonoBehaviour
        {
            T gate = Add<T>();
            set?.Invoke(gate);
            Engine.Frame();
            return gate.gameObject.activeSelf;
        }
        Assert.False(Shown<DisableButtonIfNotIOS>());
        Assert.True(Shown<DisableIfIOS>());
        Assert.False(Shown<DisableIfNotAndroid>());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.True(Shown<DisableButtonIfNotIOS>());
        Assert.False(Shown<DisableIfIOS>());
        Application.platform = RuntimePlatform.Android;
        Assert.True(Shown<DisableIfNotAndroid>());

        DateTime today = DateTime.Today, tomorrow = today.AddDays(1);
        Assert.False(Shown<DisableAfterDate>(g => (g.day, g.month, g.year) = (today.Day, today.Month, today.Year)));
        Assert.True(Shown<DisableAfterDate>(g => (g.day, g.month, g.year) = (tomorrow.Day, tomorrow.Month, tomorrow.Year)));
        Assert.True(Shown<DisableBeforeDate>(g => (g.day, g.month, g.year) = (today.Day, today.Month, today.Year)));
        Assert.False(Shown<DisableBeforeDate>(g => (g.day, g.month, g.year) = (tomorrow.Day, tomorrow.Month, tomorrow.Year)));
    }

    /// <summary>
    /// Every mover and shaper runs together for one second before any assertion.
    /// </summary>
    [Fact]
    public void Motion_EachMoverMovesAsSet()
    {
        MoveInDirection mover = Add<MoveInDirection>();
        mover.direction = Vector3.right;
        mover.speed = 2;
        mover.AddTemporarySpeedBoost(4);
        MoveInDirection player = Add<MoveInDirection>();
        player.tag = "Player";
        Add<SetMoveInDirectionSpeed>();
        MoveToTarget toTarget = Add<MoveToTarget>();
        toTarget.target = Add<Transform>("Target");
        toTarget.target.position = new Vector3(3, 0, 0);
        toTarget.speed = 1;
        MoveWithObject with = Add<MoveWithObject>();
        with.targetTransform = mover.transform;
        with.transform.position = new Vector3(0, 2, 0);
        MovingPlatform platform = Add<MovingPlatform>();
        platform.randomizeStartOffset = false;
        OrbitAroundObject orbit = Add<OrbitAroundObject>();
        orbit.objectToOrbit = Add<Transform>("Middle");
        orbit.transform.position = new Vector3(5, 0, 0);
        orbit.speed = 90;
        RotateAround spinner = Add<RotateAround>();
        spinner.direction = new Vector3(0, 0, 1);
        WaitAndRotate waiter = Add<WaitAndRotate>();
        waiter.firstWaitingTime = 0.5f;
        waiter.rotationSpeed = -1;
        KeepInitialRotation keeper = Add<KeepInitialRotation>("Keeper", spinner.transform);
        KeepZRotation zKeeper = Add<KeepZRotation>("ZKeeper", spinner.transform);
        SizePingPong pulse = Add<SizePingPong>();
        pulse.largerScale = 2;
        LimitVelocity limit = Add<LimitVelocity>();
        limit.gameObject.AddComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
        CustomGravity3D gravity = Add<Rigidbody>().gameObject.AddComponent<CustomGravity3D>();
        gravity.gravityScale = 2;
        Engine.Run(1);

        // Speed 2 with a temporary boost of 4 ends near x 5, between the 2 of no boost and the 6
        // of a boost lasting the whole second.
        Assert.InRange(mover.transform.position.x, 4.9f, 5.1f);
        // SetMoveInDirectionSpeed sets the Player-tagged mover's speed to 14.
        Assert.Equal(14, player.speed);
        Assert.Equal(1, toTarget.transform.position.x, 2);
        // MoveWithObject follows its target's x but keeps its own y of 2.
        Assert.Equal(new Vector3(mover.transform.position.x, 2, 0), with.transform.position);
        Assert.Equal(4, platform.transform.position.y, 1);
        // A quarter turn: 90 degrees per second for one second takes the orbiter from (5, 0) to
        // (0, 5) around the origin, while its own rotation stays at identity.
        Near(new Vector3(0, 5, 0), orbit.transform.position);
        Assert.Equal(Quaternion.identity.eulerAngles, orbit.transform.eulerAngles);
        Assert.Equal(300, spinner.transform.eulerAngles.z, 0);
        Assert.InRange(waiter.transform.eulerAngles.z, 20, 40);
        // KeepInitialRotation and KeepZRotation sit under the spinning object yet keep zero
        // rotation in world space.
        Assert.Equal(Vector3.zero, keeper.transform.eulerAngles);
        Assert.Equal(0, zKeeper.transform.eulerAngles.z, 2);
        Assert.Equal(1.5f, pulse.transform.localScale.x, 1);
        // LimitVelocity brings a speed of 20 down to 5.
        Assert.Equal(5, limit.GetComponent<Rigidbody2D>().velocity.magnitude, 2);
        Assert.False(gravity.GetComponent<Rigidbody>().useGravity);
        // Built-in gravity is switched off and replaced: gravityScale 2 for one second gives 2 ×
        // -9.81 = -19.62.
        Assert.Equal(-19.62f, gravity.GetComponent<Rigidbody>().velocity.y, 1);

        RandomStartRotationDimension tilt = Add<RandomStartRotationDimension>();
        RandomStartScale scale = Add<RandomStartScale>();
        scale.maxScale = new Vector3(2, 2, 2);
        RandomStartTranslation shift = Add<RandomStartTranslation>();
        shift.maxTranslation = new Vector3(1, 1, 0);
        RandomStartRotation turn = Add<RandomStartRotation>();
        RandomDisableOnStart stays = Add<RandomDisableOnStart>(), goes = Add<RandomDisableOnStart>();
        // chanceToStay 100 keeps the object active and -1 disables it.
        stays.chanceToStay = 100;
        goes.chanceToStay = -1;
        Engine.Frame();
        float z = tilt.transform.eulerAngles.z;
        // eulerAngles wraps into 0..360, so a tilt within ±30 degrees shows as at most 30 or at
        // least 330.
        Assert.True(z <= 30.01f || z >= 329.99f);
        Assert.InRange(scale.transform.localScale.y, 1, 2);
        Assert.InRange(shift.transform.position.x, 0, 1);
        // RandomStartRotation picks whole degrees, so z equals its own rounding.
        Assert.Equal(Math.Round(turn.transform.eulerAngles.z), turn.transform.eulerAngles.z, 2);
        Assert.True(stays.gameObject.activeSelf);
        Assert.False(goes.gameObject.activeSelf);
    }

    /// <summary>
    /// SpriteOutline drives the sprite's MaterialPropertyBlock: _Outline is 1 with _OutlineColor
    /// set while enabled, and 0 once disabled.
    /// </summary>
    [Fact]
    public void Looks_OutlineSortingAndScreenshots()
    {
        SpriteRenderer sprite = Add<SpriteRenderer>();
        SpriteOutline outline = sprite.gameObject.AddComponent<SpriteOutline>();
        outline.color = Color.red;
        Engine.Frame();
        var block = new MaterialPropertyBlock();
        sprite.GetPropertyBlock(block);
        Assert.Equal(1, block.GetFloat("_Outline"));
        Assert.Equal(Color.red, block.GetColor("_OutlineColor"));
        outline.enabled = false;
        sprite.GetPropertyBlock(block);
        Assert.Equal(0, block.GetFloat("_Outline"));

        sprite.sortingLayerName = "Cars";
        sprite.sortingOrder = 3;
        // SortingLayerHigherThanOther copies the other renderer's layer and sorts one above it:
        // order 3 becomes 4.
        SortingLayerHigherThanOther above = Add<SpriteRenderer>().gameObject.AddComponent<SortingLayerHigherThanOther>();
        above.otherRenderer = sprite;
        Engine.Frame();
        Assert.Equal("Cars", above.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal(4, above.GetComponent<SpriteRenderer>().sortingOrder);

        // A 64 × 32 screen makes the screenshot texture 64 wide; pixel (63, 31) is its last column
        // and row, checked black after TakeBlackScreenshot along with the texture being applied.
        Screen.width = 64;
        Screen.height = 32;
        Add<Camera>("Main Camera").tag = "MainCamera";
        ScreenshotToSprite shot = Add<ScreenshotToSprite>();
        Image image = shot.gameObject.AddComponent<Image>();
        Engine.Frame();
        shot.TakeScreenShot();
        Engine.Frame();
        Assert.Equal("screenshot_sprite", image.sprite.name);
        Assert.Equal(64, image.sprite.texture.width);
        Assert.True(image.enabled);
        shot.DisableSprite();
        Assert.False(image.enabled);
        shot.TakeBlackScreenshot();
        Assert.Equal(Color.black, image.sprite.texture.GetPixel(63, 31));
        Assert.True(image.sprite.texture.applied);
    }

    /// <summary>
    /// Sorting the shuffled array must give back 0..19 and the shuffle must differ from the input;
    /// for 20 items an unchanged order has a chance of 1 in 20!. RemapFloat maps linearly without
    /// clamping: 5 in 0..10 is 50 in 0..100, and 0 lies one span below 1..2, giving -1.
    /// </summary>
    [Fact]
    public void Helpers_ShuffleKeepsTheItemsAndRemapScales()
    {
        int[] shuffled = ShuffleArray.ShuffleArr(Enumerable.Range(0, 20).ToArray());
        Assert.Equal(Enumerable.Range(0, 20), shuffled.OrderBy(i => i));
        Assert.NotEqual(Enumerable.Range(0, 20), shuffled);
        Assert.Equal(50, 5f.RemapFloat(0, 10, 0, 100));
        Assert.Equal(-1, 0f.RemapFloat(1, 2, 0, 1));
    }

    /// <summary>
    /// Draws counts 300 picks per index. With weights 0 and 1 all picks go to index 1 when low is
    /// false and to index 0 when it is true. Weight 0.2 should give about 60 picks for index 0,
    /// accepted from 30 to 90; with factor 0, weights 0.1 and 0.9 split about evenly, 120 to 180.
    /// </summary>
    [Fact]
    public void ProbabilityPicker_DrawsFromTheWeightedRanges()
    {
        int[] Draws(float[] p, float factor, bool low)
        {
            var counts = new int[p.Length];
            for (int i = 0; i < 300; i++) counts[ProbabilityPicker.GetIDByProbability(p, factor, low)]++;
            return counts;
        }
        Assert.Equal(new[] { 0, 300 }, Draws(new[] { 0f, 1f }, 1, false));
        Assert.Equal(new[] { 300, 0 }, Draws(new[] { 0f, 1f }, 1, true));
        Assert.InRange(Draws(new[] { 0.2f, 0.8f }, 1, false)[0], 30, 90);
        Assert.InRange(Draws(new[] { 0.1f, 0.9f }, 0, false)[0], 120, 180);
    }

    /// <summary>
    /// Hue is in degrees, S and V in 0..1: yellow is 60, blue 240, and grey has hue and saturation
    /// 0, with V for 0.5 grey expected as 127/255. The other way, hue 360 wraps to red, alpha
    /// passes through, and saturation 0 gives a grey of the given value.
    /// </summary>
    [Fact]
    public void HSVUtil_ConvertsBothWays()
    {
        HsvColor yellow = HSVUtil.ConvertRgbToHsv(new Color(1, 1, 0));
        Assert.Equal((60.0, 1.0, 1.0), (yellow.H, yellow.S, yellow.V));
        Assert.Equal(240, HSVUtil.ConvertRgbToHsv(Color.blue).H);
        HsvColor grey = HSVUtil.ConvertRgbToHsv(new Color(0.5f, 0.5f, 0.5f));
        Assert.Equal((0.0, 0.0), (grey.H, grey.S));
        Assert.Equal(127 / 255.0, grey.V, 6);

        Assert.Equal(new Color(0.5f, 1, 0), HSVUtil.ConvertHsvToRgb(90, 1, 1, 1));
        Assert.Equal(Color.red, HSVUtil.ConvertHsvToRgb(360, 1, 1, 1));
        Assert.Equal(new Color(1, 0, 1, 0.5f), HSVUtil.ConvertHsvToRgb(300, 1, 1, 0.5f));
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f), HSVUtil.ConvertHsvToRgb(0, 0, 0.25, 1));
    }
}
