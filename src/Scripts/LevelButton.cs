/*
 * Drives one level button in the select panel. On each enable it wires its click handler and
 * redraws itself as unlocked or locked; if it is the last unlocked level of its type, its holder
 * pulses in an endless scale loop. A click on an open level plays a sound and raises
 * OnLevelButtonPressed; a click on a locked one plays a warning sound, vibrates and shakes the
 * button. In both cases, a level completed at least once also raises OnLevelReplayAfterCompletion.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelButton : MonoBehaviour {
	public LevelInfo levelInfo;
	public Button levelButton;
	public Transform holderTransform;
	public Image levelBgImage;
	public Text levelText;
	public Image levelDoneImage;
	public Image levelLockImage;

	bool isSelected = false;
	Tween scaleTween;

	private void OnEnable()
	{
		levelButton.onClick.AddListener (ButtonAction);

		SetButtonAppearance ();

		holderTransform.localScale = PV.V_1_1_1;
	}

	private void OnDisable()
	{
		levelButton.onClick.RemoveListener (ButtonAction);
		scaleTween.Kill ();

		transform.localScale = PV.V_1_1_1;
	}

	void ButtonAction()
	{
		// Only the shake's OnComplete clears this flag, so after a press on an unlocked level this
		// instance ignores further clicks for the rest of its life.
		if (isSelected)
			return;

		isSelected = true;

		if (LevelManager.IsLevelUnlocked (levelInfo) ||
		   LevelManager.IsToUnlockAllLevels)
		{
			SoundManager.PlayButtonSound ();
			GameEvents.OnLevelButtonPressed (levelInfo);
		} else {
			SoundManager.PlaySound (SoundManager.Instance.sound_NotEnoughCurrency);

			VibrationManager.TriggerVibration (HapticTypes.Warning);

		transform.DOShakePosition (0.5f, 10, 10)
				.OnComplete(()=> isSelected = false);
		}

		CheckToRaiseLevelReplayAfterCompletionEvent ();
	}

	void CheckToRaiseLevelReplayAfterCompletionEvent()
	{
		if (Stats.GetSucceededCountInLevel (levelInfo) > 0)
		{
			GameEvents.OnLevelReplayAfterCompletion (levelInfo);
		}
	}

	void SetButtonAppearance()
	{
		levelText.text = levelInfo.levelNumber.ToString ();
		levelLockImage.sprite = InternalViewPrefabs.Instance.levelLockSprite;

		levelBgImage.color = ColorManager.levelBgLockedColor;

		if (LevelManager.IsLevelUnlocked(levelInfo) ||
		   LevelManager.IsToUnlockAllLevels)
		{
			levelBgImage.color = ColorManager.levelBgCompleteColor;
			levelText.gameObject.SetActive(true);
			levelDoneImage.gameObject.SetActive(true);
			levelLockImage.gameObject.SetActive(false);

			levelText.color = Color.white;
		}else{
			levelText.gameObject.SetActive(false);

			levelDoneImage.gameObject.SetActive(false);
			levelLockImage.gameObject.SetActive(true);
    }

		// A completed level numbered 12 keeps the look set above and never gets the last-unlocked
		// highlight.
		if (Stats.GetSucceededCountInLevel (levelInfo) > 0 &&
		   levelInfo.levelNumber == 12)
		{
			return;
		}

		CheckToHighlightLastUnlockedLevel ();
	}

	void CheckToHighlightLastUnlockedLevel()
	{
		if (LevelManager.GetLastUnlockedLevelOfLevelType (levelInfo.levelType) == levelInfo.levelNumber)
		{
			levelBgImage.color = ColorManager.levelBgLastUnlockedColor;
			levelLockImage.sprite = InternalViewPrefabs.Instance.levelUnlockSprite;
			levelLockImage.gameObject.SetActive (true);
			levelText.gameObject.SetActive (false);
			levelDoneImage.gameObject.SetActive (false);

			// Loops forever between scale 1 and 1.1, taking 0.5 s each way; OnDisable kills the
			// tween and OnEnable resets the holder's scale.
			scaleTween = holderTransform.DOScale (PV.V_1_1_1 * 1.1f, 0.5f)
				.SetEase (Ease.Linear)
				.SetLoops (-1, LoopType.Yoyo);

			levelText.color = Color.black;
			levelDoneImage.gameObject.SetActive (false);
		}
	}
}
