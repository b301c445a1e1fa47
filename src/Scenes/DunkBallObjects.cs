// DUNK BALL's own objects in Scenes.DunkBall (on top of the shared screens): camera, layers, the ball, the two walls
// with their numbered bars, the pools and their prefabs, the borders, the pickup slots and the level data.
// World units: the camera shows x -2.8..2.8, y -5..5; the walls' bars sit at x -2.775 and 2.775 (walls at -2.5, 3.05).
using TMPro;
using UnityEngine;

public static class DunkBallObjects
{
    /// <summary>
    /// Layer numbers written to GameObject.layer by Piece and for the ball; the spikes and both
    /// borders share Spike.
    /// </summary>
    const int Spike = 8, Bar = 9, Player = 10, PlayerBall = 11, Star = 12, Finish = 13, RocketMode = 14, Basket = 15;
    /// <summary>
    /// Six bars of 1.5 give a 9-unit column; the finish trigger uses the same 9-unit height. WallX
    /// is the bars' local x inside each wall.
    /// </summary>
    const int BarsPerWall = 6;
    const float BarHeight = 1.5f, WallX = -0.275f;

    /// <summary>
    /// Prefabs are built before the platform controller because its pools take them as templates;
    /// Levels runs last with the same prefab holder.
    /// </summary>
    public static void Build()
    {
        Camera camera = SceneKit.Camera();
        camera.backgroundColor = Color.black;
        var cameraController = camera.gameObject.AddComponent<DunkBallCameraController>();
        // The camera controller drives an Animator added to the camera itself.
        cameraController.anim = camera.gameObject.AddComponent<Animator>();

        SceneKit.Add<DunkBallLayers>("DunkBallLayers");

        // The player: the ball (layer 10) with its body, the spinning sprite as a child, the counter following it.
        var player = SceneKit.Add<DunkBallPlayerController>("Player");
        GameObject ball = SceneKit.Object("Ball", player.transform);
        ball.layer = Player;
        var view = ball.AddComponent<DunkBallPlayerView>();
        view.rb = ball.AddComponent<Rigidbody2D>();
        // The body is kinematic with rotation frozen, so any visible spin comes from the RotateZ
        // on the child sprite, which starts disabled.
        view.rb.isKinematic = true;
        view.rb.freezeRotation = true;
        view.constantForce = ball.AddComponent<ConstantForce2D>();
        // This collider is not made a trigger, unlike every object Piece creates.
        ball.AddComponent<CircleCollider2D>().radius = 0.3f;
        view.trail = ball.AddComponent<TrailRenderer>();
        view.trail.enabled = false;
        ball.AddComponent<DunkBallPlayerCollider>();
        GameObject sprite = SceneKit.Object("Sprite", ball.transform);
        view.sprite = Look(sprite, "Ball");
        view.rz = sprite.AddComponent<RotateZ>();
        view.rz.enabled = false;
        player.playerView = view;
        // Parented to the ball, so the counter moves with it.
        player.noOfSegments = SceneKit.Add<TextMeshPro>("Counter", ball.transform);

        // Prefab assets.
        Transform prefabs = SceneKit.PrefabHolder("DunkBallPrefabs");
        GameObject wall = Wall("Wall", prefabs).gameObject;
        var finishWall = SceneKit.Add<DunkBallPlatformView>("FinishWall", prefabs);
        // An empty array rather than null, so code walking the finish wall's bars sees none.
        finishWall.barObstacles = new DunkBallBarObstacle[0];
        // The finish trigger covers the whole wall height, 6 × 1.5 = 9 units, at the bars' x.
        Piece("Finish", finishWall.transform, WallX, 0, Finish, new Vector2(0.4f, BarsPerWall * BarHeight));

        // A zero size makes Piece give the pickup a circle collider of radius 0.3.
        var pointBall = Piece("PointBall", prefabs, 0, 0, PlayerBall, Vector2.zero).AddComponent<DunkBallBallView>();
        pointBall.sprite = pointBall.GetComponent<SpriteRenderer>();
        pointBall.text = SceneKit.Add<TextMeshPro>("Point", pointBall.transform);
        GameObject star = Piece("Star", prefabs, 0, 0, Star, Vector2.zero);
        star.AddComponent<DunkBallStar>();
        GameObject rocket = Piece("Rocket", prefabs, 0, 0, RocketMode, Vector2.zero);
        rocket.AddComponent<DunkBallRocketModeView>();
        // The three pickup templates are hidden, and any Instantiate copy of them also starts
        // inactive.
        foreach (GameObject pickup in new[] { pointBall.gameObject, star, rocket }) pickup.SetActive(false);
        var particle = SceneKit.Add<ParticleSystem>("HitParticle", prefabs);

        // The walls, the pools, the borders and the pickup slots.
        var platforms = SceneKit.Add<DUnkBallPlatformController>("Platforms");
        platforms.borderColors = ColorManager.gamePlayColors;
        // The platform pool holds two templates (normal wall, finish wall), the ball pool three
        // (point ball, star, rocket), the particle pool one.
        platforms.platformPool = Pool("PlatformPool", platforms.transform, wall, finishWall.gameObject);
        platforms.ballPool = Pool("BallPool", platforms.transform, pointBall.gameObject, star, rocket);
        platforms.particlePool = Pool("ParticlePool", platforms.transform, particle.gameObject);
        // The two live walls sit at x -2.5 and 3.05; their bars then land at the wall x plus
        // WallX.
        platforms.leftPlatformView = Wall("LeftWall", platforms.transform, -2.5f);
        platforms.rightPlatformView = Wall("RightWall", platforms.transform, 3.05f);
        // Both borders are 6 wide and 0.5 tall, centred at y ±4.75, so each fills the last half
        // unit at the top or bottom of the view.
        platforms.borderSprites = new[]
        {
            Piece("TopBorder", platforms.transform, 0, 4.75f, Spike, new Vector2(6, 0.5f)).GetComponent<SpriteRenderer>(),
            Piece("BottomBorder", platforms.transform, 0, -4.75f, Spike, new Vector2(6, 0.5f)).GetComponent<SpriteRenderer>(),
        };
        // Four pickup spots; ballPositions keeps them in this order, named BallPosition0 to
        // BallPosition3.
        Vector2[] slots = { new Vector2(1.45f, 2.05f), new Vector2(1.9f, 2.65f), new Vector2(1.2f, -0.6f), new Vector2(-1.4f, 0.9f) };
        platforms.ballPositions = new Transform[slots.Length];
        for (int i = 0; i < slots.Length; i++) platforms.ballPositions[i] = SceneKit.Object("BallPosition" + i, platforms.transform, slots[i].x, slots[i].y).transform;

        Levels(prefabs);
    }

