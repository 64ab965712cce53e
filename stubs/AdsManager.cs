// Stand-in for the ad service: it shows no ads. It keeps whether the banner is up and how many
// full-screen ads were asked for, so that a run can show them.
public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    public bool BannerShown;
    public int AdsAsked;

    public void HideBanner() => BannerShown = false;
    public void ShowBannerAtTop() => BannerShown = true;
    public void ShowUnityAdmob() => AdsAsked++;
}
