/*
 * Shows one line of status text: Awake publishes the latest instance statically, and other scripts
 * overwrite or blank its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusController : MonoBehaviour
{
    public Text TextUI;
    public static StatusController Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowStatus(string status)
    {
        TextUI.text = status;
    }

    public void ClearStatus()
    {
        TextUI.text = string.Empty;
    }
}
