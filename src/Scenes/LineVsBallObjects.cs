// PASS THE LINE's own objects in Scenes.LineVsBall: the line (player, snake, head, segment prefab), the platform
// manager with its pools and the platform prefab, the finish line, the camera rig, the warning, the killer rocket,
// and the level data of 12 levels of each type. Layers as LineVsBlocksLayers: circle 8, bar 9, segment 10,
// +N ball 11, finish line 12, star 13, rocket pickup 14, killer rocket 15.
using TMPro;
using UnityEngine;

public static class LineVsBallObjects
{
    const float Lane = 1.5f;
    const float PlatformSize = 8;

    public static void Build()
    {
        Transform prefabs = SceneKit.PrefabHolder("LineVsBallPrefabs");

        SceneKit.Add<LineVsBlocksLayers>("LineVsBlocksLayers");
        LevelData(SceneKit.Add<LineVsBallLevelProperties>("LineVsBallLevelProperties"));
        SceneKit.Add<LineVsBallLevelManager>("LineVsBallLevelManager");

        // The line: the head leads, body segments follow it; the counter rides along with the head.
        var player = SceneKit.Add<LineVsBlocksPlayerController>("Player");
        player.tutorial = player.gameObject.AddComponent<LineVsBlockTutorial>();
        player.snake = player.gameObject.AddComponent<Snake>();
        player.snake.head = Segment("Head", player.transform, true, 0.3f).transform;
        player.snake.head.position = new Vector3(Lane, -3, 0);
        player.snake.container = SceneKit.Object("Body", player.transform).transform;
        player.snake.segmentPrefab = Segment("Segment", prefabs, false, 0.25f);
        player.segmentStatus = SceneKit.Object("SegmentStatus", player.transform).transform;
        player.segmentStatus.position = player.snake.head.position;
        player.noOfSegments = SceneKit.Add<TextMeshPro>("Counter", player.segmentStatus, 0, 0.6f);

        // Platforms and their pools; the manager wakes before its poolers preload.
        var manager = SceneKit.Add<LineVsBlocksPlatformManager>("Platforms");
        manager.platformPooler = Pooler("PlatformPooler", manager.transform, Platform(prefabs));
        var burst = SceneKit.Add<ParticleSystem>("Burst", prefabs);
        manager.particlePooler = Pooler("ParticlePooler", manager.transform, burst.gameObject);
        GameObject finish = Trigger(SceneKit.Object("FinishLine", manager.transform), 12, new Vector2(2 * Lane + 2, 0.2f));
        finish.AddComponent<LineVsBlocksFinishLine>();
        finish.SetActive(false);
        manager.finishLine = finish.transform;

        // Camera rig: the rig follows the head's height, the root tilts, the camera drifts up inside it.
        var rig = SceneKit.Add<LineVsBlocksCameraFollow>("CameraRig");
        rig.root = SceneKit.Object("Root", rig.transform, 0, 3).transform;
        Camera camera = SceneKit.Camera(8);
        camera.transform.SetParent(rig.root, false);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        rig.levelCompleteParticle = SceneKit.Add<ParticleSystem>("LevelCompleteParticle", camera.transform).gameObject;

        var warning = SceneKit.Add<LineVsBlocksWarning>("LineVsBlocksWarning");
        warning.warning = SceneKit.Object("Warning", warning.transform);

        Trigger(SceneKit.Object("KillerRocket", null, -6, 0), 15, 0.4f).AddComponent<LineVsBlocksKillerRocket>();
    }

    static GameObject Segment(string name, Transform parent, bool isHead, float radius)
    {
        GameObject go = Trigger(SceneKit.Object(name, parent), 10, radius);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        var view = go.AddComponent<LineVsBlocksSegmentView>();
        view.isHead = isHead;
        view.spriteRenderer = go.AddComponent<SpriteRenderer>();
        view.spriteRendererRocketMode = SceneKit.Add<SpriteRenderer>("RocketMode", go.transform);
        return go;
    }

