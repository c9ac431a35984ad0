using UnityEngine;

/// <summary>
/// Keeps the player's weapon type and sets the player's equipped flags to match it.
/// </summary>
public class PlayerWeaponManager : MonoBehaviour {

	public enum WeaponType{Fist,Bat,Gun};

	public WeaponType _playerWeaponType;
	public static PlayerWeaponManager _instance;

	void Awake () {

		_instance = this;
	}

	void Start () {

		stateSetup(_playerWeaponType);
	}

	public void stateSetup(WeaponType _type){

		StateManager _states = GetComponent<StateManager>();
		_states._fistEquipped = _type == WeaponType.Fist;
		_states._batEquipped = _type == WeaponType.Bat;
		_states._gunEquipped = _type == WeaponType.Gun;
	}
}
