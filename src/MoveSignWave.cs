/*
 * Moves the object steadily along its local up axis while swinging its heading around z, reversing
 * the turn each time elpTime passes rotateTime, which gives a weaving path. rotateTime is doubled
 * on the first frame and halved again on disable, so pooled reuse starts from the same inspector
 * value.
 */
using UnityEngine;

public class MoveSignWave : MonoBehaviour
{
	Vector3 axis;
	public float speed = 5.0f;
	Vector3 pos;
    private bool isLorR = true;
	public float turnSpeed;

	public float rotateTime;
	public float rotateRemainTime;

	public float elpTime;

	public bool directForward;

    public bool isFirstTurn = false;



    // Use this for initialization
    void Start()
	{
        pos = transform.position;
        isFirstTurn = true;
	}
	
	// Update is called once per frame
	void Update()
	{
        if (directForward)
        {
            // turnSpeed is in degrees per second; directForward picks the sign of the turn.
            transform.Rotate(Vector3.forward, turnSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.back, turnSpeed * Time.deltaTime);
        }

        elpTime += Time.deltaTime;

        if (elpTime > rotateTime)
		{
			elpTime = 0;
			directForward = !directForward;
		}

		transform.Translate(Vector3.up * speed * Time.deltaTime);

	 
		if(isFirstTurn)
		{
			// For example, rotateTime 0.5 becomes 1 while active; OnDisable restores 0.5 and sets
			// isFirstTurn so the next enable doubles it once more. Start runs only once, so this
			// reset relies on OnDisable.
			rotateTime += rotateTime;
			isFirstTurn = false;
		}

    }

    void OnDisable()
    {
        rotateTime = rotateTime / 2.0f;
        isFirstTurn = true;
    }
}
