// Scene Scenes.PogoJump in code: what the Unity scene file would hold.
using UnityEngine;

public static class PogoJumpScene
{
    public static void Build()
    {
        GameScreens.Build();
        PogoJumpObjects.Build();
    }
}
