/*
 * Keeps the first awakened icon as a static instance with its holder hidden; Open opens appUrl and
 * hides the holder.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionIcon : MonoBehaviour
{
	public static CrossPromotionIcon Instance;
	public GameObject holder;

	public RawImage downloadedImage;

	public string appUrl;

	void Awake()
	{
		// Later instances neither replace Instance nor hide their own holder.
		if(Instance == null)
		{
			Instance = this;
			holder.SetActive(false);
		}
	}

	public void Open()
	{
		Application.OpenURL(appUrl);
		holder.SetActive(false);
	}
}
