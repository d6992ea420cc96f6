/*
 * Plays the Title and Select scenes through scripted Play.Run sessions and checks their saved
 * values, the web and ad pages, refused buttons, music and scene changes. Some tests set
 * PlayerPrefs or InstallCheckPlugin.Installed between Play.Reset and Play.Run, so the scene starts
 * down a different branch.
 */
using UnityEngine;
using Xunit;

public class TitleSelectTests
{
    [Fact]
    public void Title_AdPageThenFirstStartThenSelect()
    {
        Play.Reset();
        var output = Play.Run("Title", @"wait 1
press BtnStart
press ActPackageClose
wait 4.5
press BtnStart
wait 2.5
press BtnStart
wait 2.5");
        Assert.Contains("saved: use_terminal = smartphone", output);
        Assert.Contains("web view shown: http://localhost/api/escape/actpackage.php?fid=10224", output);
        // One of the three BtnStart presses must be refused, and the web view page must be shown
        // before it.
        Assert.Contains("BtnStart can't be pressed now", output);
        Assert.Contains("music: bgm_title", output);
        Assert.Contains("saved: FirstStart = no", output);
        // The first start tries the Start scene, which is not in this build, and a later press
        // still reaches Select.
        Assert.Contains("scene Start is not in this build", output);
        Assert.Contains("scene: Select", output);
    }

    [Fact]
    public void Title_ShowsWithoutThePageWhenItIsNotShown()
    {
        Play.Reset();
        // The saved advertised package is also listed as installed, so the title shows without the
        // web view page.
        PlayerPrefs.SetString("actadpackage", "com.example.advertised");
        InstallCheckPlugin.Installed.Add("com.example.advertised");
        var output = Play.Run("Title", "wait 5\npress BtnStart\nwait 2.5");
        Assert.DoesNotContain("web view shown", output);
        Assert.Contains("music: bgm_title", output);
        Assert.Contains("scene Start is not in this build", output);

        Play.Reset();
        // A saved actadrate of 1 alone still lets the title reach its music within five seconds.
        PlayerPrefs.SetInt("actadrate", 1);
        Assert.Contains("music: bgm_title", Play.Run("Title", "wait 5"));
    }

    [Fact]
    public void Select_StartsStageOne()
    {
        Play.Reset();
        var output = Play.Run("Select", "wait 2\npress BtnSelect_02\npress BtnSelect_01\nwait 2.5");
        Assert.Contains("ad shown: interstitial", output);
        Assert.Contains("BtnSelect_02 can't be pressed now", output);
        Assert.Contains("scene: Stage01", output);
    }

    [Fact]
    public void Select_UnlocksFromSavedClearsAndRollsTheInterstitial()
    {
        Play.Reset();
        PlayerPrefs.SetInt("ClearStage1", 1);
        PlayerPrefs.SetInt("ClearStage3", 1);
        // With stselect_showrate set to 1 this run shows no interstitial.
        PlayerPrefs.SetInt("stselect_showrate", 1);
        var output = Play.Run("Select", "wait 2\npress BtnSelect_03\npress BtnSelect_04\nwait 2.5");
        Assert.DoesNotContain("ad shown: interstitial", output);
        // With ClearStage1 and ClearStage3 saved, the Stage 3 button is refused, the Stage 4
        // button opens Stage04, and the Clear_01 and Clear_03 markers show back to back with no
        // Clear_02.
        Assert.Contains("BtnSelect_03 can't be pressed now", output);
        Assert.DoesNotContain("BtnSelect_04 can't", output);
        Assert.Contains("scene: Stage04", output);
        Assert.Contains("shown: Clear_01\nshown: Clear_03\n", output);
        Assert.DoesNotContain("shown: Clear_02", output);
        Assert.Contains("scene: Title", Play.Run("Select", "press BtnHome\nwait 2.5"));
    }
}
