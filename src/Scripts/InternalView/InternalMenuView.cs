/*
 * Builds the level-select menu at runtime. Awake sets up the canvas and caches its transform. It
 * then creates the background, logo, home button, infinity button, unlock counter, divider and
 * level-select panel prefabs under the canvas, each at a fixed anchored offset. Sibling order
 * follows creation order, so the background is drawn beneath everything and the panel, created
 * last, above the rest. While enabled, the canvas's raycaster is switched off from scene-load
 * start until load finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternalMenuView : MonoBehaviour {
	[HideInInspector]
    public bool isPlayButtonVisible;
	[HideInInspector]
	public bool isBuyWithRubyButtonVisible;

    [Header("Scene Things")]
    public RectTransform highScoreCelebrationRect;

    [Header("Instantiated Things")]
	public Canvas canvas;

	[HideInInspector]
	public RectTransform backgroundRect;
	[HideInInspector]
	public RectTransform logoRect;
	[HideInInspector]
	public RectTransform homeButtonRect;
	[HideInInspector]
	public RectTransform infinityButtonRect;
	[HideInInspector]
	public RectTransform levelUnlockCounterRect;
	[HideInInspector]
	public RectTransform dividerImageRect;
	[HideInInspector]
	public RectTransform levelTypeSelectorsRect;
	[HideInInspector]
	public RectTransform levelSelectPanelRect;

	InternalViewPrefabs prefabs;
	/// <summary>
	/// Cached in Awake, so the seven Instantiate calls share one lookup of canvas.transform.
	/// </summary>
	Transform canvasTransform;

	private void OnEnable()
	{
		GameEvents.OnSceneLoadStarted += OnSceneLoadStarted;
		GameEvents.OnSceneLoadFinished += OnSceneLoadFinished;
	}

	private void OnDisable()
	{
		GameEvents.OnSceneLoadStarted -= OnSceneLoadStarted;
		GameEvents.OnSceneLoadFinished -= OnSceneLoadFinished;
	}

	void OnSceneLoadStarted()
	{
		// Turning the raycaster off stops taps on menu buttons from starting another action while
		// a scene loads; OnSceneLoadFinished turns it back on.
		canvas.GetComponent<GraphicRaycaster> ().enabled = false;
	}

	void OnSceneLoadFinished()
	{
		canvas.GetComponent<GraphicRaycaster> ().enabled = true;
	}

	void Awake()
	{
		InternalViewManager.SetCanvasProperties(canvas);

		prefabs = InternalViewPrefabs.Instance;
		canvasTransform = canvas.transform;

		backgroundRect = Instantiate(prefabs.menuView_Background, canvasTransform).GetComponent<RectTransform>();

		logoRect = Instantiate(prefabs.menuView_Logo, canvasTransform).GetComponent<RectTransform>();
		logoRect.anchoredPosition3D = new Vector3(0f, -150f, 0f);

		homeButtonRect = Instantiate(prefabs.menuView_HomeButton, canvasTransform).GetComponent<RectTransform>();
		homeButtonRect.anchoredPosition3D = new Vector3(-350f, -150f, 0f);

		infinityButtonRect = Instantiate(prefabs.menuView_InfinityButton, canvasTransform).GetComponent<RectTransform>();
		infinityButtonRect.anchoredPosition3D = new Vector3(0f, -350f, 0f);

		levelUnlockCounterRect = Instantiate(prefabs.menuView_LevelUnlockCounter, canvasTransform).GetComponent<RectTransform>();
		levelUnlockCounterRect.anchoredPosition3D = new Vector3(0f, -500f, 0f);

		dividerImageRect = Instantiate(prefabs.menuView_DividerImage, canvasTransform).GetComponent<RectTransform>();
		dividerImageRect.anchoredPosition3D = new Vector3(0f, -550f, 0f);

		levelSelectPanelRect = Instantiate(prefabs.menuView_LevelSelectPanel, canvasTransform).GetComponent<RectTransform>();
		levelSelectPanelRect.anchoredPosition3D = new Vector3(0f, -300f, 0f);
		// The width matches the 1080-unit reference width set by SetCanvasProperties. sizeDelta is
		// relative to the prefab's anchors, so the final size depends on how those anchors are
		// set.
		levelSelectPanelRect.sizeDelta = new Vector2(1080f , 1328f);
	}

}
