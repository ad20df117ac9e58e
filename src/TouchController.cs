using UnityEngine;

/// <summary>
/// While the pointer is held, moves the player toward the pointer's world point at the player's
/// speed, kept inside the player's boundary. OnDisable/OnEnable are public so the pause menu can
/// stop and restart it.
/// </summary>
public class TouchController : MonoBehaviour
{
	/// <summary>
	/// Found by tag "PlayerBase" when left empty.
	/// </summary>
	public PlayerController player;

	bool touchEnabled = true;

	void Start()
	{
		findPlayer();
	}

	public void OnEnable()
	{
		touchEnabled = true;
	}

	public void OnDisable()
	{
		touchEnabled = false;
	}

	void findPlayer()
	{
		if (player != null) {
			return;
		}
		GameObject playerObj = GameObject.FindGameObjectWithTag("PlayerBase");
		if (playerObj != null) {
			player = playerObj.GetComponent<PlayerController>();
		}
	}

	void Update()
	{
		if (!touchEnabled || !Input.GetMouseButton(0)) {
			return;
		}

		// The player is destroyed at game over; nothing is left to move then.
		if (player == null) {
			return;
		}

		Camera cam = Camera.main;
		if (cam == null) {
			return;
		}

		Vector3 touchPos = cam.ScreenToWorldPoint(Input.mousePosition);
		Vector3 curPos = player.transform.position;
		Vector2 moved = Vector2.MoveTowards(new Vector2(curPos.x, curPos.y), new Vector2(touchPos.x, touchPos.y), player.speed * Time.deltaTime);
		Vector3 newPos = new Vector3(moved.x, moved.y, curPos.z);

		Done_Boundary boundary = player.boundary;
		if (boundary != null) {
			newPos.x = clamp(newPos.x, boundary.xMin, boundary.xMax);
			newPos.y = clamp(newPos.y, boundary.zMin, boundary.zMax);
		}

		player.transform.position = newPos;
	}

	float clamp(float value, float min, float max)
	{
		if (value < min) {
			return min;
		}
		if (value > max) {
			return max;
		}
		return value;
	}
}
