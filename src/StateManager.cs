/*
 * Other scripts read and write these public fields directly, since the class has no logic of its
 * own beyond Awake. Awake publishes the instance statically and caches the sibling audio and
 * animation components. The equipped flags are set by PlayerWeaponManager.stateSetup.
 */
using UnityEngine;

/// <summary>
/// Holds the player's state, which the input, animation, shooting, IK and audio scripts share.
/// </summary>
public class StateManager : MonoBehaviour {

	public bool _onGround;
	public bool _crouching;
	public bool _walk;
	public bool _fighting;
	public bool _reloading;
	public bool _aiming;
	public bool _canRun;
	public bool _takingDown;

	public bool _batEquipped;
	public bool _fistEquipped;
	public bool _gunEquipped;
	public bool _shoot;

	public float _horizontal;
	public float _vertical;
	public Vector3 _lookPosition;
	public Vector3 _lookHitPosition;

	[HideInInspector]
	public CharacterAudioManager _audioManager;
	[HideInInspector]
	public HandleAnimations _handleAnim;

	public static StateManager _instance;

	void Awake () {

		// If several StateManagers wake, the last one to run Awake is the one this field holds.
		_instance = this;
		_audioManager = GetComponent<CharacterAudioManager>();
		_handleAnim = GetComponent<HandleAnimations>();
	}
}
