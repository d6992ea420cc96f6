/*
 * Exercises single game scripts on hand-built objects or on a loaded stage, driving time with
 * Player.Frame and Player.Run and input with Input.Tap and the acceleration. Tests share Player's
 * static scene, Screen and Input, so some put back the values they changed.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class GameRulesTests
{
    [Fact]
    public void GameManager_GatesTapsAndTheBackButton()
    {
        Play.Reset();
        // Taps, presses and the back button at these points are expected to be refused with a
        // message, and no item is taken.
        var output = Play.Run("Stage01", @"wait 2
back
wait 3
tap St01_Glove
tap St01_Knife
back
tap Sc01_Shelf_02
tap St01_Glove
press St01_Btn_02
press St01_Btn_02");
        Assert.Contains("the back button can't be pressed now", output);
        Assert.Contains("St01_Glove can't be tapped now", output);
        Assert.Contains("St01_Knife can't be tapped now", output);
        Assert.Contains("St01_Btn_02 can't be pressed now", output);
        Assert.DoesNotContain("item got", output);

        // While an event runs, a tap on the scene is dropped.
        var m = Player.FindComponent<GameManager>();
        // A null scene keeps playing the stage loaded above.
        Play.Run(null, "back\nback");
        // With event mode on, a tap delivered through a frame is expected to take no item; turned
        // off, the same tap takes the glove.
        m.EventMode(true);
        Input.Tap(Player.Find("St01_Glove"));
        Player.Frame();
        Assert.Empty(m.item.item_state);
        m.EventMode(false);
        Input.Tap(Player.Find("St01_Glove"));
        Player.Frame();
        Assert.Contains("item_glove_01", m.item.item_state);
    }

    [Fact]
    public void Fade_EndsAtItsTarget()
    {
        var go = new GameObject("Fade");
        var sprite = go.AddComponent<UI2DSprite>();
        var fade = go.AddComponent<UI_Fade>();
        fade.Init();
        Player.StartCoroutine(fade.FadeIn(0.5f, 0f, 1f));
        // 0.25 s is about half of the 0.5 s fade from 0 to 1, so alpha is only checked to lie in
        // 0.3..0.7; 0.3 s more passes the end, where it must equal 1 exactly.
        Player.Run(0.25);
        Assert.InRange(sprite.color.a, 0.3f, 0.7f);
        Player.Run(0.3);
        Assert.Equal(1f, sprite.color.a);
    }

    [Fact]
    public void DeviceInfo_TabletFromScreenSize()
    {
        // 1536x2048 at 320 dpi, about 8 inches diagonal, is expected to count as a tablet, and
        // 1080x1920 at 420 dpi, about 5.2, as not; the second line also restores the stub's
        // defaults.
        Screen.width = 1536; Screen.height = 2048; Screen.dpi = 320;
        Assert.True(DeviceInfo.IsTablet);
        Screen.width = 1080; Screen.height = 1920; Screen.dpi = 420;
        Assert.False(DeviceInfo.IsTablet);
    }

    [Fact]
    public void Flip_FiresOnceWhileEnabled()
    {
        var flip = new GameObject("Flip").AddComponent<Flip>();
        flip.sensitivity = 0.5f;
        int fired = 0;
        SceneBuilder.On(flip, "flip_event", () => fired++);
        Input.acceleration = new Vector3(0f, 1f, 0f);
        // Disabled, the script gets no Update, so full tilt fires nothing; enabled, two frames of
        // the same tilt are expected to fire only once.
        flip.enabled = false;
        Player.Frame();
        Assert.Equal(0, fired);
        flip.enabled = true;
        Player.Frame();
        Player.Frame();
        Assert.Equal(1, fired);
        // Levels the tilt again so later tests start flat.
        Input.acceleration = default;
    }

    [Fact]
    public void ToggleRotation_StepsAndWrapsWithItsTween()
    {
        var target = new GameObject("Dial");
        var tween = target.AddComponent<TweenRotation>();
        tween.duration = 0.2f;
        var collider = target.AddComponent<Collider>();
        var anime = new GameObject("Anime").AddComponent<ToggleRotation_Anime>();
        anime.target_object = target;
        SceneBuilder.Set(anime, "change_rotation", new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 90), new Vector3(0, 0, 180) });
        // The call is expected to disable the collider while the 0.2 s tween runs; 0.3 s later it
        // is enabled again at 90 degrees.
        anime.Change_Rotation();
        Assert.False(collider.enabled);
        Player.Run(0.3);
        Assert.True(collider.enabled);
        Assert.Equal(90f, target.transform.localEulerAngles.z);
        anime.Change_Rotation();
        Player.Run(0.3);
        // The third call wraps roll_state from 2 back to 0 and starts the tween from the last
        // step's 180, ending at 0.
        anime.Change_Rotation();
        Assert.Equal(0, anime.roll_state);
        Assert.Equal(180f, tween.from.z);
        Player.Run(0.3);
        Assert.Equal(0f, target.transform.localEulerAngles.z);
    }
}
