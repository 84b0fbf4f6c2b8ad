/*
 * Drives the jump and slide timing of a rigidbody taken from its script, plus a helper capsule
 * collider that is moved to the body's position. Enabling runs Init, which builds the helper,
 * subscribes to the input system's press events and puts UpdateController on the Timeline once;
 * disabling unsubscribes and destroys the helper. UpdateController repeats every 0.01 seconds,
 * ending a jump or slide one second after it began and moving the helper back to the body after 8
 * seconds without a reset. Press release and collisions switch isAbleToJump, which decides whether
 * a press down resets the helper.
 */
using Core;
using Core.Client;
using Core.Serial;
using TelriFen;
using UnityEngine;

namespace TelriFen.Client
{
public class SwiperController : BaseObjX
{
	private Animator animator;
	public SwiperControllerScript Script;
	private Transform transform;
	private Rigidbody rigidbody;
	private Transform Target;
	
	private bool isAbleToJump;
	private bool isOnGround;
	private float timePossiblyStuckStarted;

	private bool isJumpInProgress;
	private bool isSlideInProgress;
	private float timeJumpStart;
	private float timeSwipeStart;
	
	//new ones
	private float maxJumpHeight;
	private float jumpDuration;
	private float verticalVelocity;
	private float verticalVelocityMax;
	private float verticalAcceleration;
	private float timeLastUpdate;
	private bool isUpdating;
		
	
	public SwiperController(SwiperControllerScript script)
	{
		Script = script;
		isJumpInProgress = false;
		isSlideInProgress = false;
		animator = Script.gameObject.GetComponent<Animator>();
		if(animator == null)
			Debug.Log("Animator is null");
		maxJumpHeight = 2;
		jumpDuration = 1f;
		verticalVelocity = 0;
		// Chosen so a jump peaks at maxJumpHeight halfway through jumpDuration: with height 2 and
		// duration 1, acceleration is 16 and start speed 8, giving 8*0.5 - 0.5*16*0.25 = 2 at
		// t=0.5 and 0 again at t=1.
		verticalAcceleration =  (maxJumpHeight * 2 * 2 * 2)/ (jumpDuration*jumpDuration);
		verticalVelocityMax = (verticalAcceleration * jumpDuration)/2;
	}
	
	public void OnEnable() {
		Init();
	}
	
	public void OnDisable() {
		ClientObj.ClientMain.InputSystem.OnPressDownEvent -= OnPressDownEvent;
		ClientObj.ClientMain.InputSystem.OnPressReleaseEvent -= OnPressReleaseEvent;
		ClientObj.ClientMain.InputSystem.OnPressMovementEvent -= OnPressMovementEvent;
		// Init makes a new helper on the next enable.
		if (Target != null)
			UnityEngine.Object.Destroy(Target.gameObject);
	}
	
	public void Init()
	{
		InitWorld();

		rigidbody = Script.rigidbody;
		if(rigidbody == null)
		{
			Error("rigidbody is null");
			return;
		}
		transform = rigidbody.transform;
	
		GameObject go = new GameObject();
		go.AddComponent<CapsuleCollider>();
		Target = go.transform;
		
		// The helper must not push against the body it follows.
		Physics.IgnoreCollision(rigidbody.collider, Target.collider);

		if (WorldX.Instance == null)
		{
			Error("WorldX.Instance is null -- read notes in code");
			return;
		}
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		
		isAbleToJump = true;
		
		ResetTarget();
			
		ClientObj.ClientMain.InputSystem.OnPressDownEvent += OnPressDownEvent;
		ClientObj.ClientMain.InputSystem.OnPressReleaseEvent += OnPressReleaseEvent;
		ClientObj.ClientMain.InputSystem.OnPressMovementEvent += OnPressMovementEvent;
		// One update chain, kept through a quick disable and enable.
		if (!isUpdating)
			Timeline.AddEvent(UpdateController);
		isUpdating = true;

	}

	public float UpdateController()
	{
		// A disabled controller ends its update chain; the next Init starts it again.
		if (!Script.enabled || !Script.gameObject.activeInHierarchy)
		{
			isUpdating = false;
			return Done;
		}
		float now = Now;
		// ResetTarget restarts this timer, so this fires at most once every 8 seconds.
		if (now - timePossiblyStuckStarted > 8)
		{
			ClientObj.Dev.Text("Reset");
			ResetTarget();
		}

		if(isJumpInProgress)
		{
			if(now > timeJumpStart+1)
			{
				isJumpInProgress = false;
				animator.SetBool("JumpInProgress", false);
				animator.speed = 1;
				// Puts the body back at y=0 in case the last step left it above the ground.
				transform.Translate(0, -transform.position.y, 0);
			}
			else{
				UpdateJump();
			}
		}
		else if(isSlideInProgress)
		{
			if(now > timeSwipeStart+1)
			{
				isSlideInProgress = false;
				animator.SetBool("SlideInProgress", false);
				animator.speed = 1;
			}
		}

		
		return 0.01f;
	}
	
	private void UpdateJump()
	{
		float timeElapsed = Now - timeLastUpdate;
		timeLastUpdate = Now;
		
		// Constant-deceleration step over the real time since the last step; for the first 0.01 s
		// of a jump this is 8*0.01 - 0.5*16*0.0001 = 0.0792 up.
		float y = (verticalVelocity) * timeElapsed - (0.5f * verticalAcceleration * timeElapsed * timeElapsed);
		verticalVelocity = verticalVelocity - verticalAcceleration * timeElapsed; 
		
		// Never moves the body below y=0.
		Num.ClampLow(ref y, 0 - transform.position.y);
		transform.Translate(0, y, 0);
	}
	
	private void SetJumpInProgress()
	{
		// A jump and a slide never run together; a request made during either is dropped.
		if(isJumpInProgress || isSlideInProgress)
			return;

		isJumpInProgress = true;
		animator.SetBool("JumpInProgress", true);
		animator.speed = 0.5f;
		verticalVelocity = verticalVelocityMax;
		timeJumpStart = Now;
		timeLastUpdate = Now;
	}
	private void SetSlideInProgress()
	{
		if(isJumpInProgress || isSlideInProgress)
			return;

		isSlideInProgress = true;
		animator.SetBool("SlideInProgress", true);
		animator.speed = 0.5f;
		timeSwipeStart = Now;
	}

	void OnPressMovementEvent(InputMoveEvent e)
	{
		
	}
	
	void OnPressDownEvent(InputPressEvent e)
	{
		if (isAbleToJump)
		{
			ResetTarget();
		}
	}

	void OnPressReleaseEvent(InputPressEvent e)
	{
		timePossiblyStuckStarted = Now;
		isAbleToJump = false;
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			ClientObj.Dev.Point(contact.point, Color.red, 2, 10);
		}
		isAbleToJump = true;
	}

	
	
	private void ResetTarget()
	{
		timePossiblyStuckStarted = Now;
		Target.position = transform.position;
	}

}
}
