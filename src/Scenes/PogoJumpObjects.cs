// DIP DOP's own objects in Scenes.PogoJump (on top of the shared screens): layers, camera rig, the player with its
// view and collider, the controller and the spring, the platform pools and their prefabs, the finish and rest
// platforms and the level data. World units: the floor is y = 0 (a bar's top; the ball's root comes back to it),
// the ball's radius is 0.3, the camera shows x -1.6..4 around the player and the player starts at x 2.
using TMPro;
using UnityEngine;

public static class PogoJumpObjects
{
    /// <summary>
    /// These are layer indices and must stay within Unity's 0..31. Bar also feeds the raycast mask
    /// below.
    /// </summary>
    const int Bar = 9, Player = 10, PlayerBall = 11, Line = 12, Star = 13, Spike = 14, FinishLine = 15, RocketMode = 16, RestPlatform = 17;
    const DipDopBarObstacleType Normal = DipDopBarObstacleType.Normal, Lower = DipDopBarObstacleType.Lower;

    public static void Build()
    {
        SceneKit.Add<DipDopLayers>("DipDopLayers");

        // The player (a scene root, as the spring jump writes world positions into localPosition): the root moves
        // right, PlayerRoot bounces, PlayerMiddle is where the ray down to the bars starts.
        var view = SceneKit.Add<DipDopPlayerViews>("Player", null, 2, 0);
        view.playerTransform = view.transform;
        view.playerRoot = SceneKit.Object("PlayerRoot", view.transform).transform;
        // The ray starts 0.05 above the root, just above the floor line it is meant to find.
        view.playerMiddle = SceneKit.Object("PlayerMiddle", view.playerRoot, 0, 0.05f).transform;
        // The holder is raised by the ball's radius, 0.3, so the ball's bottom touches y 0 when
        // the root is on the floor.
        view.playerSpriteHolder = SceneKit.Object("PlayerSpriteHolder", view.playerRoot, 0, 0.3f).transform;
        view.trailRenderer = view.playerSpriteHolder.gameObject.AddComponent<TrailRenderer>();
        view.playerRenderer = Look(SceneKit.Object("PlayerSprite", view.playerSpriteHolder), "Ball");
        view.playerShake = view.playerRenderer.gameObject.AddComponent<Animator>();
        view.playerRotateScript = view.playerRenderer.gameObject.AddComponent<RotateZ>();
        view.playerRotateScript.rotateSpeed = -360;
        // The collider is centred at 0.3 with radius 0.3, so it spans 0..0.6, the same as the
        // sprite.
        GameObject ballCollider = SceneKit.Object("PlayerCollider", view.playerRoot, 0, 0.3f);
        ballCollider.layer = Player;
        // Unity reports trigger contacts only when one of the two colliders has a Rigidbody2D.
        // None of the lines, stars, balls or spikes has one, so this kinematic body is what lets
        // them register.
        ballCollider.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var circle = ballCollider.AddComponent<CircleCollider2D>();
        circle.isTrigger = true;
        circle.radius = 0.3f;
        ballCollider.AddComponent<DipDopPlayerCollider>();
        // Segments sits under the holder, not under PlayerSprite, so it follows the ball without
        // turning with RotateZ.
        var segments = SceneKit.Add<TextMeshPro>("Segments", view.playerSpriteHolder);
        view.playerSegmentStatus = segments.gameObject;

        // The controller and the spring jump sit apart from the player view and the spring: both are switched off
        // (the view at death, the spring in Awake) while their coroutine and Start still have to run.
        var spring = SceneKit.Add<DipDopSpringView>("Spring", null, 4, 0.2f);
        spring.spring = spring.transform;
        spring.springRenderer = Look(SceneKit.Object("SpringSprite", spring.transform), "Spring");
        spring.springShake = spring.springRenderer.gameObject.AddComponent<Animator>();
        spring.springTop = SceneKit.Object("SpringTop", spring.transform, 0, 0.4f).transform;
        var controller = SceneKit.Add<DipDopPlayerController>("PlayerController");
        controller.playerView = view;
        controller.noOfSegments = segments;
        // 1 << 9 = 512, a mask holding only the Bar layer.
        controller.barLayer = 1 << Bar;
        controller.springJump = controller.gameObject.AddComponent<DipDopSpringJump>();
        controller.springJump.playerController = controller;
        controller.springJump.springView = spring;

        // The camera rig follows the player's x; the camera is its child 0.
        var rig = SceneKit.Add<DipDopCamera>("CameraRig");
        Camera camera = SceneKit.Camera();
        camera.transform.SetParent(rig.transform, false);
        // The view is x -1.6..4, whose centre is 1.2, hence the 1.21 offset. z -10 keeps the
        // camera in front of the sprites at z 0.
        camera.transform.localPosition = new Vector3(1.21f, 1.5f, -10);
        rig.target = view.transform;
        rig.mainCamTransfrom = camera.transform;
        rig.levelCompleteParticle = SceneKit.Add<ParticleSystem>("LevelCompleteParticle", rig.transform).gameObject;
        // The level-complete particle stays hidden until it is switched on.
        rig.levelCompleteParticle.SetActive(false);

        // Prefab assets: the platforms of endless play and of each level type, and the hit particle.
        Transform prefabs = SceneKit.PrefabHolder("DipDopPrefabs");
        var platforms = SceneKit.Add<DipDopPlatformController>("PlatformController");
        platforms.lastXPosition = new Vector3(5, 0, 0);
        platforms.disableColor = new Color(0.36f, 0.36f, 0.36f, 1);
        Transform pool = SceneKit.Object("Platforms").transform;
        // The pools preload 3, 3, 1, 1, 1 and 1. The spring pool holds four variants, and the
        // stair and perfect-landing pools two each.
        platforms.normalPlatformPooler = Pool("NormalPlatforms", pool, 3, EndlessPlatform(prefabs));
        platforms.normalPlatformPooler_spike = Pool("SpikePlatforms", pool, 3, EndlessSpikePlatform(prefabs));
        platforms.springPlatformPooler = Pool("SpringPlatforms", pool, 1, SpringPlatforms(prefabs));
        platforms.stairPlatformPooler = Pool("StairPlatforms", pool, 1, StairPlatforms(prefabs));
        platforms.perfectLandingPlatformPooler = Pool("PerfectLandingPlatforms", pool, 1, PerfectLandingPlatforms(prefabs));
        platforms.particlePooler = Pool("Particles", pool, 1, SceneKit.Add<ParticleSystem>("HitParticle", prefabs).gameObject);

        // The finish: a tall finish line the ball crosses; no bars, so nothing numbered waits behind it.
        var finish = Platform("FinishPlatform", null, DipDopPlatformType.Finish, 4);
        Transform components = SceneKit.Object("Components", finish.transform).transform;
        // The box is 0.2 x 4 centred at y 1.5, so it spans y -0.5..3.5, above the highest star at
        // 3.2.
        Trigger(Piece("FinishLine", components, 0.5f, 1.5f, "FinishLine", FinishLine), new Vector2(0.2f, 4));
        finish.gameObject.AddComponent<DipDopFinishPlatform>().components = components;
        platforms.finishPlatform = finish.gameObject;
        platforms.restPlatformSpringLevel = Rest("RestPlatformSpringLevel");
        platforms.restPlatformStairLevel = Rest("RestPlatformStairLevel");

        var levels = SceneKit.Add<DipDopLevelManager>("DipDopLevelManager");
        // Each pair is a count followed by a serial whose digit count equals that count (3, 124;
        // 9, 124134241). Digits stay within the variants: 1..4 for springs, 1..2 for stairs and
        // perfect landing.
        levels.easyLevels = Levels(3, 124, 3, 134, 4, 1241, 4, 1342, 5, 12431, 5, 13424, 6, 124134, 6, 134124, 7, 1241342,
            7, 1342412, 8, 12413424, 9, 124134241);
        levels.mediumLevels = Levels(1, 1, 2, 12, 2, 21, 3, 112, 3, 121, 3, 212, 4, 1212, 4, 2121, 4, 1122, 5, 12121, 5, 21212,
            6, 121212);
        levels.hardLevels = Levels(2, 21, 2, 11, 3, 121, 3, 212, 3, 122, 4, 1212, 4, 2121, 4, 1221, 5, 12121, 5, 21212,
            6, 121212, 6, 212121);
    }

