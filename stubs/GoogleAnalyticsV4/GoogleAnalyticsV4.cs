// Stand-in for the Google Analytics V4 plug-in (an analytics service, not rebuilt): LogScreen prints the screen's name.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        print("[analytics] " + title);
    }
}
