// BUMPY WHEEL's own objects in Scenes.Degree360: the turning wheel with
// its four rims, each holding its obstacle boxes (inactive until ThreeSixtyManager.ActiveShape picks the rim), the
// ball, the dead zone, the point, star, rocket and particle pools, and the managers with the level data.
using ThreeSixty;
using TMPro;
using UnityEngine;

public static class Degree360Objects
{
    const float RimRadius = 2.8f;                 // inner side of every rim; obstacle sets show at 2.5 and hide at 3
    /// <summary>
    /// Each rim has 4 boxes × 3 sets × 4 obstacles, so 48 plain blocks, plus 4 blink sets of 4;
    /// Levels sets both the length of each difficulty's level array and the number of spike sets.
    /// </summary>
    const int Boxes = 4, SetsPerBox = 3, ObstaclesPerSet = 4, Levels = 12;
    /// <summary>
    /// With 4 obstacles per set, the offsets are -1.5, -0.5, 0.5 and 1.5 steps, which is -21, -7, 7
    /// and 21 degrees around the middle of the set.
    /// </summary>
    const float ObstacleStep = 14f;               // degrees between the blocks of a set

    /// <summary>
    /// Builds in a fixed order: the camera, then the shared ThreeSixty object that carries the
    /// references, manager, pools and level manager together, then the wheel and its rims, the dead
    /// zone, slots, pools, level data and finally the ball. Fields are wired directly, so later
    /// steps use objects made in earlier ones.
    /// </summary>
    public static void Build()
    {
        Transform prefabs = SceneKit.PrefabHolder("ThreeSixtyPrefabs");

        Camera camera = SceneKit.Camera(6);
        var threeSixtyCamera = camera.gameObject.AddComponent<ThreeSixtyCamera>();
        threeSixtyCamera.mainCamera = camera;
        threeSixtyCamera.mainCameraTransform = camera.transform;

        GameObject systems = SceneKit.Object("ThreeSixty");
        systems.AddComponent<ThreeSixtySetLayerMatrix>();
        var references = systems.AddComponent<ThreeSixtyReferences>();
        references.blinkColors = new[] { new Color(0.08f, 0.88f, 1f), new Color(1f, 0.87f, 0f), new Color(0.88f, 0.07f, 0.51f) };
        references.finalColor = new Color(0.2f, 0.2f, 0.2f);

        // The wheel: a kinematic body turned by ThreeSixtyCircleController. Collision2D reports the body's object,
        // so the wheel is on the BORDER layer like its rims.
        GameObject wheel = SceneKit.Object("Wheel");
        wheel.layer = ThreeSixtyLayers.BORDER;
        var wheelBody = wheel.AddComponent<Rigidbody2D>();
        // A kinematic body moves only when the controller drives it, not under gravity or from
        // collisions.
        wheelBody.isKinematic = true;
        var controller = wheel.AddComponent<ThreeSixtyCircleController>();
        controller.circleRB = wheelBody;
        controller.mainCam = camera;

        var manager = systems.AddComponent<ThreeSixtyManager>();
        manager.bgSprite = SceneKit.Add<SpriteRenderer>("Background");
        manager.bgSprite.sprite = SceneKit.Sprite("Background");
        manager.circle = Rim("Circle", wheel.transform, 0);
        manager.pentagon = Rim("Pentagon", wheel.transform, 5);
        manager.hexagon = Rim("Hexagon", wheel.transform, 6);
        manager.heptagon = Rim("Heptagon", wheel.transform, 7);
        // Only the circle rim's EdgeCollider2D is handed to the controller.
        controller.circleCollider = manager.circle.GetComponent<EdgeCollider2D>();

        GameObject deadZone = SceneKit.Object("DeadZone");
        deadZone.layer = ThreeSixtyLayers.DEAD_BORDER;
        deadZone.AddComponent<EdgeCollider2D>();
        // The 4.5 radius lies outside every rim: the widest polygon corner, the pentagon's, is at
        // 2.8 / cos 36° ≈ 3.46.
        deadZone.AddComponent<CircleEdgeCollider2D>().Radius = 4.5f;
        controller.deadZone = deadZone;

        // Where points, stars and rockets appear: slots on the wheel, inside the rim.
        var slots = new Transform[6];
        // Six slots 60° apart at radius 2, inside the 2.5 obstacle arc: slot 0 is at (2, 0) and
        // slot 1 at (1, 1.73). As children of the wheel, they turn with it.
        for (int i = 0; i < slots.Length; i++)
            slots[i] = SceneKit.Object("PointSlot" + i, wheel.transform, 2f * Mathf.Cos(i * 60 * Mathf.Deg2Rad), 2f * Mathf.Sin(i * 60 * Mathf.Deg2Rad)).transform;

        var pointManager = systems.AddComponent<ThreeSixtyPointManager>();
        pointManager.pointTransforms = slots;
        // Each pool is its own ObjectPooler on the systems object with a single prefab; the point,
        // star and rocket pools get the wheel as parent and preload 4, 1 and 1.
        pointManager.pointPool = Pool(systems, PointPrefab(prefabs), wheel.transform, 4);
        pointManager.starPool = Pool(systems, StarPrefab(prefabs), wheel.transform, 1);
        pointManager.rocketPool = Pool(systems, RocketPrefab(prefabs), wheel.transform, 1);
        var particle = SceneKit.Add<ParticleSystem>("Particle", prefabs);
        // Unlike the pickup pools, the particle pool is given no parent.
        manager.particlePool = Pool(systems, particle.gameObject, null, 2);
        systems.AddComponent<ThreeSixtyRocketManager>();

        var levelManager = systems.AddComponent<ThreeSixtyLevelManager>();
        // Each call builds a new array, so the three difficulties hold equal but separate level
        // data.
        levelManager.easyLevels = LevelData();
        levelManager.mediumLevels = LevelData();
        levelManager.hardLevels = LevelData();
        levelManager.spikeSets = new GameObject[Levels];
        // spikeSets[i] is the set for level i + 1 and is built under the prefab holder;
        // spikeParent is a separate object on the wheel.
        for (int i = 0; i < Levels; i++) levelManager.spikeSets[i] = SpikeSet(prefabs, i);
        levelManager.spikeParent = SceneKit.Object("Spikes", wheel.transform).transform;
        levelManager.levelFinishParticle = SceneKit.Add<ParticleSystem>("LevelFinishParticle").gameObject;
        levelManager.levelFinishParticle.SetActive(false);

        Ball();
    }

