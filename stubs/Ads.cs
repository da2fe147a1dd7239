// Stand-in for the ad service: shows no ad, an interstitial asked for is a log line.
using UnityEngine;

public class AdmobTest : MonoBehaviour
{
    public void ShowAdmobeInterstitial()
    {
        Debug.Log("AdmobTest.ShowAdmobeInterstitial");
    }
}
