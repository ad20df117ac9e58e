/*
 * Static helpers for scene queries and drone numbering: name searches over a hierarchy, a
 * fixed-box overlap query, child listing, conversion between drone numbers and list indices, and
 * message output where only MsgG writes anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class Util : MonoBehaviour
{
    /// <summary>
    /// Returns the first Transform named withName among the object and its active descendants, in
    /// GetComponentsInChildren order, or null when none matches.
    /// </summary>
    public static GameObject getChildGameObjectWithName(GameObject gameObject, string withName)
    {
        Transform[] allChildren = gameObject.transform.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == withName) return child.gameObject;
        }
        return null;
    }

    public static GameObject getChildGameObjectWithName(Transform tr, string withName)
    {
        Transform[] allChildren = tr.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == withName) return child.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Passing includeInactive as true also searches children that are inactive.
    /// </summary>
    public static GameObject getChildGameObjectWithName(GameObject gameObject, string withName, bool includeInactive)
    {
        Transform[] allChildren = gameObject.transform.GetComponentsInChildren<Transform>(includeInactive);
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == withName) return child.gameObject;
        }
        return null;
    }

    public static GameObject getChildGameObjectWithName(Transform tr, string withName, bool includeInactive)
    {
        Transform[] allChildren = tr.GetComponentsInChildren<Transform>(includeInactive);
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == withName) return child.gameObject;
        }
        return null;
    }

    public static Transform getTargetTransformOverlapArea()
    {
        Transform t = null;

        // The box is tested at angle 0 over Header's fixed point, size and layer mask; a hit whose
        // object is itself inactive counts as no hit and gives null.
        Collider2D col = Physics2D.OverlapBox(Header.OVERLAP_BOX_POINT, Header.OVERLAP_BOX_SIZE, 0, Header.LAYER_MASK);

        if (col != null && col.transform.gameObject.activeSelf)
        {
            t = col.transform;
        }

        return t;
    }

    public static Transform getChildTransform(Transform tr)
    {
        // Inactive children are skipped, and with no active child the list holds only tr, so
        // indexing 1 throws.
        Transform[] list = tr.GetComponentsInChildren<Transform>();

        // list[0] is tr itself; its first child comes next.
        return list[1];
    }

    public static GameObject[] getFirstDepthChildObj(GameObject gameObject)
    {
        List<GameObject> arr = new List<GameObject>();

        // Enumerating a Transform gives only its direct children, inactive ones included; an
        // object with no children gives an empty array.
        foreach (Transform tr in gameObject.transform)
        {
            arr.Add(tr.gameObject);
        }

        return arr.ToArray();
    }

    public static int getDroneArrayNumByDroneNum(int droneNumber)
    {
        Util.Msg("===========>>> getDroneArrayNumByDroneNum droneNumber : " + droneNumber);
        // droneNumber needs at least two digits: these strings are built before Msg is entered,
        // and Substring(1, 1) throws for a single digit.
        Util.Msg("===========>>> getDroneArrayNumByDroneNum droneNumber 0: " + droneNumber.ToString().Substring(0, 1));
        Util.Msg("===========>>> getDroneArrayNumByDroneNum droneNumber 1: " + droneNumber.ToString().Substring(1, 1));

        int groupNum;
        int gradeNum;

        // Three digits split into two group digits and one grade digit, two digits into one and
        // one: 101 gives group 10, grade 1, and 23 gives group 2, grade 3, returning
        // DRONE_GRADE_MAX + 2.
        if(99 < droneNumber)
        {
            groupNum = int.Parse(droneNumber.ToString().Substring(0, 2));
            gradeNum = int.Parse(droneNumber.ToString().Substring(2, 1));
        }
        else
        {
            groupNum = int.Parse(droneNumber.ToString().Substring(0, 1));
            gradeNum = int.Parse(droneNumber.ToString().Substring(1, 1));
        }

        Util.Msg("===========>>> getDroneArrayNumByDroneNum groupNum : " + groupNum + " / gradeNum :" + gradeNum);

        Util.Msg("===========>>> getDroneArrayNumByDroneNum result   : " + (((groupNum - 1) * Header.DRONE_GRADE_MAX) + (gradeNum - 1)));

        return (((groupNum - 1) * Header.DRONE_GRADE_MAX) + (gradeNum - 1));
    }

    /**
     * DroneController.cs 의 droneList 배열의 인덱스 번호를 이용해서
     * 드론 넘버를 구하는 함수
     * */
    public static string getDroneNumStrByI(int i)
    {
        int groupIndex = i / Header.DRONE_GRADE_MAX; // 몫
        int gradeIndex = i % Header.DRONE_GRADE_MAX; // 나머지

        // Example: i = 7 gives groupIndex 1, gradeIndex 2 and num (2 * 10) + 3 = 23. i = 45 gives
        // 101, which parses back as group 10.
        int num = ((groupIndex + 1) * 10) + (gradeIndex + 1);

        // D3 pads to three digits, so 23 is returned as "023".
        return string.Format("{0:D3}", num);
    }

    /// <summary>
    /// Msg and MsgT ignore their text, so calls to them produce no output.
    /// </summary>
    public static void Msg(string msg)
    {
    }

    public static void MsgT(string msg)
    {
    }

    /// <summary>
    /// Appends msg and a line break to the UILabel on go, so go must carry a UILabel.
    /// </summary>
    public static void MsgG(GameObject go, string msg)
    {
        go.GetComponent<UILabel>().text = go.GetComponent<UILabel>().text + msg + "\r\n";
    }
}
