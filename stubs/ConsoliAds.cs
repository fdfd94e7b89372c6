// Stand-in for the ConsoliAds ad service: prints what would show. Not the service itself.
using System;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds ();
	public string moreFunURL = "market://search?q=pub:example";
	public string rateUsURL = "market://details?id=com.example.game";

	public void ShowBanner () { Console.WriteLine ("[banner shows]"); }
	public void HideBanner () { Console.WriteLine ("[banner hides]"); }
	public void ShowAd (int index) { Console.WriteLine ("[ad " + index + " shows]"); }
	public string MoreFunURL () { return moreFunURL; }
	public string RateUsURL () { return rateUsURL; }
}
