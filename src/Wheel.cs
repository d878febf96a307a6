/*
 * Added by VehicleController to each wheel sphere. Every frame it raycasts down to set
 * isTouchGround, which the controller reads for steering, acceleration and air handling. It also
 * moves the visual wheel's local height to follow the ground within a suspension range. Front
 * wheels yaw their pivot with input, and every wheel spins from the controller's forward speed.
 */
using UnityEngine;


public class Wheel : MonoBehaviour
{
	[HideInInspector]
	public GameObject wheelObj;
	[HideInInspector]
	public VehicleController vehicleController;
	[HideInInspector]
	public GameObject turnObj;
	[HideInInspector]
	public WheelPlace place;

	[HideInInspector]
	public bool isTouchGround=false;
    private float radius;

	private Vector3 startPostion;

	private float suspensionRange;
	public float wheelHangDistance = 1;


    //------------------


	// Use this for initialization
	void Start ()
	{	
		startPostion = wheelObj.transform.localPosition;

		radius = GetComponent<SphereCollider>().radius;
		// Half the radius times the hang distance; radius 0.5 and hang 1 give 0.25.
		suspensionRange = (GetComponent<SphereCollider>().radius /2) * wheelHangDistance;
		isTouchGround = false;
	}

	void Update()
	{
		float groundGap = 10;


		Vector3 downDirection = transform.TransformDirection(Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast(transform.position, downDirection,out hit))
		{
			// Distance from the sphere's bottom to the ground; with no hit the gap stays 10 and is
			// clamped to the range, so the wheel hangs at full drop.
			groundGap = Vector3.Distance(transform.position, hit.point) - radius;

			if (groundGap <= suspensionRange)
			{
				if (!isTouchGround)
				{
					isTouchGround = true;
				}
			}
			else
			{
				if (isTouchGround)
				{
					isTouchGround = false;
				}
			}
		}
		else
		{
			if (isTouchGround)
			{
				isTouchGround = false;
			}

		}
		if (groundGap < 0)
		{
			groundGap = 0;
		}

		if (groundGap > suspensionRange)
		{
			groundGap = suspensionRange;
		}

		Vector3 targetPos = new Vector3(startPostion.x, startPostion.y - groundGap, startPostion.z);
		if (wheelObj.transform.localPosition.y < targetPos.y) 
		{
			// Rises toward the target faster (14) than it drops (10).
			wheelObj.transform.localPosition = Vector3.Lerp(wheelObj.transform.localPosition, targetPos, 14 * Time.deltaTime);
		}
		else
		{
			wheelObj.transform.localPosition = Vector3.Lerp(wheelObj.transform.localPosition, targetPos, 10 * Time.deltaTime);
		}



		if (place == WheelPlace.LF || place == WheelPlace.RF)
		{
			// Steering angle is inputX * 18 degrees, up to 36 where input is doubled.
			turnObj.transform.localRotation = Quaternion.Euler (wheelObj.transform.localRotation.x, vehicleController.inputX * 18, wheelObj.transform.localRotation.z);
		}

		// Spin per frame is z * deltaTime * 100 degrees: at speed 40 and 60 fps, about 67 degrees.
		wheelObj.transform.Rotate(vehicleController.velocityVer.z * Time.deltaTime * 100, 0, 0);

	
	}
	
}
