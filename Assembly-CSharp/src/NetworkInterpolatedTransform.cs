using UnityEngine;

public class NetworkInterpolatedTransform : MonoBehaviour {
	internal struct State
	{
		internal double timestamp;
		internal Vector3 pos;
		internal float rotY;
	}
	
	int m_TimestampCount;
	/// <summary>
	/// Ring of the last 20 received states, newest in slot 0.
	/// </summary>
	State[] m_BufferedState = new State[20];
	RobotMove robotMove;
	
	bool boolFirstRead=true;
	
	/// <summary>
	/// Playback runs this many seconds behind network time so there is usually a newer state to
	/// lerp towards.
	/// </summary>
	public double interpolationBackTime = 0.1;
	
	void Start(){
		robotMove=GetComponent<RobotMove>();
	}
	
	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if (!robotMove){
			robotMove=GetComponent<RobotMove>();
		}
		
		// Always send transform (depending on reliability of the network view)
		if (stream.isWriting)
		{
			Vector3 pos = transform.localPosition;
			float rotY=robotMove?robotMove.rotY:transform.localEulerAngles.y;
			stream.Serialize(ref pos);
			stream.Serialize(ref rotY);
		}
		// When receiving, buffer the information
		else
		{
			// Receive latest state information
			Vector3 pos=Vector3.zero;
			stream.Serialize(ref pos);
			float rotY=0;
			stream.Serialize(ref rotY);
			
			// Shift the buffer sideways, deleting state 20
			for (int i=m_BufferedState.Length-1;i>=1;i--)
			{
				// The copy runs from the end downward so no state is overwritten before it is
				// moved.
				m_BufferedState[i] = m_BufferedState[i-1];
			}
			
			// Record current state in slot 0
			State state;
			state.timestamp = info.timestamp;
			state.pos = pos;
			state.rotY=rotY;
			m_BufferedState[0] = state;
			
			// Update used slot count, however never exceed the buffer size
			// Slots aren't actually freed so this just makes sure the buffer is
			// filled up and that uninitalized slots aren't used.
			m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);

			// On the first received state the shoulder is placed 5 units above the received position
			// before attachments are reset.
			if (boolFirstRead){
				boolFirstRead=false;
				Transform shoulder=transform.parent.Find("Shoulder");
				shoulder.localPosition=pos+new Vector3(0,5,0);
				AttachObj.ResetPosition(shoulder.GetComponent<AttachObj>());
			}
		}
	}
	
	void Update()
	{
		double currentTime = Network.time;
		double interpolationTime = currentTime - interpolationBackTime;
		
		// We have a window of interpolationBackTime where we basically play 
		// By having interpolationBackTime the average ping, you will usually use interpolation.
		// And only if no more data arrives we will use extrapolation
		
		// Use interpolation
		// Check if latest state exceeds interpolation time, if this is the case then
		// it is too old and extrapolation should be used
		if (m_BufferedState[0].timestamp > interpolationTime)
		{
			// Only filled slots are scanned; the last filled slot is used even if it is newer than
			// interpolationTime.
			for (int i=0;i<m_TimestampCount;i++)
			{
				// Find the state which matches the interpolation time (time-0.1) or use last state
				if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount-1)
				{
					// The state one slot newer (<100ms) than the best playback state
					State rhs = m_BufferedState[Mathf.Max(i-1, 0)];
					// The best playback state (closest to 100 ms old (default time))
					State lhs = m_BufferedState[i];
					
					// Use the time between the two slots to determine if interpolation is necessary
					double length = rhs.timestamp - lhs.timestamp;
					float t = 0.0F;
					// As the time difference gets closer to 100 ms t gets closer to 1 in 
					// which case rhs is only used
					if (length > 0.0001)
						t = (float)((interpolationTime - lhs.timestamp) / length);

					// if t=0 => lhs is used directly
					transform.localPosition = Vector3.Lerp(lhs.pos, rhs.pos, t);
					// Blend the angle the short way round, so crossing the 0/360 wrap stays smooth.
					SetRotY(Mathf.LerpAngle(lhs.rotY, rhs.rotY, t));
					return;
				}
			}
		}
		// Use extrapolation. Here we do something really simple and just repeat the last
		// received state.
		else
		{
			// Before any state arrives, slot 0 is all zeros and the object snaps to the origin.
			State latest = m_BufferedState[0];
			
			transform.localPosition = latest.pos;
			SetRotY(latest.rotY);
		}
	}
	
	// A tank (CarMove) has no rotY: it turns its own transform.
	void SetRotY(float rotY)
	{
		if(robotMove)
			robotMove.rotY=rotY;
		else
			transform.localRotation=Quaternion.Euler(transform.localEulerAngles.x,rotY,transform.localEulerAngles.z);
	}
}
