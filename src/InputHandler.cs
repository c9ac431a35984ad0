using UnityEngine;

/// <summary>
/// The player's input; holds the enemy that a takedown acts on.
/// </summary>
public class InputHandler : MonoBehaviour {

	public Enemy _enemyReference;
}
