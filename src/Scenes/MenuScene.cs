// Scene 0 (Scenes.Menu) in code: what the Unity scene file would hold.
using UnityEngine;

public static class MenuScene
{
    public static void Build()
    {
    }
}
