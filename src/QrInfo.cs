/*
 * Holds the five text fields of a QR item read from JSON; GetQrItemFromJSON returns a new parsed
 * instance and leaves the one it is called on unchanged.
 */
using UnityEngine;

[System.Serializable]
public class QrInfo
{
    public string word;
    public string frame_color;
    public string text_local;
    public string picture;
    public string sound;

    public QrInfo GetQrItemFromJSON(string json)
    {
        return JsonUtility.FromJson<QrInfo>(json);
    }

    public override string ToString()
    {
        return "[QrInfo: " + word + ", " + frame_color + ", " + text_local + ", " + picture + ", " + sound + "]";
    }
}
