// Stand-in for the Unity engine (UnityEngine): Animator with parameters and a current state set by name (no controller asset).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot }

	public struct AnimatorStateInfo
	{
		string fullName;

		public AnimatorStateInfo(string fullName, float normalizedTime)
		{
			this.fullName = fullName;
			this.normalizedTime = normalizedTime;
		}

		public float normalizedTime { get; private set; }

		// Matches the full name ("Still.Walk-Run") or its last part ("Walk-Run").
		public bool IsName(string name)
		{
			if (fullName == null || name == null) return false;
			return name == fullName || name == fullName.Substring(fullName.LastIndexOf('.') + 1);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		string state;
		float normalizedTime;

		public Vector3 deltaPosition { get; set; }
		public Quaternion rootRotation
		{
			get { return transform.rotation; }
		}
		public Vector3 lookAtPosition { get; private set; }
		public float lookAtBodyWeight { get; private set; }
		public float lookAtHeadWeight { get; private set; }

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

		// Damped: moves deltaTime/(dampTime+deltaTime) of the way toward value.
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float now = GetFloat(name);
			floats[name] = dampTime + deltaTime <= 0f ? value : now + (value - now) * deltaTime / (dampTime + deltaTime);
		}

		public void Play(string stateName, int layer = -1)
		{
			state = stateName;
			normalizedTime = 0f;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer = -1) { Play(stateName, layer); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state, normalizedTime);
		}

		public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }

		public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f)
		{
			lookAtBodyWeight = bodyWeight;
			lookAtHeadWeight = headWeight;
		}

		// One pass of a state (normalizedTime 0 to 1) takes a second.
		internal override void EngineUpdate()
		{
			if (enabled) normalizedTime += Time.deltaTime;
		}

		// A paused frame (deltaTime 0) is not evaluated, so scripts never divide by it.
		internal override void EngineLateUpdate()
		{
			if (!enabled || Time.deltaTime <= 0f) return;
			gameObject.SendMessage("OnAnimatorMove", SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("OnAnimatorIK", 0, SendMessageOptions.DontRequireReceiver);
		}

		internal override void AfterClone()
		{
			bools = new Dictionary<string, bool>(bools);
			floats = new Dictionary<string, float>(floats);
		}
	}
}
