/*
 * Prepares each level when GameEvents.OnLevelStart fires, with the level type deciding the
 * property table and the setup. Easy levels spawn a fresh spike set, medium levels start the
 * player with inverted gravity, and hard levels place the ball and spawn a basket set. The chosen
 * DunkBallLevelProperties supplies the target score, shown as score/target in the gameplay view
 * and compared by the platform controller and player. ToggleGravity flips the player's constant
 * force and tap direction during play.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class DunkBallLevelProperties
{
    public bool antiGravity;

    public bool shuffleGravity;

    public bool spike;

    public bool specificTarget;

    public int score;
}

[System.Serializable]
public class DunkBallBasketLevel
{
    public BasketSet[] basketSets;

    public Vector3 ballPosition;

    /// <summary>
    /// This value is copied into the player's dir.x when a hard level starts, so its sign decides
    /// which way the ball first moves.
    /// </summary>
    public int side = 1;
}

[System.Serializable]
public class BasketSet
{
    public GameObject basketSet;

    public int no = 1;
}

public class DunkBallLevelController : MonoBehaviour
{
    public static DunkBallLevelController Instance;

    public DunkBallLevelProperties[] levelProperties1;

    public DunkBallLevelProperties[] levelProperties2;

    public DunkBallLevelProperties[] levelProperties3;

    public DunkBallLevelProperties currentProperty;

    public GameObject[] spikeSets;

    public DunkBallBasketLevel[] basketLevels;

    public GameObject currentSpikeSet;

    public int currentNumber;

    public GameObject levelCompleteParticle;

    public int currentBasketIndex;

    public GameObject gravityParticle;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        GameEvents.OnLevelStart += OnLevelStart;
    }

    private void OnDisable()
    {
        GameEvents.OnLevelStart -= OnLevelStart;
    }

    void OnLevelStart(LevelInfo levelinfo)
    {
        if (LevelManager.CurrentLevelType == LevelType.Easy)
        {
            if (currentSpikeSet)
            {
                Destroy(currentSpikeSet);
            }

            // Level numbers are 1-based here, so level 1 reads index 0. Each array therefore needs
            // at least as many entries as there are levels of that type.
            currentSpikeSet = Instantiate(spikeSets[levelinfo.levelNumber - 1]);
            currentSpikeSet.transform.position = PV.V_0_0_0;
            currentSpikeSet.transform.eulerAngles = PV.V_0_0_0;
            currentSpikeSet.transform.localScale = PV.V_1_1_1;

            currentProperty = levelProperties2[levelinfo.levelNumber - 1];

            DunkBallPlayerController.Instance.dir = new Vector3(1, 0);
        }

        if (LevelManager.CurrentLevelType == LevelType.Medium)
        {
            // Medium levels start inverted, with a constant upward force of 20 and a tap force of
            // -5, so taps push the ball downward.
            DunkBallPlayerController.Instance.playerView.constantForce.force = new Vector2(0, 20);
            DunkBallPlayerController.Instance.verticalForce = -5;
            currentProperty = levelProperties1[levelinfo.levelNumber - 1];

            DunkBallPlayerController.Instance.dir = new Vector3(1, 0);
            gravityParticle.SetActive(true);
        }

        if (LevelManager.IsInHardLevel)
        {
            currentProperty = levelProperties3[levelinfo.levelNumber - 1];

            DunkBallBasketLevel basketLevel = basketLevels[levelinfo.levelNumber - 1];
            DunkBallPlayerController.Instance.playerView.transform.position = basketLevel.ballPosition;
            DunkBallPlayerController.Instance.dir.x = basketLevels[LevelManager.CurrentLevelNumber - 1].side;

            SpawnBasketSet();
        }

        InternalViewManager.Instance.gamePlayView.gameScoreInfoRect.GetComponent<GameScoreInfo>().score.text = ScoreManager.Score + "/" + currentProperty.score;
    }

    public void SpawnBasketSet()
    {
        // Nothing is spawned once currentBasketIndex reaches the number of sets for the current
        // level. The index is not advanced in this method.
        if (currentBasketIndex < basketLevels[LevelManager.CurrentLevelNumber - 1].basketSets.Length)
        {
            GameObject currentBasket = Instantiate(basketLevels[LevelManager.CurrentLevelNumber - 1].basketSets[currentBasketIndex].basketSet);
            currentBasket.transform.position = PV.V_0_0_0;
            currentBasket.SetActive(true);
        }
    }

    public void ToggleGravity()
    {
        // A positive verticalForce means normal gravity. The first branch switches to an upward
        // force of 20 with tap force -5. The second restores a downward force of 10 with tap force
        // 5 and turns the particles 180 degrees. Stop then Play restarts the particle effect on
        // every toggle.
        if (DunkBallPlayerController.Instance.verticalForce > 0)
        {
            DunkBallPlayerController.Instance.playerView.constantForce.force = new Vector2(0, 20);
            DunkBallPlayerController.Instance.verticalForce = -5;
            gravityParticle.transform.eulerAngles = PV.V_0_0_0;
            gravityParticle.GetComponent<ParticleSystem>().Stop();
            gravityParticle.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            gravityParticle.GetComponent<ParticleSystem>().Stop();
            gravityParticle.GetComponent<ParticleSystem>().Play();
            gravityParticle.transform.eulerAngles = new Vector3(0, 0, 180);


            DunkBallPlayerController.Instance.playerView.constantForce.force = new Vector2(0, -10);
            DunkBallPlayerController.Instance.verticalForce = 5;
        }
    }
}
