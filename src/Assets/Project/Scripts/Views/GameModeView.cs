/*
 * Marks the saved game mode in a vertical scroll list and scrolls the list toward that mode's row.
 * Start must run ShowModeSelectedAnimation before SnapToSelected, because the first stores the
 * selected row's sibling index that the second uses. The mode buttons read and set the static
 * Instance and isModeButtonPressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeView : MonoBehaviour 
{
    public static GameModeView Instance;
    public bool isModeButtonPressed = false; // referenced on modeButton

    [Header("RectTransforms")]
    public RectTransform rectTransformLineVsBall; // referenced on PassTheLine in hierarchy
    public RectTransform rectTransformDegree360; // referenced on BumpyWheel in hierarchy
    public RectTransform rectTransformPogoJump; // referenced on DipDop in hierarchy
    public RectTransform rectTransformDunkBall; // referenced on DunkBall in hierarchy

    [Header("Selected")]
    public GameObject selectedLineVsBall; // referenced on Selected in hierarchy
    public GameObject selectedDegree360; // referenced on Selected in hierarchy
    public GameObject selectedPogoJump; // referenced on Selected in hierarchy
    public GameObject selectedDunkBall; // referenced on Selected in hierarchy

    public ScrollRect myScrollRect; // referenced on Scroll View

    public float scrollTime;
    private int selectedIndex;

    private void Awake()
    {
        // Only the first view assigned becomes Instance; a later one leaves it pointing at the
        // first but still resets its own flag.
        if (Instance == null)
        {
            Instance = this;
        }
        isModeButtonPressed = false;
    }

    void Start()
    {
        ShowModeSelected();
        ShowModeSelectedAnimation();
        SnapToSelected();
    }

    void SnapToSelected()
    {
        GameObject go = myScrollRect.transform.GetChild(0).gameObject;
        RectTransform goRt = go.GetComponent<RectTransform>();
        // Row pitch is the layout spacing plus the height of the content's first row, taken as the
        // height of every row.
        float height = myScrollRect.transform.GetChild(0).GetComponent<VerticalLayoutGroup>().spacing + goRt.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
        // Example: pitch 220, base y -300 and selectedIndex 5 give -300 + 220 * 2 = 140; rows 0 to
        // 3 give y at or below the base.
        var y = goRt.anchoredPosition.y + height * (selectedIndex - 3);

        //Clamp the snap position between the first and last position.
        y = Mathf.Clamp(y, goRt.anchoredPosition.y, goRt.anchoredPosition.y * -1);

        // With base -300 the clamp range is -300 to 300, so 140 stays as it is and rows 0 to 3
        // snap to the base.
        goRt.anchoredPosition = new Vector3(0, y, 0);
    }

    public void ShowModeSelected() 
	{
		// Clearing all markers first keeps at most one visible.
		HideAllModeSelected ();
		switch (GameModeManager.CURRENT_GAME_MODE) 
		{
		case GameMode.LineVsBall:
			selectedLineVsBall.SetActive (true);
			break;
		case GameMode.Degree360:
			selectedDegree360.SetActive (true);
			break;
		case GameMode.DipDop:
			selectedPogoJump.SetActive (true);
			break;
		case GameMode.DunkBall:
			selectedDunkBall.SetActive (true);
			break;
		}
	}

    public void ShowModeSelectedAnimation()
    {
        RectTransform rtSelected = null;

        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                rtSelected = rectTransformLineVsBall;
                break;
            case GameMode.Degree360:
                rtSelected = rectTransformDegree360;
                break;
            case GameMode.DipDop:
                rtSelected = rectTransformPogoJump;
                break;
            case GameMode.DunkBall:
                rtSelected = rectTransformDunkBall;
                break;
        }
        // The sibling index is the row's position under its parent, which SnapToSelected treats as
        // the row number.
        selectedIndex = rtSelected.GetSiblingIndex();
    }

	void HideAllModeSelected()
	{
		selectedLineVsBall.SetActive (false);
		selectedDegree360.SetActive (false);
		selectedPogoJump.SetActive (false);
		selectedDunkBall.SetActive (false);
	}

}
