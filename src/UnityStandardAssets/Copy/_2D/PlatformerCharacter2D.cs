using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    /// <summary>
    /// A 2D character without physics: walks at move times m_MaxSpeed and, when on the ground it
    /// started on, jumps at m_JumpSpeed and falls back under m_Gravity.
    /// </summary>
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] private float m_MaxSpeed = 10f;
        [SerializeField] private float m_JumpSpeed = 8f;
        [SerializeField] private float m_Gravity = 20f;

        private float m_GroundY;
        private float m_VerticalSpeed;
        private bool m_Grounded = true;

        private void Awake()
        {
            m_GroundY = transform.position.y;
        }

        public void Move(float move, bool jump)
        {
            if (m_Grounded && jump)
            {
                m_Grounded = false;
                m_VerticalSpeed = m_JumpSpeed;
            }
            Vector3 position = transform.position;
            position.x += move * m_MaxSpeed * Time.deltaTime;
            if (!m_Grounded)
            {
                m_VerticalSpeed -= m_Gravity * Time.deltaTime;
                position.y += m_VerticalSpeed * Time.deltaTime;
                if (position.y <= m_GroundY)
                {
                    position.y = m_GroundY;
                    m_Grounded = true;
                }
            }
            transform.position = position;
        }
    }
}
