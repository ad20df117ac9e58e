// Stand-in for Master Audio (Dark Tonic, asset store): no sound device, so it keeps the bus
// volumes and the sounds asked for and plays nothing; DTMonoHelper finds a child by name.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        const int MaxRemembered = 10000;
        static readonly Dictionary<string, float> s_busVolumes = new Dictionary<string, float>();

        /// <summary>The sound names asked for, oldest first (the last 10000).</summary>
        public static readonly List<string> PlayedSounds = new List<string>();

        public static void PlaySound(string sType)
        {
            if (PlayedSounds.Count >= MaxRemembered)
            {
                PlayedSounds.RemoveRange(0, MaxRemembered / 10);
            }
            PlayedSounds.Add(sType);
        }

        public static void StopAllOfSound(string sType)
        {
            // Nothing plays, so there is nothing to stop.
        }

        public static void StopAllSoundsOfTransform(Transform sourceTrans)
        {
        }

        public static void SetBusVolumeByName(string busName, float newVolume)
        {
            s_busVolumes[busName ?? ""] = Mathf.Clamp01(newVolume);
        }

        /// <summary>The volume last set for the bus, 0 if never set.</summary>
        public static float GetBusVolume(string busName)
        {
            float v;
            return s_busVolumes.TryGetValue(busName ?? "", out v) ? v : 0f;
        }
    }

    public static class DTMonoHelper
    {
        /// <summary>The first descendant of parent with that name (breadth first), else null.</summary>
        public static Transform GetChildTransform(Transform parent, string childName)
        {
            if (parent == null)
            {
                return null;
            }
            var queue = new Queue<Transform>();
            queue.Enqueue(parent);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform child = t.GetChild(i);
                    if (child.name == childName)
                    {
                        return child;
                    }
                    queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
