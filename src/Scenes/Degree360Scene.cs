// Scene Scenes.Degree360 in code: what the Unity scene file would hold.
using UnityEngine;

public static class Degree360Scene
{
    public static void Build()
    {
        GameScreens.Build();
        Degree360Objects.Build();
    }
}