    // A rim: an EdgeCollider2D on the BORDER layer (a circle drawn by its script, or a regular polygon whose sides
    // stand RimRadius from the centre), holding the obstacle boxes. Inactive until ActiveShape picks it.
    static GameObject Rim(string name, Transform wheel, int sides)
    {
        GameObject rim = SceneKit.Object(name, wheel);
        rim.layer = ThreeSixtyLayers.BORDER;
        var edge = rim.AddComponent<EdgeCollider2D>();
        // When sides is 0, the rim is a circle: ThreeSixtyCircleEdgeCollider2D supplies the edge's
        // points, 32 of them at RimRadius.
        if (sides == 0)
        {
            var circle = rim.AddComponent<ThreeSixtyCircleEdgeCollider2D>();
            circle.Radius = RimRadius;
            circle.NumPoints = 32;
        }
        else
        {
            // RimRadius is the distance to each side's midpoint, so the corners sit at RimRadius /
            // cos(π/sides); for a hexagon that is 2.8 / 0.866 ≈ 3.23.
            float corner = RimRadius / Mathf.Cos(Mathf.PI / sides);
            // There are sides + 1 points because the last repeats the first: an EdgeCollider2D is
            // an open chain, and the repeated point closes the outline.
            var points = new Vector2[sides + 1];
            for (int i = 0; i <= sides; i++)
                points[i] = new Vector2(Mathf.Cos(2 * Mathf.PI * i / sides), Mathf.Sin(2 * Mathf.PI * i / sides)) * corner;
            edge.points = points;
        }

        GameObject obstacles = SceneKit.Object("Obstacles", rim.transform);
        var obstacleManager = obstacles.AddComponent<ThreeSixtyObstacleManager>();
        obstacleManager.obstacleBox = new ThreeSixtyObstacleBox[Boxes];
        for (int k = 0; k < Boxes; k++)
        {
            GameObject boxObject = SceneKit.Object("Box" + k, obstacles.transform);
            // Boxes sit at 45, 135, 225 and 315 degrees, which leaves the gaps between them at 0,
            // 90, 180 and 270.
            boxObject.transform.localEulerAngles = new Vector3(0, 0, 45 + k * 360f / Boxes);
            var box = boxObject.AddComponent<ThreeSixtyObstacleBox>();
            box.obstacleSet = new ThreeSixtyObstacleSet[SetsPerBox];
            // Each box gets three plain sets, plus a blink set whose obstacles get
            // ThreeSixtyBlinkObstacle.
            for (int j = 0; j < SetsPerBox; j++) box.obstacleSet[j] = ObstacleSet("Set" + j, box, false);
            box.blinkSet = ObstacleSet("BlinkSet", box, true).transform;

            // A trigger 0.3 wide and 2.4 tall sits at x 3 in the box's frame on the LEVEL_FINISH
            // layer, one per box.
            GameObject finish = SceneKit.Object("LevelFinishSet", boxObject.transform, 3, 0);
            finish.layer = ThreeSixtyLayers.LEVEL_FINISH;
            var finishCollider = finish.AddComponent<BoxCollider2D>();
            finishCollider.isTrigger = true;
            finishCollider.size = new Vector2(0.3f, 2.4f);
            box.levelFinishSet = finish.transform;
            obstacleManager.obstacleBox[k] = box;
        }
        rim.SetActive(false);
        return rim;
    }