    static DipDopLevel[] Levels(params long[] pairs)
    {
        var levels = new DipDopLevel[pairs.Length / 2];
        // An odd trailing value is dropped by pairs.Length / 2.
        for (int i = 0; i < levels.Length; i++) levels[i] = new DipDopLevel { numberOfPlatform = (int)pairs[2 * i], platformSerial = pairs[2 * i + 1] };
        return levels;
    }

    // ---- endless: flat rows of bars at the floor, one gap with a line; the spike kind has safe (Lower) bars ----
    static GameObject EndlessPlatform(Transform prefabs)
    {
        DipDopPlatformView p = Platform("NormalPlatform", prefabs, DipDopPlatformType.Normal, 6);
        // Bars cover 0..4 and 5..6. The 0.4 line at 4.5 spans 4.3..4.7, leaving 0.3 clear on each
        // side.
        p.barObstacles = new[] { BarAt(p, 0.5f, 0, 1, Normal), BarAt(p, 1.5f, 0, 1, Normal), BarAt(p, 2.5f, 0, 1, Normal),
            BarAt(p, 3.5f, 0, 1, Normal), BarAt(p, 5.5f, 0, 1, Normal) };
        LineAt(p, 4.5f, 0.4f);
        p.segmentBalls = new[] { BallAt(p, 5.5f, 0.7f) };
        p.stars = new[] { StarAt(p, 0, 2.3f) };
        p.rocketMode = Trigger(Piece("Rocket", p.transform, 2, 0.8f, "Rocket", RocketMode), new Vector2(0.5f, 0.5f));
        return p.gameObject;
    }

