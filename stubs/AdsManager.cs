// Stand-in for the ad service: there is no ad network here, so a rewarded video never shows.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public enum Market { Google, Amazon }

    public static AdsManager Instance;
    public Market market;
    public bool adsOff;

    void Awake()
    {
        Instance = this;
    }

    public bool ShowAdsReward()
    {
        return false;
    }

    public void TurnAdsOff()
    {
        adsOff = true;
    }
}
