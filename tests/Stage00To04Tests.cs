/*
 * Plays stages 0 to 4 through Play.Run with the command script a player would type, then checks
 * the printed trace: text lines, items got and used, saved clear flags and the move to the Select
 * scene. Each playthrough calls Play.Reset first, so progress saved by another test can't change
 * what a stage shows. The dial test builds four input scripts by hand and counts their clear and
 * faild events, reading slots back through their SpriteRenderer and Transform.
 */
using UnityEngine;
using Xunit;

public class Stage00To04Tests
{
    [Fact]
    public void Stage00_GetsAndUsesTheTestItem()
    {
        Play.Reset();
        // GetTest is pressed again after the item is used, and the final next is expected to be
        // refused with a message.
        var output = Play.Run("Stage00", "press GetTest\nwait 5\npress UseTest\nback\npress GetTest\nback\npress UseTest\nback\nnext\npress GetTest");
        Assert.Contains("text: [Common 0.0]", output);
        Assert.Contains("text: [Common 4.0]", output);
        Assert.Contains("item got: item_dummy_01", output);
        Assert.Contains("text: [Common 6.0]", output);
        Assert.Contains("item used: item_dummy_01", output);
        // Using the item is expected to hide the object named Dummy.
        Assert.False(Player.Find("Dummy").activeSelf);
        // Counts lines starting with "item got:", so a second pickup of the used item fails the
        // test.
        Assert.Single(output.Split('\n'), l => l.StartsWith("item got:"));
        Assert.Contains("the text box can't be tapped now", output);
    }

