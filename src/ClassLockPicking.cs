/*
 * An empty MonoBehaviour: it has no members and adds no behaviour.
 */
using UnityEngine;

public class ClassLockPicking : MonoBehaviour {
}
