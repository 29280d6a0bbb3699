// Stand-in for the ad service, which can't be reached here: it never shows an ad.
public class TAdMobBanner
{
    public static void TryToShow_AdmobInterstitialAd(float interval_seconds)
    {
    }
}
