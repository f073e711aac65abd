/*
 * Moves the camera smoothly after a target in 2D and leads ahead in the direction of horizontal
 * motion. Start records the camera's Z offset from the target and detaches the camera from its
 * parent. Each Update sets a look-ahead offset when the target moves sideways past a threshold, or
 * eases it back toward zero otherwise. The camera is then damped toward the target plus that
 * offset at the recorded Z.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;
        public float damping = 1;
        public float lookAheadFactor = 3;
        public float lookAheadReturnSpeed = 0.5f;
        public float lookAheadMoveThreshold = 0.1f;

        private float m_OffsetZ;
        private Vector3 m_LastTargetPosition;
        private Vector3 m_CurrentVelocity;
        private Vector3 m_LookAheadPos;

        // Use this for initialization
        private void Start()
        {
            m_LastTargetPosition = target.position;
            m_OffsetZ = (transform.position - target.position).z;
            // Detached so that the camera's world position is driven only by this script.
            transform.parent = null;
        }


        // Update is called once per frame
        private void Update()
        {
            // only update lookahead pos if accelerating or changed direction
            float xMoveDelta = (target.position - m_LastTargetPosition).x;

            // The threshold is a distance per frame, so whether it is crossed depends on frame
            // rate as well as speed.
            bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

            if (updateLookAheadTarget)
            {
                // Example: with lookAheadFactor 3, a move of +0.2 in x gives (3,0,0) and a move of
                // -0.2 gives (-3,0,0).
                m_LookAheadPos = lookAheadFactor*Vector3.right*Mathf.Sign(xMoveDelta);
            }
            else
            {
                // Shrinks by lookAheadReturnSpeed units per second until it reaches zero.
                m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime*lookAheadReturnSpeed);
            }

            Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward*m_OffsetZ;
            // damping is roughly the time in seconds taken to reach the target point.
            Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

            transform.position = newPos;

            m_LastTargetPosition = target.position;
        }
    }
}
