/*
 * Builds the tutorial overlay: Awake sets up the canvas and creates the tutorial-end button and
 * tutorial text under it. The hand rect is assigned in the scene instead of being created. As with
 * the other internal views, its raycaster is disabled for the span of a scene load while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternalTutorialView : MonoBehaviour
{
    [Header("Scene Things")]
    public Canvas canvas;
	/// <summary>
	/// Assigned in the scene; this class never moves or changes it.
	/// </summary>
	public RectTransform tutorialHandRect;

	[Header("Instantiated Things")]
	[HideInInspector]
	public RectTransform tutorialEndRect;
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

	void Awake()
	{
		InternalViewManager.SetCanvasProperties(canvas);

		prefabs = InternalViewPrefabs.Instance;

		tutorialEndRect = Instantiate (prefabs.tutorialView_TutorialEndButton, canvas.transform).GetComponent<RectTransform>();
		tutorialEndRect.anchoredPosition3D = new Vector3 (0f, -250f, 0f);

		tutorialTextRect = Instantiate (prefabs.tutorialView_TutorialText, canvas.transform).GetComponent<RectTransform>();
		tutorialTextRect.anchoredPosition3D = new Vector3 (0f, -120f, 0f);
	}
}