    // 12 levels of each type: Easy (levelProperties2) SKIP THE SPIKES, Medium (levelProperties1) GRAVITY (shuffled
    // from level 7), Hard (levelProperties3) BASKETBALL, whose target is its number of baskets.
    static void Levels(Transform prefabs)
    {
        var levels = SceneKit.Add<DunkBallLevelController>("LevelController");
        levels.levelProperties1 = new DunkBallLevelProperties[12];
        levels.levelProperties2 = new DunkBallLevelProperties[12];
        levels.levelProperties3 = new DunkBallLevelProperties[12];
        levels.spikeSets = new GameObject[12];
        levels.basketLevels = new DunkBallBasketLevel[12];
        Vector2[] spikes = { new Vector2(2.15f, 3.35f), new Vector2(-2.15f, -3.35f), new Vector2(-2.15f, 3.35f), new Vector2(2.15f, -3.35f), new Vector2(0, 3.2f), new Vector2(0, -3.2f) };
        Vector2[] baskets = { new Vector2(1.6f, 1.4f), new Vector2(-1.2f, -1), new Vector2(0.8f, -2), new Vector2(-0.6f, 0.8f) };
        // Level n fills index n - 1 of every array, so all five arrays hold 12 entries.
        for (int n = 1; n <= 12; n++)
        {
            // Score 3n - 2 gives 1 at level 1, 4 at level 2, up to 34 at level 12; Medium uses the
            // same numbers.
            levels.levelProperties2[n - 1] = new DunkBallLevelProperties { spike = true, score = 3 * n - 2 };
            levels.levelProperties1[n - 1] = new DunkBallLevelProperties { antiGravity = true, shuffleGravity = n > 6, score = 3 * n - 2 };
            // Integer division gives 1 basket for levels 1–4, 2 for 5–8, 3 for 9–12, and that
            // count is also the level's score.
            int basketCount = 1 + (n - 1) / 4;
            levels.levelProperties3[n - 1] = new DunkBallLevelProperties { specificTarget = true, score = basketCount };

            // Spikes off the middle: two, four from level 4, six from level 7, and one in the middle from level 10.
            Transform spikeSet = SceneKit.Object("SpikeSet" + n, prefabs).transform;
            // 2 × min(3, 1 + (n - 1) / 3) places 2, 4 or 6 spikes. The cap keeps level 10 at 6,
            // not 8, and so stays inside the six spike positions.
            for (int i = 0; i < 2 * Mathf.Min(3, 1 + (n - 1) / 3); i++) Piece("Spike", spikeSet, spikes[i].x, spikes[i].y, Spike, new Vector2(0.5f, 0.5f));
            // The centre spike is smaller, 0.4 square against 0.5 for the others.
            if (n >= 10) Piece("Spike", spikeSet, 0, 0, Spike, new Vector2(0.4f, 0.4f));
            levels.spikeSets[n - 1] = spikeSet.gameObject;

            var basketSets = new BasketSet[basketCount];
            for (int i = 0; i < basketCount; i++)
            {
                Transform set = SceneKit.Object("BasketSet" + n + "_" + (i + 1), prefabs).transform;
                // Positions rotate by level: level 6 uses slots 1 and 2, and level 12 uses slots
                // 3, 0 and 1 via (12 + i - 1) % 4.
                Vector2 at = baskets[(n + i - 1) % baskets.Length];
                Piece("Basket", set, at.x, at.y, Basket, new Vector2(0.9f, 0.3f));
                // The set numbers run from 1 up to basketCount.
                basketSets[i] = new BasketSet { basketSet = set.gameObject, no = i + 1 };
            }
            // Every basket level starts the ball at (-1.5, 2) with side 1.
            levels.basketLevels[n - 1] = new DunkBallBasketLevel { basketSets = basketSets, ballPosition = new Vector3(-1.5f, 2), side = 1 };
        }
        // Both particle objects are added with no parent and start hidden.
        levels.gravityParticle = SceneKit.Add<ParticleSystem>("GravityParticle").gameObject;
        levels.gravityParticle.SetActive(false);
        levels.levelCompleteParticle = SceneKit.Add<ParticleSystem>("LevelCompleteParticle").gameObject;
        levels.levelCompleteParticle.SetActive(false);
    }

