/*
 * Chases the vehicle with a smoothed camera. Each physics step eases toward a point 5 up and 5
 * behind the target, snaps to the target's x and turns to look at it. Each frame also widens the
 * field of view with forward speed.
 */
using UnityEngine;

public class CameraFollowCar : MonoBehaviour
{

    [Tooltip("kéo thả vehicle vào đây")]
    [Header("Camera follow")]
    public GameObject target;
    public VehicleController vehicleControl;

    private Vector3 followPosition = new Vector3(0f, 5.0f, -5.0f);
    [SerializeField]
    [Range(0f, 30f)]
    private float followSpeed = 2.0f;
    [Header("Camera setting")]
    private Camera myCam;
    private float initFOV;
    public float initPos;
    Vector3 goalPos;
    Quaternion goalRotation;

    // Use this for initialization
    void Start()
    {
        myCam = GetComponent<Camera>();
        initFOV = myCam.fieldOfView;
        initPos = myCam.transform.localPosition.y;
    }

    void Update()
    {
        // The field of view aims 5 degrees under its starting value plus half the forward speed;
        // for example, initFOV 60 at speed 20 aims at 65.
        float goalFOV = initFOV - 5.0f + (vehicleControl.velocityVer.z / 2.0f);
        myCam.fieldOfView = Mathf.Lerp(myCam.fieldOfView, goalFOV, Time.deltaTime);
    }
    /// <summary>
    /// FixedUpdate is called once per fixed-rate physics frame
    /// </summary>
    void FixedUpdate()
    {
        goalPos = target.transform.position + followPosition;
        transform.position = Vector3.Lerp(transform.position, goalPos, followSpeed * Time.deltaTime);
        // Replaces the eased x with the target's x, so the camera never drifts sideways from the
        // target.
        transform.position = new Vector3(target.transform.position.x, transform.position.y, transform.position.z);
        goalRotation = Quaternion.LookRotation(target.transform.position - transform.position, target.transform.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, goalRotation, Time.deltaTime * 5.0f);
    }
}
