// The host's part, which Unity plays in the app: it creates the scenes' objects as the scenes would,
// wires their fields, sends Awake, Start and Update in the engine's order, feeds touches and prints
// what the screen shows. The tests build their scenes with this same code.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Main Menu scene: the field initializers create and wire every object first, so all of
/// them exist before the constructor sends any message; the two selector views start inactive
/// through Host.Hidden.
/// </summary>
public class MainMenuScene
{
    public readonly Utilities utilities = new Utilities();
    public readonly StatusController status = new StatusController { TextUI = new Text() };
    public readonly ViewController view = new ViewController
    {
        CountrySelectorView = Host.Hidden(), MyLanguageSelectorView = Host.Hidden(), Splash = new GameObject(), ScanButton = new Button()
    };
    public readonly WebRequestController web = new WebRequestController { HomeScreen = true };
    public readonly SceneController sceneController = new SceneController();

    public MainMenuScene()
    {
        // The name is recorded before the scripts wake, so Show reports 'Main Menu' from here
        // until another scene is loaded.
        SceneManager.LoadScene("Main Menu");
        // ViewController starts before WebRequestController, whose login turns the scan button on.
        Host.Send(new MonoBehaviour[] { utilities, status, view, web, sceneController });
    }

    /// <summary>
    /// One line of what the screen shows: the status text, then the scan button and the three
    /// views, each read back as on or off.
    /// </summary>
    public override string ToString() =>
        $"status '{status.TextUI.text}' | scan button {Host.OnOff(view.ScanButton.enabled)} | country selector {Host.OnOff(view.CountrySelectorView.activeInHierarchy)}"
        + $" | my language selector {Host.OnOff(view.MyLanguageSelectorView.activeInHierarchy)} | splash {Host.OnOff(view.Splash.activeInHierarchy)}";
}

public class ScanResultsScene
{
    public readonly QRResultsProvider results = new QRResultsProvider { qrImage = new Image(), text_local = new Text(), frame = new Image(), Audio = new AudioSource() };
    public readonly SwipeController swipe = new SwipeController { SelectedLanguageDot = new Button(), MyLanguageDot = new Button(), CameraDot = new Button() };
    public readonly EventSystem eventSystem = new EventSystem();

    /// <summary>The dots' bar along the bottom of the screen, the UI that a swipe can end over.</summary>
    public static readonly Rect DotsBar = new Rect(0, 0, 1080, 200);

    public ScanResultsScene()
    {
        // EventSystem.current is set before the scripts wake, and DotsBar is its only UI
        // rectangle, so a pointer counts as over UI only when x is 0 to 1080 and y is 0 to 200.
        EventSystem.current = eventSystem;
        eventSystem.uiRects.Add(DotsBar);
        // DatabaseAccessor's Awake reads Utilities.instance, so a Utilities stands ahead of it in
        // the list; Send keeps the list's order.
        Host.Send(new MonoBehaviour[]
        {
            new Utilities(), new DatabaseAccessor(), new StatusController { TextUI = new Text() }, new WebRequestController(), new SceneController(), results, swipe
        });
    }

    /// <summary>One finger from fromX to toX at height y, fed as two frames of touches.</summary>
    public void Swipe(float fromX, float toX, float y = 960)
    {
        // Began at fromX, then Ended at toX, each alone in Input.touches for one Update, as two
        // frames would give; Swipe(900, 100), for example, moves 800 to the left at y 960, above
        // the dots' bar.
        foreach (var touch in new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(fromX, y) }, new Touch { phase = TouchPhase.Ended, position = new Vector2(toX, y) } })
        {
            Input.touches = new[] { touch };
            swipe.SendMessage("Update");
        }
        // Emptied afterwards so that an Update sent later sees no finger down.
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// The first interactable dot in this order names the result, so camera is reached only when
    /// neither language dot is interactable.
    /// </summary>
    public string Dot => swipe.SelectedLanguageDot.interactable ? "selected language" : swipe.MyLanguageDot.interactable ? "my language" : "camera";

    public override string ToString()
    {
        Sprite picture = results.qrImage.sprite;
        // Empty when there is no sprite or the sprite has no texture; otherwise the size with a
        // leading space, such as ' 64x48'.
        string size = picture?.texture == null ? "" : $" {picture.texture.width}x{picture.texture.height}";
        // The clip's name shows only while the source is playing; after Stop it reads none even
        // though clip still holds the last one.
        return $"text '{results.text_local.text}' | frame {results.frame.color} | picture {picture?.name ?? "none"}{size}"
            + $" | sound {(results.Audio.isPlaying ? results.Audio.clip.name : "none")} | dot {Dot}";
    }
}

public static class Host
{
    /// <summary>
    /// An inactive object, so a selector view built with it starts closed until a Flip call opens
    /// it.
    /// </summary>
    public static GameObject Hidden()
    {
        var view = new GameObject();
        view.SetActive(false);
        return view;
    }

    public static string OnOff(bool on) => on ? "on" : "off";

    /// <summary>Awake to all, then Start to all, in the order given.</summary>
    public static void Send(MonoBehaviour[] behaviours)
    {
        // Messages are the outer loop, so every behaviour gets Awake before any gets Start;
        // SendMessage skips a behaviour that lacks the method.
        foreach (string message in new[] { "Awake", "Start" })
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.SendMessage(message);
            }
        }
    }

    /// <summary>
    /// The step is padded to 18 characters so that the scene columns line up.
    /// </summary>
    static void Show(string step, object screen) => Console.WriteLine($"{step,-18} scene '{SceneManager.GetActiveScene().name}' | {screen}");

    public static int Main(string[] args)
    {
        // Fewer than three arguments prints the usage and exits with 2; the fourth argument is
        // optional.
        if (args.Length < 3)
        {
            Console.WriteLine("usage: Example <scanned word> <country> <my language> [offline]");
            return 2;
        }
        // Online unless a fourth argument is exactly 'offline': 'cat fr en' and 'cat fr en x' run
        // online, 'cat fr en offline' runs offline.
        Server.isOnlineApp = args.Length < 4 || args[3] != "offline";

        var menu = new MainMenuScene();
        Show("start", menu);
        // Each choice is made as a user would make it: open the selector, store the value, then
        // close it again.
        menu.view.FlipCountrySelectorView();
        Show("country selector", menu);
        menu.utilities.SetSelectedCountry(args[1]);
        menu.view.FlipCountrySelectorView();
        menu.view.FlipMyLanguageSelectorView();
        Show("language selector", menu);
        menu.utilities.SetMyLanguage(args[2]);
        menu.view.FlipMyLanguageSelectorView();
        Show("chosen", menu);
        // With the scan button off there is nothing to scan with, so the run ends here with exit
        // code 0.
        if (!menu.view.ScanButton.enabled)
        {
            Show("scan (button off)", menu);
            return 0;
        }

        // The word is stored after the scanner scene loads and before the results scene loads; the
        // results scene's objects are built on the line after.
        menu.sceneController.LoadScannerScene();
        Show("scan", $"word '{args[0]}'");
        menu.utilities.SetScannedQrWord(args[0]);
        menu.sceneController.LoadScanResultsScene();

        var results = new ScanResultsScene();
        Show("results", results);
        // A left swipe, then two right swipes, all at y 960, outside the dots' bar; after the last
        // one only the active scene's name is printed.
        results.Swipe(900, 100);
        Show("left swipe", results);
        results.Swipe(100, 900);
        Show("right swipe", results);
        results.Swipe(100, 900);
        Show("right swipe", "");
        return 0;
    }
}
