/*
 * Each parameter name is hashed once, when the class is first used, so callers can pass int ids to
 * the Animator. The Animator's string overloads hash through the same StringToHash, so an id set
 * here matches the same name given as a string. _leftHandIkWeightHandle and _leftHandIKWeight hash
 * different names and so are separate parameters.
 */
using UnityEngine;

/// <summary>
/// The Animator parameters the player scripts use, hashed once.
/// </summary>
public static class AnimatorHashes {

	public static readonly int _reloading = Animator.StringToHash("Reloading");
	public static readonly int _aim = Animator.StringToHash("Aim");
	public static readonly int _forward = Animator.StringToHash("Forward");
	public static readonly int _sideways = Animator.StringToHash("Sideways");
	public static readonly int _reload = Animator.StringToHash("Reload");
	public static readonly int _batCombo = Animator.StringToHash("BatCombo");
	public static readonly int _punchCombo = Animator.StringToHash("PunchCombo");
	public static readonly int _crouching = Animator.StringToHash("Crouching");
	public static readonly int _shoot = Animator.StringToHash("Shoot");
	public static readonly int _leftHandIkWeightHandle = Animator.StringToHash("LeftHandIkWeightHandle");
	public static readonly int _leftHandIKWeight = Animator.StringToHash("LeftHandIKWeight");
	public static readonly int _rightHandIKWeight = Animator.StringToHash("RightHandIKWeight");
}
