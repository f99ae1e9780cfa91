/*
 * Loads the app's three scenes by name, through a shared instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public static SceneController Instance;

    // Start is called before the first frame update
    void Start()
    {
        // The instance is set in Start, so it is unset before this object's Start runs.
        Instance = this;
    }

    public void LoadMainMenuScene()
    {
        SceneManager.LoadScene("Main Menu");
    }

    public void LoadScannerScene()
    {
        SceneManager.LoadScene("Scanner");
    }

    public void LoadScanResultsScene()
    {
        SceneManager.LoadScene("ScanResults");
    }

}
