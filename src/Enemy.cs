using UnityEngine;

/// <summary>
/// A guard; its hands are where the player's hands go during a takedown.
/// </summary>
public class Enemy : MonoBehaviour {

	public Transform _enemyTakeDownLeftHand;
	public Transform _enemyTakeDownRightHand;
}
