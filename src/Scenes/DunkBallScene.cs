// Scene Scenes.DunkBall in code: what the Unity scene file would hold.
using UnityEngine;

public static class DunkBallScene
{
    public static void Build()
    {
        // The shared screens are built first, then DunkBall's own objects on top of them.
        GameScreens.Build();
        DunkBallObjects.Build();
    }
}