    static GameObject EndlessSpikePlatform(Transform prefabs)
    {
        DipDopPlatformView p = Platform("SpikePlatform", prefabs, DipDopPlatformType.Spike, 6);
        p.barObstacles = new DipDopBarObstacle[6];
        // Six Lower bars cover 0..6 with no gap, so there is no line.
        for (int i = 0; i < 6; i++) p.barObstacles[i] = BarAt(p, 0.5f + i, 0, 1, Lower);
        DipDopSpikeSet set = SpikeSet(p.transform, 0, 0.3f, 1.5f, 4.5f);
        var move = set.gameObject.AddComponent<DipDopMoveX>();
        move.spikeSet = set;
        move.endValue = 0.8f;
        move.duration = 1;
        p.segmentBalls = new[] { BallAt(p, 3, 1.9f) };
        p.stars = new[] { StarAt(p, 0, 2.3f) };
        p.rocketMode = Trigger(Piece("Rocket", p.transform, 2, 0.8f, "Rocket", RocketMode), new Vector2(0.5f, 0.5f));
        return p.gameObject;
    }

    // ---- Easy, SPRING JUMP: pillars 0.8 wide whose tops are the floor, lines in the gaps between ----
    // 1: a safe pillar (Lower on a Spike platform); 2: a lone Normal pillar, whose number is always at or above the
    // count (jump over it); 3: two Normal pillars, one safe and one not; 4: a safe pillar with a ball over its gap.
    static GameObject[] SpringPlatforms(Transform prefabs)
    {
        var platforms = new GameObject[4];
        for (int k = 0; k < 4; k++)
        {
            DipDopPlatformView p = Platform("Spring" + (k + 1), prefabs, k == 0 || k == 3 ? DipDopPlatformType.Spike : DipDopPlatformType.Normal, k == 2 ? 3 : 1.5f);
            // A pillar at 1.1 spans 0.7..1.5. The 0.1 line at 0.35 spans 0.3..0.4, leaving 0.3
            // clear. In variant 3, the line at 1.85 and the pillar at 2.2..3.0 keep the same 0.3.
            p.barObstacles = k == 2 ? new[] { BarAt(p, 1.1f, 0, 0.8f, Normal), BarAt(p, 2.6f, 0, 0.8f, Normal) }
                : new[] { BarAt(p, 1.1f, 0, 0.8f, k == 1 ? Normal : Lower) };
            LineAt(p, 0.35f, 0.1f);
            if (k == 2) LineAt(p, 1.85f, 0.1f);
            if (k >= 2) p.segmentBalls = new[] { BallAt(p, k == 2 ? 1.85f : 0.35f, 2) };
            p.stars = new[] { StarAt(p, 1.1f, 3.2f) };
            platforms[k] = p.gameObject;
        }
        return platforms;
    }

    // ---- Medium, STAIRS: four steps of 2 going down (tops 1.5, 1, 0.5, 0) and a spike set high at the right,
    // which the first stair of a level goes without. 2 has a line instead of its third step. ----
    static GameObject[] StairPlatforms(Transform prefabs)
    {
        var stairs = new GameObject[2];
        for (int k = 0; k < 2; k++)
        {
            DipDopPlatformView p = Platform("Stair" + (k + 1), prefabs, DipDopPlatformType.Spike, 8);
            p.barObstacles = k == 0
                ? new[] { BarAt(p, 1, 1.5f, 2, Lower), BarAt(p, 3, 1, 2, Lower), BarAt(p, 5, 0.5f, 2, Lower), BarAt(p, 7, 0, 2, Lower) }
                : new[] { BarAt(p, 1, 1.5f, 2, Lower), BarAt(p, 3, 1, 2, Lower), BarAt(p, 7, 0, 2, Lower) };
            // Bars span 2..4 and 6..8. The 1.4 line at 5 spans 4.3..5.7, leaving 0.3 clear.
            if (k == 1) LineAt(p, 5, 1.4f);
            p.segmentBalls = new[] { BallAt(p, 3.5f, 2.8f) };
            p.stars = new[] { StarAt(p, 6, 2.6f) };
            DipDopSpikeSet set = SpikeSet(p.transform, 7.5f, 3.32f, 0);
            p.gameObject.AddComponent<DipDopDisableSpike>().spike = set.gameObject;
            p.gameObject.AddComponent<DipDopStairPlatformRightSpikeSetPosition>().spikeSet = set.gameObject;
            stairs[k] = p.gameObject;
        }
        return stairs;
    }

