// Stand-in for the Android vibration helper: there is no device here, so the request goes to the log.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Debug.Log("Vibrate " + milliseconds + " ms");
}
