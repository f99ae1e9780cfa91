/*
 * Holds static server endpoints, an online flag, a token and an error message.
 */
using UnityEngine;

public class Server
{
    public static string ServerRoot = System.Environment.GetEnvironmentVariable("QR_SERVER_ROOT") ?? "https://qrserver.example/";

    /// <summary>
    /// Endpoint URLs are built from ServerRoot once, when the type initializes; changing ServerRoot
    /// later does not update them.
    /// </summary>
    public static string UserUrl = ServerRoot+"api/login";

    public static string QRItemUrl = ServerRoot + "api/getqritem";

    public static bool isOnlineApp = true;

    public static string ApiToken;

    public static string InternetError = "**Internet Error**\nPlease check your internet or contact administrator";
}
