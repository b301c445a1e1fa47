/*
 * Runs one pooled platform segment. On each enable it shows or hides its segment balls and stars,
 * may turn on a rocket pickup, and subscribes to the player's hit event. Every frame it projects
 * its right edge into screen space and hands itself back to DipDopPlatformController once that
 * edge has scrolled past the left side of the screen. Finish platforms, and frames where the
 * controller asks to stop deactivation, are skipped. The controller's currentRocketMode count is
 * raised here when a pickup is shown and lowered on disable, so the count follows the pickups that
 * are alive.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class DipDopPlatformView : MonoBehaviour
{
	public DipDopPlatformType platformType;

	public float size;

	public DipDopBarObstacle[] barObstacles;

	public Transform right;

	public GameObject[] segmentBalls;

	public GameObject[] stars;

	int totalSegementBalls;

	int totalStars;

	public GameObject rocketMode;

	public bool isRocketObjectActive;

	float screenWidth;

	Vector3 pos;

	Vector3 tempPos;

	/// <summary>
	/// This is a screen-space x in pixels, so the right edge has to travel 80 pixels beyond the
	/// left border before the platform is removed.
	/// </summary>
	float deactivatePosition = -80;

	private void Awake()
	{
		totalSegementBalls = segmentBalls.Length;
		totalStars = stars.Length;
		screenWidth = Screen.width;
	}

	private void OnEnable()
	{
		if (platformType == DipDopPlatformType.Finish)
		{
			DeactivateEveryElement();
		}
		else
		{
			ActivateSegementBalls();
			RandomlyActivateStars();
		}
		if (GlobalData.isInGamePlay)
		{
			CheckToEnableRocketMode();
		}
		DipDopPlayerController.OnHit += CheckToReAdjustValues;
	}

	private void OnDisable()
	{
		// Only a pickup still flagged active is subtracted. The player collider clears
		// isRocketObjectActive when it collects a pickup, so a collected pickup is not subtracted
		// a second time here.
		if (rocketMode != null && isRocketObjectActive)
		{
			DipDopPlatformController.Instance.currentRocketMode--;
		}
		DipDopPlayerController.OnHit -= CheckToReAdjustValues;
	}

	void CheckToEnableRocketMode()
	{
		if (rocketMode == null)
			return;

		if (IsToShowRocketMode())
		{
			DipDopPlatformController.Instance.currentRocketMode++;
			rocketMode.SetActive(true);
			isRocketObjectActive = true;
		}
		else
		{
			rocketMode.SetActive(false);
			isRocketObjectActive = false;
		}
	}

	bool IsToShowRocketMode()
	{
		return UnityEngine.Random.Range(0, 0) == 0 && DipDopPlayerController.instance.isInRocketMode == false && LevelManager.IsInLevel == false && DipDopPlatformController.Instance.currentRocketMode <= 0 && DipDopPlayerController.instance.currentIntervalToGetRocketMode > DipDopPlayerController.instance.intervalToGetRocketMode;
	}

	void DeactivateEveryElement()
	{
		for (int i = 0; i < totalSegementBalls; i++)
		{
			segmentBalls[i].SetActive(false);
		}

		for (int i = 0; i < totalStars; i++)
		{
			stars[i].SetActive(false);
		}
	}

	void ActivateSegementBalls()
	{ 
		for (int i = 0; i < totalSegementBalls; i++)
		{
			segmentBalls[i].SetActive(true);
		}
	}

	void RandomlyActivateStars()
	{
		// Range(0, 3) yields 0, 1 or 2, so the stars show together about one time in three and are
		// hidden as a group otherwise.
		if (Random.Range(0, 3) == 0)
		{
			for (int i = 0; i < totalStars; i++)
			{
				stars[i].SetActive(true);
			}
		}
		else
		{
			for (int i = 0; i < totalStars; i++)
			{
				stars[i].SetActive(false);
			}
		}
	}
	private void Update()
	{
		if (DipDopPlatformController.Instance.isToStopDeactivationOfPlatform)
		{
			return;
		}

		if (platformType == DipDopPlatformType.Finish)
		{
			return;
		}

		pos = DipDopCamera.Instance.mainCamera.WorldToScreenPoint(right.position);
		if (pos.x < deactivatePosition)
		{
			DipDopPlatformController.Instance.Remove(gameObject);
		}
	}

	void CheckToReAdjustValues()
	{
		// New colors and numbers are set only while this platform's pivot is still right of the
		// screen width, so bars already in view keep their values.
		tempPos = DipDopCamera.Instance.mainCamera.WorldToScreenPoint(transform.position);
		tempPos.x = tempPos.x - 1;
		if (tempPos.x > screenWidth)
		{
			DipDopPlatformController.Instance.SetColorsAndNumbers(this);
		}
	}
}
