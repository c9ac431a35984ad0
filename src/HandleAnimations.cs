/*
 * Drives the character's Animator from StateManager every frame. It reads combat and reload status
 * back from the Animator into the state flags, and pushes crouch and aim flags and movement blend
 * values into the Animator. It also exposes reload and attack triggers to other components through
 * a static instance.
 */
using UnityEngine;

public class HandleAnimations : MonoBehaviour {

	Animator _anim;
	StateManager _states;
	Vector3 _lookDirection;
	

	InputHandler _localInputHandle;

	[HideInInspector]
	public AnimatorStateInfo _currentBaseState;
	public static HandleAnimations _instance;

	// Use this for initialization
	void Start () {

		setClassInstance();

		_states = GetComponent<StateManager>();
		setupAnimator();
	}
	
	// Update is called once per frame
	void Update () {

		_currentBaseState = _anim.GetCurrentAnimatorStateInfo(0);

		AnimatorStateInfo _newInfo = _anim.GetCurrentAnimatorStateInfo(3);

		// The character counts as fighting while layer 3 is in state 1, 2 or 3.
		if (_newInfo.IsName("1") || _newInfo.IsName("2") || _newInfo.IsName("3")) {
			_states._fighting = true;
		} else {
			_states._fighting = false;
		}

		handleCrouching();

		_states._reloading = _anim.GetBool(AnimatorHashes._reloading);

		_anim.SetBool(AnimatorHashes._aim,_states._aiming);


		// When the character cannot run, both axes feed the blend tree with 0.1 s damping. When it
		// can run, only forward is set: 0.5 when walking or aiming and 1 otherwise, as long as
		// there is any input. Nothing is set during a fight.
		if (!_states._canRun) {
			_anim.SetFloat(AnimatorHashes._forward, _states._vertical, .1f, Time.deltaTime);
			_anim.SetFloat(AnimatorHashes._sideways, _states._horizontal, .1f, Time.deltaTime);
		} else {

			if(_states._fighting)
				return;
			
			float _m = Mathf.Abs(_states._horizontal) + Mathf.Abs(_states._vertical);
			_m = _m>0?(_states._walk || _states._aiming)?.5f:1f:_m;
			_anim.SetFloat(AnimatorHashes._forward, _m, .1f, Time.deltaTime);

		}


	}

	void setupAnimator () {
		_anim = GetComponent<Animator>();
	}



	public void startReload(){

		if (!_states._reloading) {

			_anim.SetTrigger(AnimatorHashes._reload);
			_states._audioManager.playEffect(CharacterAudioManager.Effects.ReloadGun);


		}

	}

	public void handleWeapons(){
	
		if (_states._crouching || _states._takingDown)
			return;
	
		if (_states._batEquipped) {

			_anim.SetTrigger(AnimatorHashes._batCombo);
		
		} else if (_states._fistEquipped) {


			_anim.SetTrigger(AnimatorHashes._punchCombo);
		
		}
	}


	public void handleCrouching(){

		// Writes the bool only when it differs from the Animator's current value.
		if (_states._crouching && ! _anim.GetBool(AnimatorHashes._crouching)) {
			
			_anim.SetBool(AnimatorHashes._crouching,_states._crouching);
			
		} else if (!_states._crouching && _anim.GetBool(AnimatorHashes._crouching)) {
			
			_anim.SetBool(AnimatorHashes._crouching,_states._crouching);
			
		}
	}

	void setClassInstance(){
	
		_instance = this;
	}

}
