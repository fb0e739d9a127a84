/*
 * Swings the tool when kicked, alternating direction on each kick and turning it by a fixed step
 * on each physics update until it reaches its end value, then flipping its Y scale. Kicks made
 * during a swing are ignored.
 */
using UnityEngine;

public class ToolController : MonoBehaviour
{
	public float tempSpeed;

	public Rigidbody toolRigidbody;
	public float speed = 15f;

	private bool isLeft;
	private bool isKickFlag;

	private void Start()
	{
		tempSpeed = speed;

		isLeft = false;
		isKickFlag = false;
	}

	public void ToolKickButton()
	{
		if (!isKickFlag)
		{
			isLeft = !isLeft;
			isKickFlag = true;
			AudioController.Instance.PlayAudio(AudioController.Instance.wipeSound);
		}
	}

	private void FixedUpdate()
	{
		// During slow motion the step drops to 1 degree per update instead of the stored speed.
		if (isKickFlag)
		{
			if (!TimeManager.isSlowmo)
			{
				speed = tempSpeed;
			}
			else
			{
				speed = 1f;
			}

			if (isLeft)
			{
				toolRigidbody.velocity = Vector3.zero;

				Quaternion deltaRotation = Quaternion.Euler(new Vector3(0f, 0, -1f) * speed);
				toolRigidbody.MoveRotation(toolRigidbody.rotation * deltaRotation);

				// rotation.z is the quaternion component, not an angle in degrees.
				if (toolRigidbody.rotation.z <= -1f)
				{
					StopTool();
				}
			}
			else
			{
				toolRigidbody.velocity = Vector3.zero;

				Quaternion deltaRotation = Quaternion.Euler(new Vector3(0f, 0, 1f) * speed);
				toolRigidbody.MoveRotation(toolRigidbody.rotation * deltaRotation);

				if (toolRigidbody.rotation.z >= 0)
				{
					StopTool();
				}
			}
		}
	}

	void StopTool()
	{
		speed = 0;
		isKickFlag = false;
		transform.localScale = new Vector3(1, transform.localScale.y * -1, 1);
	}
}
