/*
 * Holds one scene object's Inspector-set references, grouped by header, to GameObjects for the
 * menu, gameplay, game-over and tutorial views, and to sprites for locked and unlocked level
 * buttons and four game modes. Other scripts reach it through the static Instance property, which
 * finds the object in the scene on its first read and caches it.
 */
using UnityEngine;

public class InternalViewPrefabs : MonoBehaviour
{
	static InternalViewPrefabs instance;

	/*
	 * Singleton getter.
	 * The Internal*Views read it in their Awake and LevelButton in OnEnable,
	 * which may run before this object's own Awake.
	 */
	public static InternalViewPrefabs Instance
	{
		get
		{
			if (instance == null)
			{
				// With no active InternalViewPrefabs in the scene this gives null, and the search
				// runs again on each read until one exists. A cached object that was destroyed
				// also counts as null under Unity's equality test, so it is looked up again too.
				instance = FindObjectOfType(typeof(InternalViewPrefabs)) as InternalViewPrefabs;
			}

			return instance;
		}
	}

	[Header("Menu View")]
	public GameObject menuView_Background;
	public GameObject menuView_Logo;
	public GameObject menuView_HomeButton;
	public GameObject menuView_InfinityButton;
	public GameObject menuView_LevelUnlockCounter;
	public GameObject menuView_DividerImage;
	public GameObject menuView_LevelSelectPanel;

	[Header("GamePlay View")]
	public GameObject gamePlayView_GameCurrencyInfo;
	public GameObject gamePlayView_GameScoreInfo;
	public GameObject gamePlayView_PauseButton;
	public GameObject gamePlayView_TutorialText;

	[Header("GameOver View")]
	public GameObject gameOverView_Background;
	public GameObject gameOverView_HomeButton;
	public GameObject gameOverView_Logo;
	public GameObject gameOverView_CurrentGameModeName;
	public GameObject gameOverView_ResultStatus;
	public GameObject gameOverView_GameCurrencyInfo;
	public GameObject gameOverView_GameOverButtons;

	[Header("Tutorial View")]
	public GameObject tutorialView_TutorialEndButton;
	public GameObject tutorialView_TutorialText;

	[Header("Level Button Sprites")]
	public Sprite levelLockSprite;
	public Sprite levelUnlockSprite;

	[Header("Game Mode Sprites")]
	public Sprite DunkBallSprite;
	public Sprite PassTheLineSprite;
	public Sprite BumpyWheelSprite;
	public Sprite DipDopSprite;
}
