/*
 * Plays the character's sounds through four audio sources: gun effects picked by enum index, punch
 * and neck-break clips, random hit clips, and footsteps. Footsteps depend on footStepsSoundManager
 * being called repeatedly. Each call advances a shared counter, and a step plays once the counter
 * reaches the threshold for the movement state read from StateManager.
 */
using UnityEngine;

public class CharacterAudioManager : MonoBehaviour {

	/// <summary>
	/// Values index _audioShots, so its clips must follow this order; Shoot is index 3.
	/// </summary>
	public enum Effects{Empty_Gun,ReloadGun,Aim,Shoot};
	
	[SerializeField]AudioClip[] _audioShots;
	[SerializeField]AudioClip[] _playerFootStepClips;
	[SerializeField]AudioClip[] _hitClips;

	[SerializeField] float _crochingSoundThreshold;
	[SerializeField] float _walkingSoundThreshold;
	[SerializeField] float _runningThreshold;
	[SerializeField] AudioClip _punchSound;
	[SerializeField] AudioClip _neckBreakAudioClip;

	public AudioSource _generalAudioSource;
	public AudioSource _shootingAudioSource;
	public AudioSource _footStepsAudioSource;
	public AudioSource _animatorAudioSource;

	[HideInInspector]
	public bool _aimingAudioPlayed;






	public static AudioSource _playAnimatorAudioSourceInstance;

	StateManager _localStates;

	float _localLengthCount;
	int _localFootStepIndex;


	void Start () {

		_playAnimatorAudioSourceInstance = _animatorAudioSource;
		_localStates = GetComponent<StateManager>();

	}

	public void playGunSound(){

		_shootingAudioSource.PlayOneShot(_audioShots[(int)Effects.Shoot]);
	}



	public void playEffect(Effects _effect){
		
		_generalAudioSource.PlayOneShot(_audioShots[(int)_effect]);
	}

	public void PlaySound(int _val)
	{ 
		if (_val > 0) {
			_animatorAudioSource.PlayOneShot(_punchSound); 
		}
	}

	public void footStepsSoundManager(){
		
		// Grows by a fixed 0.01 per call, not by elapsed time; a threshold of 0.3 plays a step
		// every 30 calls.
		_localLengthCount += 0.01f;

		if (_localStates._onGround) {

			if (_localStates._crouching) {
			
				playFootStepSound(_crochingSoundThreshold);
			
			}
			else if(_localStates._walk){

				playFootStepSound(_walkingSoundThreshold);
			}
			else{

				playFootStepSound(_runningThreshold);
			}
		}
	}


	void playFootStepSound(float _soundThreshold){
		if (_localLengthCount >= _soundThreshold) {
			
			_footStepsAudioSource.PlayOneShot(_playerFootStepClips[_localFootStepIndex]);

			// Wraps to 0 after the last clip; with three clips the index runs 0, 1, 2, 0.
			_localFootStepIndex = _localFootStepIndex + 1 >= _playerFootStepClips.Length?0:_localFootStepIndex+1;

			_localLengthCount = 0;
		}
	}

	public void NeckBreak(){
		
		_generalAudioSource.PlayOneShot(_neckBreakAudioClip);
	}

	public void playHitClips(){

		_generalAudioSource.PlayOneShot(_hitClips[Random.Range(0,_hitClips.Length)]);
	}
}
