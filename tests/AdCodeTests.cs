/*
 * Checks the ad-code data classes by filling their fields by name through SceneBuilder.Set and
 * asserting what their properties derive: availability, banner position, size and cleaned IDs.
 * With returns its target, so it both builds fresh objects and changes ones already asserted on,
 * letting one test walk a value through several states. The last test drives the GoodAd plugin's
 * callbacks directly and reads the native call that the stub AndroidJavaClass records.
 */
using AdData;
using NendUnityPlugin.Common;
using UnityEngine;
using Xunit;
using Point = AdData.AdDataExtension.BannerPoint;
using Switch = AdData.AdDataExtension.SwitchType;

public class AdCodeTests
{
    /// <summary>
    /// Applies the pairs in order and returns the same object, so calls can nest, as a Nend entry
    /// built inside a banner.
    /// </summary>
    static T With<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields) SceneBuilder.Set(target, field, value);
        return target;
    }

    /// <summary>
    /// The spot is set as an int; NendInsteData's SpotID is expected to give it back as a string,
    /// as in "0".
    /// </summary>
    static NendCodeData Nend(string key, int spot) => With(new NendCodeData(), ("apikey", key), ("spotid", spot));
    static ZucksData.IDData Zucks(string and, string ios = "") => With(new ZucksData.IDData(), ("and", and), ("ios", ios));

    [Fact]
    public void Nend_AvailabilityAndPosition()
    {
        // An empty Android entry with test mode off is expected to be unavailable; TOP_CENTER maps
        // to three Gravity flags.
        var banner = With(new NendBannerData(), ("and", Nend("", 0)), ("ios", Nend("key", 5)), ("point", Point.TOP_CENTER));
        Assert.False(banner.IsAvailability);
        Assert.Equal(new[] { Gravity.TOP, Gravity.CENTER_VERTICAL, Gravity.CENTER_HORIZONTAL }, banner.Point);
        // Test mode on is expected to make the same banner available, and MIDDLE_CENTER drops TOP,
        // leaving two flags.
        With(banner, ("testmode", Switch.ON), ("point", Point.MIDDLE_CENTER));
        Assert.True(banner.IsAvailability);
        Assert.Equal(new[] { Gravity.CENTER_VERTICAL, Gravity.CENTER_HORIZONTAL }, banner.Point);
        // Point 9 is expected to map to no Gravity flags at all.
        With(banner, ("point", (Point)9));
        Assert.Empty(banner.Point);

        var inste = With(new NendInsteData(), ("and", Nend("key", 0)), ("testmode", Switch.ON));
        Assert.Equal("0", inste.SpotID);
        // Spot 0 keeps the interstitial unavailable even with a key and test mode on; spot 3 makes
        // it available.
        Assert.False(inste.IsAvailability);
        With(inste, ("and", Nend("key", 3)));
        Assert.True(inste.IsAvailability);
    }

    [Fact]
    public void Zucks_CodesPositionsSizesAndDeletion()
    {
        // The ID is expected to lose the space and the newline: "_ab c\n" becomes "_abc".
        Assert.Equal("_abc", Zucks("_ab c\n").ID);
        Assert.False(Zucks("abc", "_ios1").IsAvailability);

        var banner = With(new ZucksData.BannerData(), ("frameid", Zucks("bad")), ("point", Point.BOTTOM_CENTER), ("size", AdDataExtension.BannerSize.SIZE_300x250));
        Assert.False(banner.IsAvailability);
        // BOTTOM_CENTER maps to the bottom position and 300x250 to the rectangle type, while the
        // "bad" frame ID with test mode off stays unavailable.
        Assert.Equal(ZucksAdNetwork.PositionY.BOTTOM, banner.Point);
        Assert.Equal(ZucksAdNetwork.AdSizeType.RECTANGLE_BANNER, banner.Size);
        With(banner, ("testmode", Switch.ON), ("point", Point.TOP_CENTER), ("size", AdDataExtension.BannerSize.SIZE_320x50));
        Assert.True(banner.IsAvailability);
        Assert.Equal(ZucksAdNetwork.PositionY.TOP, banner.Point);
        Assert.Equal(ZucksAdNetwork.AdSizeType.BANNER, banner.Size);

        var view = With(new WebViewData.BannerData(), ("type", WebViewData.BannerType.UpScreen));
        Assert.Equal("upscreen", view.Type);
        // A banner type with no mapping, here 40, is expected to give an empty string.
        Assert.Equal("", With(view, ("type", (WebViewData.BannerType)40)).Type);

        var top = With(new ZucksData.BannerData(), ("frameid", Zucks("_top1")));
        var inste = With(new ZucksData.InsteData(), ("frameid", Zucks("_inste1")));
        // All four banner lists are given, three of them empty; only topbanners holds an entry.
        var data = With(new ZucksData(), ("topbanners", new ZucksData.BannerList { top }), ("bottombanners", new ZucksData.BannerList()),
            ("up_bottombanners", new ZucksData.BannerList()), ("rectangles", new ZucksData.BannerList()), ("inste", inste));
        Assert.True(data.TopBanners[0].IsAvailability && data.Inste.IsAvailability);
        ((AdDataExtension.IAdData)data).Editor_AdCodeAllDelete();
        Assert.False(data.TopBanners[0].IsAvailability);
        Assert.False(data.Inste.IsAvailability);
    }

    [Fact]
    public void GoodAdPlugin_RaisesItsMovieEventsAndShowsNatively()
    {
        var plugin = new GameObject("GoodAd").AddComponent<GoodAdPlugin>();
        string heard = "";
        plugin.OnMoviePlay += () => heard += "play ";
        plugin.OnMovieEnd += () => heard += "end ";
        plugin.OnMovieFaild += () => heard += "faild";
        // The three callbacks are called straight, and each is expected to raise its own event
        // once, in call order.
        plugin.PlayGoodAdMovie();
        plugin.EndedGoodAdMovie();
        plugin.ReturnNoAd();
        Assert.Equal("play end faild", heard);
        plugin.Show();
        // The stub records class and method names, so this checks that Show made the native
        // full-screen call.
        Assert.Contains("com.example.quavimex.samplelib.goodADSamplePlugin.showGoodAdFullScreen", AndroidJavaClass.Calls);
    }
}
