// Stand-in for ProCamera2D (Luis Pedro Fonseca, asset store): the camera component and its
// shake extension, which jitters the camera's position for a moment and puts it back.
using System.Collections;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public float duration = 0.3f;
        public float strength = 0.25f;

        bool m_shaking;
        Vector3 m_restPosition;
        Coroutine m_routine;

        /// <summary>Jitters the position (x/y, fading out) for duration of game time, then restores it.</summary>
        public void Shake()
        {
            if (m_shaking)
            {
                StopCoroutine(m_routine);
            }
            else
            {
                m_restPosition = transform.position;
            }
            m_shaking = true;
            m_routine = StartCoroutine(ShakeRoutine());
        }

        IEnumerator ShakeRoutine()
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                float s = strength * (1f - elapsed / duration);
                transform.position = m_restPosition + new Vector3(Random.Range(-s, s), Random.Range(-s, s), 0f);
                yield return null;
                elapsed += Time.deltaTime;
            }
            transform.position = m_restPosition;
            m_shaking = false;
        }

        void OnDisable()
        {
            if (m_shaking)
            {
                transform.position = m_restPosition;
                m_shaking = false;
            }
        }
    }
}
