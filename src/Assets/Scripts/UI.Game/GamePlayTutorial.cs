/*
 * Shows the in-game tutorial hints for the current game mode and slides them away when
 * HideTutorial is called. Awake records the first instance as the static Instance and saves the
 * resting heights of the two hint panels. OnEnable then sets the localized texts and restores the
 * layout from those heights. The static isTutorialHidden flag stops a second hide until OnDisable
 * clears it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayTutorial : MonoBehaviour
{
	/// <summary>
	/// Only the first instance to wake is kept. HideTutorial always calls that instance.
	/// </summary>
	private static GamePlayTutorial Instance;

	public RectTransform tutorial1;
	public RectTransform tutorial2;

	public Text tutorialText1;
	public Text tutorialText2;

	public static bool isTutorialHidden;


	public RectTransform rectTransform;

	public RectTransform commonTutorialHolder;
	public RectTransform customTutorialHolder;

	private Vector3 tutorial1Pos;
	private Vector3 tutorial2Pos;

	void Awake ()
	{
		if(Instance == null)
		{
			Instance = this;
		}

		// X is zeroed and only Y is kept, because Hide moves the panels sideways and SetPosition
		// must put them back at centre.
		tutorial1Pos 	= new Vector3(0, tutorial1.anchoredPosition3D.y, 0);
		tutorial2Pos 	= new Vector3(0, tutorial2.anchoredPosition3D.y, 0);
    }

	void OnEnable ()
	{
		SetText();
		SetPosition();
    }

	void OnDisable()
	{
		ResetFlag();
	}

	void ResetFlag()
	{
		isTutorialHidden = false;
	}

	private void SetPosition()
	{
		// Reset is needed because a previous Hide may have moved these holders or turned off the
		// hint objects.
		commonTutorialHolder.anchoredPosition3D = PV.V_0_0_0;
		customTutorialHolder.anchoredPosition3D = PV.V_0_0_0;

		tutorial1.anchoredPosition3D = tutorial1Pos;
		tutorial2.anchoredPosition3D = tutorial2Pos;


		tutorial1.gameObject.SetActive(true);
		tutorial2.gameObject.SetActive(true);
		tutorialText1.gameObject.SetActive(true);
		tutorialText2.gameObject.SetActive(true);

		commonTutorialHolder.gameObject.SetActive(false);
		customTutorialHolder.gameObject.SetActive(false);

		

		//Camera is positioned in different position by different mode
		float yPos = 0;

		// The Y offset follows the camera position in each mode. For example, DunkBall puts the
		// tutorial at y = -360. A mode not listed here keeps yPos at 0 and leaves both holders
		// inactive.
		if (GameModeManager.CURRENT_GAME_MODE == GameMode.DunkBall)
		{
			commonTutorialHolder.gameObject.SetActive(true);
			yPos = -360;
		}
		else if (GameModeManager.CURRENT_GAME_MODE == GameMode.LineVsBall)
		{
			commonTutorialHolder.gameObject.SetActive(true);
			yPos = -625;
		}
		else if (GameModeManager.CURRENT_GAME_MODE == GameMode.DipDop)
		{
			commonTutorialHolder.gameObject.SetActive(true);
			yPos = -440;
		}
		else if (GameModeManager.CURRENT_GAME_MODE == GameMode.Degree360)
		{
			customTutorialHolder.gameObject.SetActive(true);
			yPos = -700;
		}

		rectTransform.anchoredPosition3D = new Vector3(0, yPos, 0);
	}

	void SetText()
	{
		string text1 = string.Empty;
		string text2 = string.Empty;

		// Text2 starts with the lower-health hint, and some LEVEL difficulties replace it.
		// Degree360 never sets text1, so its first label stays empty.
		switch (GameModeManager.CURRENT_GAME_MODE)
		{
			case GameMode.DunkBall :
				
				text1 = Localize.GetTextValue( Localize.GetMemberName(() => Messages.tap_to_jump) );
				text2 = Localize.GetTextValue( Localize.GetMemberName(() => Messages.aim_for_the_lower_health) );

                break;

			case GameMode.LineVsBall :

                text1 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.tap_to_switch));
				text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_for_the_lower_health));

				if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
				{
					if (LevelManager.IsInMediumLevel)
						text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_for_the_higher_health));
					
					else if (LevelManager.IsInHardLevel)
						text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_for_the_same_color));					
				}

                break;

			case GameMode.DipDop :

                text1 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.tap_to_bounce));
				text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_for_the_lower_health));

				if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
				{
					if (LevelManager.IsInEasyLevel)
						text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.tap_hold_and_release));

                    else if (LevelManager.IsInHardLevel)
						text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_for_the_blocks));
				}

                break;

			case GameMode.Degree360:

				text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_for_the_lower_health));

				if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
				{
					if (LevelManager.IsInMediumLevel)
						text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_to_bounce_before_blinking));
					
					else if (LevelManager.IsInHardLevel)
						text2 = Localize.GetTextValue(Localize.GetMemberName(() => Messages.aim_to_bounce_from_same_color));
				}

                break;
		}

		tutorialText1.text = text1;
		tutorialText2.text = text2;
    }

	#region HIDE
	public static void HideTutorial (bool isToShowAnimation = true)
	{
		// Calls after the first one do nothing until OnDisable resets the flag. If no instance has
		// woken, Instance is null.
		if (isTutorialHidden)
            return;

       Instance.Hide(isToShowAnimation);
    }

	void Hide(bool isToShowAnimation)
	{
		isTutorialHidden = true;

		// Without animation the texts are hidden as well as the holders. SetPosition turns them
		// back on at the next enable.
		if(!isToShowAnimation)
		{
			commonTutorialHolder.gameObject.SetActive(false);
			customTutorialHolder.gameObject.SetActive(false);

			tutorialText1.gameObject.SetActive(false);
			tutorialText2.gameObject.SetActive(false);
            return;
        }

		if(GameModeManager.CURRENT_GAME_MODE == GameMode.Degree360)
		{
			// Both moves end at local Y = -500 after one second rather than moving by 500. The
			// holders are turned off only when the custom holder's move completes.
			tutorial2.DOLocalMoveY(-500, 1);

			customTutorialHolder.DOLocalMoveY(-500, 1)
			.OnComplete(
			() =>
			{
				commonTutorialHolder.gameObject.SetActive(false);
				customTutorialHolder.gameObject.SetActive(false);
            });
			return;
		}

		// The hints slide out in opposite directions to X = -1200 and X = 1200 over one second.
		// The holders turn off when the right-hand move finishes.
		tutorial1.DOLocalMoveX(-1200, 1);
		tutorial2.DOLocalMoveX(1200, 1)
		.OnComplete(
		() =>
		{
			commonTutorialHolder.gameObject.SetActive(false);
			customTutorialHolder.gameObject.SetActive(false);
        });
    }
    #endregion
}
