/*
 * Performs the app's HTTP calls as coroutines that callers start with StartCoroutine. On the home
 * screen it first posts login credentials and stores the returned API token in Server, which flips
 * the scan button on. QR lookups post a word, a country and that token, while picture and sound
 * downloads fetch paths relative to Server.ServerRoot. Each kind of request keeps its latest
 * request in a field and aborts it when a new one starts. Results reach callers only through
 * callbacks, and only on success.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class WebRequestController : MonoBehaviour
{
  public static WebRequestController Instance;
  /// <summary>
  /// Latest request of each kind, kept so the next call of that kind can abort it.
  /// </summary>
  UnityWebRequest wwwPicture;
  UnityWebRequest wwwSound;
  UnityWebRequest wwwQr;
  public bool HomeScreen;

  private void Awake()
  {
    Instance = this;
  }

  void Start()
  {
    if (HomeScreen)
    {
      if (Application.internetReachability != NetworkReachability.NotReachable)
      {
        StatusController.Instance.ClearStatus();
        StartCoroutine(GetLogin());
      }
      else
      {
        StatusController.Instance.ShowStatus(Server.InternetError);
      }
    }
  }

  public IEnumerator GetLogin()
  {
    if (Application.internetReachability != NetworkReachability.NotReachable)
    {
      StatusController.Instance.ClearStatus();
      Debug.Log("Get Login");
      WWWForm form = new WWWForm();
      form.AddField("email", "YOUR_LOGIN_EMAIL");
      form.AddField("password", "YOUR_LOGIN_PASSWORD");
      UnityWebRequest www = UnityWebRequest.Post(Server.UserUrl, form);
      yield return www.SendWebRequest();
      // Failures are only logged; the token stays as it was and the button is unchanged.
      if (www.isNetworkError || www.isHttpError)
      {
        Debug.Log(www.error);
      }
      else
      {
        Debug.Log("User Data Received");
        UserInfo i = new UserInfo();
        // A missing token yields null.
        Server.ApiToken = i.GetUserFromJSON(www.downloadHandler.text).api_token;
        // The token must be longer than five characters before the scan button is flipped, which
        // assumes ViewController.Start left it disabled.
        if (Server.ApiToken != null && Server.ApiToken.Length > 5)
        {
          ViewController.instance.FlipScanButton();
        }
      }
    }
    else
    {
      StatusController.Instance.ShowStatus(Server.InternetError);
    }
  }

  public IEnumerator GetQrItem(string word, string country, System.Action<QrInfo> callback)
  {
    if (Application.internetReachability != NetworkReachability.NotReachable)
    {
      StatusController.Instance.ClearStatus();
      Debug.Log("Get Qr Item");
      WWWForm form = new WWWForm();
      form.AddField("word", word);
      form.AddField("country", country);
      form.AddField("api_token", Server.ApiToken);
      if (wwwQr != null)
      {
        wwwQr.Abort();
      }
      // This coroutine reads its own request, as the field may hold a newer one when it resumes.
      UnityWebRequest www = wwwQr = UnityWebRequest.Post(Server.QRItemUrl, form);
      yield return www.SendWebRequest();
      if (www.isNetworkError || www.isHttpError)
      {
        Debug.Log(www.error);
      }
      else
      {
        Debug.Log("Qr Data Received: " + www.downloadHandler.text);
        QrInfo i = new QrInfo();
        i = i.GetQrItemFromJSON(www.downloadHandler.text);
        // Reached only on success, so on failure, abort or no network the caller never gets a
        // result.
        callback(i);
      }
    }
    else
    {
      StatusController.Instance.ShowStatus(Server.InternetError);
    }
  }

  public IEnumerator GetPicture(string ImageURL, System.Action<Texture2D> callback)
  {
    if (Application.internetReachability != NetworkReachability.NotReachable)
    {
      StatusController.Instance.ClearStatus();
      Debug.Log("Get Picture");
      if (wwwPicture != null)
      {
        wwwPicture.Abort();
      }
      UnityWebRequest www = wwwPicture = UnityWebRequestTexture.GetTexture(Server.ServerRoot + ImageURL);
      yield return www.SendWebRequest();
      if (www.isNetworkError || www.isHttpError)
      {
        Debug.Log(www.error);
      }
      else
      {
        Debug.Log("Picture Received at: " + Server.ServerRoot + ImageURL);
        // The cast holds because GetTexture attaches a DownloadHandlerTexture.
        Texture2D t = ((DownloadHandlerTexture)www.downloadHandler).texture;
        callback(t);
      }
    }
    else
    {
      StatusController.Instance.ShowStatus(Server.InternetError);
    }
  }

  public IEnumerator GetSound(string SoundURL, System.Action<AudioClip> callback)
  {
    // Unlike the other requests, this one neither checks reachability nor touches the status text.
    Debug.Log("Get Sound");
    if (wwwSound != null)
    {
      wwwSound.Abort();
    }
    UnityWebRequest www = wwwSound = UnityWebRequestMultimedia.GetAudioClip(Server.ServerRoot + SoundURL, AudioType.UNKNOWN);
    yield return www.SendWebRequest();
    if (www.isNetworkError || www.isHttpError)
    {
      Debug.Log(www.error);
    }
    else
    {
      Debug.Log("Sound Received at: " + Server.ServerRoot + SoundURL);
      AudioClip theSound = ((DownloadHandlerAudioClip)www.downloadHandler).audioClip;
      callback(theSound);
    }
  }
}
