public class Constants
{
    public static string key_selected_country = "selected_country";
    public static string key_data_copied = "data_copied";
    public static string key_scanned_code = "scanned_code";
    public static string key_scanned_word = "scanned_word";
    public static string key_my_language = "my_language";
    public static string key_app_online = "app_online";

    /// <summary>
    /// The picture in Resources/Image shown for a word that has none.
    /// </summary>
    public static string value_no_image = "no_image";

    public static string value_default_language = "en";

    /// <summary>
    /// The bundled database in StreamingAssets, copied to the persistent data path on first use.
    /// </summary>
    public static string database_name = "qrwords.db";
}
