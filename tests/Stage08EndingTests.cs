/*
 * Plays Stage08 through to the Ending scene and plays the Ending scene on its own, checking the
 * text log for texts, item pickups, the save and the order of the result frames. It then runs one
 * set of checks against both St08_Input_01 and St08_Input_02. That set covers appending digits,
 * the 101 reset, the 100 check and autocheck.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage08EndingTests
{
    [Fact]
    public void Stage08_PlaysFromStartToEnding()
    {
        Play.Reset();
        var output = Play.Run("Stage08", @"wait 5
back
move 5
wait 1.2
back
tap Up_Wrapping_01
item item_box_02
press St08_Key_1
wait 0.2
press St08_Key_9
wait 0.2
press St08_Key_7
wait 0.2
press St08_Key_4
wait 1.2
tap Up_Box_Close
tap St08_Handle
back
tap St08_Magnifying
back
tap Sc06_Carpet
tap St08_Set_Handle
tap St08_Up_Hole
wait 1.2
back
tap St08_Stairs
tap St08_Tool
back
tap Sc07_Coffin
tap St08_Pile_01
tap St08_Pile_02
tap St08_Pile_03
tap Sc07_Coffin_Close
tap St08_Match
back
press St08_Fire_03
press St08_Fire_01
press St08_Fire_02
press St08_Fire_04
wait 6
tap St08_Water
back
wait 2.5
next
next
wait 6.5");
        Assert.Contains("text: [Common_01 2.0]", output);
        Assert.Contains("text: [Stage 2.0]", output);
        Assert.Contains("text: [Stage 12.0]", output);
        Assert.Contains("item got: item_water_01", output);
        Assert.Contains("text: [Clear 0.1]", output);
        Assert.Contains("saved: ClearStage8 = 1", output);
        Assert.Contains("scene: Ending", output);
    }

    [Fact]
    public void Ending_ShowsTheResultFrames()
    {
        Play.Reset();
        // The script opens with a back press, which must be refused, and then waits between the
        // later presses while the ending texts advance.
        var output = Play.Run("Ending", "back\nwait 4\nback\nwait 4.5\nback\nwait 4.5");
        Assert.Contains("the back button can't be pressed now", output);
        Assert.Contains("text: [Ending 0.0]", output);
        Assert.Contains("text: [Ending 14.0]", output);
        Assert.Contains("music: bgm_title", output);
        // The newlines pin the order: after Result the title music starts, and then the four
        // frames show from top to description.
        Assert.Contains("shown: Result\nmusic: bgm_title\nshown: Top_Frame\nshown: Center_Frame\nshown: Bottom_Frame\nshown: Description_Frame", output);
    }

    [Fact]
    public void St08Inputs_AppendCheckAndReset()
    {
        // Using dynamic lets one loop body call the same members on both keypad types.
        foreach (dynamic k in new Component[] { new GameObject("k1").AddComponent<St08_Input_01>(), new GameObject("k2").AddComponent<St08_Input_02>() })
        {
            var display = Enumerable.Range(0, 4).Select(i => new GameObject("d" + i).AddComponent<SpriteRenderer>()).ToArray();
            int clears = 0, failds = 0;
            string seen = null;
            k.display_num = display.Select(d => d.gameObject).ToArray();
            k.input_max = 4;
            k.answer_text = "1974";
            // A lambda cannot be passed in a dynamically bound call, so casting k to object makes
            // this call bind at compile time.
            SceneBuilder.On((object)k, "clear", () => clears++);
            SceneBuilder.On((object)k, "faild", () => { failds++; seen = k.input_text; });

            k.TenkeyInput(1);
            Assert.Equal("1", k.input_text);
            Assert.True(display[0].enabled && !display[1].enabled);
            // Input 101 resets the entry, which sets input_cnt back to 0 and hides the first
            // display digit again.
            k.TenkeyInput(101);
            Assert.Equal(0, k.input_cnt);
            Assert.False(display[0].enabled);
            // With input_max 4 the fifth digit 5 is not kept, so nothing clears yet and the check
            // on 100 still sees 1974.
            foreach (var n in new[] { 1, 9, 7, 4, 5 }) k.TenkeyInput(n);
            Assert.Equal(0, clears);
            k.TenkeyInput(100);
            Assert.Equal(1, clears);
            Assert.True(k.clear_flg);

            // With autocheck on, the fourth digit triggers the check by itself. Entry 1234 fails,
            // and by the time faild fires input_text is already empty and the last display digit
            // is hidden.
            k.autocheck = true;
            k.TenkeyReset();
            foreach (var n in new[] { 1, 2, 3, 4 }) k.TenkeyInput(n);
            Assert.Equal(1, failds);
            Assert.Equal("", seen);
            Assert.False(display[3].enabled);
        }
    }
}
