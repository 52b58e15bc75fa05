/*
 * Destroys the game object it is attached to whenever DestroyGO is called.
 */
using UnityEngine;

public class GameObjectDestroyer : MonoBehaviour {
	
	public void DestroyGO()
	{
		DestroyObject(gameObject);
	}
	
}
