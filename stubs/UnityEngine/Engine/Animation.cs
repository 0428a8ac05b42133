// Stand-in for the Unity engine (UnityEngine.Animator and the animation types: AnimatorStateInfo, AnimatorClipInfo,
// AnimationClip, AnimationEvent, AnimationCurve, Keyframe, Animation, AnimatorOverrideController,
// RuntimeAnimatorController, Avatar, AvatarTarget, AvatarIKGoal, MatchTargetWeightMask, AnimatorCullingMode,
// StateMachineBehaviour): plain .NET code so the client runs without the engine. There are no clips or poses here;
// an Animator keeps the values it is given (state played, parameters, speed) and moves a state's time only when
// Update(deltaTime) is called.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AvatarTarget
	{
		Root = 0,
		LeftFoot = 2,
		RightFoot = 3,
		LeftHand = 4,
		RightHand = 5,
	}

	public enum AvatarIKGoal
	{
		LeftHand = 2,
		RightHand = 3,
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
	}

	public struct MatchTargetWeightMask
	{
		readonly Vector3 m_PositionXYZWeight;
		readonly float m_RotationWeight;

		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
		{
			m_PositionXYZWeight = positionXYZWeight;
			m_RotationWeight = rotationWeight;
		}
	}

	public struct AnimatorStateInfo
	{
		internal int m_FullPath;
		internal int m_ShortName;
		internal float m_NormalizedTime;
		internal float m_Length;

		public int fullPathHash { get { return m_FullPath; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == m_FullPath || hash == m_ShortName;
		}
	}

	public struct AnimatorClipInfo
	{
		internal AnimationClip m_Clip;

		public AnimationClip clip { get { return m_Clip; } }
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; } = string.Empty;
		public string stringParameter { get; set; } = string.Empty;
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public AnimatorClipInfo animatorClipInfo { get; internal set; }
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; }

		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set
			{
				m_Events.Clear();
				if (value != null)
				{
					m_Events.AddRange(value);
				}
			}
		}

		public void AddEvent(AnimationEvent evt)
		{
			m_Events.Add(evt);
		}
	}

	public struct Keyframe
	{
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}

		public float time { get; set; }
		public float value { get; set; }
	}

	/// <summary>A curve through its keys, evaluated by straight lines between them.</summary>
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys ?? new Keyframe[0];
		}

		public Keyframe[] keys
		{
			// The stored array itself is returned and kept as given, so editing it changes the
			// curve, and keys out of time order are not sorted; Unity returns a copy and keeps
			// keys sorted by time.
			get { return m_Keys; }
			set { m_Keys = value ?? new Keyframe[0]; }
		}

		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0)
			{
				return 0f;
			}
			if (time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			for (int i = 1; i < m_Keys.Length; i++)
			{
				if (time <= m_Keys[i].time)
				{
					Keyframe a = m_Keys[i - 1];
					Keyframe b = m_Keys[i];
					float span = b.time - a.time;
					return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class AnimationClipPair
	{
		public AnimationClip originalClip;
		internal AnimationClip m_OverrideClip;
	}

	/// <summary>Keeps the clip replacements it is given, by the original clip's name (the controller has no clips of its own).</summary>
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly List<AnimationClipPair> m_Overrides = new List<AnimationClipPair>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimationClip this[string name]
		{
			get
			{
				AnimationClipPair pair = m_Overrides.Find(p => p.originalClip.name == name);
				return pair != null ? pair.m_OverrideClip : null;
			}
			set
			{
				AnimationClipPair pair = m_Overrides.Find(p => p.originalClip.name == name);
				if (pair == null)
				{
					var original = new AnimationClip();
					original.name = name;
					pair = new AnimationClipPair { originalClip = original };
					m_Overrides.Add(pair);
				}
				pair.m_OverrideClip = value;
			}
		}

		/// <summary>The original clips replaced so far, with their replacements.</summary>
		public AnimationClipPair[] clips
		{
			get { return m_Overrides.ToArray(); }
		}
	}

	public class Avatar : Object
	{
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	/// <summary>Legacy animation component: records the clip asked for.</summary>
	public sealed class Animation : Behaviour
	{
		string m_Playing;

		public bool IsPlaying(string name)
		{
			return m_Playing != null && m_Playing == name;
		}

		/// <summary>Plays the default clip (recorded as an empty name).</summary>
		public bool Play()
		{
			m_Playing = string.Empty;
			return true;
		}

		public bool Play(string animation)
		{
			// Any name is accepted and true returned, unlike Unity, which returns false when there
			// is no clip of that name.
			m_Playing = animation;
			return true;
		}

		public void Stop()
		{
			m_Playing = null;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> m_IKPositionWeights = new Dictionary<int, float>();
		readonly Dictionary<int, Vector3> m_IKPositions = new Dictionary<int, Vector3>();
		/// <summary>
		/// One state stands for every layer, and the layer arguments below are ignored; Unity keeps
		/// a state per layer.
		/// </summary>
		AnimatorStateInfo m_State;
		Vector3 m_LookAtPosition;
		float m_LookAtWeight;

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public bool isMatchingTarget { get; private set; }

		/// <summary>A stable hash of a state or parameter name (CRC-32 of its UTF-8 bytes, as the engine uses).</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
				}
			}
			return (int)~crc;
		}

		public void Play(string stateName)
		{
			Play(StringToHash(stateName), -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			Play(StringToHash(stateName), layer, normalizedTime);
		}

		public void Play(int stateNameHash)
		{
			Play(stateNameHash, -1, 0f);
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			Enter(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		public void CrossFade(int stateNameHash, float transitionDuration)
		{
			CrossFade(stateNameHash, transitionDuration, -1, 0f);
		}

		public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime)
		{
			// The state is entered at once and transitionDuration is ignored, unlike Unity, which
			// blends over that time; GetNextAnimatorStateInfo here always gives an empty state.
			Enter(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		public void CrossFadeInFixedTime(int stateNameHash, float transitionDuration)
		{
			CrossFade(stateNameHash, transitionDuration, -1, 0f);
		}

		public void CrossFadeInFixedTime(int stateNameHash, float transitionDuration, int layer, float fixedTime)
		{
			// fixedTime is ignored and the state starts at normalized time 0, unlike Unity, which
			// starts it that many seconds in.
			CrossFade(stateNameHash, transitionDuration, layer, 0f);
		}

		void Enter(int hash, float normalizedTime)
		{
			m_State.m_FullPath = hash;
			m_State.m_ShortName = hash;
			m_State.m_NormalizedTime = normalizedTime;
			m_State.m_Length = 1f;
		}

		/// <summary>Moves the current state's time on by deltaTime (a state without a clip lasts one second).</summary>
		public void Update(float deltaTime)
		{
			m_State.m_NormalizedTime += deltaTime * speed / (m_State.m_Length > 0f ? m_State.m_Length : 1f);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return m_State;
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			// Always empty here, unlike Unity, which lists the clips playing on the layer.
			return new AnimatorClipInfo[0];
		}

		public void SetTrigger(string name)
		{
			// Triggers are stored as true in the bool table and never cleared, unlike Unity, which
			// resets a trigger when a transition uses it.
			m_Bools[StringToHash(name)] = true;
		}

		public void SetTrigger(int id)
		{
			m_Bools[id] = true;
		}

		public void SetBool(int id, bool value)
		{
			m_Bools[id] = value;
		}

		public void SetInteger(string name, int value)
		{
			m_Ints[StringToHash(name)] = value;
		}

		public void SetInteger(int id, int value)
		{
			m_Ints[id] = value;
		}

		public void SetFloat(int id, float value)
		{
			m_Floats[id] = value;
		}

		/// <summary>There is no pose to move: the match is recorded as started and ends with InterruptMatchTarget.</summary>
		public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime)
		{
			isMatchingTarget = true;
		}

		public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
		{
			isMatchingTarget = true;
		}

		public void InterruptMatchTarget(bool completeMatch)
		{
			isMatchingTarget = false;
		}

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
		{
			m_IKPositions[(int)goal] = goalPosition;
		}

		public void SetIKPositionWeight(AvatarIKGoal goal, float value)
		{
			m_IKPositionWeights[(int)goal] = value;
		}

		public void SetLookAtPosition(Vector3 lookAtPosition)
		{
			m_LookAtPosition = lookAtPosition;
		}

		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
		{
			m_LookAtWeight = weight;
		}
	}
}
