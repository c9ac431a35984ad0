using UnityEngine;

/// <summary>
/// Inactive copies of one prefab, handed out in turn.
/// </summary>
[System.Serializable]
public class Pool {

	public GameObject _prefab;
	public int _size;

	[HideInInspector]
	public GameObject[] _objects;
	int _next;

	public void firePoolObject(Vector3 _position, Vector3 _target){

		GameObject _object = _objects[_next];
		_next = (_next + 1) % _objects.Length;

		_object.transform.position = _position;
		_object.transform.LookAt(_target);
		_object.SetActive(true);
	}
}
