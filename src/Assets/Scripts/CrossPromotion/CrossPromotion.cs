/*
 * Downloads a catalogue of promoted games over HTTP once, keeps its text in memory and saves it to
 * disk. It uses the catalogue to show a fading interstitial (an image or a looping video), a promo
 * icon, or a "more games" panel that slides into view. Catalogue entries are filtered and sorted
 * by a numeric order field. A PlayerPrefs index then rotates through them, so each call picks the
 * next entry whose package has no launch intent on the Android device. Static entry points go
 * through the Instance set in Awake, and static flags record whether the interstitial or the panel
 * is open.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;
using SimpleJSON;
using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake, so later copies leave it pointing at the first object, which
	/// all static entry points use.
	/// </summary>
	public static CrossPromotion Instance;

	/// <summary>
	/// Catalogue entries whose buildId text contains this value are dropped when sorting, and it is
	/// the first id in each impression request path.
	/// </summary>
	public string bundleId;
	public string urlScheme;

	private GameObject interstitialCanvas;
	private GameObject moreGamesCanvas;
	private Image bgInterstitialImage;
	private RawImage downloadInterstitialImage;
	private Image closeInterstitialButton;

	/// <summary>
	/// Empty means nothing has been fetched yet, so GetJSONFromServer downloads once and later
	/// calls parse this cached copy instead.
	/// </summary>
	private string jsonString = string.Empty;

	/// <summary>
	/// PlayerPrefs key for the next catalogue index to try, shared by the interstitial and icon
	/// rotations and reset to 0 whenever a downloaded catalogue differs from the saved file.
	/// </summary>
	private const string INTERSTITIAL_ORDER = "IntOrder";
	private const string INTERSTITIA_COUNT = "CpIntCount";

	private static bool isShowingMoreGames = false;
	private static bool isShowingInterstitial = false;

	private Vector3 zoomInScale = Vector3.one;
	/// <summary>
	/// Passed to MoveTo as a target position, not a scale, so the more-games base slides to its
	/// local origin.
	/// </summary>
	private Vector3 zoomOutScale = Vector3.zero;

	[System.Serializable]
	public class MoreGames
	{
		public Texture2D creativeTexutes;
		public string bundleId;
		public string iOSLink;
		public string androidLink;

		public MoreGames() { }
	}

	/// <summary>
	/// DownloadMoreGames fills these slots by index, and their Count caps how many creativeImages
	/// ShowingMoreGames writes to, so creativeImages needs at least as many elements.
	/// </summary>
	[SerializeField]
	private List<MoreGames> moreGamesList = new List<MoreGames>();

	public RawImage[] creativeImages;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;

			// Find looks up direct children by these exact names, so renaming them in the
			// hierarchy breaks every later lookup.
			interstitialCanvas = transform.Find("InterstitialCanvas").gameObject;
			moreGamesCanvas = transform.Find("MoreGamesCanvas").gameObject;

			bgInterstitialImage = interstitialCanvas.transform.Find("BG").gameObject.GetComponent<Image>();
			downloadInterstitialImage = interstitialCanvas.transform.Find("DownloadImage").
				gameObject.GetComponent<RawImage>();
			closeInterstitialButton = interstitialCanvas.transform.Find("Close").gameObject.GetComponent<Image>();

			// Starts hidden and fully transparent so the first Fade(1f) animates up from alpha 0.
			ResetInterstitialCanvas();
		}
	}

	public static void ShowInterstitial()
	{
		if (Instance != null)
		{
			Instance.FetchAndShowInterstitial();
		}
	}

	public static void ShowIcon()
	{
		if (Instance != null)
		{
			Instance.FetchAndShowIcon();
		}
	}

	private VideoPlayer videoPlayer;
	private VideoSource videoSource;

	/// <summary>
	/// Reuses one VideoPlayer on this object and polls each frame until it is prepared. Only then
	/// does it show the player's texture, start the loop, send the impression request and show the
	/// canvas.
	/// </summary>
	IEnumerator StreamVideo(string videoLink, string buildId)
	{
		if (videoPlayer == null)
			videoPlayer = gameObject.AddComponent<VideoPlayer>();
		videoPlayer.playOnAwake = false;
		videoPlayer.source = VideoSource.Url;
		videoPlayer.url = videoLink;
		videoPlayer.isLooping = true;
		videoPlayer.Prepare();

		while (!videoPlayer.isPrepared)
			yield return null;

		downloadInterstitialImage.texture = videoPlayer.texture;
		videoPlayer.Play();

		WWW impression = new WWW("https://cross.thecyravan.com/hits/house/" + this.bundleId + 
			"/" + buildId);

		StartCoroutine(ShowingInterstitialAd());
	}

	/// <summary>
	/// Keeps a call counter in PlayerPrefs and returns true on every third call: stored 0 becomes 1
	/// (false), 1 becomes 2 (false), and 2 becomes 3, which exceeds 2, so the counter is reset to 0
	/// and the method returns true.
	/// </summary>
	private bool IsToShowInterstitialAd()
	{
		int adCount = PlayerPrefs.GetInt(INTERSTITIA_COUNT);

		adCount++;

		if (adCount > 2)
		{
			adCount = 0;
			PlayerPrefs.SetInt(INTERSTITIA_COUNT, adCount);
			return true;
		}

		PlayerPrefs.SetInt(INTERSTITIA_COUNT, adCount);
		return false;
	}

	public static void ShowMoreGames()
	{
		Instance.ShowingMoreGames();
	}

	public static void CloseMoreGames()
	{
		if (isShowingMoreGames)
			Instance.StartCoroutine(Instance.ClosingMoreGames());
	}

	public void CloseMoreGamesCanvas()
	{
		CloseMoreGames();
	}

	private void FetchAndShowInterstitial()
	{
		// The callback gets null when the download failed; then nothing is shown and the stored
		// index stays as it was.
		StartCoroutine(GetJSONFromServer((node) => {
			if (node != null)
			{
				List<JSONNode> shortedOrderList = PerformInsertionSort(node, "interstitialOrder");

				int length = shortedOrderList.Count;
				int interstitialOrder = GetCurrentOrder(INTERSTITIAL_ORDER);

				// A saved index can exceed a newer, shorter list, so it wraps to the start.
				if (interstitialOrder >= length)
				{
					interstitialOrder = 0;
				}

				// Scans forward only from the stored index, so entries before it are not retried
				// in this call.
				for (int i = interstitialOrder; i < length; i++) {
					string buildId = shortedOrderList[i]["buildId"];
					string urlScheme = shortedOrderList[i]["urlScheme"];
					string order = shortedOrderList[i]["interstitialOrder"];
					string imageLink = shortedOrderList[i]["interstitialImageLink"];

					string videoImageLink = shortedOrderList[i]["videoImageLink"];
					string isToPlayVideoAd = shortedOrderList[i]["isToPlayVideoAd"];


					if (!IsAlreadyInstalled(buildId, urlScheme))
					{
						downloadInterstitialImage.gameObject.GetComponent<GameInfo>().appUrl = GetUrl(shortedOrderList[i]);
						downloadInterstitialImage.gameObject.GetComponent<GameInfo>().bundleId = buildId;

						//start video ad if video link is not empty.
						if (videoImageLink != string.Empty && videoImageLink != null && isToPlayVideoAd == "true")
						{
							// Video is used only when a link exists and isToPlayVideoAd is exactly
							// the text "true"; otherwise the static image is shown.
							StartCoroutine(StreamVideo(videoImageLink, buildId));
						}
						else
						{
							StartCoroutine(DownloadAndShowInterstitial(imageLink, buildId));
						}
					
						//for next override.
						interstitialOrder = i;
						break;
					}
				}

				// After a hit the next call starts past it: with stored index 2 and the first
				// uninstalled entry at 4, 5 is saved. If nothing matched, the index is still the
				// starting value, so 2 becomes 3.
				interstitialOrder += 1;
				SetCurrentOrder(INTERSTITIAL_ORDER, interstitialOrder);
			}
		}));
	}

	private void FetchAndShowIcon()
	{
		StartCoroutine(GetJSONFromServer((node) => {
			if (node != null)
			{
				List<JSONNode> shortedOrderList = PerformInsertionSort(node, "interstitialOrder");

				int length = shortedOrderList.Count;
				int interstitialOrder = GetCurrentOrder(INTERSTITIAL_ORDER);

				if (interstitialOrder >= length)
				{
					interstitialOrder = 0;
				}

				for (int i = interstitialOrder; i < length; i++) {
					string buildId = shortedOrderList[i]["buildId"];
					string urlScheme = shortedOrderList[i]["urlScheme"];
					string order = shortedOrderList[i]["interstitialOrder"];
					string iconLink = shortedOrderList[i]["iconImageLink"];

					// Entries with no icon link are skipped just like installed ones.
					if (!IsAlreadyInstalled(buildId, urlScheme) && !string.IsNullOrEmpty(iconLink))
					{
						CrossPromotionIcon.Instance.appUrl = GetUrl(shortedOrderList[i]);
						StartCoroutine(DownloadAndShowIcon(iconLink, buildId));

						//for next override.
						interstitialOrder = i;
						break;
					}
				}

				interstitialOrder += 1;
				SetCurrentOrder(INTERSTITIAL_ORDER, interstitialOrder);
			}
		}));
	}

	private IEnumerator DownloadAndShowInterstitial(string imageUrl, string buildId)
	{
		WWW image = new WWW(imageUrl);
		image.threadPriority = ThreadPriority.Low;
		// On a download error nothing is shown, but the caller has already advanced the rotation.
		yield return image;

		if (image.error == null)
		{
			WWW impression = new WWW("https://cross.thecyravan.com/hits/house/" + this.bundleId + 
				"/" + buildId);

			downloadInterstitialImage.texture = image.texture;
			StartCoroutine(ShowingInterstitialAd());
		}
	}

	private IEnumerator DownloadAndShowIcon(string imageUrl, string buildId)
	{
		WWW image = new WWW(imageUrl);
		image.threadPriority = ThreadPriority.Low;
		yield return image;

		if (image.error == null)
		{
			CrossPromotionIcon.Instance.downloadedImage.texture = image.texture;
			CrossPromotionIcon.Instance.holder.SetActive(true);

		}
	}

	private IEnumerator ShowingInterstitialAd()
	{
		isShowingInterstitial = true;
		// The canvas is activated before the fade so the fade-in is visible.
		interstitialCanvas.SetActive(true);

		StartCoroutine(Fade(1f));

		yield return null;

	}

	private void FetchMoreGames()
	{
		StartCoroutine(GetJSONFromServer((node) => {
			if (node != null)
			{
				// The more-games panel orders entries by featuredOrder rather than by the
				// interstitial rotation.
				StartCoroutine(DownloadMoreGames(PerformInsertionSort(node, "featuredOrder")));
			}
		}));
	}

	private IEnumerator DownloadMoreGames(List<JSONNode> shortedOrderList)
	{
		int length = Mathf.Min(moreGamesList.Count, shortedOrderList.Count);

		for (int i = 0; i < length; i++)
		{
			// Slot 0 gets the featured image and every later slot gets the thumbnail.
			WWW image = new WWW(shortedOrderList[i] [i !=0 ? "thumbnailImageLink" : "featuredImageLink"]);
			image.threadPriority = ThreadPriority.Low;
			yield return image;

			// A failed download leaves that slot holding its previous content.
			if (image.error == null)
			{
				MoreGames temp = new MoreGames();
				temp.creativeTexutes = image.texture;
				temp.iOSLink = shortedOrderList[i]["iosUrl"];
				temp.androidLink = shortedOrderList[i]["androidUrl"];
				temp.bundleId = shortedOrderList[i]["buildId"];
				moreGamesList[i] = temp;
			}
		}
	}

	private void ShowingMoreGames()
	{
		// Blocks reopening while the panel is open; only ClosingMoreGames clears the flag.
		if (!isShowingMoreGames)
		{
			isShowingMoreGames = true;

			int length = moreGamesList.Count;

			for(int i = 0; i < length; i++)
			{
				GameInfo info = creativeImages[i].GetComponent<GameInfo>();
				info.isInMoreGames = true;
				info.iosUrl = moreGamesList[i].iOSLink;
				info.androidUrl = moreGamesList[i].androidLink;
				info.bundleId = moreGamesList[i].bundleId;
				creativeImages[i].texture = moreGamesList[i].creativeTexutes;
			}

			moreGamesCanvas.SetActive(true);

			GameObject baseObject = moreGamesCanvas.transform.Find("Base").gameObject;
			// Starts 500 units below and slides up to the origin over 0.2 seconds of unscaled
			// time.
			baseObject.transform.localPosition = new Vector3(0, -500, 0);
			StartCoroutine(MoveTo(baseObject, zoomOutScale, 0.2f));

		}
	}

	/// <summary>
	/// Keeps entries whose order value is positive and whose buildId text does not contain
	/// bundleId, then sorts them in ascending order. For example, orders 3, 0, 1 become 1, 3.
	/// int.Parse throws if an order value is not an integer.
	/// </summary>
	private List<JSONNode> PerformInsertionSort(JSONNode node, string order)
	{
		List<JSONNode> shortedOrderList = new List<JSONNode>();

		int length = node.Count;

		for (int i = 0; i < length; i++) {
			if (int.Parse(node[i][order]) > 0 && !node[i] ["buildId"].ToString().Contains(bundleId))
				shortedOrderList.Add(node[i]);
		}

		length = shortedOrderList.Count;

		// Each pass bubbles element i+1 backwards through the already sorted prefix; equal values
		// are never swapped, so ties keep their catalogue order.
		for (int i = 0; i < length - 1; i++)
		{
			for (int j = i + 1; j > 0; j--)
			{
				if (int.Parse(shortedOrderList[j - 1][order]) > int.Parse(shortedOrderList[j][order]))
				{
					JSONNode temp = shortedOrderList[j - 1];
					shortedOrderList[j - 1] = shortedOrderList[j];
					shortedOrderList[j] = temp;
				}
			}
		}

		return shortedOrderList;
	}

	private IEnumerator GetJSONFromServer(System.Action<JSONNode> node)
	{
		if (jsonString == string.Empty)
		{
			WWW json = new WWW("https://cross.thecyravan.com/api");
			json.threadPriority = ThreadPriority.Low;
			yield return json;

			if (json.error == null)
			{
				jsonString = json.text;

				try
				{
					// If the file is missing (null compares unequal) or its text differs, the
					// rotation index is reset to 0 and the file is overwritten. File errors are
					// swallowed, so the in-memory copy is still used.
					string tempJson = System.IO.File.Exists(GetPath() + "_MoreGames/games.json") ? GetJSONStringFromResources() : null;
					if (string.Compare(jsonString, tempJson) != 0)
					{
						SetCurrentOrder(INTERSTITIAL_ORDER, 0);
						Save("games.json", jsonString);
					}
				}
				catch
				{
					// INFO: do nothing.
				}

				// Parsed only after caching, so later calls skip the network entirely.
				node(JSON.Parse(jsonString));
			}
			else
			{
				node(null);
			}
		}
		else
		{
			node(JSON.Parse(jsonString));
		}

		yield return null;
	}

	private int GetCurrentOrder(string key)
	{
		return PlayerPrefs.GetInt(key); ;
	}

	private void SetCurrentOrder(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	private int GetNextInterstitialOrder(int length)
	{
		int temp = PlayerPrefs.GetInt(INTERSTITIAL_ORDER);
		return (temp != 0 && temp < length) ? temp + 1 : 1;
	}

	private bool IsReleased(JSONNode node, int i)
	{
		return (node[i.ToString()]["androidLink"] != null);
	}

	/// <summary>
	/// Asks the Android PackageManager for a launch intent for buildId; a null result or a thrown
	/// exception yields false.
	/// </summary>
	public static bool IsAlreadyInstalled(string buildId, string urlScheme)
	{
		bool returnValue = true;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = mainActivity.Call<AndroidJavaObject>("getPackageManager");

		AndroidJavaObject launchIntent = null;

		try
		{
			//if the app is installed, no errors. Else, doesn't get past next line
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", buildId);
		}
		catch (System.Exception e)
		{
			
		}

		if (launchIntent == null)
		{
			returnValue = false;
		}

		return returnValue;
	}

	public static void CloseInterstitialAd()
	{
		// When time is paused this hides the interstitial at once, without the fade that the other
		// branch runs through Closing.
		if (FloatExtension.IsEqual(Time.timeScale, 0f))
		{ 
			if(Instance.videoPlayer != null)
			{
				Instance.videoPlayer.Stop();
			}

			isShowingInterstitial = false;
			Instance.interstitialCanvas.SetActive(false);
		}
		else
		{
			Instance.StartCoroutine(Instance.Closing());
		}
	}

	public void HideInterstitialAd()
	{
		Instance.StartCoroutine(Instance.Closing());
	}

	private void ResetInterstitialCanvas()
	{
		interstitialCanvas.SetActive(false);

		Color bgTargetColor = bgInterstitialImage.color;
		Color downloadImageColor = downloadInterstitialImage.color;
		Color closeButtonColor = closeInterstitialButton.color;

		bgTargetColor.a = 0;
		downloadImageColor.a = 0;
		closeButtonColor.a = 0;

		bgInterstitialImage.color = bgTargetColor;
		downloadInterstitialImage.color = downloadImageColor;
		closeInterstitialButton.color = closeButtonColor;
	}

	private IEnumerator ClosingMoreGames()
	{
		GameObject baseObject = moreGamesCanvas.transform.Find("Base").gameObject;
		yield return StartCoroutine(MoveTo(baseObject, new Vector3(0, -500, 0), 0.2f));


		isShowingMoreGames = false;
		moreGamesCanvas.SetActive(false);
	}

	private IEnumerator Closing()
	{
		// Waits for the fade-out to finish before stopping the video and hiding the canvas.
		yield return StartCoroutine(Fade(0f));

		if (videoPlayer != null)
		{
			videoPlayer.Stop();
		}

		isShowingInterstitial = false;
		interstitialCanvas.SetActive(false);
	}

	/// <summary>
	/// Blends all three images over 0.3 seconds of unscaled time, so it also runs when timeScale is
	/// 0. Color.Lerp clamps, so a timer past 1 lands exactly on the targets.
	/// </summary>
	private IEnumerator Fade(float alpha)
	{
		float timer = 0f;

		Color bgColor = bgInterstitialImage.color;
		Color bgTargetColor = bgInterstitialImage.color;

		Color downloadImageColor = downloadInterstitialImage.color;
		Color downloadImageTargetColor = downloadInterstitialImage.color;

		Color closeButtonColor = closeInterstitialButton.color;
		Color closeButtonTargetColor = closeInterstitialButton.color;

		// When showing, the background stops at 0.7 alpha to keep it translucent; when hiding, it
		// goes to 0 with the rest.
		bgTargetColor.a = (alpha != 0) ? 0.7f : 0;

		downloadImageTargetColor.a = alpha;
		closeButtonTargetColor.a = alpha;

		while (timer < 1)
		{
			timer += Time.unscaledDeltaTime / 0.3f;
			bgInterstitialImage.color = Color.Lerp(bgColor, bgTargetColor, timer);

			downloadInterstitialImage.color = Color.Lerp(downloadImageColor, downloadImageTargetColor, timer);
			closeInterstitialButton.color = Color.Lerp(closeButtonColor, closeButtonTargetColor, timer);
			yield return null;
		}
	}

	/// <summary>
	/// The parameter hides this component's own gameObject, and Vector3.Lerp clamps the final
	/// overshooting step to the target.
	/// </summary>
	private IEnumerator MoveTo(GameObject gameObject, Vector3 position, float duration)
	{
		Vector3 startPosition = gameObject.transform.localPosition;
		float timer = 0;
		while (timer < 1)
		{
			timer += Time.unscaledDeltaTime / duration;
			gameObject.transform.localPosition = Vector3.Lerp(startPosition, position, timer);
			yield return null;
		}
	}

	public static bool IsShowingInterstitialAd()
	{
		return isShowingInterstitial;
	}

	public static bool IsShowingMoreGames()
	{
		return isShowingMoreGames;
	}



	/// <summary>
	/// Creates the folder under persistentDataPath on first save, which is where
	/// GetJSONStringFromResources reads it back.
	/// </summary>
	private void Save(string fileName, string contents)
	{
		if (!System.IO.Directory.Exists(GetPath() + "_MoreGames"))
		{
			System.IO.Directory.CreateDirectory(GetPath() + "_MoreGames");
		}

		System.IO.File.WriteAllText(GetPath() + "_MoreGames/" + fileName, contents);
	}

	public static string GetJSONStringFromResources()
	{
		return System.IO.File.ReadAllText(GetPath() + "_MoreGames/games.json");
	}

	private static string GetPath()
	{
		return Application.persistentDataPath + "/";
	}

	/// <summary>
	/// The Android store link, stored in GameInfo.appUrl for interstitials and icons.
	/// </summary>
	private string GetUrl(JSONNode node)
	{
		return node ["androidUrl"];
	}
}
