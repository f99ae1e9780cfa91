/*
 * Tests of the main menu's scripts: each test builds a fresh MainMenuScene, so every Awake and
 * Start has run, and then checks what Utilities stores and reads back and how the selector views
 * open and close.
 */
using UnityEngine;
using Xunit;

// The scripts share static state (PlayerPrefs, the Instance fields, Server), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
    [Fact]
    public void ScannedItemComesBackFieldForField()
    {
        new MainMenuScene();
        var item = new QRCodeItem { qrcode = "qr-cat", word = "cat", frame_color = "red", text_local = "chat", sound = "chat", picture = "cat", country = "fr", category = "animal" };

        Utilities.instance.SetScannedQrItem(item);

        // With strict: true a member that only one side has also fails, so every field must come
        // back, id 0 included.
        Assert.Equivalent(item, Utilities.instance.GetScannedQrItem(), strict: true);
    }

    [Fact]
    public void MyLanguageFallsBackToTheDefaultWhenNothingOrEmptyIsStored()
    {
        var menu = new MainMenuScene();
        // PlayerPrefs outlives each test, so the key is removed to test the case where nothing is
        // stored.
        PlayerPrefs.DeleteKey(Constants.key_my_language);
        Assert.Equal("en", menu.utilities.GetMyLanguage());

        menu.utilities.SetMyLanguage("");
        Assert.Equal("en", menu.utilities.GetMyLanguage());

        menu.utilities.SetMyLanguage("fr");
        Assert.Equal("fr", menu.utilities.GetMyLanguage());
    }

    [Fact]
    public void AwakeStoresTheAppTypeAsOneOrZero()
    {
        try
        {
            Server.isOnlineApp = false;
            Assert.Equal("0", new MainMenuScene().utilities.IsAppOnline());
            Server.isOnlineApp = true;
            Assert.Equal("1", new MainMenuScene().utilities.IsAppOnline());
        }
        finally
        {
            // Put back to the default so that the tests after this one start online.
            Server.isOnlineApp = true;
        }
    }

    [Fact]
    public void ChoosingACountryOpensTheSelectorStoresTheChoiceAndClosesIt()
    {
        var menu = new MainMenuScene();

        menu.view.FlipCountrySelectorView();
        Assert.True(menu.view.CountrySelectorView.activeInHierarchy);
        // Opening the country selector hides the splash, and closing it shows the splash again.
        Assert.False(menu.view.Splash.activeInHierarchy);

        menu.utilities.SetSelectedCountry("es");
        menu.view.FlipCountrySelectorView();

        Assert.Equal("es", menu.utilities.GetSelectedCountry());
        Assert.False(menu.view.CountrySelectorView.activeInHierarchy);
        Assert.True(menu.view.Splash.activeInHierarchy);
    }
}
