// Stand-in for the engine's Animation: plays named clips for their length (isPlaying) and fires their events by SendMessage; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		[System.NonSerialized] List<AnimationState> states;

		List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					foreach (AnimationClip c in clips)
						if (c != null)
							states.Add(new AnimationState { name = c.name, clip = c });
				}
				return states;
			}
		}

		public AnimationState this[string name]
		{
			get { return States.Find(s => s.name == name); }
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public bool isPlaying { get { return States.Exists(s => s.enabled); } }

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState other in States)
				other.enabled = false;
			s.enabled = true;
			s.time = 0;
			Playing.Add(this);
			return true;
		}

		public void Stop()
		{
			// Only disables the states and leaves their time as it was; Unity's Stop also rewinds
			// them to the start.
			foreach (AnimationState s in States)
				s.enabled = false;
		}

		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		static readonly HashSet<Animation> Playing = new HashSet<Animation>();

		// Advances every playing clip by a frame, sending the events it passes.
		internal static void Step()
		{
			foreach (Animation a in new List<Animation>(Playing))
			{
				if (a.destroyed || !a.go.live || !a.enabled)
				{
					if (a.destroyed)
						Playing.Remove(a);
					continue;
				}
				bool any = false;
				foreach (AnimationState s in a.States.ToArray())
				{
					if (!s.enabled)
						continue;
					float before = s.time;
					s.time += Time.deltaTime;
					foreach (AnimationEvent e in s.clip.events)
						if (e.time >= before && e.time < s.time || (e.time >= s.clip.length && s.time >= s.clip.length && before < s.clip.length))
							a.go.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
					// Every clip stops at its length here, as if played once; Unity instead keeps
					// a clip with a looping wrap mode running.
					if (s.time >= s.clip.length)
						s.enabled = false;
					any |= s.enabled;
				}
				if (!any)
					Playing.Remove(a);
			}
		}
	}
}