    // ---- Hard, PERFECT LANDING: a bounce covers 6; dive to land on the bars, the lines between end the level ----
    // 1: bars at 0..2 and 4..6; 2: one bar at 1.5..4.5 with a spike on its left end.
    static GameObject[] PerfectLandingPlatforms(Transform prefabs)
    {
        // "two" has two bars and is PerfectLanding1. The return order keeps it first in the pool.
        DipDopPlatformView two = Platform("PerfectLanding1", prefabs, DipDopPlatformType.Normal, 6);
        two.barObstacles = new[] { BarAt(two, 1, 0, 2, Normal), BarAt(two, 5, 0, 2, Normal) };
        // The 1.4 line at 3 spans 2.3..3.7, leaving 0.3 clear of the bars at 2 and 4.
        LineAt(two, 3, 1.4f);
        two.segmentBalls = new GameObject[0];
        two.stars = new[] { StarAt(two, 3, 2.3f) };

        DipDopPlatformView one = Platform("PerfectLanding2", prefabs, DipDopPlatformType.Normal, 6);
        one.barObstacles = new[] { BarAt(one, 3, 0, 3, Normal) };
        // The lines span 0.3..1.2 and 4.8..5.7, leaving 0.3 clear of the bar at 1.5..4.5.
        LineAt(one, 0.75f, 0.9f);
        LineAt(one, 5.25f, 0.9f);
        SpikeSet(one.transform, 2, 0.3f, 0);
        one.segmentBalls = new GameObject[0];
        one.stars = new[] { StarAt(one, 3, 2.3f) };
        return new[] { two.gameObject, one.gameObject };
    }

    // ---- the pieces ----
    static DipDopPlatformView Platform(string name, Transform parent, DipDopPlatformType type, float size)
    {
        var p = SceneKit.Add<DipDopPlatformView>(name, parent);
        p.platformType = type;
        p.size = size;
        // Right marks the platform's right end at x = size.
        p.right = SceneKit.Object("Right", p.transform, size, 0).transform;
        // These start empty rather than null, so the finish and any platform without bars, balls
        // or stars still hold arrays.
        p.barObstacles = new DipDopBarObstacle[0];
        p.segmentBalls = new GameObject[0];
        p.stars = new GameObject[0];
        return p;
    }

