// Stand-in for the engine's BitStream: a view's state written by its owner and read by the other peers.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class BitStream
	{
		internal readonly List<object> values;
		int read;

		internal BitStream(List<object> values, bool writing)
		{
			this.values = values;
			isWriting = writing;
		}

		public bool isWriting { get; private set; }

		void Serialize<T>(ref T value)
		{
			if (isWriting)
				values.Add(value);
			else if (read < values.Count)
				value = (T)values[read++];
		}

		public void Serialize(ref float value) { Serialize<float>(ref value); }
		public void Serialize(ref Vector3 value) { Serialize<Vector3>(ref value); }
	}
}