    // A set of numbered blocks on an arc of radius 2.5 around the wheel's centre (the set itself sits at 2.5).
    static ThreeSixtyObstacleSet ObstacleSet(string name, ThreeSixtyObstacleBox box, bool blink)
    {
        GameObject setObject = SceneKit.Object(name, box.transform, 3, 0);
        var set = setObject.AddComponent<ThreeSixtyObstacleSet>();
        set.obstacleBox = box;
        set.obstacles = new ThreeSixtyObstacle[ObstaclesPerSet];
        for (int i = 0; i < ObstaclesPerSet; i++)
        {
            float angle = (i - (ObstaclesPerSet - 1) / 2f) * ObstacleStep;
            float a = angle * Mathf.Deg2Rad;
            // The -2.5 cancels the set's own offset: with the set at 2.5, obstacle 0 (at -21°)
            // lands 2.5 from the wheel's centre, at (2.33, -0.90) in the box's frame.
            GameObject o = SceneKit.Object("Obstacle" + i, setObject.transform, 2.5f * Mathf.Cos(a) - 2.5f, 2.5f * Mathf.Sin(a));
            o.transform.localEulerAngles = new Vector3(0, 0, angle + 90);   // up points to the centre
            o.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            var obstacle = o.AddComponent<ThreeSixtyObstacle>();
            obstacle.obstacleSet = set;
            obstacle.holder = SceneKit.Object("Holder", o.transform).transform;
            obstacle.obstacleText = SceneKit.Add<TextMeshPro>("Text", obstacle.holder);
            obstacle.textTransform = obstacle.obstacleText.transform;
            obstacle.obstacleSpriteRenderer = SceneKit.Add<SpriteRenderer>("Sprite", obstacle.holder);
            obstacle.obstacleSpriteRenderer.sprite = SceneKit.Sprite("Obstacle");
            GameObject sprite = obstacle.obstacleSpriteRenderer.gameObject;
            sprite.layer = ThreeSixtyLayers.OBSTACLE;
            // The trigger and the ThreeSixtyObstacleCollider sit on the sprite child, on the
            // OBSTACLE layer, not on the obstacle object itself.
            var trigger = sprite.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            trigger.size = new Vector2(1f, 0.5f);
            var hit = sprite.AddComponent<ThreeSixtyObstacleCollider>();
            hit.threeSixtyObstacle = obstacle;
            // Only obstacles in a blink set get a ThreeSixtyBlinkObstacle; the collider references
            // it, and it points back to the obstacle.
            if (blink)
            {
                hit.threeSixtyBlinkObstacle = o.AddComponent<ThreeSixtyBlinkObstacle>();
                hit.threeSixtyBlinkObstacle.obstacle = obstacle;
            }
            set.obstacles[i] = obstacle;
        }
        return set;
    }

    static void Ball()
    {
        GameObject ball = SceneKit.Object("Ball");
        ball.layer = ThreeSixtyLayers.BALL;
        var body = ball.AddComponent<Rigidbody2D>();
        // Half gravity, bounciness 1 and no friction let the ball keep its speed as it bounces off
        // the rims.
        body.gravityScale = 0.5f;
        body.sharedMaterial = new PhysicsMaterial2D("Bouncy") { bounciness = 1, friction = 0 };
        var collider = ball.AddComponent<CircleCollider2D>();
        collider.radius = 0.25f;
        var player = ball.AddComponent<ThreeSixtyPlayer>();
        player.rb = body;
        player.playerCollider = collider;
        player.playerView = SceneKit.Object("View", ball.transform).transform;
        player.playerSpriteHolder = SceneKit.Object("SpriteHolder", player.playerView).transform;
        player.ballRenderer = player.playerSpriteHolder.gameObject.AddComponent<SpriteRenderer>();
        player.noOfSegments = SceneKit.Add<TextMeshPro>("Segments", player.playerView);
    }

