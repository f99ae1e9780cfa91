using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;

static class Setup
{
    /// <summary>The exceptions that the scripts threw and the engine logged since the last Scan.</summary>
    public static readonly List<string> Exceptions = new List<string>();

    /// <summary>Starts the QR service on 127.0.0.1 and points the app at it, before Server is first read.</summary>
    [ModuleInitializer]
    internal static void StartService()
    {
        string root = FreeRoot();
        QrService.Start(root);
        Environment.SetEnvironmentVariable("QR_SERVER_ROOT", root);
        Application.logMessageReceived = (condition, stackTrace, type) =>
        {
            if (type == LogType.Exception)
            {
                Exceptions.Add(condition);
            }
        };
    }

    /// <summary>A root on a port of 127.0.0.1 that nothing listens on.</summary>
    public static string FreeRoot()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    /// <summary>The user's way: the Main Menu with the choices made, the scan of the word, then the ScanResults scene.</summary>
    public static ScanResultsScene Scan(string word, string country, string myLanguage, bool online)
    {
        Server.isOnlineApp = online;
        var menu = new MainMenuScene();
        menu.utilities.SetSelectedCountry(country);
        menu.utilities.SetMyLanguage(myLanguage);
        menu.sceneController.LoadScannerScene();
        menu.utilities.SetScannedQrWord(word);
        menu.sceneController.LoadScanResultsScene();
        Exceptions.Clear();
        return new ScanResultsScene();
    }
}
