/*
 * Plays Stage05, Stage06 and Stage07 from start to clear through scripted Play.Run sessions and
 * asserts on lines of the text log. It then drives the St05_Input_02 and St06_Input_02 keypads
 * directly, with no scene script. Slots and Pad build those keypads with SceneBuilder, which sets
 * fields by string name and hooks the clear, clear2 and faild events into one shared list. The
 * order of entries in that list is what the keypad test checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class Stage05To07Tests
{
    [Fact]
    public void Stage05_PlaysFromStartToClear()
    {
        Play.Reset();
        var output = Play.Run("Stage05", @"wait 5
back
move 4
wait 1.2
back
tap Sc04_ShowCase
wait 0.1
press St05_Dial_01
press St05_Dial_02
press St05_Dial_02
press St05_Dial_Ok
wait 1.2
next
next
back
tap Sc04_ShowCase
tap Sc04_ShowCase_Close
tap St05_Items
back
tap St05_Pouch
press St05_Btn_00
wait 0.2
press St05_Btn_01
wait 0.2
press St05_Btn_01
wait 0.2
press St05_Btn_03
wait 0.2
press St05_Btn_03
wait 0.2
press St05_Btn_03
wait 0.2
press St05_Btn_10
wait 1.2
tap St05_Pouch_Close
tap St05_Foundation
back
back
wait 1
back
wait 2.5
back
wait 3");
        Assert.Contains("text: [Event_01 0.0]", output);
        Assert.Contains("#block_off", output);
        Assert.Contains("item got: item_wig_01", output);
        Assert.Contains("item used: item_pouch_01", output);
        Assert.Contains("text: [Clear 0.0]", output);
        // Assert.Single fails if the banner line appears twice, so it pins the banner to exactly
        // one showing in the whole run, not just at least one.
        Assert.Single(Regex.Matches(output, "banner 下段バナー"));
        Assert.Contains("text: [Clear 2.0]", output);
        Assert.Contains("saved: ClearStage5 = 1", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void Stage06_PlaysFromStartToClear()
    {
        Play.Reset();
        var output = Play.Run("Stage06", @"back
wait 5
back
tap Sc05_Toolbox
wait 0.1
press St06_Dial_01
press St06_Dial_02
press St06_Dial_03
press St06_Dial_03
wait 1.2
tap Sc05_Toolbox_Close
tap St06_Parts
back
back
tap St06_InputShow
wait 0.1
press St06_Outfit_01
press St06_Outfit_01
press St06_Outfit_02
press St06_Outfit_02
press St06_Input_Ok
wait 2.5
back
move 5
wait 1.2
back
tap St06_InputShow
press St06_Outfit_01
press St06_Outfit_02
press St06_Input_Ok
wait 2.5
back
move 5
wait 1.2
back
wait 3");
        // The outfit panel is filled and submitted twice with different entries, and the run must
        // log both the Event_02 and the Event_03 text.
        Assert.Contains("item got: item_parts_01", output);
        Assert.Contains("text: [Event_02 0.0]", output);
        Assert.Contains("text: [Event_03 0.0]", output);
        Assert.Contains("text: [Clear 0.0]", output);
        Assert.Contains("saved: ClearStage6 = 1", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void Stage07_PlaysFromStartToClear()
    {
        Play.Reset();
        var output = Play.Run("Stage07", @"wait 5
back
tap St07_Storage
wait 0.1
press St07_Input_01_Dial_01
press St07_Input_01_Dial_01
press St07_Input_01_Dial_01
press St07_Input_01_Dial_03
wait 1.2
tap St07_Key
back
back
tap St07_Storage
press St07_Input_01_Dial_01
back
tap St07_DoorLock
wait 1.2
back
tap St07_Mask
back
wait 3.5
back
wait 6.5
back
wait 3");
        // The embedded newlines pin the order: the key pickup must be followed directly by the
        // close sound and then the St07_Storage view.
        Assert.Contains("item got: item_key_03\nsound: btn_close\nview: St07_Storage", output);
        // After the key is taken, the script reopens the storage and presses the dial again, and
        // that press must be refused.
        Assert.Contains("St07_Input_01_Dial_01 can't be pressed now", output);
        Assert.Contains("location: 6\nview: TextUp\ntext: [Stage 0.0]", output);
        Assert.Contains("text: [Clear 0.0]", output);
        Assert.Contains("text: [Clear 6.0]", output);
        Assert.Contains("saved: ClearStage7 = 1", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void Keypads_CheckResetAndLockTheirAnswers()
    {
        Player.Clear();
        var log = new List<string>();
        // St05_Input_02, colour mode (first sprite null): slots wrap at input_max, 10 checks, 11 resets.
        var colours = new[] { Color.white, Color.gray, new Color(1, 0, 0) };
        var slots = Slots(2);
        var pad = Pad(slots, new Sprite[] { null }, colours, "12", log);
        // Slot 0 pressed four times goes 1, 2, 0, 1, since values wrap at input_max 3, and slot 1
        // pressed twice reaches 2. That is 12, the answer, so the check on 10 logs the first
        // clear.
        foreach (var n in new[] { 0, 0, 0, 0, 1, 1, 10 }) pad.TenkeyInput(n);
        Assert.Equal(colours[2], slots[1].GetComponent<SpriteRenderer>().color);
        // The reset on 11 zeroes both slots and restores the first colour, so the next check on 00
        // against answer 12 logs faild.
        pad.TenkeyInput(11);
        Assert.Equal(new[] { 0, 0 }, pad.input_num);
        Assert.Equal(colours[0], slots[1].GetComponent<SpriteRenderer>().color);
        pad.TenkeyInput(10);
        // Sprite mode: a slot on a null sprite is checked as input_max and still wraps; 11 shows the first sprite again.
        var sprites = new[] { new Sprite("a"), new Sprite("b"), null };
        slots = Slots(2);
        pad = Pad(slots, sprites, colours, "13", log);
        // Presses 0, 1, 1 leave slot 0 at 1 and slot 1 at 2. Slot 1's sprite is null, so the check
        // on 10 reads it as input_max 3, which gives 13 and logs clear.
        foreach (var n in new[] { 0, 1, 1 }) pad.TenkeyInput(n);
        Assert.Equal(sprites[1], slots[0].GetComponent<SpriteRenderer>().sprite);
        pad.TenkeyInput(10);
        // Slot 1 wraps from 2 back to 0, so it shows the first sprite.
        pad.TenkeyInput(1);
        Assert.Equal(sprites[0], slots[1].GetComponent<SpriteRenderer>().sprite);
        pad.TenkeyInput(11);
        Assert.Equal(sprites[0], slots[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new[] { "clear", "faild", "clear" }, log);

        // St06_Input_02: answer 1 clears, answer 2 clears once only, anything else fails; a clear
        // turns the outfits off and the reset turns them on again.
        log.Clear();
        var outfits = Slots(2);
        foreach (var o in outfits)
        {
            o.AddComponent<Collider>();
            SceneBuilder.Set(o.AddComponent<SpriteController>(), "sprites", new[] { new Sprite("0"), new Sprite("1"), new Sprite("2") });
        }
        var panel = new GameObject("panel").AddComponent<St06_Input_02>();
        SceneBuilder.Set(panel, "input_objs", outfits);
        panel.input_max = 3;
        panel.answer_text_01 = "11";
        panel.answer_text_02 = "22";
        SceneBuilder.On(panel, "clear", () => log.Add("clear"));
        SceneBuilder.On(panel, "clear2", () => log.Add("clear2"));
        SceneBuilder.On(panel, "faild", () => log.Add("faild"));
        Player.Frame();
        // One toggle on each outfit sets both to 1, which matches answer_text_01 11, so the check
        // logs clear and switches off the outfit colliders.
        panel.ToggleInput(0);
        panel.ToggleInput(1);
        panel.ToggleCheck();
        Assert.False(outfits[0].GetComponent<Collider>().enabled);
        panel.TenkeyReset();
        Assert.True(outfits.All(o => o.GetComponent<Collider>().enabled));
        // After the reset both outfits are back at 0, and 00 matches neither answer, so this check
        // logs faild.
        panel.ToggleCheck();
        // Two toggles on each outfit take both to 2, which matches answer_text_02 22. The first
        // check logs clear2, and checking the same entry again logs faild.
        foreach (var n in new[] { 0, 0, 1, 1 }) panel.ToggleInput(n);
        panel.ToggleCheck();
        Assert.False(outfits[1].GetComponent<Collider>().enabled);
        panel.ToggleCheck();
        Assert.Equal(new[] { "clear", "faild", "clear2", "faild" }, log);
    }

    /// <summary>
    /// Each slot carries a SpriteRenderer, which is where the tests read the shown colour or sprite
    /// back from.
    /// </summary>
    static GameObject[] Slots(int count) => Enumerable.Range(0, count).Select(i => { var o = new GameObject("slot" + i); o.AddComponent<SpriteRenderer>(); return o; }).ToArray();

    /// <summary>
    /// Builds an St05_Input_02 with input_max 3, the given sprites, colours and answer, routes its
    /// clear and faild events into the shared log, and runs one Player.Frame before returning it
    /// for input.
    /// </summary>
    static St05_Input_02 Pad(GameObject[] slots, Sprite[] sprites, Color[] colours, string answer, List<string> log)
    {
        var pad = new GameObject("pad").AddComponent<St05_Input_02>();
        SceneBuilder.Set(pad, "input_objs", slots);
        SceneBuilder.Set(pad, "check_sprites", sprites);
        SceneBuilder.Set(pad, "change_colors", colours);
        pad.input_max = 3;
        pad.answer_text = answer;
        SceneBuilder.On(pad, "clear", () => log.Add("clear"));
        SceneBuilder.On(pad, "faild", () => log.Add("faild"));
        Player.Frame();
        return pad;
    }
}