    static ObjectPooler Pooler(string name, Transform parent, GameObject prefab)
    {
        var pooler = SceneKit.Add<ObjectPooler>(name, parent);
        pooler.prefabs = new[] { prefab };
        pooler.parent = pooler.transform;
        return pooler;
    }

    // One platform, its pivot at its bottom edge: a circle in the right lane low and one in the left lane high, a
    // line between the lanes beside the high circle, a +N ball in the left lane, a rocket pickup and a star in the right.
    static GameObject Platform(Transform prefabs)
    {
        var view = SceneKit.Add<LineVsBlocksPlatformView>("Platform", prefabs);
        view.size = PlatformSize;
        view.circleObstacles = new[] { Circle("CircleRight", view.transform, Lane, 2), Circle("CircleLeft", view.transform, -Lane, 6) };

        var bar = Trigger(SceneKit.Object("Line", view.transform, 0, 6), 9, new Vector2(0.1f, 3)).AddComponent<LineVsBlocksBarView>();
        bar.spriteRenderer = bar.gameObject.AddComponent<SpriteRenderer>();
        view.barViews = new[] { bar };

        var ball = Trigger(SceneKit.Object("Ball", view.transform, -Lane, 2), 11, 0.35f).AddComponent<LineVsBlocksBallView>();
        ball.circleCollider = ball.GetComponent<CircleCollider2D>();
        ball.spriteRenderer = SceneKit.Add<SpriteRenderer>("Sprite", ball.transform);
        ball.text = SceneKit.Add<TextMeshPro>("Number", ball.transform);
        view.segmentBalls = new[] { ball.gameObject };

        view.rocketMode = Trigger(SceneKit.Object("RocketMode", view.transform, Lane, 4), 14, 0.35f);
        view.rocketMode.SetActive(false);

        var star = Trigger(SceneKit.Object("Star", view.transform, Lane, 7), 13, 0.3f).AddComponent<LineVsBlocksStarView>();
        star.spriteRenderer = SceneKit.Add<SpriteRenderer>("Sprite", SceneKit.Object("Visual", star.transform).transform);
        view.stars = new[] { star.gameObject };
        return view.gameObject;
    }

    // The number stays as the prefab has it where the manager sets none (COLOR SWITCH).
    static LineVsBlocksCircleObstacle Circle(string name, Transform parent, float x, float y)
    {
        var circle = Trigger(SceneKit.Object(name, parent, x, y), 8, 0.45f).AddComponent<LineVsBlocksCircleObstacle>();
        circle.tag = "CircleObstacle";
        circle.spriteRenderer = circle.gameObject.AddComponent<SpriteRenderer>();
        circle.noOfDeductedSegments = SceneKit.Add<TextMeshPro>("Number", circle.transform);
        circle.noOfSegmentsToDeduct = 1;
        circle.noOfDeductedSegments.text = "1";
        return circle;
    }

    static GameObject Trigger(GameObject go, int layer, float radius)
    {
        go.layer = layer;
        var collider = go.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = true;
        return go;
    }

    static GameObject Trigger(GameObject go, int layer, Vector2 size)
    {
        go.layer = layer;
        var collider = go.AddComponent<BoxCollider2D>();
        collider.size = size;
        collider.isTrigger = true;
        return go;
    }

    // Level n of each type: its speed, its segments at the start, and the platforms before the finish line.
    static void LevelData(LineVsBallLevelProperties data)
    {
        for (int i = 0; i < 12; i++)
        {
            data.EasySpeedUp[i] = 4 + 0.25f * i;
            data.EasyDefaultball[i] = 3;
            data.EasyPlatform[i] = 1 + i;

            data.MidSpeedUp[i] = 5 + 0.25f * i;
            data.MidDefaultball[i] = 3 + 2 * i;
            data.MidPlatform[i] = 1 + i;

            data.HardSpeedUp[i] = 4 + 0.25f * i;
            data.HardDefaultball[i] = 3 + i;
            data.HardPlatform[i] = 1 + i;
        }
    }
}
