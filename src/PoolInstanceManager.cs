using UnityEngine;

/// <summary>
/// Fills the pools set in the inspector and publishes them for the scripts that fire from them.
/// </summary>
public class PoolInstanceManager : MonoBehaviour {

	[SerializeField] Pool[] _pools;

	public static Pool[] _poolReferences;

	void Awake () {

		foreach (Pool _pool in _pools) {

			_pool._objects = new GameObject[_pool._size];

			for (int i = 0; i < _pool._size; i++) {
				_pool._objects[i] = Instantiate(_pool._prefab, Vector3.zero, Quaternion.identity);
				_pool._objects[i].SetActive(false);
			}
		}

		_poolReferences = _pools;
	}
}
