// Scene Scenes.LineVsBall in code: what the Unity scene file would hold.
using UnityEngine;

public static class LineVsBallScene
{
    public static void Build()
    {
        GameScreens.Build();
        LineVsBallObjects.Build();
    }
}
