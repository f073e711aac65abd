using UnityEngine;
using CnControls;
namespace UnityStandardAssets.Copy._2D
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;


        private void Awake()
        {
            m_Character = GetComponent<PlatformerCharacter2D>();
        }


        private void Update()
        {
            // Keeps a pending jump until FixedUpdate uses it, even if later frames read no press.
            if (!m_Jump)
            {
                // Read the jump input in Update so button presses aren't missed.
                m_Jump = (CnInputManager.GetButtonDown("Jump"));
            }
        }


        private void FixedUpdate()
        {
            // Read the inputs.
            float h = CnInputManager.GetAxis("Horizontal");
            // Pass all parameters to the character control script.
            m_Character.Move(h, m_Jump);
            // Cleared only after Move receives it, so each press jumps once.
            m_Jump = false;
        }
    }
}
