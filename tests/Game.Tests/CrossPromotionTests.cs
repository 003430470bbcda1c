/*
 * Checks the cross-promotion flow through the host's scene: a PromoServer on localhost serves the
 * ad list and images, Play loads the player and frames until no coroutine is left, and each test
 * reads back the stored version, the cached files, the stored links and what clicks open or close.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrossPromotionTests : Scene
{
    /// <summary>
    /// SameVersionDownloadsNothing expects this to be the only path requested.
    /// </summary>
    const string ListPath = "/melralio/melralio-android-ads.txt";

    static string Cached(string file) { return Path.Combine(Application.persistentDataPath, file); }

    static string Link(int slot) { return "https://store.example/promo" + slot; }

    /// <summary>The scene as the host builds it, then the player's load and its frames.</summary>
    static MoreGames Play()
    {
        MoreGames panel = Host.BuildScene();
        Player.Load();
        Host.RunFrames();
        return panel;
    }

    /// <summary>A list with this app's entry at that version, and three promoted games.</summary>
    static PromoServer Serve(int version)
    {
        PromoServer server = new PromoServer();
        // Promoted games promo1..promo3 point their icon and banner at this server and their link
        // at Link(n); promo2, for example, gives /i2.png, /f2.jpg and Link(2).
        string games = string.Join(",", Enumerable.Range(1, 3).Select(n =>
            $"{{\"appId\":\"promo{n}\",\"appIconUrl\":\"http://localhost/i{n}.png\",\"appFGUrl\":\"http://localhost/f{n}.jpg\",\"appUrl\":\"{Link(n)}\"}}"));
        // The list opens with an entry whose appId equals the identifier Scene sets, naming
        // promo1..promo3 for ad slots 1..3 and carrying the version under test.
        server.files[ListPath] = Encoding.UTF8.GetBytes(
            $"{{\"gameInfo\":[{{\"version\":{version},\"appId\":\"com.example.game\",\"ad1\":\"promo1\",\"ad2\":\"promo2\",\"ad3\":\"promo3\"}},{games}]}}");
        for (int n = 1; n <= 3; n++)
        {
            // Icons hold {1, n} and banners {2, n, 0}, so a cached file shows its kind and slot:
            // FG_3.jpg must read 2, 3, 0.
            server.files["/i" + n + ".png"] = new byte[] { 1, (byte)n };
            server.files["/f" + n + ".jpg"] = new byte[] { 2, (byte)n, 0 };
        }
        return server;
    }

    [Fact]
    public void NewVersionCachesImagesAndLinks()
    {
        using (PromoServer server = Serve(2))
            Play();

        Assert.Equal(2, PlayerPrefs.GetInt("AdvertismentVersion"));
        for (int n = 1; n <= 3; n++)
        {
            Assert.Equal(new byte[] { 1, (byte)n }, File.ReadAllBytes(Cached("icon_" + n + ".png")));
            Assert.Equal(new byte[] { 2, (byte)n, 0 }, File.ReadAllBytes(Cached("FG_" + n + ".jpg")));
            Assert.Equal(Link(n), PlayerPrefs.GetString("GameAdAppUrl_" + n));
        }
    }

    [Fact]
    public void SameVersionDownloadsNothing()
    {
        // With the stored version equal to the served one, only the list may be fetched.
        PlayerPrefs.SetInt("AdvertismentVersion", 2);
        using (PromoServer server = Serve(2))
        {
            Play();
            Assert.Equal(new[] { ListPath }, server.requested);
        }
    }

    [Theory]
    [InlineData(null)]
    [InlineData("not json")]
    public void FailedUpdateKeepsTheCache(string list)
    {
        PlayerPrefs.SetInt("AdvertismentVersion", 1);
        PlayerPrefs.SetString("GameAdAppUrl_1", "old link");
        File.WriteAllBytes(Cached("icon_1.png"), new byte[] { 9 });
        using (PromoServer server = Serve(2))
        {
            // One case gets a 404 for the list, the other a body that is not JSON; both must keep
            // version 1, the old link and icon, and write no banner.
            if (list == null)
                server.files.Remove(ListPath);
            else
                server.files[ListPath] = Encoding.UTF8.GetBytes(list);
            Play();
        }

        Assert.Equal(1, PlayerPrefs.GetInt("AdvertismentVersion"));
        Assert.Equal("old link", PlayerPrefs.GetString("GameAdAppUrl_1"));
        Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Cached("icon_1.png")));
        Assert.False(File.Exists(Cached("FG_1.jpg")));
    }

    [Fact]
    public void BannerShowsTheChosenSlotAndOpensItsLink()
    {
        // Each banner is one byte equal to its slot, so the shown sprite names the slot: if it
        // reads 3, clicking must open Link(3).
        for (int n = 1; n <= 3; n++)
        {
            File.WriteAllBytes(Cached("FG_" + n + ".jpg"), new byte[] { (byte)n });
            PlayerPrefs.SetString("GameAdAppUrl_" + n, Link(n));
        }
        Play();

        Host.Click("ad");
        int slot = GameObject.Find("FG").GetComponent<Image>().sprite.texture.loadedBytes.Single();
        Host.Click("FG");

        Assert.Equal(Link(slot), Application.openedURL);
        Assert.Null(GameObject.Find("Canvas"));
    }

    [Fact]
    public void WithNoBannerCachedTheDefaultsShowAndXCloses()
    {
        // With no banner cached, DefaultData's fg and fg_url are used; the canvas must close after
        // a banner click and after Close.
        Play();
        DefaultData defaults = Object.FindObjectOfType<DefaultData>();

        Host.Click("ad");
        Assert.Same(defaults.fg, GameObject.Find("FG").GetComponent<Image>().sprite);
        Host.Click("FG");
        Assert.Equal(defaults.fg_url, Application.openedURL);
        Assert.Null(GameObject.Find("Canvas"));

        Host.Click("ad");
        Host.Click("Close");
        Assert.Null(GameObject.Find("Canvas"));
    }

    [Fact]
    public void MoreGamesShowsCachedIconsAndOpensStoredLinks()
    {
        // Only slot 2 has a cached icon and link, so slot 1 keeps the DefaultData icon and
        // icon_1_url.
        File.WriteAllBytes(Cached("icon_2.png"), new byte[] { 7 });
        PlayerPrefs.SetString("GameAdAppUrl_2", Link(2));
        MoreGames panel = Play();
        DefaultData defaults = Object.FindObjectOfType<DefaultData>();

        Assert.Same(defaults.icon_1, panel.transform.GetChild(0).GetComponent<Image>().sprite);
        Assert.Equal(new byte[] { 7 }, panel.transform.GetChild(1).GetComponent<Image>().sprite.texture.loadedBytes);
        Host.Click("icon2");
        Assert.Equal(Link(2), Application.openedURL);
        Host.Click("icon1");
        Assert.Equal(defaults.icon_1_url, Application.openedURL);
    }

    [Fact]
    public void MarkerGroupRectIsItsObjectsRectTransform()
    {
        // The rect must be set as soon as the component is added, and be the RectTransform
        // GetComponent finds on its object.
        GameObject marker = new GameObject("Markers");
        MarkerGroup group = marker.AddComponent<MarkerGroup>();

        Assert.NotNull(group.MarkerGroupRect);
        Assert.Same(marker.GetComponent<RectTransform>(), group.MarkerGroupRect);
    }
}
