/*
 * Switches the visible UI among the menu, gameplay, tutorial and game-over views by activating one
 * view object and deactivating the others. It also provides the canvas setup that each view calls
 * from its Awake. Start picks the menu or game-over view once, from a one-shot global flag. After
 * that, the OnGamePlay event brings up gameplay or tutorial, and other code calls ShowMenuUI or
 * ShowGameOverUI directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternalViewManager : MonoBehaviour
{
	public static InternalViewManager Instance;

    public InternalMenuView menuView;
	public InternalGamePlayView gamePlayView;
	public InternalGameOverView gameOverView;
    public InternalTutorialView tutorialView;

	private void OnEnable()
	{
		GameEvents.OnGamePlay += ShowGamePlayUI;
	}

	private void OnDisable()
	{
		GameEvents.OnGamePlay -= ShowGamePlayUI;
	}

	private void Awake()
	{
		// The first instance to wake takes the static slot; a later one leaves it unchanged and is
		// not destroyed.
		if (Instance == null)
		{
			Instance = this;
		}
	}

	private void Start()
	{
		if (GlobalData.isToShowGameOverView)
		{
			// Cleared before the view is shown, so the next Start falls back to the menu unless
			// something sets the flag again.
			GlobalData.isToShowGameOverView = false;
			ShowGameOverUI();
		}
		else
		{
			ShowMenuUI();
		}
	}

	public void ShowMenuUI()
	{
		gamePlayView.gameObject.SetActive(false);
        tutorialView.gameObject.SetActive(false);
        menuView.gameObject.SetActive(true);

		gameOverView.isGameOverViewOpen = false;
		gameOverView.gameObject.SetActive(false);
	}

	private void ShowGamePlayUI()
	{
        // In the tutorial, the tutorial view takes the place of the regular HUD instead of sitting
        // on top of it.
        if (GlobalData.isInTutorial)
        {
            gamePlayView.gameObject.SetActive(false);
            tutorialView.gameObject.SetActive(true);

        }
        else
        {
            gamePlayView.gameObject.SetActive(true);
            tutorialView.gameObject.SetActive(false);
        }

        menuView.gameObject.SetActive(false);

		gameOverView.isGameOverViewOpen = false;
		gameOverView.gameObject.SetActive(false);
	}

	public void ShowGameOverUI()
	{
		gamePlayView.gameObject.SetActive(false);
        tutorialView.gameObject.SetActive(false);
        menuView.gameObject.SetActive(false);

		gameOverView.isGameOverViewOpen = true;
		gameOverView.gameObject.SetActive(true);

		if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
		{
			CrossPromotion.ShowIcon();
		}
	}

	public static void SetCanvasProperties(Canvas canvas, float matchWidthOrHeight = 1f)
	{
		canvas.worldCamera = Camera.main;

		CanvasScaler canvasScaler = canvas.GetComponent<CanvasScaler>();
		canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		canvasScaler.referenceResolution = new Vector2 ( 1080, 1920 );
		// ScaleWithScreenSize scales from the 1080x1920 reference; with the default 1 the scale
		// follows height only, so a 1440x2560 screen gives 2560/1920 ≈ 1.33.
		canvasScaler.matchWidthOrHeight = matchWidthOrHeight;
		canvasScaler.referencePixelsPerUnit = 100;

		GraphicRaycaster graphicRaycaster = canvas.GetComponent<GraphicRaycaster>();
		graphicRaycaster.ignoreReversedGraphics = true;
		graphicRaycaster.blockingObjects = GraphicRaycaster.BlockingObjects.None;
	}
}
