/*
 * Writes the result line when enabled. It is blank in infinite play; in level play it is a
 * localized congratulation for a completed level or an incomplete-level message otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverResultInfo : MonoBehaviour
{
	public Text resultInfo;

	void OnEnable ()
	{
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
            resultInfo.text = string.Empty;
		else if(GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
		{
			if(LevelManager.IsLevelComplete)
				resultInfo.text = Localize.GetTextValue( Localize.GetMemberName(()=> Messages.congratulation) );
            else
                resultInfo.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.incomplete_level));
        }
	}
}
