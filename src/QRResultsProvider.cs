/*
 * Shows the result for a scanned QR word: SetPrimaryData, run at Start, looks the word up for the
 * selected country, and SetSecondaryData looks the returned word up again in the user's own
 * language. Each lookup goes to the web service through coroutines when the app is online, or to
 * the local database otherwise, and then fills the text, tints the frame, sets the image and plays
 * a sound. Both lookups share the stored results, the current clip, and the country and sound
 * names that PlaySounds uses to find offline audio.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QRResultsProvider : MonoBehaviour
{
    public Image qrImage;
    public Text text_local;
    public Image frame;
    public AudioSource Audio;

    /// <summary>
    /// Database records, used on the offline path; SetSecondaryData reads the word from the
    /// selected-country item.
    /// </summary>
    private QRCodeItem QrItem_Selected_Country, QrItem_my_Country;
    /// <summary>
    /// Service results, used on the online path; SetSecondaryData reads the word from the
    /// selected-country result.
    /// </summary>
    private QrInfo QrInfo_Selected_Country, QrInfo_my_Country;

    /// <summary>
    /// Last clip played: set by the service sound callback, or overwritten by PlaySounds' resource
    /// load; StopSounds only acts when it is non-null.
    /// </summary>
    private AudioClip ac;
    /// <summary>
    /// Together with sound, builds the offline resource path Sound/&lt;country&gt;/&lt;sound&gt;.
    /// </summary>
    private string country;
    private string sound;

    public static QRResultsProvider Instance;

    private void Awake()
    {
        // A later instance's Awake replaces this reference.
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SetPrimaryData();
    }

    public void SetPrimaryData()
    {
        string Country = Utilities.instance.GetSelectedCountry();
        string scannedQr = Utilities.instance.GetScannedQrWord();

        // The online flag is a string; only "1" takes the service path, and any other value uses
        // the database.
        if(Utilities.instance.IsAppOnline() == "1")
        {
            // Cleared so that SetSecondaryData returns early until this request's callback has
            // delivered a result.
            QrInfo_Selected_Country = null;

            text_local.text = string.Empty;
            StopSounds();

            // Both the word and the country are lowercased for the service, while the database
            // call below passes the country unchanged.
            StartCoroutine(WebRequestController.Instance.GetQrItem(scannedQr.ToLower(), Country.ToLower(), (qrInfo) =>
            {
                QrInfo_Selected_Country = qrInfo;

                UnityEngine.Debug.Log("Word Found from service : " + QrInfo_Selected_Country);

                // With no result, the text stays empty and the frame and image keep their previous
                // values.
                if (QrInfo_Selected_Country != null)
                {
                    SetColors(QrInfo_Selected_Country.frame_color);

                    text_local.text = QrInfo_Selected_Country.text_local;

                    if(QrInfo_Selected_Country.picture == string.Empty)
                    {
                        // An empty picture name shows the placeholder sprite from Resources/Image.
                        qrImage.sprite = Resources.Load<Sprite>("Image/" + Constants.value_no_image);                       
                    }
                    else
                    {
                        StartCoroutine(WebRequestController.Instance.GetPicture(QrInfo_Selected_Country.picture, (texture) =>
                        {
                            // Reset to white so the downloaded sprite is shown untinted.
                            qrImage.color = Color.white;
                            // The sprite covers the whole texture, with its pivot at the centre.
                            qrImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        }));
                    }
                   
                    // The picture and sound requests run as separate coroutines, so their
                    // callbacks can finish in either order.
                    StartCoroutine(WebRequestController.Instance.GetSound(QrInfo_Selected_Country.sound, (audioclip) =>
                    {
                        // Stored before PlaySounds so that it takes the online branch.
                        ac = audioclip;
                        PlaySounds();
                    }));
                }
            }));

        }
        else
        {
            QrItem_Selected_Country = DatabaseAccessor.instance.GetQRItem(scannedQr.ToLower(), Country);

            Debug.Log("Word Found from db : " + QrItem_Selected_Country);


            if (QrItem_Selected_Country != null)
            {
                SetColors(QrItem_Selected_Country.frame_color);

                text_local.text = QrItem_Selected_Country.text_local;

                // Saved before PlaySounds because its offline branch builds the path from these
                // fields; country "fr" and sound "cat" give Sound/fr/cat.
                country = Utilities.instance.GetSelectedCountry();
                sound = QrItem_Selected_Country.sound;
                PlaySounds();

                if (QrItem_Selected_Country.picture == string.Empty)
                {
                    qrImage.sprite = Resources.Load<Sprite>("Image/" + Constants.value_no_image);                 
                }
                else
                {
                    // Here the picture field names a sprite under Resources/Image.
                    qrImage.sprite = Resources.Load<Sprite>("Image/" + QrItem_Selected_Country.picture);
                }
            }
        }
    }

    public void SetSecondaryData()
    {
        // The user's language serves as the country key for this lookup.
        string Country = Utilities.instance.GetMyLanguage();

        if (Utilities.instance.IsAppOnline() == "1")
        {
            QrInfo_my_Country = null;

            text_local.text = string.Empty;
            StopSounds();

            // Looks up the same word in the user's language using the word returned by
            // SetPrimaryData; until that has come, there is nothing to look up.
            if (QrInfo_Selected_Country == null)
            {
                return;
            }
            // Looks up the word from the first result, not the scanned text.
            StartCoroutine(WebRequestController.Instance.GetQrItem(QrInfo_Selected_Country.word.ToLower(), Country.ToLower(), (qrInfo) =>
            {
                QrInfo_my_Country = qrInfo;

                UnityEngine.Debug.Log("Word Found from service : " + QrInfo_my_Country);


                if (QrInfo_my_Country != null)
                {
                    SetColors(QrInfo_my_Country.frame_color);

                    text_local.text = QrInfo_my_Country.text_local;

                    if(QrInfo_my_Country.picture == string.Empty)
                    {
                        qrImage.sprite = Resources.Load<Sprite>("Image/" + Constants.value_no_image);                     
                    }
                    else
                    {
                        StartCoroutine(WebRequestController.Instance.GetPicture(QrInfo_my_Country.picture, (texture) =>
                        {
                            qrImage.color = Color.white;
                            qrImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        }));
                    }
                   
                    StartCoroutine(WebRequestController.Instance.GetSound(QrInfo_my_Country.sound, (audioclip) =>
                    {
                        ac = audioclip;
                        PlaySounds();
                    }));
                }
            }));
         
        }
        else
        {
            // Depends on the offline item from SetPrimaryData; with none there is nothing to look up.
            if (QrItem_Selected_Country == null)
            {
                return;
            }
            QrItem_my_Country = DatabaseAccessor.instance.GetQRItem(QrItem_Selected_Country.word.ToLower(), Country);

            Debug.Log("Word Found from db : " + QrItem_my_Country);

            if (QrItem_my_Country != null)
            {
                if(QrItem_my_Country.picture == string.Empty)
                {
                    qrImage.sprite = Resources.Load<Sprite>("Image/" + Constants.value_no_image);                   
                }
                else
                {
                    qrImage.sprite = Resources.Load<Sprite>("Image/" + QrItem_my_Country.picture);
                }

                text_local.text = QrItem_my_Country.text_local;

                // Switched to the user's language so that the sound path points into that
                // language's folder.
                country = Utilities.instance.GetMyLanguage();
                sound = QrItem_my_Country.sound;
                PlaySounds();
                SetColors(QrItem_my_Country.frame_color);
            }

        }
    }

    /// <summary>
    /// Only the exact lowercase names green, blue and red change the frame; any other value,
    /// including null or "Green", leaves its colour as it was.
    /// </summary>
    public void SetColors(string frame_color)
    {
        Debug.Log("Frame Color Setting : " + frame_color);

        if (frame_color == "green")
        {
            frame.color = Color.green;
        }
        if (frame_color == "blue")
        {
            frame.color = Color.blue;
        }
        if (frame_color == "red")
        {
            frame.color = Color.red;
        }
    }

    public void PlaySounds()
    {
        // Load sounds 
        if (ac != null && Utilities.instance.IsAppOnline() == "1")
        {
            // Stopping first keeps the new clip from overlapping one still playing.
            if (Audio.isPlaying)
            {
                Audio.Stop();
            }
            Audio.PlayOneShot(ac);
            Debug.Log("Playing sound online : " + ac.name);
        }
        else
        {
             // Resources.Load gives null when no asset exists at the path, and ac takes that
             // value.
             ac = Resources.Load<AudioClip>("Sound/" + country + "/" + sound);
             Debug.Log("Sound/" + country + "/" + sound);
             if (Audio.isPlaying)
             {
                 Audio.Stop();
             }
             Audio.PlayOneShot(ac);
        }
    }

    public void StopSounds()
    {
        // When no clip has been assigned, nothing is stopped.
        if (ac != null)
        {
            Debug.Log("Stopping sounds");
            if (Audio.isPlaying)
            {
                Audio.Stop();
            }
        }
    }

}
