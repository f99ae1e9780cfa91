/// <summary>
/// A row of the QRCodeItem table in the bundled database; id is its primary key.
/// </summary>
public class QRCodeItem
{
    public int id { get; set; }
    public string qrcode { get; set; }
    public string word { get; set; }
    public string frame_color { get; set; }
    public string text_local { get; set; }
    public string sound { get; set; }
    public string picture { get; set; }
    public string country { get; set; }
    public string category { get; set; }

    /// <summary>
    /// The order Utilities.GetScannedQrItem reads back, id first.
    /// </summary>
    public string ToCSVString()
    {
        return string.Join(",", id, qrcode, word, frame_color, text_local, sound, picture, country, category);
    }

    public override string ToString()
    {
        return "[QRCodeItem: " + ToCSVString() + "]";
    }
}
