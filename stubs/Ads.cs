// Stand-in for the ad services (AdMob and the ad handler): an ad network is not rebuilt here, so
// both only print what they were asked.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    public void Init(string adUnitId) { Engine.Print("ads: init " + adUnitId); }
}

public class AdsHandler
{
    public static AdsHandler Instance { get; } = new AdsHandler();

    public void LoadAd() { Engine.Print("ads: load ad"); }
}
