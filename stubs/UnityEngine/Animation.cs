// A stand-in for the Unity engine: the Animator as a store of named values and of each layer's
// weight and state, whose time grows while it is enabled. No clips: a host that plays a clip sends
// its events with SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HumanBodyBones { Hips, LeftHand, RightHand, Head }
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	// Names each layer's first state (host: the scene gives it to the Animator).
	public class RuntimeAnimatorController : Object
	{
		public string[] states;
		public RuntimeAnimatorController(params string[] states) { this.states = states; }
	}

	public struct AnimatorStateInfo
	{
		internal string name_;
		public float normalizedTime;
		public bool IsName(string name) { return name_ == name; }
	}

	public class Animator : Behaviour
	{
		class Layer { public float weight; public string state; public float start; }
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;
		[NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
		[NonSerialized] Dictionary<string, int> ints = new Dictionary<string, int>();
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
		[NonSerialized] Dictionary<AvatarIKGoal, Vector3> ikpos = new Dictionary<AvatarIKGoal, Vector3>();
		[NonSerialized] Dictionary<AvatarIKGoal, Quaternion> ikrot = new Dictionary<AvatarIKGoal, Quaternion>();
		[NonSerialized] Dictionary<AvatarIKGoal, float> ikweight = new Dictionary<AvatarIKGoal, float>();
		[NonSerialized] float clock;

		Layer layer(int i)
		{
			Layer l;
			if (layers.TryGetValue(i, out l)) return l;
			string[] s = runtimeAnimatorController != null ? runtimeAnimatorController.states : null;
			l = new Layer { weight = i == 0 ? 1 : 0, state = s != null && i < s.Length ? s[i] : "" };
			layers[i] = l;
			return l;
		}

		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		/// <summary>
		/// dampTime and deltaTime are ignored: the value is set at once, unlike Unity, which moves
		/// toward it over time.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { floats[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public float GetLayerWeight(int layerIndex) { return layer(layerIndex).weight; }
		public void SetLayerWeight(int layerIndex, float weight) { layer(layerIndex).weight = weight; }
		public void Play(string stateName, int layerIndex) { Layer l = layer(layerIndex); l.state = stateName; l.start = clock; }
		public void PlayInFixedTime(string stateName) { Play(stateName, 0); }
		public void PlayInFixedTime(string stateName, int layerIndex) { Play(stateName, layerIndex); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Layer l = layer(layerIndex);
			// normalizedTime here is seconds of enabled time since Play, not the count of clip
			// loops Unity gives.
			return new AnimatorStateInfo { name_ = l.state, normalizedTime = clock - l.start };
		}
		/// <summary>
		/// Bones are found by child name here; Unity maps them through the humanoid avatar.
		/// </summary>
		public Transform GetBoneTransform(HumanBodyBones bone) { return find(transform, bone.ToString()); }
		static Transform find(Transform t, string name)
		{
			foreach (Transform c in t.children)
			{
				if (c.name == name) return c;
				Transform f = find(c, name);
				if (f != null) return f;
			}
			return null;
		}
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikpos[goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikrot[goal] = goalRotation; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikweight[goal] = value; }
		/// <summary>
		/// An empty body: unlike Unity, the rotation weight is not kept.
		/// </summary>
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		internal override void Tick(float dt) { clock += dt; }
	}
}
