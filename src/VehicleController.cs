/*
 * Builds an arcade car's physics rig at runtime and drives it. OnEnable creates a Rigidbody holder
 * at the wheel centroid with four sphere wheel colliders, each carrying a Wheel script. It adds a
 * suspension body jointed to that Rigidbody, a trigger body collider, and steering pivots for the
 * front wheels. FixedUpdate turns input and wheel contact into the Rigidbody's velocity and
 * smooths the visible vehicle, body and wheels toward the physics objects. Subscribed handlers
 * switch shield, speed boost and crash states, and coroutines time them out. Update ramps the base
 * speed and restores the time scale after a crash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;

public class VehicleController: MonoBehaviour 
{


	[Header ("Vehicle parts")]
	public GameObject vehicleObj;
	[Tooltip("Add vehicle body here. We recommend creating an empty GameObject and put your car body parts inside.")]
	public GameObject bodyObj;

	[Tooltip("Add a left front wheel here.")]
	public GameObject wheelLFObj;
	[Tooltip("Add a right front wheel here.")]
	public GameObject wheelRFObj;
	[Tooltip("Add a left back wheel here.")]
	public GameObject wheelLBObj;
	[Tooltip("Add a right back wheel here.")]
	public GameObject wheelRBObj;

	public PhysicMaterial tirePhysicsMaterial;
	public PhysicMaterial bodyPhysicsMaterial;

	[Header("Physic configures")]
	[Range(0,100)]
	public float suspensionTension = 10;
	[Tooltip("Want to make the body swing around like babies rattle? Higher value is better. Each axis can be tweaked. Most times Y can equal 0")]
	public Vector3 suspensionLengths = new Vector3(1,2,1);
	[Range(0,10)]
	public float wheelHangDistance = 1;
	[Range(1,1000)]
	public float horsePower = 100;
	[Range(0,300)]
	public float steering=70;
	[Range(10,30)]
	public float turnSpeed=20;
	/// <summary>
	/// Base forward speed. ChangeDefautlVelocity raises it from 40 toward maxDefaulVelocityZ, and
	/// CountTimeReturnSpeed never lets a boost decay below it.
	/// </summary>
	public float defautlVelocityZ=40;

	private float maxDefaulVelocityZ=60;

	/// <summary>
	/// Cleared once the base speed passes 59, which ends the ramp for good.
	/// </summary>
	private bool isUpdatedDefaulthVelocuty=true;

	//--------------------------------------------------

	[HideInInspector]
	public float inputX;

	private float inputY;
	/// <summary>
	/// Chooses in LateUpdate whether the wheels copy the leaning body rotation or the plain vehicle
	/// rotation.
	/// </summary>
	public bool wheelTiltWithBody;


	[HideInInspector]
	public Vector3 velocityVer;


	private GameObject physicsHolder;
	private Rigidbody physicsRbody;

	private GameObject colLBObj;
	private GameObject colRBObj;
	private GameObject colLFObj;
	private GameObject colRFObj;

	private GameObject colBodyObj;

	private Wheel wheelLB;
	private Wheel wheelRB;
	private Wheel wheelLF;
	private Wheel wheelRF;

	private GameObject wheelsHolder;

	private GameObject suspensionBodyObj;

	private Vector3 defaultCOG;

	/// <summary>
	/// Cleared by the crash effect; once false, FixedUpdate stops steering and body leaning, and
	/// ChangeTimeScale may run.
	/// </summary>
	public bool active = true;

	/// <summary>
	/// Read by the tree and stone obstacles in Impact and by onHitDamaged to skip game over.
	/// </summary>
	public bool isShield=false;

	/// <summary>
	/// Captured once in OnEnable; when false, FixedUpdate never writes the Rigidbody velocity and
	/// plays no engine sounds.
	/// </summary>
	private bool isScenePlay=false;

	/// <summary>
	/// Seconds since all four wheels last touched ground together.
	/// </summary>
	private float unstableTime=0;

	private bool isChangeTimescale=false;

	private Scene scene;

	private GameObject posExpolorer;

	/// <summary>
	/// Limits the interstitial to one showing per vehicle instance.
	/// </summary>
	private bool isShowAds=false;

	private bool isSentMsgGameOver=false;

	/// <summary>
	/// True during a boost, or after speed was clamped up to 25; it stops rear-wheel contact from
	/// snapping speed back down to the base value.
	/// </summary>
	private bool isSpeed=false;

	void Awake (){
	}


	void OnEnable () 
	{
		
		velocityVer.z = defautlVelocityZ;

		// Puts the body under vehicleObj so it follows the smoothed vehicle transform.
		bodyObj.transform.parent = vehicleObj.transform;


		physicsHolder = new GameObject(vehicleObj.name + " physics");
		physicsHolder.layer = 8;
        physicsHolder.transform.parent = transform;
        

		// Centroid of the four wheels, e.g. wheels at x = ±1 and z = ±2 give the midpoint (0, y,
		// 0).
		physicsHolder.transform.position = (wheelLBObj.transform.position + wheelRBObj.transform.position + wheelLFObj.transform.position + wheelRFObj.transform.position)/4;
		physicsHolder.transform.rotation = vehicleObj.transform.rotation;

		// Starting the visible vehicle on the physics holder means the smoothing in FixedUpdate
		// starts with no offset.
		vehicleObj.transform.position = physicsHolder.transform.position;

		wheelsHolder = new GameObject(vehicleObj.name + " wheels");
		wheelsHolder.layer = 8;
        wheelsHolder.transform.parent = transform;

		wheelsHolder.transform.position  = physicsHolder.transform.position;
		wheelsHolder.transform.rotation = physicsHolder.transform.rotation;



		physicsRbody = physicsHolder.AddComponent<Rigidbody>();
		// Continuous detection keeps the fast-moving car from passing through thin colliders
		// between steps.
		physicsRbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		physicsRbody.mass = 100;
		physicsRbody.angularDrag = 10;

		// Needs physicsHolder and wheelsHolder to exist already, because each wheel collider and
		// visual wheel is parented under them.
		colLFObj = createWheelColider(WheelPlace.LF,wheelLFObj,out wheelLF);
		colRFObj = createWheelColider(WheelPlace.RF,wheelRFObj,out wheelRF);
		colLBObj = createWheelColider(WheelPlace.LB,wheelLBObj,out wheelLB);
		colRBObj = createWheelColider(WheelPlace.RB,wheelRBObj,out wheelRB);


		suspensionBodyObj = new GameObject(vehicleObj.name + " suspension");


		suspensionBodyObj.layer = 8;
        suspensionBodyObj.transform.parent = transform;
        suspensionBodyObj.transform.position = physicsHolder.transform.position;
		suspensionBodyObj.transform.rotation = physicsHolder.transform.rotation;


		// Light, gravity-free body that hangs from physicsRbody only through the joint below.
		Rigidbody rbSuspensionBodyObj = suspensionBodyObj.AddComponent<Rigidbody>();
		rbSuspensionBodyObj.useGravity = false;
		rbSuspensionBodyObj.mass = 10;
		rbSuspensionBodyObj.drag = 1;
		rbSuspensionBodyObj.angularDrag = 2;
		rbSuspensionBodyObj.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;


		CharacterJoint joint = suspensionBodyObj.AddComponent<CharacterJoint>();
		joint.connectedBody = physicsRbody;

		joint.axis = new Vector3(1,0,0);
		joint.swingAxis = new Vector3(1,0,0);
		joint.enablePreprocessing = false;
		joint.enableProjection = true;

		SoftJointLimitSpring twistLimitSpring = joint.twistLimitSpring;
		// Spring stiffness is tension times 40, so the default 10 gives 400.
		twistLimitSpring.spring = suspensionTension*40;
		twistLimitSpring.damper = 0.4f;
		joint.twistLimitSpring = twistLimitSpring;


		SoftJointLimit lowTwist = joint.lowTwistLimit;
		// Twist range is symmetric, plus or minus suspensionLengths.x degrees (±1 by default).
		lowTwist.limit = suspensionLengths.x * -1;
		lowTwist.bounciness = 1;
		joint.lowTwistLimit = lowTwist;

		SoftJointLimit highTwist = joint.highTwistLimit;
		highTwist.limit = suspensionLengths.x;
		highTwist.bounciness = 1;
		joint.highTwistLimit = highTwist;

		SoftJointLimitSpring swingLimitSpring = joint.swingLimitSpring;
		swingLimitSpring.spring = suspensionTension*40;
		swingLimitSpring.damper = 0.4f;
		joint.swingLimitSpring = swingLimitSpring;


		SoftJointLimit swing1Limit = joint.swing1Limit;
		// Only swing1 is scaled down: the default y = 2 gives 0.2 degrees, while swing2 uses z
		// directly (1 degree).
		swing1Limit.limit = suspensionLengths.y * 0.1f;
		swing1Limit.bounciness = 1;
		joint.swing1Limit = swing1Limit;

		SoftJointLimit swing2Limit = joint.swing2Limit;
		swing2Limit.limit = suspensionLengths.z;
		swing2Limit.bounciness = 1;
		joint.swing2Limit = swing2Limit;




		GameObject colSuspensionObj = new GameObject("colSuspension");
		colSuspensionObj.layer = 8;
		colSuspensionObj.transform.position = suspensionBodyObj.transform.position;
		colSuspensionObj.transform.rotation = suspensionBodyObj.transform.rotation;
		colSuspensionObj.transform.parent = suspensionBodyObj.transform;

		BoxCollider boxColSuspension = colSuspensionObj.AddComponent<BoxCollider>();
		// Reads the right-back sphere, so the wheel colliders must be created before this box.
		SphereCollider wheelCol = colRBObj.GetComponent<SphereCollider>();

		float wheelsDistanceWidth = Vector3.Distance(wheelLFObj.transform.position, wheelRFObj.transform.position);
		float wheelsDistanceLength = Vector3.Distance(wheelLFObj.transform.position, wheelLBObj.transform.position);
		// With wheels 4 apart across, 6 apart lengthwise and radius 0.5, the box is (3.5, 0.25,
		// 7), raised by one radius.
		boxColSuspension.size = new Vector3(wheelsDistanceWidth - wheelCol.radius, wheelCol.radius * 0.5f, wheelsDistanceLength + (wheelCol.radius * 2));
		boxColSuspension.center = new Vector3(0, wheelCol.radius, 0);
		boxColSuspension.material = bodyPhysicsMaterial;



		colBodyObj = new GameObject("colBody"); 
		colBodyObj.layer = 8;
		colBodyObj.transform.position = physicsHolder.transform.position;
		colBodyObj.transform.rotation = physicsHolder.transform.rotation;
		colBodyObj.transform.parent = physicsHolder.transform;
		BoxCollider boxColBody = colBodyObj.AddComponent<BoxCollider>();
		boxColBody.size = new Vector3 (5f, 2.5f, 8.5f);
		boxColBody.center= new Vector3 (0, .6f, 0);
		boxColBody.material = bodyPhysicsMaterial;
		// Trigger only: it reports overlaps but never pushes the car.
		boxColBody.isTrigger = true;
		colBodyObj.AddComponent<DamagedPart> ();

		// Front visual wheels are moved under their own pivots, which Wheel yaws for steering
		// while the wheel itself keeps spinning.
		GameObject turnLFObj = new GameObject("turnLF");
		turnLFObj.transform.parent = wheelsHolder.transform;
		turnLFObj.transform.position = wheelLFObj.transform.position;
		turnLFObj.transform.rotation = wheelLFObj.transform.rotation;
		wheelLF.turnObj = turnLFObj;
		wheelLFObj.transform.SetParent(turnLFObj.transform);

		GameObject turnRFObj = new GameObject("turnRF");
		turnRFObj.transform.parent = wheelsHolder.transform;
		turnRFObj.transform.position = wheelRFObj.transform.position;
		turnRFObj.transform.rotation = wheelRFObj.transform.rotation;
		wheelRF.turnObj = turnRFObj;
		wheelRFObj.transform.SetParent(turnRFObj.transform);


		// Midpoint between the rear wheel colliders, kept on physicsHolder; OnEffecHitDamaged uses
		// it as the explosion origin.
		posExpolorer=new GameObject ("PosExplorer");
		posExpolorer.transform.parent = physicsHolder.transform;
		posExpolorer.transform.position = (colLBObj.transform.position + colRBObj.transform.position) / 2;

		// Resets any slow motion left over from a previous crash.
		Time.timeScale = 1;

		if (ManagerStateGame.Instance.CurrentStateGame == StateGame.Play) {
			isScenePlay = true;
		} else {
			isScenePlay = false;
		}
		// Paired with unregister in OnDisable.
		GameManager.instance.register(this);
	}

	void OnDisable(){
		GameManager.instance.unregister(this);
		// Disabling is final: the object is destroyed, and the holders created in OnEnable go with
		// it because they are its children.
		Destroy (this.gameObject);
	}

	[Subscribe]
	public void onHitShield(ShieldMsg msg){
		// Whatever the message sets, CountTimeShield clears the shield 10 seconds later.
		isShield = msg.IsShield;


		// Stopping by name before restarting means a second pickup restarts the full 10 seconds
		// rather than running two timers.
		StopCoroutine ("CountTimeShield");

		StartCoroutine ("CountTimeShield");

		StopCoroutine ("SoundShield");
		StartCoroutine ("SoundShield");
	}
	IEnumerator SoundShield(){
	
		MasterAudio.PlaySound ("shield");
		float count = 0;
		// Bounded by 550 frames, not by time; at 60 fps that is about 9 seconds, replaying the
		// sound each time 5 seconds of scaled time pass.
		for (int i = 0; i < 550; i++) {
			yield return new WaitForEndOfFrame ();
			count += Time.deltaTime;

			if (count > 5) {
				count = 0;
				MasterAudio.PlaySound ("shield");
			}
		}
	}
	IEnumerator CountTimeShield(){
		// Scaled time, so slow motion stretches the shield in real seconds.
		yield return new WaitForSeconds (10f);
		isShield = false;
	}

	[Subscribe]
	public void onHitDamaged(HitDamagedMsg message){
		// No game over while shielded or outside the Play state.
		if (isShield || ManagerStateGame.Instance.CurrentStateGame != StateGame.Play) {
			return;
		}
		OnEffecHitDamaged ();
		PopupManagement.Instance.scratchScreen.SetActive (true);
		StartCoroutine (DelayTimeOpenPopupGameOver ());
		GameManager.instance.publish (new GameOverMsg ());
        GameData.Instance.RunScoreOrStop (false);
		MasterAudio.PlaySound ("crashes");



	}

	void OnEffecHitDamaged(){

		if (active) {
           
            // The one-off blast happens only on the first hit, because active is cleared right
            // after.
            physicsRbody.AddExplosionForce (50000, posExpolorer.transform.position, 30, 10);
        }

		active = false;

	}

	IEnumerator DelayTimeOpenPopupGameOver(){
		isChangeTimescale = true;
		// Half-speed slow motion; ChangeTimeScale then eases it back, and the 5-second wait below
		// counts scaled time.
		Time.timeScale = .5f;
		yield return new WaitForSeconds (5);
		// Offers the count-time popup only when DistanceCarSave is 0 and a video is loaded;
		// otherwise it publishes the game over popup with coin and score.
		if (BlocksManager._Instance.DistanceCarSave == 0 && VmaxManager.Instance.IsLoadedVideo ()) {
			GameManager.instance.publish (new OpenPopupCountTimeMsg ());

		} else {
			OpenPopupGameOver msg = new OpenPopupGameOver ();
			msg.isOpenPopup = true;
			msg.coint = GameData.Instance.Coin;
			msg.score = GameData.Instance.Score;
			GameManager.instance.publish (msg);
			if (!isShowAds) {
				VmaxManager.Instance.ShowInterstitial ();
				isShowAds = true;
			}
		}
			
	}

	[Subscribe]
	public void OnChangeSpeed(SpeedMsg msg){
		isSpeed=true;
		// Boost speed replaces z directly; isSpeed keeps the rear-wheel logic from clamping it
		// straight back to the base speed.
		velocityVer.z = msg.Speed;
		StopCoroutine ("CountTimeReturnSpeed");
		StartCoroutine ("CountTimeReturnSpeed");
	}

	IEnumerator CountTimeReturnSpeed(){
		// Runs 300 frames, bleeding speed by deltaTime only while all wheels are airborne and
		// never below the base speed. It plays the boost sound for the first 200 frames; clearing
		// isSpeed afterwards lets the next rear-wheel contact snap speed to the base value.
		for (int i = 0; i < 300; i++) {
			yield return new WaitForEndOfFrame ();
			if (!wheelLB.isTouchGround && !wheelLF.isTouchGround && !wheelRB.isTouchGround && !wheelRF.isTouchGround) {
				velocityVer.z -= Time.deltaTime;
				if (velocityVer.z < defautlVelocityZ) {
					velocityVer.z = defautlVelocityZ;
				}

				
			}
			if (i < 200) {
				MasterAudio.PlaySound ("speed_up");
			}
		
		}
		isSpeed = false;
	}
		

	private GameObject createWheelColider(WheelPlace place, GameObject wheelObj, out Wheel wheelScript)
	{
		// Takes the mesh from the first MeshFilter found in the wheel hierarchy.
		Mesh tiremesh = wheelObj.GetComponentInChildren<MeshFilter>().mesh;


		GameObject colWhellObj = new GameObject("col" + place.ToString());
	
		SphereCollider SphereCol = colWhellObj.AddComponent<SphereCollider>();
		// With a child mesh, the radius uses the first child's world Y scale and the collider sits
		// on the wheel pivot; otherwise it uses the wheel's own scale and shifts by the mesh
		// bounds centre. Diameter 1 and scale 0.8 give radius 0.4.
		if (wheelObj.transform.childCount > 0)
		{
			SphereCol.radius = getDiameter(tiremesh)/2 * wheelObj.transform.GetChild(0).transform.lossyScale.y;
			colWhellObj.transform.position = wheelObj.transform.position;
		}
		else 
		{
			SphereCol.radius = getDiameter(tiremesh)/2 *  wheelObj.transform.lossyScale.y;
			colWhellObj.transform.position = wheelObj.transform.position + tiremesh.bounds.center;
		}
		SphereCol.material = tirePhysicsMaterial;

		SphereCol.center = new Vector3(0, 0, 0);

		// As a child of the Rigidbody holder, the sphere acts as part of that body's compound
		// collider.
		colWhellObj.transform.parent = physicsHolder.transform;

		wheelScript = colWhellObj.AddComponent<Wheel>();
		wheelScript.vehicleController = this;
		wheelScript.wheelObj = wheelObj;
		wheelScript.place = place;
		wheelScript.wheelHangDistance = wheelHangDistance;

		// The visual wheel is moved under wheelsHolder so its motion is separate from the
		// collider's.
		wheelObj.transform.parent = wheelsHolder.transform;

		colWhellObj.layer = 12;

		return colWhellObj;
	}

	float getDiameter(Mesh mesh)
	{
		float diameter = 0;
		// Two equal extents mark the round face of a tire, so one of them is the diameter. Bounds
		// (0.4, 1, 1) match z == y, giving 1; with no match, the largest extent wins, so (0.3,
		// 0.9, 1.0) gives 1.0.
		if (mesh.bounds.size.z == mesh.bounds.size.x)
		{
			diameter = mesh.bounds.size.z;
		}
		else if (mesh.bounds.size.z == mesh.bounds.size.y)
		{
			diameter = mesh.bounds.size.z;
		}
		else if (mesh.bounds.size.x == mesh.bounds.size.y)
		{
			diameter = mesh.bounds.size.x;
		}
		else
		{
			diameter = mesh.bounds.size.z;
			if (mesh.bounds.size.x > diameter)
				diameter = mesh.bounds.size.x;
			if (mesh.bounds.size.y > diameter)
				diameter = mesh.bounds.size.y;
		}
		return diameter;
	}
		
	void ChangeTimeScale(){
		if (!active && isChangeTimescale) {
			// Eases the time scale from the crash value toward 1.3, then snaps to 1 as soon as it
			// passes 1.25.
			Time.timeScale = Mathf.Lerp (Time.timeScale, 1.3f, Time.deltaTime*3);
			if (Time.timeScale > 1.25f) {
				isChangeTimescale = false;
				Time.timeScale = 1;
			}
		}
	}

	void ChangeDefautlVelocity(){
		if (isUpdatedDefaulthVelocuty) {
			// Grows by 0.4 per second, so 40 reaches 59 in about 47.5 seconds and the ramp stops;
			// the clamp keeps it within 40 to 60.
			defautlVelocityZ = Mathf.Clamp(defautlVelocityZ + Time.deltaTime / 2.5f, 40, maxDefaulVelocityZ);
			if (defautlVelocityZ > maxDefaulVelocityZ - 1) {
				isUpdatedDefaulthVelocuty = false;
			}
		}
	}


	void Update(){
		ChangeTimeScale ();
		ChangeDefautlVelocity ();
	}


	void FixedUpdate () 
	{
		// Editors read the keyboard axis; other platforms read the touch axis doubled, so inputX
		// can reach ±2 there.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			inputX = Input.GetAxis ("Horizontal"); 
		} else {
			inputX = CrossPlatformInputManager.GetAxis ("Horizontal")*2; 
		}

		inputY = 1; 

		if (active) {
			float localInputX = 0;
			// Full steering with any front wheel on the ground, 40 percent when both front wheels
			// are airborne.
			if(wheelRF.isTouchGround && wheelLF.isTouchGround){
				localInputX = inputX;
			}else if(wheelRF.isTouchGround || wheelLF.isTouchGround){
				localInputX = inputX * 1;
			}
			else{
				localInputX = inputX * 0.4f;
			}

			if(wheelLB.isTouchGround && wheelLF.isTouchGround && wheelRB.isTouchGround && wheelRF.isTouchGround){
				unstableTime = 0;
			}
			else{
				unstableTime += Time.deltaTime;
			}


			// After 0.3 seconds fully airborne, the car pitches toward 30 degrees, loses speed and
			// gets twice the gravity force added on top of normal gravity, so it lands sooner.
			if(!wheelLB.isTouchGround && !wheelLF.isTouchGround && !wheelRB.isTouchGround && !wheelRF.isTouchGround){
				if(unstableTime > 0.3f){
                    physicsRbody.transform.rotation = Quaternion.Slerp (physicsRbody.transform.rotation, Quaternion.Euler (30, 0, 0), Time.deltaTime/2);
					velocityVer.z -= Time.deltaTime;
					physicsRbody.AddForce(Physics.gravity * (   physicsRbody.mass) * 2);
				}

                // Air and ground sound groups are swapped each step to match wheel contact.
                if (isScenePlay) {
                    MasterAudio.PlaySound ("on_air");
                    MasterAudio.PauseSoundGroup("on_ground");


                }
            }else{
				// Downforce is 2 * 1000 * 0.4 = 800 times deltaTime along the holder's down axis,
				// so 16 at a 0.02 step.
				physicsRbody.AddForce(physicsHolder.transform.up * -Mathf.Abs(2) * 1000 *0.4f* Time.deltaTime); 
                if (isScenePlay) {
                    MasterAudio.PauseSoundGroup("on_air");
                    MasterAudio.PlaySound ("on_ground");
                }
                
            }
				

			// Speed never stays below 25; hitting this floor also sets isSpeed, and only the end
			// of a boost clears it again.
			if (velocityVer.z < 25) {
				velocityVer.z = 25;
				isSpeed=true;
			}

			// Only rear-wheel contact accelerates, at 8 per second. Without a boost the speed is
			// capped at the base value; during a boost it is only raised.
			if (wheelLB.isTouchGround || wheelRB.isTouchGround) {
				if (!isSpeed) {
					if (velocityVer.z < defautlVelocityZ) {
						velocityVer.z += Time.deltaTime * 8;
					}
					if (velocityVer.z >= defautlVelocityZ) {
						velocityVer.z = defautlVelocityZ;
					}
				} else {
					if (velocityVer.z < defautlVelocityZ) {
						velocityVer.z += Time.deltaTime * 8;
					} 
				}
				physicsRbody.mass = 100;
			} 


			// Moves 20 percent toward the target each step: with input 1 and turnSpeed 20, x goes
			// 0, 4, 7.2.
			velocityVer.x = Mathf.Lerp(velocityVer.x,(localInputX*turnSpeed),0.2f);
            if (isScenePlay) {
                // Keeps the physics Y speed, so gravity and jumps still act.
                physicsRbody.velocity  = new Vector3(velocityVer.x, physicsRbody.velocity.y,velocityVer.z);

            }

			// Collisions and drag now feed back into the next step's target speeds.
			velocityVer = physicsRbody.velocity;

			// Eases the holder toward a target with zero Y angle, 1 percent per step.
			Quaternion straightRotation = Quaternion.Euler (physicsHolder.transform.rotation.x, 0f, physicsHolder.transform.rotation.z);
            physicsHolder.transform.rotation = Quaternion.Slerp (physicsHolder.transform.rotation, straightRotation, 0.01f);
		} else {
			// While crashed, velocity is no longer written, so this decay only slows the wheel
			// spin in Wheel.
			velocityVer.z -= Time.deltaTime;
		}
			

		// The smoothing factor grows with speed: 0.1 + 40 * 0.02 = 0.9 at speed 40, and from 45
		// upward the visible car snaps to the holder.
		float regulateRot = 0.1f + physicsRbody.velocity.magnitude * 0.02f;
		vehicleObj.transform.position = Vector3.Slerp(vehicleObj.transform.position, physicsHolder.transform.position , regulateRot);
		vehicleObj.transform.rotation = Quaternion.Slerp(vehicleObj.transform.rotation, physicsHolder.transform.rotation , 0.2f);


		// Leans the suspension body into turns each step; the joint springs and limits pull it
		// back.
		suspensionBodyObj.transform.Rotate(new Vector3(suspensionBodyObj.transform.rotation.x, 2f * inputX, -7 * inputX));

		if (active) {
			// After a crash the body stops following the suspension lean.
			bodyObj.transform.rotation = Quaternion.Slerp (bodyObj.transform.rotation, suspensionBodyObj.transform.rotation, 0.2f);
		}

	}

	void LateUpdate()
	{

		// Runs after the physics and smoothing, so the wheels line up with the visible car before
		// rendering.
		wheelsHolder.transform.position = vehicleObj.transform.position; 

		if (wheelTiltWithBody)
		{
			wheelsHolder.transform.rotation = bodyObj.transform.rotation; 
		}
		else
		{
			wheelsHolder.transform.rotation =  vehicleObj.transform.rotation; 
		}


	}
}
