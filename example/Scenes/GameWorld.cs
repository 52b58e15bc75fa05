using UnityEngine;

public static partial class Scenes
{
	static void GameWorld() { B.Keepers(true); }
}
