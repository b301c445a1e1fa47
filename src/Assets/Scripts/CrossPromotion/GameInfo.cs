/*
 * Opens a promoted game's store page after sending a click hit, whose path differs for the
 * more-games panel and for other placements.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{
	
	public string appUrl;
	public string iosUrl;
	public string androidUrl;

	public bool isInMoreGames;
	public string bundleId;

	public void Open()
	{
		if (isInMoreGames)
		{
			WWW impression = new WWW(
				"https://cross.thecyravan.com/hits/click" + 
				"/" + CrossPromotion.Instance.bundleId + "/" + bundleId);
		}
		else
		{
			WWW impression = new WWW(
				"https://cross.thecyravan.com/hits/houseclick" + 
				"/" + CrossPromotion.Instance.bundleId + "/" + bundleId);
		}
		// Empty appUrl falls back to androidUrl, which the more-games panel sets.
		if (appUrl == string.Empty)
		{
			Application.OpenURL(androidUrl);
		}
		else
		{
			Application.OpenURL(appUrl);
		}
	}
}
