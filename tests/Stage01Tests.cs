/*
 * Drives Stage01 through a scripted run of moves, waits, taps, presses and tilts with Play.Run,
 * then checks the captured text log for the expected refusal, hint text, item pickup, clear text,
 * saved flag and return to the Select scene.
 */
using Xunit;

public class Stage01Tests
{
    [Fact]
    public void Stage01_PlaysFromStartToClear()
    {
        Play.Reset();
        var output = Play.Run("Stage01", @"move 1
wait 5
back
tap St01_Glove
back
tap Sc01_Shelf_02
press St01_Btn_01
wait 0.2
press St01_Btn_01
wait 0.2
press St01_Btn_02
wait 0.2
press St01_Btn_03
wait 0.2
press St01_Btn_03
wait 0.2
press St01_Btn_03
wait 1.2
tap Sc01_Shelf_02_Close
tap St01_Folk
back
tap St01_Knife
back
tap St01_Bottle
tilt 1
wait 1.5
tilt 0
tap Up_Apple_01
wait 1.2
back
wait 2.5
back
wait 3");
        // The script's opening move 1 is the only move to location 1, so this refusal comes from
        // that first command.
        Assert.Contains("the move to 1 can't be pressed now", output);
        Assert.Contains("text: [Common_01 2.0]", output);
        Assert.Contains("item got: item_apple_01", output);
        Assert.Contains("text: [Clear 0.0]", output);
        Assert.Contains("saved: ClearStage1 = 1", output);
        Assert.Contains("scene: Select", output);
    }
}
