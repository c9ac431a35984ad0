/*
 * Fires the equipped gun in fixed updates while StateManager's shoot flag holds, at most once per
 * _fireRate seconds. Bullets come from the first pool, and the weapon's shoot animation is driven
 * alongside each shot.
 */
using UnityEngine;

public class HandleShooting : MonoBehaviour {

	[SerializeField] Animator _pistolAnimator;

	public int _currentBullts = 30;
	public int _magzineSize = 30;

	[SerializeField]  bool _autoShoot;
	StateManager _states;

	public Animator _weaponAnimator;

	public float _fireRate;
	public Transform _bulletSpawnPoint;
	public ParticleSystem _muzzleParticle;
	public GameObject _casingPrefab;

	bool _shoot;
	bool _dontShoot;
	bool _emptyGun;
	float _timer;
	Pool _bulletsPool;
	bool _shot;

	void Start () {
		_states = GetComponent<StateManager>();
		_currentBullts = _magzineSize;
		_bulletsPool = PoolInstanceManager._poolReferences[0];
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(!_states._gunEquipped)
			return;

		_shoot = _states._shoot;

		if (_shoot) {

			if (_timer <= 0) {
				_weaponAnimator.SetBool(AnimatorHashes._shoot,false);

				if(_currentBullts > 0){
					_emptyGun = false;
					_states._audioManager.playGunSound();
					_muzzleParticle.Play(true);
					_pistolAnimator.SetTrigger(AnimatorHashes._shoot);
					shoot();
					_shot = true;
					_currentBullts--;
				}
				else if(_emptyGun){

					_states._handleAnim.startReload();
					_currentBullts = _magzineSize;
				}
				else{
					_states._audioManager.playEffect(CharacterAudioManager.Effects.Empty_Gun);
					_emptyGun = true;
				}

				_timer = _fireRate;

			} else {
				// After a shot, the weapon animator's shoot bool is set true for one fixed step
				// and then cleared.
				if(_shot){
					_weaponAnimator.SetBool(AnimatorHashes._shoot,true);
					_shot = false;
				}
				else{
					_weaponAnimator.SetBool(AnimatorHashes._shoot,false);
				}
				_timer -= Time.deltaTime;
			}
		
		} else {
			// A negative timer lets the next press fire on its first fixed update.
			_timer = -1;
			_weaponAnimator.SetBool(AnimatorHashes._shoot,false);
		}
	}

	void shoot(){
		_bulletsPool.firePoolObject(_bulletSpawnPoint.position, _states._lookHitPosition);
	}
}
