/*
 * Shows and hides scene panels by flipping their active state and toggles the scan button's
 * enabled flag; a static instance lets other scripts call these flips.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewController : MonoBehaviour
{
  public GameObject CountrySelectorView;
  public GameObject MyLanguageSelectorView;
  public GameObject PanelResultsPrimaryView;
  public GameObject Splash;
  public Button ScanButton;
  public static ViewController instance;

  private void Start()
  {
        instance = this;

     // Flipping once here turns an enabled button off until a successful login flips it back.
     if(ScanButton){
      FlipScanButton();
    }
  }

  public void FlipCountrySelectorView()
  {
    CountrySelectorView.SetActive(!CountrySelectorView.activeInHierarchy);
    // Both toggle, so the selector and splash swap only if they start in opposite states.
    Splash.SetActive(!Splash.activeInHierarchy);
  }

  public void FlipMyLanguageSelectorView()
  {
    MyLanguageSelectorView.SetActive(!MyLanguageSelectorView.activeInHierarchy);
    if (Splash != null)
    {
      Splash.SetActive(!Splash.activeInHierarchy);
    }
  }

  public void FlipPanelResultsSecondaryView()
  {
    PanelResultsPrimaryView.SetActive(!PanelResultsPrimaryView.activeInHierarchy);
  }

  public void FlipScanButton()
  {
    ScanButton.enabled = !ScanButton.enabled;
  }
}
