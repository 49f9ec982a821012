// Stand-in for the Google Analytics V3 Unity plug-in: nothing is sent anywhere; each event is added to Engine.Log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Engine.Log.Add("LogEvent: " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }
}
