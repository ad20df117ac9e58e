/*
 * Swings the object around z by 2 degrees each physics step between two limits: positionFlag 1
 * swings between minAngle and maxAngle, and any other value swings between maxAngleR and minAngle.
 * The limits are matched with exact equality, so curAngle and both limits need to lie on the same
 * 2-degree grid for the swing to turn.
 */
using UnityEngine;

public class RotateBeam : MonoBehaviour
{
	public float maxAngle = 180f;
	public float maxAngleR = -180f;

    public float turnSpeed;

    public int positionFlag;
    public float minAngle;
    public float curAngle;

    bool increase = true;

    void FixedUpdate ()
    {
        if (positionFlag == 1)
        {
            leftObjMoving();
        }
        else
        {
            rightObjMoving();
        }
    }

    void leftObjMoving()
    {
        // Here increase true makes curAngle fall: at maxAngle it heads down, at minAngle it heads
        // up, so minAngle 0 and maxAngle 180 give 90 steps each way.
        if (curAngle == maxAngle)
        {
            increase = true;
        }
        else if( curAngle == minAngle)
        {
            increase = false;
        }

        if(increase)
        {
            curAngle-=2f;
        }
        else
        {
            curAngle+=2f;
        }

        transform.eulerAngles = new Vector3(0, 0, curAngle);
    }

    void rightObjMoving()
    {

        // In this branch increase true makes curAngle rise, so with minAngle 0 it sweeps down to
        // -180 and back.
        if (curAngle == maxAngleR)
        {
            increase = true;
        }
        else if (curAngle == minAngle)
        {
            increase = false;
        }

        if (increase)
        {
            curAngle+=2f;
        }
        else
        {
            curAngle-=2f;
        }

        transform.eulerAngles = new Vector3(0, 0, curAngle);
    }
}
