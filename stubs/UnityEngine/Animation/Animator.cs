// Stand-in for Unity's Animator, AnimatorStateInfo and RuntimeAnimatorController (UnityEngine): the
// state each layer is in and the parameters, kept as state. Play and CrossFade enter a state at once,
// record it, and call the StateMachineBehaviours the host attached to that state.
using System.Collections.Generic;

namespace UnityEngine
{

	public struct AnimatorStateInfo
	{
		private readonly string stateName;

		internal AnimatorStateInfo(string stateName, float normalizedTime)
		{
			this.stateName = stateName;
			this.normalizedTime = normalizedTime;
		}

		public float normalizedTime { get; }

		// True for the state's own name or its "Layer.State" full path.
		public bool IsName(string name)
		{
			if (stateName == null || name == null)
				return false;
			return name == stateName || name.EndsWith("." + stateName);
		}
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<int, AnimatorStateInfo> layers = new Dictionary<int, AnimatorStateInfo>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly HashSet<string> triggers = new HashSet<string>();
		private readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();

		public float speed { get; set; } = 1f;

		// Every state entered, in order ("Layer0:State").
		public List<string> played { get; } = new List<string>();

		// The host's part of the animator asset: a behaviour that runs when the state is entered or left.
		public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
		{
			List<StateMachineBehaviour> list;
			if (!behaviours.TryGetValue(stateName, out list))
				behaviours[stateName] = list = new List<StateMachineBehaviour>();
			list.Add(behaviour);
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			EnterState(stateName, layer < 0 ? 0 : layer, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		// Headless: the transition ends at once.
		public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, float.NegativeInfinity); }

		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			Play(stateName, layer, normalizedTime);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info;
			return layers.TryGetValue(layerIndex, out info) ? info : new AnimatorStateInfo(null, 0f);
		}

		private void EnterState(string stateName, int layer, float normalizedTime)
		{
			AnimatorStateInfo previous;
			if (layers.TryGetValue(layer, out previous))
				foreach (KeyValuePair<string, List<StateMachineBehaviour>> entry in behaviours)
					if (previous.IsName(entry.Key))
						foreach (StateMachineBehaviour b in entry.Value.ToArray())
							b.OnStateExit(this, previous, layer);

			AnimatorStateInfo info = new AnimatorStateInfo(stateName, normalizedTime);
			layers[layer] = info;
			played.Add("Layer" + layer + ":" + stateName);

			List<StateMachineBehaviour> entered;
			if (stateName != null && behaviours.TryGetValue(stateName, out entered))
				foreach (StateMachineBehaviour b in entered.ToArray())
					b.OnStateEnter(this, info, layer);
		}
	}
}
