/*
 * Orbits the camera around the target on each physics step and keeps it aimed at the target.
 */
using UnityEngine;

public class FollowingAndTurnedAroudOfCamera : MonoBehaviour
{
	[SerializeField]
	[Tooltip("Gameobject được theo dõi bởi camera")]
	private Transform target;

	[SerializeField]
	[Tooltip("Camera theo dõi gameobject target")]
	private Camera camera;

	[SerializeField]
	[Tooltip("Tốc độ quay của camera xung quanh gameobject target")]
	private float RotationSpeed = 10f;

	[SerializeField]
	[Tooltip("Góc quay")]
	private float OrbitDegrees = 1f;

	private void FixedUpdate()
	{
		this.camera.transform.Rotate(Vector3.up, this.RotationSpeed * Time.deltaTime);
		// OrbitDegrees is applied per fixed step and not scaled by time: 1 degree at a 0.02 s step
		// gives 50 degrees per second.
		this.camera.transform.RotateAround(this.target.position, Vector3.up, this.OrbitDegrees);
		this.camera.transform.LookAt(this.target);
	}
}
