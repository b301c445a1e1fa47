using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq.Expressions;


public enum CPPopUpType{
	First,Second,Third
}

public class CrossPromotionPopUp : MonoBehaviour {

	public string bundleID;
	public string urlScheme;

	public string iosDownloadLink;
	public string androidDownloadLink;

	const int FIRST_CP_GAMEPLAY = 15;
	const int SECOND_CP_GAMEPLAY = 60;
	const int THIRD_CP_GAMEPLAY = 120;

	const string KEY_FIRST_TIME_CP_ASKED = "key_first_time_cp_asked";
	const string KEY_SECOND_TIME_CP_ASKED = "key_second_time_cp_asked";
	const string KEY_THIRD_TIME_CP_ASKED = "key_third_time_cp_asked";

	public static CPPopUpType cPPopUpType;

	static CrossPromotionPopUp Instance;

	bool isGameOvered;

	void Awake(){
		if(Instance == null){
			Instance = this;
		}
	}

	void OnEnable(){
		SceneManager.sceneLoaded += SceneLoaded;
		GameEvents.OnGameOver += SetFlag;
	}

	void OnDisable(){
		SceneManager.sceneLoaded -= SceneLoaded;
		GameEvents.OnGameOver -= SetFlag;
	}

	void SetFlag(){
		isGameOvered = true;
	}


	void SceneLoaded(Scene scene, LoadSceneMode mode){
		if(Navigation.IsInGameScene()){
			if(IsCPTime() && isGameOvered){
				ShowCPPopUp();
			}
		}
	}

	public static bool IsCPTime(){
		if(!CrossPromotion.IsAlreadyInstalled(Instance.bundleID, Instance.urlScheme)){
			if(IsTimeForFirst() || IsTimeForSecond() || IsTimeForThird()){
				return true;
			}
		}
		return false;
	}

	static bool IsTimeForFirst(){
		if(!PlayerPrefs.HasKey(KEY_FIRST_TIME_CP_ASKED) && Stats.GetTotalGamePlayedInAllModes() >= FIRST_CP_GAMEPLAY){
			return true;
		}
		return false;
	}

	static bool IsTimeForSecond(){
		if(!PlayerPrefs.HasKey(KEY_SECOND_TIME_CP_ASKED) && Stats.GetTotalGamePlayedInAllModes() >= SECOND_CP_GAMEPLAY){
			return true;
		}
		return false;
	}

	static bool IsTimeForThird(){
		if(!PlayerPrefs.HasKey(KEY_THIRD_TIME_CP_ASKED) && Stats.GetTotalGamePlayedInAllModes() >= THIRD_CP_GAMEPLAY){
			return true;
		}
		return false;
	}

	static void SaveFirst(){
		PlayerPrefs.SetInt(KEY_FIRST_TIME_CP_ASKED, 1);
	}

	static void SaveSecond(){
		PlayerPrefs.SetInt(KEY_SECOND_TIME_CP_ASKED, 1);
	}

	static void SaveThird(){
		PlayerPrefs.SetInt(KEY_THIRD_TIME_CP_ASKED, 1);
	}

#if UNITY_EDITOR
	void Update(){
		if(Input.GetKeyDown(KeyCode.C)){
			ShowCPPopUp();
		}
	}
#endif
		
	void ShowCPPopUp(){
		if(IsTimeForFirst()){
			cPPopUpType = CPPopUpType.First;
			SaveFirst();
		}else if(IsTimeForSecond()){
			cPPopUpType = CPPopUpType.Second;
			SaveSecond();
		}else if(IsTimeForThird()){
			cPPopUpType = CPPopUpType.Third;
			SaveThird();
		}			
		Notification.OpenPopUp(
			"HOP POP & DROP", 
			Localize.GetTextValue(Localize.GetMemberName<string>(() => Messages.enjoy_this_game)),
			NotificationType.CrossPromotion);
	}
	public static void Download(){
		Application.OpenURL(Instance.androidDownloadLink);
	}
}
