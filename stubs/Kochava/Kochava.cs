// Stand-in for the Kochava analytics SDK (Kochava.Tracker). No network: each event the game sends is printed,
// with its properties (a JSON text) when it has them.
using UnityEngine;

namespace Kochava
{
    public static class Tracker
    {
        public static void SendEvent(string eventName) => Debug.Log("[Kochava] " + eventName);

        public static void SendEvent(string eventName, string eventData) =>
            Debug.Log("[Kochava] " + eventName + (string.IsNullOrEmpty(eventData) ? "" : " " + eventData));
    }
}
