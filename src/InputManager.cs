/*
 * Turns arrow-key presses and vertical mouse drags into InputAction values and fires them to
 * delegates added through the static Register and UnRegister. Each frame, Update checks the keys
 * first, then runs the swipe state machine. That machine records the press point, measures the
 * drag and, once it is long enough, classifies it and sends it through ThrowEvent.
 */
using UnityEngine;

public enum InputAction { None, PressDown, PressUp, SwipeUp, SwipeDown };

public delegate void HandledInputAction(InputAction action);

public class InputManager : MonoBehaviour
{

	private static InputManager _Instance;

	private event HandledInputAction inputActionEvent;


	private void Start()
	{
		// Register and UnRegister do nothing while this is null, so any subscription made before
		// Start runs is dropped.
		_Instance = this;
		initSwipeDetection();
	}

	private void OnDestroy()
	{
		_Instance = null;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.DownArrow)) {
			ThrowEvent(InputAction.PressDown);
		}
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			ThrowEvent(InputAction.PressUp);
		}
		updateSwipeDetection();
	}
	private enum TouchState
	{
		Waiting,
		Downed,
		Done
	};

	private TouchState touchState;

	private float inputDownX;
	private float inputLastX;
	private float deltaInputX;

	private float inputDownY;
	private float inputLastY;
	private float deltaInputY;

	private float swipeDistance;

	private readonly float DELTA_SENSITIVITY = 15;

	private void initSwipeDetection()
	{
		this.touchState = TouchState.Waiting;
	}

	private void updateSwipeDetection()
	{
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			if (touchState == TouchState.Waiting)
			{
				inputDownX = Input.mousePosition.x;
				inputDownY = Input.mousePosition.y;
				touchState = TouchState.Downed;
			}
		}

		if (touchState == TouchState.Downed)
		{
			inputLastX = Input.mousePosition.x;
			inputLastY = Input.mousePosition.y;
			deltaInputX = inputLastX - inputDownX;
			deltaInputY = inputLastY - inputDownY;
			swipeDistance = Mathf.Sqrt(Mathf.Pow(inputLastY - inputDownY, 2) + Mathf.Pow(inputLastX - inputDownX, 2));

			// The threshold scales with screen width: on a 1080-pixel-wide screen, a drag must
			// reach 1080 / 15 = 72 pixels from the press point.
			if (swipeDistance >= Screen.width / DELTA_SENSITIVITY)
			{
				detectedSwipe();
			}
		}

		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			touchState = TouchState.Waiting;
		}
	}
	
	private void detectedSwipe()
	{
		// A drag counts only when it is at least as vertical as it is horizontal. A purely
		// vertical drag has deltaInputX 0, which gives an infinite ratio that still passes.
		float rotate = deltaInputY / deltaInputX;
		if (deltaInputY > 0 && Mathf.Abs(rotate) >= 1)
		{
			//throw event Swipe up
			ThrowEvent(InputAction.SwipeUp);
			// Done blocks repeat events for the same press. A mostly horizontal drag leaves the
			// state Downed, so it can still fire if it turns vertical later.
			touchState = TouchState.Done;
		}
		else if (deltaInputY < 0 && Mathf.Abs(rotate) >= 1)
		{
			//throw event Swipe down
			ThrowEvent(InputAction.SwipeDown);
			touchState = TouchState.Done;
		}
	}

	/// <summary>
	/// Send Event For Object Game
	/// </summary>
	void ThrowEvent(InputAction action)
	{
		Debug.Log("Throw event " + action.ToString());
		if (this.inputActionEvent != null)
		{
			this.inputActionEvent(action);
		}
	}

	public static void Register(HandledInputAction myDelegate)
	{
		if (_Instance != null)
		{
			_Instance.inputActionEvent += myDelegate;
		}
	}

	public static void UnRegister(HandledInputAction myDelegate)
	{
		if (_Instance != null)
		{
			_Instance.inputActionEvent -= myDelegate;
		}
	}
}
