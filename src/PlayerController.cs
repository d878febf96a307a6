/*
 * Drives a CharacterController runner. FixedUpdate pushes it forward along its own facing with a
 * downward gravity term. Update slides it sideways from the horizontal input axis. Start caches
 * components and the spawn position, and registers an input handler with InputManager; OnDestroy
 * removes that handler again. RespawnPlayer returns the object to the cached position.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Guarantees the GetComponent call in Start finds a CharacterController.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour {

    [Header("Configure")]
    public GameObject CharacterGameobj;

	[Header ("Physical")] 
	public float RunSpeed=500;
	public float TopSpeed = 14;
	public float IncreaseSpeedTime = .0003f;

	public float JumpSpeed = 8;
	public float Gravity = 30;

	[Header("Input")]
	public bool EnableJump;    
    public bool EnableRoll;
    public bool EnableAttack;

    [Header("Game States - Don't change")]
    public bool isPaused;

	public float runningSpeed;

	private CharacterController characterController;
    private Animator characterAnimator;

    private Vector3 startPosition;

    // Use this for initialization
    void Start () {
        characterController = GetComponent<CharacterController>();
        characterAnimator = CharacterGameobj.GetComponent<Animator>();

        // add event handler for input. more info on InputManager.cs
        InputManager.Register(handledInputAction);

        // Captured once, so RespawnPlayer always returns to where the object stood when Start ran.
        startPosition = this.transform.position;
    }

    private void handledInputAction(InputAction action)
    {
        // the handled input actions.
        switch(action)
        {
            case InputAction.PressDown:
            case InputAction.SwipeDown:
                break;
            case InputAction.PressUp:
                break;
        }
    }

	void OnDestroy(){
		// Undoes the Register call made in Start.
		InputManager.UnRegister (handledInputAction);
	}


	public void RespawnPlayer(){
		// Moves this transform, and CharacterGameobj with it, back to the position recorded in Start.
		transform.position = startPosition;
	}

	void FixedUpdate () 
	{

		// Time.deltaTime is applied here and again in Move, so speed scales with the step squared:
		// with RunSpeed 500 and a 0.02 step, z = 10, then 10 * 0.02 = 0.2 units per step.
		Vector3 moveDirection = new Vector3(0, 0, Time.deltaTime * RunSpeed );
		// Turns the local forward vector into world space, so the run follows the object's
		// rotation.
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection.y -= Gravity * Time.deltaTime;
		characterController.Move(moveDirection*Time.deltaTime);


	}


	void Jump()
	{
		if (Input.GetButtonDown ("Jump"))
		{
			if (characterController.isGrounded )
			{
              
			}
		}
	}
	void Update(){
		float h = CrossPlatformInputManager.GetAxis ("Horizontal");   
		// The axis value, normally -1 to 1, moves the object along world right at up to 10 units
		// per second, regardless of its facing.
		characterController.Move (Vector3.right *h * Time.deltaTime*10);

		Debug.Log ("input x "+h);

	}
}