    // A wall: a column of numbered bars (layer 9), each with its sprite and its number twice.
    static DunkBallPlatformView Wall(string name, Transform parent, float x = 0)
    {
        // The wall's own x places it; the bars are placed relative to it.
        var wall = SceneKit.Add<DunkBallPlatformView>(name, parent, x);
        wall.barObstacles = new DunkBallBarObstacle[BarsPerWall];
        for (int i = 0; i < BarsPerWall; i++)
        {
            // With 6 bars of 1.5, y runs 3.75, 2.25, 0.75, -0.75, -2.25, -3.75, centring the
            // column on the wall and spanning -4.5 to 4.5.
            float y = (BarsPerWall - 1) / 2f * BarHeight - i * BarHeight;
            var bar = Piece("Bar" + i, wall.transform, WallX, y, Bar, new Vector2(0.4f, BarHeight)).AddComponent<DunkBallBarObstacle>();
            bar.spriteRenderers = new[] { bar.GetComponent<SpriteRenderer>() };
            // Each bar gets two number texts, both children of the bar.
            bar.noOfDeductedSegments = new[] { SceneKit.Add<TextMeshPro>("Number", bar.transform), SceneKit.Add<TextMeshPro>("Number2", bar.transform) };
            wall.barObstacles[i] = bar;
        }
        return wall;
    }

    // A placeholder sprite with a trigger on a layer: a box of the given size, or a circle of radius 0.3.
    static GameObject Piece(string name, Transform parent, float x, float y, int layer, Vector2 size)
    {
        GameObject go = SceneKit.Object(name, parent, x, y);
        go.layer = layer;
        // The object's name also picks its sprite.
        Look(go, name);
        // A zero size selects a circle of radius 0.3; any other size becomes the box's size.
        if (size == Vector2.zero) go.AddComponent<CircleCollider2D>().radius = 0.3f;
        else go.AddComponent<BoxCollider2D>().size = size;
        // Only one collider was just added, so this lookup finds it and makes it a trigger.
        go.GetComponent<Collider2D>().isTrigger = true;
        return go;
    }

    static SpriteRenderer Look(GameObject go, string name)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        // The sprite is looked up by the name passed in, which is the object's name when called
        // from Piece.
        renderer.sprite = SceneKit.Sprite(name);
        return renderer;
    }

    static ObjectPooler Pool(string name, Transform parent, params GameObject[] prefabs)
    {
        var pool = SceneKit.Add<ObjectPooler>(name, parent);
        pool.prefabs = prefabs;
        // The pool's parent field is set to the pool's own transform.
        pool.parent = pool.transform;
        return pool;
    }
}
