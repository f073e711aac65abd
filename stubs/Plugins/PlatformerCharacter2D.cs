// Stand-in for Unity Standard Assets' 2D platformer character (not the asset itself): Move sets the Rigidbody2D's horizontal speed and jumps when grounded (no vertical speed).
using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        float m_MaxSpeed = 10f;
        float m_JumpSpeed = 10f;
        Rigidbody2D body;

        bool Grounded
        {
            get { return Body != null && Mathf.Abs(Body.velocity.y) < 0.01f; }
        }

        Rigidbody2D Body
        {
            get
            {
                if (body == null) body = GetComponent<Rigidbody2D>();
                return body;
            }
        }

        public void Move(float move, bool jump)
        {
            if (Body == null) return;
            bool grounded = Grounded;
            Vector2 v = Body.velocity;
            v.x = Mathf.Clamp(move, -1f, 1f) * m_MaxSpeed;
            if (jump && grounded) v.y = m_JumpSpeed;
            Body.velocity = v;
        }
    }
}
