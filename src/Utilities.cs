/*
 * Wraps PlayerPrefs storage for the selected country, native language, app mode, a copied-data
 * flag, and the last scanned QR item and word. Each setter writes and calls PlayerPrefs.Save at
 * once, and each getter reads back with logging. Awake publishes the instance and records whether
 * Server marks the app online, as the string "1" or "0".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SQLite4Unity3d;

public class Utilities : MonoBehaviour
{
  public static Utilities instance;

  void Awake(){

    instance = this;

    // Rewritten on every Awake, so IsAppOnline mirrors Server.isOnlineApp from the latest load.
    if(Server.isOnlineApp == true){
      SetAppType("1");
    }else{
      SetAppType("0");
    }

  }

  public string GetSelectedCountry()
  {
    string c = PlayerPrefs.GetString(Constants.key_selected_country);
    print("Get Selected Country : " + c);
    return c;
  }

  public void SetSelectedCountry(string c)
  {
    PlayerPrefs.SetString(Constants.key_selected_country, c);
    PlayerPrefs.Save();
    print("Set Selected Country : " + c);
  }

  public void SetDataCopied()
  {
    PlayerPrefs.SetInt(Constants.key_data_copied, 1);
    PlayerPrefs.Save();
    print("Set Data Copied : " + 1);
  }

  public int GetDataCopied()
  {
    // An absent key reads as 0, so 1 means SetDataCopied has run.
    int c = PlayerPrefs.GetInt(Constants.key_data_copied);
    print("Get Data Copied : " + c);
    return c;
  }

  public QRCodeItem GetScannedQrItem()
  {
    string c = PlayerPrefs.GetString(Constants.key_scanned_code);
    // Parts are read by position 1 to 8 and part 0 is skipped, so the order must match
    // ToCSVString; an empty or short string throws IndexOutOfRangeException.
    string[] code = c.Split(',');
    QRCodeItem newCode = new QRCodeItem
    {
      qrcode = code[1],
      word = code[2],
      frame_color = code[3],
      text_local = code[4],
      sound = code[5],
      picture = code[6],
      country = code[7],
      category = code[8]
    };
    print("Get Saved QRItem : " + newCode.ToString());
    return newCode;
  }

  public void SetScannedQrItem(QRCodeItem i)
  {
    // Only these eight fields are copied into a fresh item before serializing.
    QRCodeItem newCode = new QRCodeItem
    {
      qrcode = i.qrcode,
      country = i.country,
      frame_color = i.frame_color,
      picture = i.picture,
      sound = i.sound,
      word = i.word,
      text_local = i.text_local,
      category = i.category
    };
    PlayerPrefs.SetString(Constants.key_scanned_code, newCode.ToCSVString());
    PlayerPrefs.Save();
    print("Save QrItem : " + newCode.ToCSVString());
  }

  public string GetScannedQrWord()
  {
    string c = PlayerPrefs.GetString(Constants.key_scanned_word);
    print("Get Saved QRItem : " + c);
    return c;
  }

  public void SetScannedQrWord(string word)
  {
    PlayerPrefs.SetString(Constants.key_scanned_word, word);
    PlayerPrefs.Save();
    print("Save Qr Word : " + word);
  }

  public string GetMyLanguage()
  {
    string c = PlayerPrefs.GetString(Constants.key_my_language);
    print("Get My Language : " + c);
    // A never-set key reads as empty, so the default language applies.
    if(c == string.Empty)
    {
      c = Constants.value_default_language;
    }
    return c;
  }

  public void SetMyLanguage(string l)
  {
    PlayerPrefs.SetString(Constants.key_my_language, l);
    PlayerPrefs.Save();
    print("Set My Language : " + l);
  }

  public string IsAppOnline(){
    string o = PlayerPrefs.GetString(Constants.key_app_online);
    print("Is App Online : " + o);
    return o;
  }

  public void SetAppType(string o){
    PlayerPrefs.SetString(Constants.key_app_online, o);
    PlayerPrefs.Save();
    print("Set App Online : " + o);
  }
}
