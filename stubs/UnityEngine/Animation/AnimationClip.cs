// Stand-in for the engine's AnimationClip: a named length with its events; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length = 1;
		List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return eventList.ToArray(); }
			set { eventList = new List<AnimationEvent>(value); }
		}

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}
}
