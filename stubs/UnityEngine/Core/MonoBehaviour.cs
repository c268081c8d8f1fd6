// Stand-in for the engine's MonoBehaviour: the base of every script, with coroutines run by the frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
