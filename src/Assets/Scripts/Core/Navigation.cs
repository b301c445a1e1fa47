using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Use for navigating between scenes in an absolute mannerism
/// Also acts as Exit check / back button
/// </summary>
public class Navigation : MonoBehaviour
{
    #region Variables

    private static Navigation Instance; // This script instance
    private static bool IsFadeInOutBusy; // Check if FadeInOut is alreay busy

    public static bool isInLoading; // Is SceneManager currently loading a scene

    [SerializeField]
    private Image loadingPanel; // Reference of FadeInOut panel

    private const float loadTime = 0.2f; // FadeInOut delay
    private bool isClicked; // Can a scene be loaded

    // Queue to hold FadeInOut Tasks [fadeInOutTasks]
    private static System.Collections.Generic.Queue<System.Action> fadeInOutTasks = new System.Collections.Generic.Queue<System.Action>();

    #endregion

    #region MonoBehaviour Methods

    /// <summary>
    /// Called when object is loaded
    /// </summary>
    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// Called when object is unloaded
    /// </summary>
    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Called every scene load after the old scene's unloaded and assets loaded
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (GlobalData.isInPause)
        {
            GameManager.UnPause(); // Unpause game in scene load / deload
        }
        GameManager.ResetFlags(); // Reset value at scene load / deload
        isClicked = false;
        FadeOut();
    }

    /// <summary>
    /// Called when script becomes active
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        loadingPanel.gameObject.SetActive(false); // Disable loading panel
    }

    /// <summary>
    /// Called every frame
    /// </summary>
    private void Update()
    {
        if (FortuneWheelView.Instance != null && FortuneWheelView.Instance.isFortuneWheelRotating)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Escape) && !isInLoading) // On backbutton pressed
        {
            if (Notification.isNotificationOpened) // Closing Notification Popup
            {
                Notification.Cancel();
                return;
            }

            if (Notification.isProgressbarOpened) // Closing Download Progress Bar
            {
                Notification.HideProgressBar();
                return;
            }

            if (IsInMenuScene() && MainMenuViewManager.Instance.languageView.isOpen) // Closing Language View
            {
                MainMenuViewManager.Instance.languageView.Close();
                return;
            }

            if (IsInMenuScene() && MainMenuViewManager.Instance.dailyChallengeView.isOpen) // Closing DailyChallenge View
            {
                MainMenuViewManager.Instance.dailyChallengeView.Close();
                MainMenuViewManager.OpenHome();
                return;
            }

            if (IsInMenuScene() && MainMenuViewManager.Instance.fortuneWheelView.isOpen) // Closing FortuneWheel View
            {
                MainMenuViewManager.Instance.fortuneWheelView.Close();
                MainMenuViewManager.OpenHome();
                return;
            }

            if (CrossPromotion.IsShowingInterstitialAd()) // Closing CP Interstitial Panel
            {
                CrossPromotion.CloseInterstitialAd();
                return;
            }

            if (CrossPromotion.IsShowingMoreGames()) // Closing More Games Panel
            {
                CrossPromotion.CloseMoreGames();
                return;
            }

            if (GlobalData.isInTutorial) // Closing Tutorial window
            {
                GameManager.ResetFlags();
                GameEvents.OnBackButtonPressedInTutorial.Invoke();
                LoadScene(GetCurrentScene());
                return;
            }

            if (IsInGameScene() && InternalViewManager.Instance.gameOverView.isGameOverViewOpen)
            {
                System.Action action = () =>
                {
                    InternalViewManager.Instance.ShowMenuUI();
                };

                FadeInOut(action);
            }

            else
            {
                if (!GlobalData.isInPause) // Closing the game
                {
                    if (GlobalData.isInGamePlay) // Game is going on
                    {
                        GameManager.Pause();
                    }

                    else // Game not yet started (We are in menuscene as well)
                    {
                        Back();
                    }
                }
            }
        }
    }

    #endregion

    #region Back Mechanism

    /// <summary>
    /// Called when back button is pressed
    /// </summary>
    private void Back()
    {
        if (GetCurrentScene() == Scenes.Menu) // We are in menu scene
        {
            AppExit();
        }

        else // go back to menu scene if we aren't in it
        {
            LoadScene(Scenes.Menu);
        }
    }

    /// <summary>
    /// Call when quitting the app
    /// </summary>
    private void AppExit()
    {
        Notification.HideProgressBar();

        Notification.OpenPopUp(Localize.GetTextValue(Localize.GetMemberName(() => Messages.exit)),
                               Localize.GetTextValue(Localize.GetMemberName(() => Messages.quit_the_game)),
                               NotificationType.Exit);
    }

    /// <summary>
    /// Called on pause state change
    /// </summary>
    private void OnApplicationPause()
    {
        if (GlobalData.isInGamePlay)
        {
            GameManager.Pause();
        }
    }

    #endregion

    #region FadeIn / FadeOut

    /// <summary>
    /// Called when fading needed for scene load
    /// </summary>
    /// <param name="sceneIndex">Build index of the scene to load</param>
    private void FadeIn(int sceneIndex, float delay = 0f)
    {
        GameEvents.OnSceneLoadStarted.Invoke();

        isInLoading = true;
        loadingPanel.gameObject.SetActive(true);

        loadingPanel.DOFade(1f, loadTime).SetEase(Ease.OutExpo).SetDelay(delay).SetUpdate(true).OnComplete
        (() =>
        {
            SceneManager.LoadScene(sceneIndex);
        }
        );
    }

    /// <summary>
    /// Called when fading needed after scene load
    /// </summary>
    private void FadeOut()
    {
        loadingPanel.DOFade(0f, loadTime).SetEase(Ease.OutQuad).SetUpdate(true).OnComplete
        (() =>
        {
            isInLoading = false;
            loadingPanel.gameObject.SetActive(false);

            GameEvents.OnSceneLoadFinished.Invoke();
        }
        );
    }

    #endregion

    #region Custom Methods

    /// <summary>
    /// Called to get current scene from SceneManager
    /// </summary>
    public static Scenes GetCurrentScene()
    {
        return (Scenes)SceneManager.GetActiveScene().buildIndex;
    }

    /// <summary>
    /// Called when we want to know if current scene is game scene
    /// </summary>
    public static bool IsInGameScene()
    {
        if (GetCurrentScene() == Scenes.LineVsBall ||
            GetCurrentScene() == Scenes.Degree360 ||
            GetCurrentScene() == Scenes.PogoJump ||
            GetCurrentScene() == Scenes.DunkBall)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Called when we want to know if current scene is menu scene
    /// </summary>
    public static bool IsInMenuScene()
    {
        if (GetCurrentScene() == Scenes.Menu)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Called to Load a scene with fade effect
    /// </summary>
    public static void LoadScene(Scenes scene, float loadDelay = 0f)
    {
        if (Instance.isClicked)
            return; // Dont allow if some operation is already going on

        Instance.isClicked = true;
        Instance.FadeIn((int)scene, loadDelay);
    }

    /// <summary>
    /// Call FadeInOut with Callback
    /// </summary>
    /// <param name="Callback">Callback to execute midway</param>
    public static void FadeInOut(System.Action Callback = null)
    {
        if (IsFadeInOutBusy)
        {
            System.Action action = () =>
            {
                FadeInOut(Callback);
            };

            fadeInOutTasks.Enqueue(action);
            return;
        }

        IsFadeInOutBusy = true;
        GameEvents.OnSceneLoadStarted.Invoke();

        Instance.loadingPanel.gameObject.SetActive(true);

        Instance.loadingPanel.DOFade(1f, loadTime).SetEase(Ease.OutExpo).SetUpdate(true).OnComplete
        (() =>
        {
            if (Callback != null)
            {
                Callback.Invoke();
            }

            Instance.loadingPanel.DOFade(0f, loadTime).SetEase(Ease.OutQuad).SetUpdate(true).OnComplete
            (() =>
            {
                Instance.loadingPanel.gameObject.SetActive(false);
                GameEvents.OnSceneLoadFinished.Invoke();
                IsFadeInOutBusy = false;

                if (fadeInOutTasks.Count > 0)
                {
                    System.Action action = fadeInOutTasks.Dequeue();
                    action.Invoke();
                }
            }
            );
        }
        );
    }

    /// <summary>
    /// Get corresponding Scene for Gamemode
    /// </summary>
    public static Scenes GetCorrespondingScene(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.LineVsBall:
                return Scenes.LineVsBall;

            case GameMode.Degree360:
                return Scenes.Degree360;

            case GameMode.DipDop:
                return Scenes.PogoJump;

            case GameMode.DunkBall:
                return Scenes.DunkBall;

            default:
                return Scenes.LineVsBall;
        }
    }

    #endregion
}
