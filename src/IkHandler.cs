/*
 * Applies inverse kinematics to the character's arms and head. With a gun equipped, Update keeps
 * the weapon holder on the right shoulder, eases the look and hand weights toward their aiming
 * targets, and turns the weapon toward a smoothed aim point; OnAnimatorIK then applies those
 * weights. Without a gun, OnAnimatorIK acts only during the Break Neck state: it sets _takingDown
 * and places both hands on the enemy's take-down targets, using weights taken from Animator
 * curves.
 */
using UnityEngine;

public class IkHandler : MonoBehaviour {

	Animator _anim;
	StateManager _states;
	
	public Transform _weaponHolder;
	public Transform _rightShoulder;

	public Transform _overrideLookTarget;

	float _targetWeight;

	public float _lookWeight = 1;
	public float _bodyWeight = .8f;
	public float _headWeight = 1;
	public float _clampWeight = 1;

	public Transform _rightHandIkTarget;
	public float _rightHandIkWeight;
	public Transform _leftHandIkTarget;
	public float _leftHandIkWeight;

	Transform _aimHelper;

	HandleAnimations _localAnimationsHandler;
	InputHandler _localInputHandler;

	void Start () {
		// Creates an empty scene object that serves as a lagging aim point following
		// _states._lookPosition.
		_aimHelper = new GameObject().transform;
		_anim = GetComponent<Animator>();
		_states = GetComponent<StateManager>();
		_localAnimationsHandler = GetComponent<HandleAnimations>();
		_localInputHandler = GetComponent<InputHandler>();
	}	
	void Update(){
	// Code written for IK shoulder manipulation
		if(!_states._gunEquipped || _localAnimationsHandler._currentBaseState.IsName("Break Neck"))
			return;
		
		// The shoulder bone is fetched on the first frame that lacks one, so the holder starts
		// following it on the next frame.
		if(_rightShoulder == null){
			_rightShoulder = _anim.GetBoneTransform(HumanBodyBones.RightShoulder);
		}else{
			_weaponHolder.position = _rightShoulder.position;
		}
		
		if(_states._aiming && !_states._reloading){
		
			Vector3 _dir = _aimHelper.position - transform.position;
			float _angle = Vector3.Angle(transform.forward, _dir);
		
			// The look weight targets 1 only when the aim point is within 90 degrees of the
			// character's forward, so aiming behind the character fades the IK out.
			if(_angle < 90){
				_targetWeight = 1;
			}else{
				_targetWeight = 0;
			}
		}else{
			_targetWeight = 0;
		}
		
		// Weights blend in slowly while aiming (rate 5) and drop quickly otherwise (rate 30).
		float _t = _states._aiming ? 5 : 30;
		_lookWeight = Mathf.Lerp(_lookWeight, _targetWeight, Time.deltaTime * _t);
		_rightHandIkWeight = _lookWeight;
		
		float _lt = _states._aiming ? 1 : 0;

		if(!_states._reloading){
			// An Animator float is subtracted from the left hand's weight, so animations can pull
			// the hand off the weapon; when not aiming the weight is 0 minus that value.
			_leftHandIkWeight = _lt - _anim.GetFloat(AnimatorHashes._leftHandIkWeightHandle);
		}
		else{
			_leftHandIkWeight = 0;
		}
		
		handleShoulderRotation();
		
	}

	void handleShoulderRotation(){
		
		// Moves the aim point a fraction of the way each frame (5 times deltaTime), so the weapon
		// turns smoothly.
		_aimHelper.position = Vector3.Lerp(_aimHelper.position, _states._lookPosition, Time.deltaTime * 5);
		_weaponHolder.LookAt(_aimHelper.position);
		_rightHandIkTarget.parent.LookAt(_aimHelper.position);
	
	}

	void OnAnimatorIK(){

	
		if (!_states._gunEquipped) {

			if (_localAnimationsHandler._currentBaseState.IsName("Break Neck")) {

				_states._takingDown = true;
				float leftHandValue = _anim.GetFloat(AnimatorHashes._leftHandIKWeight);
				float rightHandValue = _anim.GetFloat(AnimatorHashes._rightHandIKWeight);
			
				_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandValue);
				_anim.SetIKPosition (AvatarIKGoal.LeftHand, _localInputHandler._enemyReference._enemyTakeDownLeftHand.position);
			
				_anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftHandValue);
				_anim.SetIKRotation (AvatarIKGoal.LeftHand, _localInputHandler._enemyReference._enemyTakeDownLeftHand.rotation);
			
			
				_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandValue);
				_anim.SetIKPosition (AvatarIKGoal.RightHand, _localInputHandler._enemyReference._enemyTakeDownRightHand.position);
			
				_anim.SetIKRotationWeight(AvatarIKGoal.RightHand, rightHandValue);
				_anim.SetIKRotation (AvatarIKGoal.RightHand, _localInputHandler._enemyReference._enemyTakeDownRightHand.rotation);
			} else {
				_states._takingDown = false;
			}
			return;

		}

		_anim.SetLookAtWeight(_lookWeight, _bodyWeight, _headWeight, _headWeight, _clampWeight);
		
		_anim.SetLookAtPosition(_overrideLookTarget != null ? _overrideLookTarget.position : _states._lookPosition);
		
		
		if (_leftHandIkTarget)
		{ 
			_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, _leftHandIkWeight);
			_anim.SetIKPosition(AvatarIKGoal.LeftHand, _leftHandIkTarget.position);
			
			_anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, _leftHandIkWeight);
			_anim.SetIKRotation(AvatarIKGoal.LeftHand, _leftHandIkTarget.rotation);
		}
		
		if (_rightHandIkTarget)
		{
			_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, _rightHandIkWeight);
			_anim.SetIKPosition(AvatarIKGoal.RightHand, _rightHandIkTarget.position);
			
			_anim.SetIKRotationWeight(AvatarIKGoal.RightHand, _rightHandIkWeight);
			_anim.SetIKRotation(AvatarIKGoal.RightHand, _rightHandIkTarget.rotation);
		}

	
	}



}
