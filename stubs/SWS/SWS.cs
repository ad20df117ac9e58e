// Stand-in for Simple Waypoint System (Rebound Games, asset store): PathManager, whose waypoints
// are its child transforms in order, and splineMove, which walks its object along them.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        /// <summary>The child transforms, in order.</summary>
        public Transform[] waypoints
        {
            get
            {
                var points = new Transform[transform.childCount];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = transform.GetChild(i);
                }
                return points;
            }
        }

        /// <summary>The waypoints' world positions.</summary>
        public Vector3[] GetPathPoints()
        {
            Transform[] points = waypoints;
            var result = new Vector3[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                result[i] = points[i].position;
            }
            return result;
        }
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        /// <summary>Units per second.</summary>
        public float speed = 5f;
        /// <summary>The last waypoint reached (or placed at).</summary>
        public int currentPoint;

        bool m_moving;

        /// <summary>Places the object at waypoint 0 and moves it along the path until the last waypoint.</summary>
        public void StartMove()
        {
            Vector3[] points = Points();
            if (points == null)
            {
                Debug.LogWarning(name + ": splineMove has no path to move on");
                return;
            }
            currentPoint = 0;
            transform.position = points[0];
            m_moving = points.Length > 1;
        }

        /// <summary>Stops and puts the object back at waypoint 0.</summary>
        public void ResetToStart()
        {
            m_moving = false;
            currentPoint = 0;
            Vector3[] points = Points();
            if (points != null)
            {
                transform.position = points[0];
            }
        }

        /// <summary>Places the object at that waypoint (moving on from there if it was moving).</summary>
        public void GoToWaypoint(int index)
        {
            Vector3[] points = Points();
            if (points == null || index < 0 || index >= points.Length)
            {
                return;
            }
            currentPoint = index;
            transform.position = points[index];
            if (index == points.Length - 1)
            {
                m_moving = false;
            }
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        void Update()
        {
            if (!m_moving)
            {
                return;
            }
            Vector3[] points = Points();
            if (points == null)
            {
                m_moving = false;
                return;
            }
            float budget = speed * Time.deltaTime;
            Vector3 pos = transform.position;
            while (budget > 0f && currentPoint + 1 < points.Length)
            {
                Vector3 target = points[currentPoint + 1];
                Vector3 d = target - pos;
                float dist = d.magnitude;
                if (dist <= budget)
                {
                    pos = target;
                    budget -= dist;
                    currentPoint++;
                }
                else
                {
                    pos = pos + d * (budget / dist);
                    budget = 0f;
                }
            }
            transform.position = pos;
            if (currentPoint + 1 >= points.Length)
            {
                m_moving = false;
            }
        }

        Vector3[] Points()
        {
            if (pathContainer == null)
            {
                return null;
            }
            Vector3[] points = pathContainer.GetPathPoints();
            return points.Length > 0 ? points : null;
        }
    }
}
