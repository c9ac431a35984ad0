/*
 * Holds nothing and runs nothing; it only marks its object.
 */
using UnityEngine;

public class DigitalLock : MonoBehaviour {
}
