/*
 * Sends this object's local position and its RobotMove rotY over the network. On the receiving
 * side it buffers timestamped snapshots and replays them slightly in the past.
 * OnSerializeNetworkView writes or reads the pair and pushes each received snapshot onto the front
 * of a 20-slot buffer. Update interpolates between the two snapshots around Network.time minus
 * interpolationBackTime. It jumps to the newest snapshot when even that one is not newer than the
 * target time.
 */
using UnityEngine;
public class NetworkInterpolatedTransform : MonoBehaviour {
    internal struct State {
        internal double timestamp;


        internal Vector3 pos ;

        internal float rotY;


    }

    /// <summary>
    /// Slot 0 holds the newest snapshot. Each receipt moves the older ones up one slot, and the
    /// oldest of 20 drops off.
    /// </summary>
    State[] m_BufferedState = new State[20];
    public double interpolationBackTime = 0.1;
    int m_TimestampCount;
    RobotMove robotMove;
    
   
    bool boolFirstRead = true;
    void Start() {
        robotMove = GetComponent<RobotMove>();
    }
    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
        if (!robotMove)
            robotMove = GetComponent<RobotMove>();
        if (stream.isWriting) {
            Vector3 pos = transform.localPosition;


            stream.Serialize(ref pos);
            float rotY = robotMove.rotY;
            stream.Serialize(ref rotY);
        } else {
            Vector3 pos = Vector3.zero; 

            stream.Serialize(ref pos);
            float rotY = 0;
            stream.Serialize(ref rotY);



            for (int i = m_BufferedState.Length - 1; i >= 1; i--) {
                m_BufferedState[i] = m_BufferedState[i - 1];
            }

             State state;

             state.timestamp = info.timestamp;
             state.pos = pos;
             state.rotY = rotY;
             m_BufferedState[0] = state;


            // Counts filled slots, capped at the buffer length. The loop below only logs when
            // snapshots arrive out of time order.
            m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
            for (int j = 0; j < m_TimestampCount - 1; j++) {
                if (m_BufferedState[j].timestamp < m_BufferedState[j + 1].timestamp)
                    Debug.Log("State inconsistent");
            }
            // On the first snapshot the shoulder is placed 5 units above the received position and the
            // attachments are reset, so they do not stretch across from the spawn point.
            if (boolFirstRead) {
                boolFirstRead = false;
                Transform shoulder = transform.parent.Find("Shoulder");
                shoulder.localPosition = pos + new Vector3(0, 5, 0);
                AttachObj.ResetPosition(shoulder.GetComponent<AttachObj>());
            }

        }
    }
    void Update() {
        double currentTime = Network.time;
        double interpolationTime = currentTime - interpolationBackTime;
        if (m_BufferedState[0].timestamp > interpolationTime) {
            for (int i = 0; i < m_TimestampCount; i++) {
                if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount - 1) {
                    State lhs = m_BufferedState[Mathf.Max(i - 1, 0)];
                    State rhs = m_BufferedState[i];

                    // lhs is the newer snapshot and rhs the older. For example, rhs at 1.0 s, lhs
                    // at 1.1 s and a target of 1.04 s give t = 0.4. When the gap is under 0.0001
                    // s, or both are slot 0, t stays 0 and the older state is used.
                    double length = lhs.timestamp - rhs.timestamp;
                    float t = 0.0F;

                    if (length > 0.0001)
                        t = (float)((interpolationTime - rhs.timestamp) / length);



                    transform.localPosition = Vector3.Lerp(rhs.pos, lhs.pos, t);
                    robotMove.rotY = lhs.rotY * t + rhs.rotY * (1-t);
                  
                  
					return;
                }
            }
        } else {
            State latest = m_BufferedState[0];
            transform.localPosition = latest.pos;
            robotMove.rotY = latest.rotY;
        }
    }

}
