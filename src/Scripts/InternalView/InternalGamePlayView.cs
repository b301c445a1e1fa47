/*
 * Builds the in-game HUD: Awake sets up the assigned canvas, then creates the currency, score,
 * pause and tutorial-text prefabs under it at fixed anchored offsets. Like the other internal
 * views, it disables the canvas's raycaster from scene-load start to load finish while enabled,
 * blocking HUD input during transitions.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternalGamePlayView : MonoBehaviour
{
    [Header("Scene Things")]
    public Canvas canvas;

	[Header("Instantiated Things")]
	[HideInInspector]
	public RectTransform gameCurrencyInfoRect;
	[HideInInspector]
	public RectTransform gameScoreInfoRect;
	[HideInInspector]
	public RectTransform pauseRect;
	[HideInInspector]
	public RectTransform tutorialTextRect;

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
		canvas.GetComponent<GraphicRaycaster> ().enabled = false;
	}

	void OnSceneLoadFinished()
	{
		canvas.GetComponent<GraphicRaycaster> ().enabled = true;
	}


	/// <summary>
	/// Runs once, the first time InternalViewManager activates this object; later activations only
	/// run OnEnable again, so the HUD elements are not created twice.
	/// </summary>
	void Awake () {

		InternalViewManager.SetCanvasProperties (canvas);

		prefabs = InternalViewPrefabs.Instance;

		// Currency and score share the x offset -125 and sit 100 units apart vertically (-225 and
		// -125), stacked in one column.
		gameCurrencyInfoRect = Instantiate (prefabs.gamePlayView_GameCurrencyInfo, canvas.transform).GetComponent<RectTransform>();
		gameCurrencyInfoRect.anchoredPosition3D = new Vector3 (-125f, -225f, 0f);

		gameScoreInfoRect = Instantiate (prefabs.gamePlayView_GameScoreInfo, canvas.transform).GetComponent<RectTransform>();
		gameScoreInfoRect.anchoredPosition3D = new Vector3 (-125f, -125f, 0f);

		pauseRect = Instantiate (prefabs.gamePlayView_PauseButton, canvas.transform).GetComponent<RectTransform>();
		pauseRect.anchoredPosition3D = new Vector3 (125f, -150f, 0f);

		tutorialTextRect = Instantiate (prefabs.gamePlayView_TutorialText, canvas.transform).GetComponent<RectTransform>();
		tutorialTextRect.anchoredPosition3D = new Vector3 (0f, -360f, 0f);
	}
}