    [Fact]
    public void Stage02_PlaysFromStartToClear()
    {
        Play.Reset();
        // Commands are tap, press, back, item, wait and next, one per line; the trace must reach
        // the clear text, the saved ClearStage2 flag and the Select scene.
        var output = Play.Run("Stage02", @"wait 5
back
tap St02_Key
back
tap Sc01_Shelf_01
tap St02_Lock
wait 1.2
tap Sc01_Shelf_01_Close
tap St02_Box
back
item item_box_01
press St02_Btn_01
wait 0.2
press St02_Btn_01
wait 0.2
press St02_Btn_01
wait 0.2
press St02_Btn_03
wait 0.2
press St02_Btn_03
wait 1.2
tap St02_Box_Close
tap St02_Blade
back
tap Sc01_Shelf_01
tap Sc01_Shelf_01_Close
tap St02_Garlic
back
tap St02_Pin
back
tap St02_Tomato
back
tap St02_Set_Blade
tap St02_Mixer
tap St02_Switch
wait 2.5
tap St02_Juice
back
wait 3");
        // Clear 0.0 and ClearStage2 = 1 show the stage finished; "scene: Select" shows the scene
        // load that follows.
        Assert.Contains("text: [Common_01 2.0]", output);
        Assert.Contains("item got: item_blade_01", output);
        Assert.Contains("text: [Stage 6.0]", output);
        Assert.Contains("text: [Clear 0.0]", output);
        Assert.Contains("saved: ClearStage2 = 1", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void Stage03_PlaysFromStartToClear()
    {
        Play.Reset();
        var output = Play.Run("Stage03", @"wait 5
back
tap Sc00_ShoeBox
tap St03_Input
press St03_Btn_01
press St03_Btn_01
press St03_Btn_02
press St03_Btn_02
press St03_Btn_02
press St03_Btn_02
press St03_Btn_02
press St03_Btn_02
press St03_Btn_02
press St03_Btn_Check
wait 1.2
tap Sc00_ShoeBox_Close
tap St03_Shoes
tilt 1
wait 1.2
tilt 0
back
tap St03_KeyLock
wait 1.2
back
tap St03_WetSuit
back
tap St03_Glove
back
tap St03_Goggle
back
back
wait 4.5
back
wait 3.5
back
wait 3");
        Assert.Contains("text: [Common_01 0.0]", output);
        Assert.Contains("text: [Common_01 2.0]", output);
        Assert.Contains("item got: item_key_02", output);
        // These three lines must appear together and in this order, separated by newlines: the
        // location change, the TextUp view, then the text.
        Assert.Contains("location: 2\nview: TextUp\ntext: [Common_01 2.0]", output);
        Assert.Contains("item got: item_goggle_01", output);
        // Both Clear 2.0 and Clear 10.0 are expected, so the closing text must run on through the
        // backs and waits at the end.
        Assert.Contains("text: [Clear 2.0]", output);
        Assert.Contains("text: [Clear 10.0]", output);
        Assert.Contains("saved: ClearStage3 = 1", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void Stage04_PlaysFromStartToClearWithTheServant()
    {
        Play.Reset();
        var output = Play.Run("Stage04", @"wait 5
back
tap St04_Servant
next
next
back
tap St04_Flyer
back
tap Sc03_Garbage
press St04_Input_Ok
wait 0.2
press St04_Btn_01
press St04_Btn_01
press St04_Btn_01
press St04_Btn_02
press St04_Btn_04
press St04_Btn_04
press St04_Input_Ok
wait 1.5
tap Sc03_Garbage_Close
tap St04_CandleStick
back
tap St04_Umbrella
back
tap St04_Candle_01
back
tap St04_Bath
back
tap St04_Tape
tap Up_Tape_01
back
back
wait 3");
        // Event_01 0.1 comes from the servant event stepped with the two next commands, and that
        // event is expected to hand over item_servant_01.
        Assert.Contains("text: [Event_01 0.1]", output);
        Assert.Contains("item got: item_servant_01", output);
        Assert.Contains("text: [Item 4.0]", output);
        Assert.Contains("text: [Common_01 4.0]", output);
        Assert.Contains("text: [Common_01 2.0]", output);
        Assert.Contains("item got: item_umbrella_02", output);
        Assert.Contains("text: [Clear 0.0]", output);
        Assert.Contains("saved: ClearStage4 = 1", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void DialLocks_WrapCheckResetAndShowTheirMode()
    {
        // Clears the scene so the Player.Frame below runs only these four scripts and nothing left
        // by an earlier test.
        Player.Clear();
        int cleared = 0, failed = 0;
        // Gives a dial two slots with SpriteRenderers, its mode and a clear counter; all four
        // dials share cleared, so its count accumulates across them.
        GameObject[] Slots(object dial, object mode)
        {
            var slots = new[] { new GameObject("A"), new GameObject("B") };
            foreach (var o in slots) o.AddComponent<SpriteRenderer>();
            SceneBuilder.Set(dial, "mode", mode);
            SceneBuilder.Set(dial, "input_objs", slots);
            SceneBuilder.On(dial, "clear", () => cleared++);
            return slots;
        }
        var colors = new[] { Color.white, Color.gray, new Color(1, 0, 0) };
        var steps = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 90) };
        var sprites = new[] { new Sprite("0"), new Sprite("1") };

        // St01: colour slots and their dummies, checked on every turn, wrapping at input_max.
        var d1 = new GameObject("St01").AddComponent<St01_Input>();
        var s1 = Slots(d1, St01_Input.Mode.Color);
        SceneBuilder.Set(d1, "change_color", colors);
        var dummys = new[] { new GameObject("a"), new GameObject("b") };
        foreach (var o in dummys) o.AddComponent<SpriteRenderer>();
        SceneBuilder.Set(d1, "input_dummys", dummys);
        // input_max 3 makes each slot cycle 0, 1, 2 and back to 0; autocheck compares after every
        // toggle against "21".
        d1.input_max = 3; d1.autocheck = true; d1.answer_text = "21";
        // St02: rotation, checked by 100 only.
        var d2 = new GameObject("St02").AddComponent<St02_Input>();
        var s2 = Slots(d2, St02_Input.Mode.Rotation);
        SceneBuilder.Set(d2, "change_transform", steps);
        d2.input_max = 2; d2.answer_text = "10";
        // St03: position, reset by 101.
        var d3 = new GameObject("St03").AddComponent<St03_Input>();
        var s3 = Slots(d3, St03_Input.Mode.Position);
        SceneBuilder.Set(d3, "change_transform", steps);
        d3.input_max = 2;
        // St04: sprites, a wrong check fails.
        var d4 = new GameObject("St04").AddComponent<St04_Input>();
        var s4 = Slots(d4, St04_Input.Mode.Sprite);
        foreach (var o in s4) SceneBuilder.Set(o.AddComponent<SpriteController>(), "sprites", sprites);
        SceneBuilder.On(d4, "faild", () => failed++);
        d4.input_max = 2; d4.answer_text = "01";
        // One frame runs Awake and Start on the scripts before any toggle, as Player.Frame does
        // first.
        Player.Frame();

        // Slot 0 goes 0 to 1 to 2; slot 1 going to 1 then makes "21", and the autocheck is
        // expected to clear once, colouring slot 0 and its dummy with colors[2].
        d1.ToggleInput(0);
        d1.ToggleInput(0);
        Assert.Equal(0, cleared);
        d1.ToggleInput(1);
        Assert.Equal(1, cleared);
        Assert.Equal(colors[2], s1[0].GetComponent<SpriteRenderer>().color);
        Assert.Equal(colors[2], dummys[0].GetComponent<SpriteRenderer>().color);
        // A third toggle wraps slot 0 from 2 to 0, back to colors[0].
        d1.ToggleInput(0);
        Assert.Equal(0, d1.input_num[0]);
        Assert.Equal(colors[0], s1[0].GetComponent<SpriteRenderer>().color);
        // 101 is expected to reset every slot and every dummy to 0 and colors[0].
        d1.ToggleInput(101);
        Assert.Equal(new[] { 0, 0 }, d1.input_num);
        Assert.Equal(colors[0], s1[1].GetComponent<SpriteRenderer>().color);
        Assert.Equal(colors[0], dummys[1].GetComponent<SpriteRenderer>().color);

        // St02 has no autocheck: turning slot 0 to 1 makes "10", but it clears only when 100 asks
        // for the check.
        d2.ToggleInput(0);
        Assert.Equal(1, cleared);
        Assert.Equal(90f, s2[0].transform.localEulerAngles.z);
        d2.ToggleInput(100);
        Assert.Equal(2, cleared);

        // Position mode writes the step into localPosition, here 90 on z, and 101 puts it back to
        // step 0.
        d3.ToggleInput(1);
        Assert.Equal(90f, s3[1].transform.localPosition.z);
        d3.ToggleInput(101);
        Assert.Equal(0f, s3[1].transform.localPosition.z);

        // With both slots at 0 the check against "01" fails once; after slot 1 goes to 1 and shows
        // sprites[1], it clears, bringing the shared count to 3.
        d4.ToggleInput(100);
        Assert.Equal(1, failed);
        d4.ToggleInput(1);
        Assert.Same(sprites[1], s4[1].GetComponent<SpriteRenderer>().sprite);
        d4.ToggleInput(100);
        Assert.Equal(3, cleared);
        Assert.Equal(1, failed);
    }
}
