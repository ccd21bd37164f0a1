// A stand-in for Google's analytics plug-in (GoogleAnalyticsV3): no member of it is called.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
}
