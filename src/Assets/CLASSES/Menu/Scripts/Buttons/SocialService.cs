/*
 * Keeps the first instance in a static field, and each of its two methods only writes a tagged log
 * line.
 */
using UnityEngine;

/// <summary>
/// The sign-in service's achievements and leaderboard screens
/// </summary>
public class SocialService : MonoBehaviour
{
    public static SocialService Instance;

    private void Awake()
    {
        // A second instance leaves the first one in place.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("[Social] show achievements");
    }

    public void ShowLeaderboardUI()
    {
        Debug.Log("[Social] show leaderboard");
    }
}
