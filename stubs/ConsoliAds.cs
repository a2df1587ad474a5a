// A plain stand-in for the ConsoliAds ad service: it shows no ad and only prints what it was asked.
// The more-games address comes from the MOREFUN_URL setting, a placeholder by default.
public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new();

    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("ConsoliAds: interstitial " + sceneIndex + " (no ad shown)");

    public void HideBanner() => Console.WriteLine("ConsoliAds: banner hidden");

    public string MoreFunURL() => Environment.GetEnvironmentVariable("MOREFUN_URL") ?? "http://localhost/more-games";
}
