// Stand-in for the ConsoliAds ad service: the request is logged and no ad is shown.
using UnityEngine;

public class ConsoliAds
{
    private static readonly ConsoliAds instance = new ConsoliAds();

    public static ConsoliAds Instance { get { return instance; } }

    public void ShowAd(int sceneIndex) { Debug.Log("Ad requested for scene " + sceneIndex + "; no ad is shown"); }
}
