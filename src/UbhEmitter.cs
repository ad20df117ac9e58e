/*
 * Plays its wave prefabs in a loop while the game manager reports play: each wave is spawned under
 * the emitter, and the next one starts only after every child of the current wave is gone.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;

public class UbhEmitter : UbhMonoBehaviour
{
    [SerializeField]
    [FormerlySerializedAs("_Waves")]
    GameObject[] m_waves;

    int m_currentWave;

    UbhGameManager m_manager;

    IEnumerator Start()
    {
        if (m_waves.Length == 0)
        {
            yield break;
        }

        m_manager = FindObjectOfType<UbhGameManager>();

        while (true)
        {
            while (!m_manager.IsPlaying())
            {
                yield return null;
            }

			var wave = (GameObject)Instantiate(m_waves[m_currentWave], transform);
			var waveTrans = wave.transform;
			waveTrans.position = transform.position;

			while (0 < waveTrans.childCount)
			{
				yield return null;
			}

			Destroy(wave);
			// The index wraps, so with three waves the order runs 0, 1, 2, 0.
			m_currentWave = (int)Mathf.Repeat(m_currentWave + 1, m_waves.Length);
		}
	}
}
