/*
 * Full scans with the app offline, each made through Setup.Scan, checking the results screen, what
 * left and right swipes change, and that a swipe ending on the dots' bar leaves for the scanner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OfflineTests
{
    [Fact]
    public void SwipesMoveBetweenTheSelectedCountryMyLanguageAndTheScanner()
    {
        var scene = Setup.Scan("Cat", "fr", "en", online: false);

        Assert.Equal("chat", scene.results.text_local.text);
        Assert.Equal(Color.red, scene.results.frame.color);
        Assert.Equal("cat", scene.results.qrImage.sprite.name);
        Assert.Equal("chat", scene.results.Audio.clip.name);
        Assert.Equal("selected language", scene.Dot);

        // A left swipe from x 900 to 100 at y 960 switches to my language, 'en': English text and
        // sound with a blue frame.
        scene.Swipe(900, 100);
        Assert.Equal(("cat", "cat"), (scene.results.text_local.text, scene.results.Audio.clip.name));
        Assert.Equal(Color.blue, scene.results.frame.color);
        Assert.Equal("my language", scene.Dot);

        scene.Swipe(100, 900);
        Assert.Equal(("chat", "chat"), (scene.results.text_local.text, scene.results.Audio.clip.name));
        Assert.Equal("selected language", scene.Dot);
        Assert.True(scene.results.Audio.isPlaying);

        // y is 100, inside DotsBar's 0 to 200, so the swipe ends over UI; the active scene becomes
        // Scanner and the sound stops.
        scene.Swipe(100, 900, y: ScanResultsScene.DotsBar.height / 2);
        Assert.Equal("Scanner", SceneManager.GetActiveScene().name);
        Assert.False(scene.results.Audio.isPlaying);
        Assert.Empty(Setup.Exceptions);
    }

    [Fact]
    public void AWordWithoutPictureShowsThePlaceholderWithMyLanguagesTextAndSound()
    {
        var scene = Setup.Scan("apple", "es", "en", online: false);

        scene.Swipe(900, 100);

        Assert.Equal(Constants.value_no_image, scene.results.qrImage.sprite.name);
        Assert.Equal(("apple", "apple"), (scene.results.text_local.text, scene.results.Audio.clip.name));
        Assert.Equal(Color.blue, scene.results.frame.color);
    }

    [Fact]
    public void AWordTheDatabaseDoesNotHoldShowsNoTextAndThrowsNothing()
    {
        var scene = Setup.Scan("zebra", "fr", "en", online: false);

        // A word with no row leaves the text empty, both before a swipe and after it.
        Assert.Equal("", scene.results.text_local.text);
        scene.Swipe(900, 100);
        Assert.Equal("", scene.results.text_local.text);
        Assert.Empty(Setup.Exceptions);
    }
}
