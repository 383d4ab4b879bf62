using UnityEngine;

/// <summary>The "Game" scene: the batting match.</summary>
public static class GameScene
{
    public static void Build()
    {
    }
}
