// Stand-in for the engine's Coroutine and yield instructions: a running IEnumerator that the frame loop resumes.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeTime;
		internal Coroutine waitFor;
		internal int lastFrame = -1;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