    static ObjectPooler Pool(GameObject systems, GameObject prefab, Transform parent, int preload)
    {
        var pool = systems.AddComponent<ObjectPooler>();
        pool.prefabs = new[] { prefab };
        pool.parent = parent;
        pool.noOfPreloadObjects = preload;
        return pool;
    }

    static GameObject PointPrefab(Transform prefabs)
    {
        GameObject go = Pickup("Point", prefabs, ThreeSixtyLayers.POINT);
        var point = go.AddComponent<ThreeSixtyPoint>();
        point.pointSpriteRenderer = SceneKit.Add<SpriteRenderer>("Sprite", go.transform);
        point.pointSpriteRenderer.sprite = SceneKit.Sprite("Point");
        point.text = SceneKit.Add<TextMeshPro>("Text", go.transform);
        return go;
    }

    static GameObject StarPrefab(Transform prefabs)
    {
        GameObject go = SceneKit.Object("Star", prefabs);
        go.layer = ThreeSixtyLayers.STAR;
        var star = go.AddComponent<ThreeSixtyStar>();
        // The star's box trigger and sprite are stored on ThreeSixtyStar, whereas the rocket gets
        // only its component and a sprite on its own object.
        star.boxCollider2D = go.AddComponent<BoxCollider2D>();
        star.boxCollider2D.isTrigger = true;
        star.boxCollider2D.size = new Vector2(0.5f, 0.5f);
        star.spriteRenderer = SceneKit.Add<SpriteRenderer>("Sprite", go.transform);
        star.spriteRenderer.sprite = SceneKit.Sprite("Star");
        return go;
    }

    static GameObject RocketPrefab(Transform prefabs)
    {
        GameObject go = Pickup("Rocket", prefabs, ThreeSixtyLayers.ROCKET);
        go.AddComponent<ThreeSixtyRocket>();
        go.AddComponent<SpriteRenderer>().sprite = SceneKit.Sprite("Rocket");
        return go;
    }

    /// <summary>
    /// Used for the point and rocket prefabs: a circle trigger of radius 0.3 on the given layer;
    /// the star uses a 0.5 box instead.
    /// </summary>
    static GameObject Pickup(string name, Transform prefabs, int layer)
    {
        GameObject go = SceneKit.Object(name, prefabs);
        go.layer = layer;
        var trigger = go.AddComponent<CircleCollider2D>();
        trigger.isTrigger = true;
        trigger.radius = 0.3f;
        return go;
    }

    // Easy levels' spikes: level n has 1 + (n-1)/4 spikes in the gaps between the boxes, away from the bottom.
    static GameObject SpikeSet(Transform prefabs, int index)
    {
        GameObject set = SceneKit.Object("SpikeSet" + (index + 1), prefabs);
        // i runs from 0 to index / 4, so sets 0–3 get 1 spike, 4–7 get 2 and 8–11 get 3; set 5
        // (level 6) has spikes at (2.55, 0) and (0, 2.55).
        for (int i = 0; i <= index / 4; i++)
        {
            float a = i * 90 * Mathf.Deg2Rad;
            GameObject spike = SceneKit.Object("Spike" + i, set.transform, 2.55f * Mathf.Cos(a), 2.55f * Mathf.Sin(a));
            spike.layer = ThreeSixtyLayers.SPIKE;
            // Each spike is turned by its own angle: 0, 90 or 180 degrees.
            spike.transform.localEulerAngles = new Vector3(0, 0, i * 90);
            var trigger = spike.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            trigger.size = new Vector2(0.4f, 0.4f);
            spike.AddComponent<SpriteRenderer>().sprite = SceneKit.Sprite("Spike");
        }
        return set;
    }

    // Twelve levels of one type: the four rims in turn; level n's target score is n.
    static ThreeSixtyLevel[] LevelData()
    {
        var levels = new ThreeSixtyLevel[Levels];
        for (int i = 0; i < Levels; i++)
            levels[i] = new ThreeSixtyLevel { shapeType = (ShapeType)(i % 4), targetScore = i + 1 };
        return levels;
    }
}
