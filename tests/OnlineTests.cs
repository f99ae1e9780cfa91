/*
 * Scans and logins against the QR service: the menu's login, a missing network or service,
 * downloaded words, pictures and sounds, and error answers; a test that changes a static value of
 * Server or Application restores it in finally.
 */
using UnityEngine;
using Xunit;

public class OnlineTests
{
    public OnlineTests()
    {
        // xUnit builds a new instance for each test, so every test starts with the app online,
        // whatever an earlier test left.
        Server.isOnlineApp = true;
    }

    [Fact]
    public void MainMenuStartLogsInAndTurnsTheScanButtonOn()
    {
        var menu = new MainMenuScene();

        Assert.True(menu.view.ScanButton.enabled);
        Assert.True(Server.ApiToken.Length > 5);
    }

    [Fact]
    public void ScanButtonStaysOffWithoutNetworkOrService()
    {
        // With no network the status shows Server.InternetError and the button stays off;
        // reachability is shared, so finally restores it before the second case.
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            var menu = new MainMenuScene();
            Assert.Equal(Server.InternetError, menu.status.TextUI.text);
            Assert.False(menu.view.ScanButton.enabled);
        }
        finally
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        string userUrl = Server.UserUrl;
        // In the second case the network is present but the login URL is moved, and it is put back
        // afterwards so the later tests log in normally.
        Server.UserUrl = Setup.FreeRoot() + "api/login";
        try
        {
            Assert.False(new MainMenuScene().view.ScanButton.enabled);
        }
        finally
        {
            Server.UserUrl = userUrl;
        }
    }

    [Fact]
    public void ResultsShowTheDownloadedWordAndALeftSwipeShowsItInMyLanguage()
    {
        var scene = Setup.Scan("cat", "fr", "en", online: true);

        Assert.Equal("chat", scene.results.text_local.text);
        Assert.Equal(Color.red, scene.results.frame.color);
        // The size comes from the downloaded PNG's header, as DownloadHandlerTexture reads it: the
        // width at byte 16 and the height at byte 20.
        Assert.Equal((64, 48), (scene.results.qrImage.sprite.texture.width, scene.results.qrImage.sprite.texture.height));
        Assert.True(scene.results.Audio.isPlaying);
        Assert.Equal("chat", scene.results.Audio.clip.name);

        scene.Swipe(900, 100);

        Assert.Equal("cat", scene.results.text_local.text);
        Assert.Equal(Color.blue, scene.results.frame.color);
        Assert.Equal("cat", scene.results.Audio.clip.name);
        Assert.Equal("my language", scene.Dot);
        Assert.Empty(Setup.Exceptions);
    }

    [Fact]
    public void AWordTheServiceDoesNotHoldShowsNoTextAndThrowsNothing()
    {
        var scene = Setup.Scan("zebra", "fr", "en", online: true);

        Assert.Equal("", scene.results.text_local.text);
        scene.Swipe(900, 100);
        Assert.Equal("", scene.results.text_local.text);
        Assert.Empty(Setup.Exceptions);

        // The word and the country exist, but with 'de' as my language the left swipe finds no
        // text and still throws nothing.
        scene = Setup.Scan("cat", "fr", "de", online: true);
        scene.Swipe(900, 100);
        Assert.Equal("", scene.results.text_local.text);
        Assert.Empty(Setup.Exceptions);
    }

    [Fact]
    public void AnErrorStatusFromTheServiceShowsNothingAndThrowsNothing()
    {
        string qrItemUrl = Server.QRItemUrl, serverRoot = Server.ServerRoot;
        try
        {
            // QrService answers a POST to a path it doesn't know with 404, so the item request
            // comes back as an HTTP error and the screen stays empty.
            Server.QRItemUrl = serverRoot + "api/none";
            var scene = Setup.Scan("cat", "fr", "en", online: true);
            Assert.Equal("", scene.results.text_local.text);
            Assert.Empty(Setup.Exceptions);

            Server.QRItemUrl = qrItemUrl;
            // Only the root moves: the item still loads, while the media requests get 404 from
            // QrService, which finds no such file, so there is no sprite and no sound.
            Server.ServerRoot = serverRoot + "none/";
            scene = Setup.Scan("cat", "fr", "en", online: true);
            Assert.Equal("chat", scene.results.text_local.text);
            Assert.Null(scene.results.qrImage.sprite);
            Assert.False(scene.results.Audio.isPlaying);
            Assert.Empty(Setup.Exceptions);
        }
        finally
        {
            (Server.QRItemUrl, Server.ServerRoot) = (qrItemUrl, serverRoot);
        }
    }
}