    // A bar whose top is at y: its collider (layer 9) is a direct child, as the landing reads the bar from the
    // collider's parent; the bar the hit squashes carries the three sprites.
    static DipDopBarObstacle BarAt(DipDopPlatformView p, float x, float y, float width, DipDopBarObstacleType type)
    {
        var obstacle = SceneKit.Add<DipDopBarObstacle>("Bar", p.transform, x, y);
        obstacle.barObstacleType = type;
        obstacle.bar = SceneKit.Object("BarSprites", obstacle.transform);
        // The three sprites sit at -width/3, 0 and width/3. For a width of 1 that is about -0.33,
        // 0 and 0.33.
        obstacle.spriteRenderers = new[] { Look(SceneKit.Object("Left", obstacle.bar.transform, -width / 3), "Bar"),
            Look(SceneKit.Object("Middle", obstacle.bar.transform), "Bar"), Look(SceneKit.Object("Right", obstacle.bar.transform, width / 3), "Bar") };
        GameObject collider = SceneKit.Object("Collider", obstacle.transform);
        collider.layer = Bar;
        var box = collider.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, 0.3f);
        // A 0.3-high box offset by -0.15 spans y -0.3..0, so its top is the bar's y.
        box.offset = new Vector2(0, -0.15f);
        obstacle.noOfDeductedSegments = SceneKit.Add<TextMeshPro>("Number", obstacle.transform, 0, -0.15f);
        return obstacle;
    }

    // A line in a gap, standing 0.25 above the floor and 0.3 or more clear of the bars: the ball that comes down in
    // the gap touches it, one landing on a bar's end does not.
    static void LineAt(DipDopPlatformView p, float x, float width)
    {
        GameObject go = Piece("Line", p.transform, x, -0.25f, null, Line);
        var line = go.AddComponent<DipDopLineView>();
        line.bar_up = Look(SceneKit.Object("Up", go.transform, 0, 0.2f), "Line");
        line.bar_middle = Look(SceneKit.Object("Middle", go.transform), "Line");
        line.bar_down = Look(SceneKit.Object("Down", go.transform, 0, -0.2f), "Line");
        // A 1-high box centred at -0.25 spans -0.75..0.25, which gives the 0.25 above the floor.
        Trigger(go, new Vector2(width, 1));
    }

    static GameObject BallAt(DipDopPlatformView p, float x, float y)
    {
        GameObject go = Piece("SegmentBall", p.transform, x, y, null, PlayerBall);
        var ball = go.AddComponent<DipDopBallView>();
        ball.spriteRenderer = Look(SceneKit.Object("Sprite", go.transform), "SegmentBall");
        ball.text = SceneKit.Add<TextMeshPro>("Point", go.transform);
        ball.circleCollider = go.AddComponent<CircleCollider2D>();
        ball.circleCollider.isTrigger = true;
        // Radius 0.3, the same as the player's ball.
        ball.circleCollider.radius = 0.3f;
        return go;
    }

    static GameObject StarAt(DipDopPlatformView p, float x, float y)
    {
        GameObject go = Piece("Star", p.transform, x, y, null, Star);
        var star = go.AddComponent<DipDopStarView>();
        star.starRendererTransform = SceneKit.Object("Sprite", go.transform).transform;
        star.starRenderer = Look(star.starRendererTransform.gameObject, "Star");
        star.boxCollider = Trigger(go, new Vector2(0.5f, 0.5f)).GetComponent<BoxCollider2D>();
        return go;
    }

    // A set of spikes (one of them on at a time), each spike a trigger whose child 0 rolls.
    static DipDopSpikeSet SpikeSet(Transform parent, float x, float y, params float[] spikeXs)
    {
        var set = SceneKit.Add<DipDopSpikeSet>("SpikeSet", parent, x, y);
        set.spikes = new GameObject[spikeXs.Length];
        for (int i = 0; i < spikeXs.Length; i++)
        {
            GameObject spike = Piece("Spike", set.transform, spikeXs[i], 0, null, Spike);
            var c = spike.AddComponent<CircleCollider2D>();
            c.isTrigger = true;
            c.radius = 0.25f;
            // The sprite is the spike's first child, so it is child 0. Only the sprite turns, not
            // the collider.
            Look(SceneKit.Object("Sprite", spike.transform), "Spike").gameObject.AddComponent<RotateZ>().rotateSpeed = 180;
            set.spikes[i] = spike;
        }
        return set;
    }

    static GameObject Rest(string name)
    {
        GameObject go = Piece(name, null, 0, 0, null, RestPlatform);
        var rest = go.AddComponent<DipDopRestPlatform>();
        rest.bar_up = Look(SceneKit.Object("Up", go.transform, -1), "Bar");
        rest.bar_mid = Look(SceneKit.Object("Middle", go.transform), "Bar");
        rest.bar_down = Look(SceneKit.Object("Down", go.transform, 1), "Bar");
        // The 3-wide box covers the sprites at -1, 0 and 1. With the -0.1 offset, it spans y
        // -0.25..0.05.
        var box = Trigger(go, new Vector2(3, 0.3f)).GetComponent<BoxCollider2D>();
        box.offset = new Vector2(0, -0.1f);
        return go;
    }

    static ObjectPooler Pool(string name, Transform parent, int preload, params GameObject[] prefabs)
    {
        // The pooler itself is a scene root. Its pooled objects go under parent.
        var pooler = SceneKit.Add<ObjectPooler>(name);
        pooler.prefabs = prefabs;
        pooler.parent = parent;
        pooler.noOfPreloadObjects = preload;
        return pooler;
    }

    static GameObject Piece(string name, Transform parent, float x, float y, string sprite, int layer)
    {
        GameObject go = SceneKit.Object(name, parent, x, y);
        go.layer = layer;
        if (sprite != null) Look(go, sprite);
        return go;
    }

    static GameObject Trigger(GameObject go, Vector2 size)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        return go;
    }

    static SpriteRenderer Look(GameObject go, string sprite)
    {
        // Unity allows one renderer per object, so each object gets Look only once.
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = SceneKit.Sprite(sprite);
        return renderer;
    }
}
