/*
 * Builds the game-over screen at runtime. Awake sets up the assigned canvas through
 * InternalViewManager.SetCanvasProperties, then creates each game-over prefab from
 * InternalViewPrefabs.Instance as a child of that canvas and places it by anchored position. While
 * the component is enabled, it listens for scene-load events. It turns the canvas's
 * GraphicRaycaster off from load start to load finish, so the screen ignores taps during a
 * transition.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternalGameOverView : MonoBehaviour
{
    /// <summary>
    /// InternalViewManager sets this true in ShowGameOverUI and false when it shows the menu or
    /// gameplay UI; this class never reads it.
    /// </summary>
    public bool isGameOverViewOpen = false;

    [Header("Instantiated Things- Level Select")]
    [HideInInspector]
    public RectTransform backgroundRect;
    [HideInInspector]
    public RectTransform homeButtonRect;
    [HideInInspector]
    public RectTransform logoRect;
    [HideInInspector]
    public RectTransform currentModeNameRect;
    [HideInInspector]
    public RectTransform resultStatusRect;
    [HideInInspector]
    public RectTransform gameCurrencyInfoRect;
    [HideInInspector]
    public RectTransform gameOverButtonsRect;
    [HideInInspector]
    public RectTransform levelSuccessRect;
    [HideInInspector]
    public RectTransform backToMainMenuRect;

	[Header("Scene Things")]
	public Canvas gameOverCanvas;

	InternalViewPrefabs prefabs;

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
		// The raycaster is looked up on every event rather than cached, so the canvas must keep a
		// GraphicRaycaster or this line throws.
		gameOverCanvas.GetComponent<GraphicRaycaster> ().enabled = false;
	}

	void OnSceneLoadFinished()
	{
		gameOverCanvas.GetComponent<GraphicRaycaster> ().enabled = true;
	}

	void Awake()
	{
		// Awake runs before the first OnEnable, so the canvas is set up before any raycaster
		// toggle can fire; InternalViewPrefabs.Instance must already be assigned here.
		InternalViewManager.SetCanvasProperties (gameOverCanvas);

		prefabs = InternalViewPrefabs.Instance;

		// Created first, so it becomes the earliest sibling and is drawn behind every element
		// created after it; it keeps the prefab's own position.
		backgroundRect = Instantiate (prefabs.gameOverView_Background, gameOverCanvas.transform).GetComponent<RectTransform>();

		homeButtonRect = Instantiate (prefabs.gameOverView_HomeButton, gameOverCanvas.transform).GetComponent<RectTransform>();
		// Offsets are measured from each prefab's own anchors, in units of the 1080x1920 reference
		// layout rather than screen pixels.
		homeButtonRect.anchoredPosition3D = new Vector3 (-350f, -150f, 0f);

		logoRect = Instantiate (prefabs.gameOverView_Logo, gameOverCanvas.transform).GetComponent<RectTransform>();
		logoRect.anchoredPosition3D = new Vector3 (0f, -300f, 0f);

		currentModeNameRect = Instantiate (prefabs.gameOverView_CurrentGameModeName, gameOverCanvas.transform).GetComponent<RectTransform>();
		currentModeNameRect.anchoredPosition3D = new Vector3 (0f, 350f, 0f);

		resultStatusRect = Instantiate (prefabs.gameOverView_ResultStatus, gameOverCanvas.transform).GetComponent<RectTransform>();
		resultStatusRect.anchoredPosition3D = new Vector3 (0f, 150f, 0f);

		gameCurrencyInfoRect = Instantiate (prefabs.gameOverView_GameCurrencyInfo, gameOverCanvas.transform).GetComponent<RectTransform>();
		gameCurrencyInfoRect.anchoredPosition3D = new Vector3 (-150f, -100f, 0f);

		gameOverButtonsRect = Instantiate (prefabs.gameOverView_GameOverButtons, gameOverCanvas.transform).GetComponent<RectTransform>();
		gameOverButtonsRect.anchoredPosition3D = new Vector3 (0f, -350f, 0f);
	}
}
