// Stand-in for the Unity engine (UnityEngine): the Animator, sound, light, camera and particle
// components, only the members this project calls. Nothing animates or renders: the Animator keeps
// its parameters, the state each layer is told to play and the IK goals it is given, and a sound
// prints one line "<object>: <clip>" while the listener's volume is above 0.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
	public enum HumanBodyBones { RightShoulder }

	public struct AnimatorStateInfo {
		internal string name;
		public bool IsName(string stateName) => name == stateName;
	}

	public class Animator : Behaviour {
		// Bools are kept as 1 and 0, and a trigger as a set bool.
		readonly Dictionary<int, float> parameters = new Dictionary<int, float>();
		readonly Dictionary<int, string> states = new Dictionary<int, string>();
		readonly Dictionary<AvatarIKGoal, (Vector3 position, float weight)> goals = new Dictionary<AvatarIKGoal, (Vector3, float)>();

		public static int StringToHash(string name) => name.GetHashCode();

		public float GetFloat(int id) => parameters.GetValueOrDefault(id);
		public float GetFloat(string name) => GetFloat(StringToHash(name));
		public void SetFloat(int id, float value) => parameters[id] = value;
		public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
		public void SetFloat(int id, float value, float dampTime, float deltaTime) => SetFloat(id, value);
		public bool GetBool(int id) => GetFloat(id) != 0;
		public void SetBool(int id, bool value) => SetFloat(id, value ? 1 : 0);
		public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
		public void SetTrigger(int id) => SetBool(id, true);

		public void Play(string stateName, int layer) => states[layer] = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = states.GetValueOrDefault(layer) };

		// There is no avatar, so there are no bones.
		public Transform GetBoneTransform(HumanBodyBones bone) => null;

		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => goals[goal] = (goalPosition, GetIKPositionWeight(goal));
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => goals[goal] = (GetIKPosition(goal), value);
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public Vector3 GetIKPosition(AvatarIKGoal goal) => goals.GetValueOrDefault(goal).position;
		public float GetIKPositionWeight(AvatarIKGoal goal) => goals.GetValueOrDefault(goal).weight;
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip) {
			if (AudioListener.volume > 0) Console.WriteLine(name + ": " + clip);
		}

		public void Play() => PlayOneShot(clip);
	}

	public class Light : Behaviour {
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Camera : Behaviour {
		public int cullingMask = -1;

		// The camera tagged MainCamera.
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) => isPlaying = true;
	}
}
