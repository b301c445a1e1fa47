/*
 * Fills the game-over panel when it is enabled. All texts and sub-panels are cleared first, and
 * then the branch for the current gameplay type fills in its own section. Infinite play shows the
 * last and best score and may show a new-high-score badge. Level play shows a padded level number,
 * then either the medal animation or a failed medal picked by difficulty. Each branch plays its
 * sound only while a GlobalData flag is set, and it clears that flag right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverResultStatus : MonoBehaviour
{
	[Header("Infinite Game Play Over Status")]
	public GameObject infiniteResultStatus;
	public Text score;
	public Text bestScore;

	[Header("Level Game Play Over Status")]
	public GameObject levelResultStatus;
	public Text levelNumber;
	public Text resultInfo;
    public MedalAnim medalAnim;
    public GameObject newHighScore;

    public GameObject levelFailMedal;
    public Image failMedal;

    void OnEnable ()
	{
		// Every field is reset first so that nothing from an earlier showing is left when the
		// panel is reused. A gameplay type that is neither INFINITE nor LEVEL leaves the whole
		// panel blank.
		score.text = string.Empty;
		bestScore.text = string.Empty;
		levelNumber.text = string.Empty;
        resultInfo.text = string.Empty;

        infiniteResultStatus.SetActive(false);
		levelResultStatus.SetActive(false);
        medalAnim.gameObject.SetActive(false);
        newHighScore.SetActive(false);
        levelFailMedal.SetActive(false);

        switch (GameManager.GamePlayType)
		{
			case GAMEPLAY_TYPE.INFINITE:
				InfiniteWork();
				break;
			
			case GAMEPLAY_TYPE.LEVEL:
				LevelWork();
				break;
		}
	}

	void InfiniteWork()
	{
		string best = Localize.GetTextValue(Localize.GetMemberName(() => Messages.best));

		score.text = ScoreManager.GetLastScore().ToString();
		bestScore.text = best + " " + ScoreManager.GetHighScore().ToString();
		
		// A last score of 0 never shows the new-high-score badge, even when isHighScoreAchived is
		// set.
		if(ScoreManager.GetLastScore() != 0)
		{
			if (ScoreManager.isHighScoreAchived)
            {
                if (GlobalData.isToPlayHighScoreSound)
                {
                    // The flag is cleared before the sound plays, so enabling the panel again for
                    // the same result stays silent.
                    GlobalData.isToPlayHighScoreSound = false;
                    SoundManager.PlaySound(SoundManager.Instance.sound_HighScore);
                }

                newHighScore.SetActive(true);
            }			
		}
		infiniteResultStatus.SetActive(true);
	}

	void LevelWork()
	{
		// The number is padded to three digits. For example, 7 becomes "007", 42 becomes "042",
		// and 123 stays "123".
		if (LevelManager.CurrentLevelNumber < 10)
		{
			levelNumber.text = "00" + LevelManager.CurrentLevelNumber.ToString();
		}
		else if (LevelManager.CurrentLevelNumber >= 10 && LevelManager.CurrentLevelNumber < 100)
		{
			levelNumber.text = "0" + LevelManager.CurrentLevelNumber.ToString();
		}
		else
		{
			levelNumber.text = LevelManager.CurrentLevelNumber.ToString();
		}

		if (LevelManager.IsLevelComplete)
		{
            medalAnim.gameObject.SetActive(true);

            resultInfo.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.success));
		}
        else
        {
            levelFailMedal.SetActive(true);

            // Like the high-score sound, this plays only once and then turns its own flag off.
            if (GlobalData.isToPlayLevelFailedSound)
            {
                GlobalData.isToPlayLevelFailedSound = false;
                SoundManager.PlaySound(SoundManager.Instance.sound_MedalFailed);
            }


            //Medal
            if (LevelManager.CurrentLevelType == LevelType.Easy)
                failMedal.sprite = medalAnim.bronzeMedal;
            else if (LevelManager.CurrentLevelType == LevelType.Medium)
                failMedal.sprite = medalAnim.silverMedal;
            else if (LevelManager.CurrentLevelType == LevelType.Hard)
                failMedal.sprite = medalAnim.goldMedal;

            // The failed medal's sprite changes only for Easy, Medium or Hard. Any other level
            // type keeps the sprite the image already had.
            resultInfo.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.failed));
		}
		levelResultStatus.SetActive(true);
	}
}
