using UnityEngine;

/// <summary>
/// Keeps the offset to the player that the camera had when it started following.
/// </summary>
public class Camera_Follow : MonoBehaviour {

	Transform _player;
	Vector3 _offset;

	void Start () {

		_player = GameObject.FindGameObjectWithTag("Player").transform;
		_offset = transform.position - _player.position;
	}

	void LateUpdate () {

		transform.position = _player.position + _offset;
	}
}
