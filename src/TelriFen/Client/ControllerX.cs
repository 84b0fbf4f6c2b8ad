/*
 * Drives the runner character on a three-lane track. Touch swipes set jump, slide and lane-shift
 * flags. UpdateController, added to the timeline by Init, turns those flags into rigidbody
 * velocity, collider shape and Animator booleans. Init must run first: it caches the rigidbody,
 * collider and Human and seeds forward speed from MaxVelocity[0]. Level-ups are chained one-shot
 * timeline events that raise forward speed from the MaxVelocity table. The Animator and several
 * flags are static, so Death, OnRevive and other classes reach them without an instance, and every
 * instance shares them.
 */
using System;
using System.Linq;

using UnityEngine;

using Core;

using Core.Client;
using Core.Dev;
using Core.App;


using TelriFen;
using TelriFen.Client;


namespace TelriFen.Client {
public class  ControllerX
:
		GameComponentX
{

	/// <summary>
	/// Scene-side component this controller wraps; its ControllerDef and velocity tables are read
	/// once in the constructor.
	/// </summary>
	public ControllerScript		Script ;
	Rigidbody rigidbody;
	CapsuleCollider collider;
	/// <summary>
	/// Static so the static Death and OnRevive can drive it; each constructor overwrites it, so the
	/// last-built controller's Animator is the one used.
	/// </summary>
	public  static Animator animator;
	AnimatorStateInfo currentBaseState;
	/// <summary>
	/// Height and center captured in Init and written back whenever a slide or jump ends.
	/// </summary>
	float initialColliderHeight;
	float initialColliderCenterX;
	float initialColliderCenterY;
	Transform transform;
	static GameScreenX GameScreen;
	HumanX Human;
	static GameObject ChotaBheem_Rig;
	/// <summary>
	/// Copies each per-level speed table element by element into a fresh array and resets lane,
	/// turn and swipe state. A table with no entries leaves its array null.
	/// </summary>
	public ControllerX(
				ControllerScript		script)
	{
		Script			=	script;
		Def				=	script.ControllerDef;


		if(script.MaxVelocity.Count()>0)
		{
			MaxVelocity			=	new float[script.MaxVelocity.Count()];
			for(int i=0;i<script.MaxVelocity.Count();i++)
			{
        		MaxVelocity[i]=script.MaxVelocity[i];
			}
		}

		if(script.MaxVelocityWithBoost.Count()>0)
		{
			MaxVelocityWithBoost			=	new float[script.MaxVelocityWithBoost.Count()];
			for(int i=0;i<script.MaxVelocityWithBoost.Count();i++)
			{
				MaxVelocityWithBoost[i]=script.MaxVelocityWithBoost[i];
			}
		}

		// Searched in children, so the Animator may sit on a child rig; a missing Animator or
		// collider is only logged here.
		animator = script.gameObject.GetComponentInChildren<Animator> ();
		collider = script.gameObject.GetComponent<CapsuleCollider> ();
		if (animator == null)
			{
				Debug.Log ("Animator is null");
			}
		if (collider == null) 
			{
				Debug.Log ("capsule collider is null");
			}

		direction = Direction.Forward;
		timeLastTurn = 0;
		canTurnLeft = false;
		canTurnRight = false;
		Onramp = false;
		OnleavingRamp =false;
		timeLastSwipe	=	0;
		turnLeftAtNextCollider = false;
		turnRightAtNextCollider = false;

		distanceFromCenterOfRoad = 0;
		centerOfRoad = 0;

		CurrentPositionState = PlayerPositionState.center;

		SwipeMovement = false;
		CurrentSwipeTime = 0;
	
	
	}
		/// <summary>
		/// Full-path hashes compared with AnimatorStateInfo.nameHash in BheemAnimation; each must
		/// match a state name in the base layer.
		/// </summary>
		private static int idlestate=Animator.StringToHash("Base Layer.Intro_Idle");
		private static int runstate = Animator.StringToHash ("Base Layer.Run");
		private static int jumpstate = Animator.StringToHash ("Base Layer.Jump");
		private static int swipeleftstate = Animator.StringToHash ("Base Layer.SwipeLeft");
		private static int swiperightstate = Animator.StringToHash ("Base Layer.SwipeRight");
		private static int slidestate = Animator.StringToHash ("Base Layer.Slide"); 
		private static int slidejumpstate=Animator.StringToHash("Base Layer.SlideJump");
		private static int flyingOnCarpet=Animator.StringToHash("Base Layer.Flying");
		private static int falling=Animator.StringToHash("Base Layer.Fall");
		private static int Falldown=Animator.StringToHash("Base Layer.FallsDown");
		private static int Revive=Animator.StringToHash("Base Layer.Revive");
		public ControllerDef	Def	{get; private set;}
		
	
	protected	void	OnInitParams(ControllerParams p)
	{
		base.OnInitParams(p);
	}
	
	/// <summary>
	/// Init runs before the base end-of-init step.
	/// </summary>
	public override void OnInitEnd()
	{

		Init();
		base.OnInitEnd();
	}

	/// <summary>
	/// Unsubscribes the input handlers before base teardown, so the input system keeps no delegate
	/// to a destroyed controller.
	/// </summary>
	protected override void OnDestroy()
	{
		DeactivateController();
		base.OnDestroy();
	}

	/// <summary>
	/// Returns early, with no update or level-up scheduled, if the script's collider or
	/// WorldX.Instance is missing.
	/// </summary>
	public void Init()
	{
		BaseObjX.InitWorld ();
	
		if (Script.collider == null) {

			Error("Character Collider  is null");
			return;
		}
		rigidbody = Script.rigidbody;
		collider = Script.gameObject.GetComponent<CapsuleCollider> ();
		initialColliderHeight = collider.height;
		initialColliderCenterX = collider.center.x;
		initialColliderCenterY = collider.center.y;
		ClientObj.Dev.Assert (collider != null);

		transform = collider.transform;

		Onplatform=false;

		swipeUp			=	true;
		swipedown		=	false;
		SwipeTime = 0.1697371f;

		if (WorldX.Instance == null) {
			Error("WorldX.Instance is null -- read notes in code");
			return;
		}


		GameObject	goHuman	= GameObject;
		if (goHuman == null)
		{
			ClientObj.Dev.Text("Human object not found");
		}

		Human		=	goHuman.GetComponent<HumanScript>().Human;
		
		// Level 1 speed is the first table entry, so MaxVelocity needs at least one entry.
		currentZVelocity = MaxVelocity[0];
		CurrentVelocity = new Vector3 (0, 0, currentZVelocity);
		currentLevel = 1;
		Human.CurrentLevel = currentLevel;
		// With gravity at three times MaxYVelocity, jump speed MaxYVelocity - gravity*t reaches
		// zero at t = 1/3 s; e.g. MaxYVelocity 9 gives gravity 27 and a peak at 9/27 ≈ 0.33 s.
		gravity = 3f * Def.MaxYVelocity;
		isJumping = false;
		isSliding = false;
		startJumpWhenSlideEnds = false;
		startSlideWhenJumpEnds = false;
		OnshiftLeft = false;
		OnshiftRight = false;
		IsFreeMovement = true;
		CurrentPositionState = PlayerPositionState.center;
		GameObject.transform.position = new Vector3 (GameObject.transform.position.x, GameObject.transform.position.y,
			GameObject.transform.position.z);
		// Pre-run pose turned 100 degrees; RunGame later faces it forward and moves it to x = 0.
		GameObject.transform.rotation = Quaternion.Euler (0, 100, 0);
		// Lane-shift speeds in units per second; at 15, a 2.5-unit lane change takes about 0.17 s.
		XSpeedLeft = -15;
		XSpeedRight = 15f;

		ActivateController();

		// UpdateController returns 0.005 while the game runs and Done once the game is over.
		BaseObjX.Timeline.AddEvent (UpdateController);

		// timeNextLevelUp records when this event is due, so OnLevelUp can tell a current chain
		// from one a later Init replaced.
		if (Def.MaxLevel > 1)
		{
			timeNextLevelUp = Now + Def.LevelUpTime;
			BaseObjX.Timeline.AddSingleEvent(OnLevelUp, Def.LevelUpTime);
		}

	}

	/// <summary>
	/// A C# event gets a second copy of a handler on a second +=, so each call here must be paired
	/// with DeactivateController.
	/// </summary>
	public void ActivateController()
	{
		ClientObj.ClientMain.InputSystem.OnPressReleaseEvent += OnPressReleaseEvent;
		ClientObj.ClientMain.InputSystem.OnPressMovementEvent += OnPressMovementEvent;

		
	}
	
	public void DeactivateController()
	{
		ClientObj.ClientMain.InputSystem.OnPressReleaseEvent -= OnPressReleaseEvent;
		ClientObj.ClientMain.InputSystem.OnPressMovementEvent -= OnPressMovementEvent;
	}
	/// <summary>
	/// Count of tutorial triggers passed so far, handed to ShowTutorial with each message.
	/// </summary>
	int tuteMsg = 0;
	/// <summary>
	/// TrackStart disables its own collider so it fires only once, then calls
	/// MainGameX.UpdateTrackNew. Each Tute tag bumps tuteMsg and shows its message with 2f, or 1f
	/// for TuteAppreciation.
	/// </summary>
	public void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("TrackStart")) { 
			col.enabled=false;
			MainGameX.Instance.UpdateTrackNew();

		} else if (col.CompareTag ("TuteLeft")) {
			tuteMsg++;
			PaneManagerX.Instance.ShowTutorial(PaneManagerX.TuteMsgs.TuteLeft,tuteMsg, 2f);
		} else if (col.CompareTag ("TuteRight")) {
			tuteMsg++;
			PaneManagerX.Instance.ShowTutorial(PaneManagerX.TuteMsgs.TuteRight,tuteMsg, 2f);
		} else if (col.CompareTag ("TuteSlide")) {
			tuteMsg++;
			PaneManagerX.Instance.ShowTutorial(PaneManagerX.TuteMsgs.TuteSlide,tuteMsg, 2f);
		} else if (col.CompareTag ("TuteJump")) {
			tuteMsg++;
			PaneManagerX.Instance.ShowTutorial(PaneManagerX.TuteMsgs.TuteJump,tuteMsg, 2f);
		} else if (col.CompareTag ("Tute3Laddoos")) {
			tuteMsg++;
			PaneManagerX.Instance.ShowTutorial(PaneManagerX.TuteMsgs.Tute3Laddoos, tuteMsg,2f);
		} else if (col.CompareTag ("TuteAppreciation")) {
			tuteMsg++;
			PaneManagerX.Instance.ShowTutorial(PaneManagerX.TuteMsgs.TuteInfo, tuteMsg,1f);
		}
		
	}

	/// <summary>
	/// Puts the character at x = 0, the center lane, facing down the track, and records which
	/// character was played.
	/// </summary>
	public void RunGame()
	{
		GameObject.transform.position = new Vector3 (0,GameObject.transform.position.y,
			GameObject.transform.position.z);
		GameObject.transform.rotation = Quaternion.Euler (0, 0, 0);

		BaseObjX.World.Achievements.OnPlayedWithCharacter(Human.Def.ParentDef.Name);

	}


	public float ElapsedTimeJumping { get { return Now - timeJumpStarted; } }

	/// <summary>
	/// While paused the body is held still but the callback stays scheduled. BheemAnimation reads
	/// the flags before UpdateCurrentVelocity changes them, so the Animator follows one tick
	/// behind. The computed velocity reaches the rigidbody only while direction is Forward.
	/// </summary>
	public float UpdateController()
	{

		if(!MainGameX.Instance.IsGameRunning)
		{
			rigidbody.velocity=Vector3.zero;

			return 0.005f;

		}
		if (MainGameX.Instance.IsGameOver) {
			rigidbody.velocity=Vector3.zero;
			return Done;

		}

		BheemAnimation ();

	
		UpdateCurrentVelocity ();
		SetShiftTime ();
		
		if (direction == Direction.Forward) {
			rigidbody.velocity = new Vector3 (CurrentVelocity.x, CurrentVelocity.y, CurrentVelocity.z);
		}

		MainGameX.Instance.camera.UpdateCamera ();
	
		// Static copy so other classes can read the lane without a controller instance.
		positionstate			=	CurrentPositionState;

		return 0.005f;
	}

	/// <summary>
	/// Debug text listing the action flags, one per line.
	/// </summary>
	public string GetCurrentAnimationState()
	{
		string r	=	string.Empty;
		r += "\nJumping: " + isJumping.ToString();
		r += "\nSliding: " + isSliding.ToString();
		r += "\nFlying: " + isFlyingOnCarpet.ToString();
		r += "\nFalling: " + isFalling.ToString();
		r +="\nCollideWithEntity: "+isCollideWithEntity.ToString();
		r +="\nOnRevive: "+isOnRevive.ToString();
		r +="\nOnMainMenuChoose: "+isOnMainMenuChoose.ToString();
		return  r;

	}




	/// <summary>
	/// Reads the base layer's current state and sets the bools that leave it: each branch clears
	/// the bool that led into the state and sets the next one. From Run the priority is jump,
	/// slide, left shift, right shift, then carpet.
	/// </summary>
	private void BheemAnimation()
	{
			currentBaseState=animator.GetCurrentAnimatorStateInfo(0);

		if (!MainGameX.Instance.IsGameRunning) {
			animator.SetBool ("Idle", true);
				}

		if (currentBaseState.nameHash == idlestate && MainGameX.Instance.IsGameRunning) {
			animator.SetBool ("Run",true);
			animator.SetBool ("Idle", false);
		}
		if (currentBaseState.nameHash == runstate) {
						if (isJumping == true) {
								animator.SetBool ("Run", false);
								animator.SetBool ("JumpInProgress", true);
						} else if (isSliding == true) {
								animator.SetBool ("Run", false);
								animator.SetBool ("SlideInProgress", true);
						} else if (OnshiftLeft == true) {
								animator.SetBool ("Run", false);
								animator.SetBool ("SwipeLeft", true);
						} else if (OnshiftRight == true) {
								animator.SetBool ("Run", false);
								animator.SetBool ("SwipeRight", true);
						} else if (isFlyingOnCarpet == true) {
								animator.SetBool ("Run", false);
								animator.SetBool ("FlyingOnCarpet", true);
						}
				}
		if (currentBaseState.nameHash == slidestate) {
			if(OnshiftLeft==true)
			{
				animator.SetBool ("SlideInProgress", false);
				animator.SetBool ("SwipeLeft", true);
			}
			else if(OnshiftRight==true)
			{
				animator.SetBool ("SlideInProgress", false);
				animator.SetBool ("SwipeRight", true);
			}
			else if(isJumping == true){
				animator.SetBool ("SlideInProgress", false);
				animator.SetBool ("JumpInProgress", true);
			}
			else if(isFlyingOnCarpet==true)
			{
				animator.SetBool("SlideInProgress",false);
				animator.SetBool("FlyingOnCarpet",true);
			}
			else if (isSliding == false) 
			{
				animator.SetBool ("SlideInProgress", false);
				animator.SetBool ("Run", true);
			}
		

				
		}
		// The swipe clip hands back to Run only once no transition is in progress on layer 0, so
		// it is not cut off while still blending in.
		if (currentBaseState.nameHash == swipeleftstate) {
			
			if(animator.IsInTransition(0)==false)
			{
				animator.SetBool("SwipeLeft",false);
				animator.SetBool("Run",true);
			}
		}
		if (currentBaseState.nameHash == swiperightstate) {
			
			if(animator.IsInTransition(0)==false)
			{
				animator.SetBool("SwipeRight",false);
				animator.SetBool("Run",true);
			}
		}
		if (currentBaseState.nameHash == jumpstate) {
				if (isSliding == true) {
						animator.SetBool ("JumpInProgress", false);
						animator.SetBool ("SlideInProgress", true);
				} else if (isFlyingOnCarpet == true) {
						animator.SetBool ("JumpInProgress", false);
						animator.SetBool ("FlyingOnCarpet", true);
				} else if (isJumping == false) {
						animator.SetBool ("JumpInProgress", false);
						animator.SetBool ("Run", true);
				}
				
		}
		if(currentBaseState.nameHash==slidejumpstate)
		{
			if(animator.IsInTransition(0)==false)
			{
				animator.SetBool("JumpInProgress",false);
				animator.SetBool("Run",true);
			}
		}
		// Leaving the carpet always goes through Falling; Falling returns to Run once
		// UpdateCurrentVelocity clears isFalling on landing.
		if (currentBaseState.nameHash == flyingOnCarpet) {
			if(isFlyingOnCarpet==false)
			{
					animator.SetBool("FlyingOnCarpet",false);
					animator.SetBool("Falling",true);
			}
			
		}
		if (currentBaseState.nameHash == falling) {
			if(isFalling==false)
			{
			
					animator.SetBool("Falling",false);
					animator.SetBool("Run",true);
			
			}
			
		}


	}
		/// <summary>
		/// Static so any class can end the run: reports the death to MainGameX, sets the collision
		/// bools and turns the Animator's object to -25 degrees.
		/// </summary>
		public static void Death()
		{
			MainGameX.Instance.OnPlayerDied(true);
		animator.SetBool("CollideWithEntity",true);
		animator.SetBool("OnMainMenuChoose",false);
		animator.SetBool("OnRevive",false);
		animator.gameObject.transform.rotation=Quaternion.Euler(new Vector3(0,-25,0));
		}
		/// <summary>
		/// Reverses Death: rotation back to 0, OnPlayerDied(false), the revive bools set, and
		/// ReviveX.reviv raised.
		/// </summary>
		public static void OnRevive()
		{
		Debug.Log ("onrevive entered");
		animator.gameObject.transform.rotation=Quaternion.Euler(new Vector3(0,0,0));
		MainGameX.Instance.OnPlayerDied(false);
			animator.SetBool("CollideWithEntity",false);
		animator.SetBool("OnMainMenuChoose",true);
		animator.SetBool("OnRevive",true);
		ReviveX.reviv = true;
		}		
		public bool IsFlying()
		{
			return isFlyingOnCarpet;
		}
		
		public bool IsFalling()
		{
			return isFalling;
		}
		
		public bool IsJumping()
		{
			return isJumping;
		}
		
		public bool IsSliding()
		{
			return isSliding;
		}

		
		/// <summary>
		/// The run counts as lost once the Human's hit points reach zero or below.
		/// </summary>
		bool IsGameOver 
				{ get { return Human.CurrentHp <= 0; } 
		}
		
	/// <summary>
	/// Due time of the pending level-up, checked against Now in OnLevelUp.
	/// </summary>
	float timeNextLevelUp;

	/// <summary>
	/// Each accepted call raises the level and chains the next call until currentLevel reaches
	/// Def.MaxLevel.
	/// </summary>
	public void	OnLevelUp()
	{
			// A chain that a later Init has replaced ends here, so each run has one; the 0.1 s
			// margin covers timer rounding.
			if (MainGameX.Instance.IsGameRunning && Now >= timeNextLevelUp - 0.1f) {

				currentLevel ++;

				if (currentLevel < Def.MaxLevel)
				{
					timeNextLevelUp = Now + Def.LevelUpTime;
					BaseObjX.Timeline.AddSingleEvent(	OnLevelUp,	Def.LevelUpTime	);
				}
			
				Human.CurrentLevel = currentLevel;

				// Level n uses MaxVelocity[n-1], clamped to the last entry: with 3 entries and
				// MaxLevel 5, levels 4 and 5 both use MaxVelocity[2].
				currentZVelocity =  currentLevel <= MaxVelocity.Count() ? 
				                                	MaxVelocity[currentLevel - 1]
				                                :
				                                	MaxVelocity[MaxVelocity.Count() - 1];
		}
			else if (!MainGameX.Instance.IsGameOver && Now >= timeNextLevelUp - 0.1f)
			{
				// While the revive offer shows, the level-up waits for the run to go on.
				BaseObjX.Timeline.AddSingleEvent(OnLevelUp, 0.1f);
			}
	}
	
	/// <summary>
	/// Switching on starts the flight clock. Switching off starts the fall clock and sets
	/// isFalling, which UpdateCurrentVelocity clears once the character is down.
	/// </summary>
	public void ActivateCarpet(bool activate)
	{
		if (activate) {
			timeFlyingStarted = Now;
			isFlyingOnCarpet = true;
			carpetBlastDisable = true;
		} else {
			timeFlyingStarted = 0;
			timeFallingStarted = Now;
			isFlyingOnCarpet = false;
			isFalling = true;
			carpetBlastDisable = false;
		}
	}

	/// <summary>
	/// Static, true only while the carpet is active.
	/// </summary>
	public static bool carpetBlastDisable = false;

	/// <summary>
	/// Builds CurrentVelocity in stages. Forward speed comes first. Vertical speed comes from
	/// magnet flight or the fall, and a jump overrides it. The slide timer runs next, then the
	/// lateral lane shift. The flight branch is keyed on Human.IsMagnetAttached, not
	/// isFlyingOnCarpet.
	/// </summary>
	private void UpdateCurrentVelocity()
	{
				if(!MainGameX.Instance.IsGameRunning)
				return;

				CurrentVelocity.z = currentZVelocity;

				if (Human.IsMagnetAttached == true && transform.position.y < 3) {
						// Rises faster the longer flight lasts, stopping once y reaches 3; e.g.
						// 0.2 s in, with factGravity 15, vertical speed is 3.
						CurrentVelocity.y = factGravity * (Now - timeFlyingStarted);
				} else if (Human.IsMagnetAttached == false && transform.position.y > 0.02f && timeFallingStarted > 0) {
						CurrentVelocity.y = -1 * factGravity * (Now - timeFallingStarted);

						if (CurrentVelocity.y < 0) {
								// If the next physics step would carry y below -1, speed is set to
								// reach y = 0 in exactly one fixed step; e.g. y = 0.5 with
								// fixedDeltaTime 0.02 gives -25.
								if (transform.position.y + CurrentVelocity.y * Time.fixedDeltaTime < -1f) {
										CurrentVelocity.y = -transform.position.y / Time.fixedDeltaTime;
								}
						}
				} else {
						// Reached once magnet-free and down at y ≤ 0.02, which ends the fall.
						if (timeFallingStarted > 0) {
								timeFallingStarted = 0;
								isFalling = false;
						}
						timeFlyingStarted = 0;
						CurrentVelocity.y = 0;
				}
			
				if (isJumping == true) {
						// E.g. MaxYVelocity 9 and gravity 27: at 0.5 s vertical speed is 9 - 13.5
						// = -4.5.
						CurrentVelocity.y = Def.MaxYVelocity - gravity * (Now - timeJumpStarted);
						if (CurrentVelocity.y < 0) {

						if (transform.position.y + CurrentVelocity.y * Time.fixedDeltaTime < -1f)
								CurrentVelocity.y = -transform.position.y / Time.fixedDeltaTime;
						}
						// Landing needs y ≤ 0 while moving down. It snaps y to 0, restores the
						// collider height, ends the jump and starts any queued slide.
						if (Now >= timeJumpStarted + 0.9f || rigidbody.transform.position.y <= 0f) {
								if (rigidbody.transform.position.y <= 0 && CurrentVelocity.y < 0) {
										CurrentVelocity.y = 0;
										rigidbody.transform.Translate (0, -rigidbody.transform.position.y, 0);
										collider.height = initialColliderHeight;

										isJumping = false;
										if (startSlideWhenJumpEnds) {
											
												SetSlideInProgress ();
												startSlideWhenJumpEnds = false;
										}
								}
						}
				}
			
				if (isSliding == true) {
						// A slide lasts 0.8 s, or 0.4 s if a jump is queued. EndSlideNow backdates
						// the start by 0.5 s, so the 0.4 s test passes on the next tick and the
						// jump starts at once.
						if (Now >= timeSlideStarted + 0.8f || (startJumpWhenSlideEnds == true && Now >= timeSlideStarted + 0.4f)) {
								collider.height = initialColliderHeight;
								collider.center = new Vector3 (initialColliderCenterX, initialColliderCenterY, collider.center.z);
								isSliding = false;
								if (startJumpWhenSlideEnds) {
										UnityEngine.Debug.Log("Set Jump: UpdateCurrentVelocity()");
										SetJumpInProgress ();
										startJumpWhenSlideEnds = false;
								}
						}
						// A lane shift cancels the slide and restores the collider shape.
						if (OnshiftLeft == true || OnshiftRight == true) {
								collider.height = initialColliderHeight;
								collider.center = new Vector3 (initialColliderCenterX, initialColliderCenterY, collider.center.z);
								isSliding = false;
						}
				}

				// Lanes sit at x = -2.5, 0 and 2.5. The body moves at XSpeedLeft/XSpeedRight until
				// it passes the target x, then snaps there, updates the lane state and clears the
				// shift. A swipe past the outermost lane is dropped.
				if (OnshiftLeft == true) {

						if (CurrentPositionState == PlayerPositionState.right) {
								CurrentVelocity.x = XSpeedLeft;
								IsFreeMovement = false;
								if (rigidbody.transform.position.x <= 0) {
										CurrentVelocity.x = 0;
										rigidbody.transform.position = new Vector3 (0, rigidbody.transform.position.y, rigidbody.transform.position.z);
										CurrentPositionState = PlayerPositionState.center;
										OnshiftLeft = false;
										IsFreeMovement = true;
								}
						} else if (CurrentPositionState == PlayerPositionState.center) {
								CurrentVelocity.x = XSpeedLeft;
								IsFreeMovement = false;
								if (rigidbody.transform.position.x <= -2.5f) {
										CurrentVelocity.x = 0;

										rigidbody.transform.position = new Vector3 (-2.5f, rigidbody.transform.position.y, rigidbody.transform.position.z);
										CurrentPositionState = PlayerPositionState.left;
										OnshiftLeft = false;
										IsFreeMovement = true;
									
								}
						} else if (CurrentPositionState == PlayerPositionState.left) {
								OnshiftLeft = false;
								IsFreeMovement = true;
								SwipeMovement = false;
						}
				} else if (OnshiftRight == true) {
						if (CurrentPositionState == PlayerPositionState.left) {
								CurrentVelocity.x = XSpeedRight;
								IsFreeMovement = false;
								if (rigidbody.transform.position.x >= 0) {
										CurrentVelocity.x = 0;
										rigidbody.transform.position = new Vector3 (0, rigidbody.transform.position.y, rigidbody.transform.position.z);
										CurrentPositionState = PlayerPositionState.center;
										OnshiftRight = false;
										IsFreeMovement = true;
								}
						} else if (CurrentPositionState == PlayerPositionState.center) {
								CurrentVelocity.x = XSpeedRight;
								IsFreeMovement = false;
								if (rigidbody.transform.position.x >= 2.5f) {
										CurrentVelocity.x = 0;
										rigidbody.transform.position = new Vector3 (2.5f, rigidbody.transform.position.y, rigidbody.transform.position.z);
										CurrentPositionState = PlayerPositionState.right;
										OnshiftRight = false;
										IsFreeMovement = true;
								}
						} else if (CurrentPositionState == PlayerPositionState.right) {
								OnshiftRight = false;
								IsFreeMovement = true;
								SwipeMovement = false;
						}
			
				}
		
	}


	/// <summary>
	/// Only Forward lets UpdateController write velocity to the rigidbody.
	/// </summary>
	public enum Direction { Forward, Left, Backward, Right, Total };
	Direction direction;
	float timeLastTurn;

	bool canTurnLeft;
	bool canTurnRight;
	

	
	
		/// <summary>
		/// right is x = 2.5, center x = 0, left x = -2.5.
		/// </summary>
		public enum PlayerPositionState{right=0,center=1,left=2}
	
	
	
	float timeLastSwipe;
	float timeLastCollision;
	
	bool turnLeftAtNextCollider;
	bool turnRightAtNextCollider;

	float distanceFromCenterOfRoad;
	float centerOfRoad;
	bool Onplatform, Onbase,Onramp,OnleavingRamp;
	
	public static PlayerPositionState positionstate;

	public static bool shiftstate;
	
	private PlayerPositionState CurrentPositionState;
	/// <summary>
	/// Static; set by a horizontal swipe and cleared in UpdateCurrentVelocity once the target lane
	/// is reached.
	/// </summary>
	public static bool OnshiftLeft, OnshiftRight;
		/// <summary>
		/// False while a lane shift is under way; horizontal swipes start a shift only while it is
		/// true.
		/// </summary>
		bool IsFreeMovement;
	
	public float XSpeedLeft;
	public float XSpeedRight;

	float TimeShiftingStarted;
	
	
	private bool startJumpWhenSlideEnds;
	private bool startSlideWhenJumpEnds;
	
    Vector3 SwipeInstantPosition;
    Vector3 SwipeInstantVelocity;
    float estimatedheight;

	bool swipeUp;
	bool swipedown;

	float SwipeTime;
	
	bool SwipeMovement;
	float CurrentSwipeTime;
	
	float slopetime = 0.25f;
	/// <summary>
	/// Per-level forward speeds, indexed by level minus one.
	/// </summary>
	public float[] MaxVelocity;
	public float[] MaxVelocityWithBoost;
	Vector3 CurrentVelocity;
	float gravity;
	
	int currentLevel;
	float currentZVelocity;
	bool isGravity;
	Vector3 bheemMovement;
	private bool isJumping;
	public bool isSliding;
	private bool isFlyingOnCarpet=false;


	public static bool isCollideWithEntity = false;
	private bool	isOnRevive		=	false;
	private bool	isOnMainMenuChoose	=	false;
	/// <summary>
	/// Per-press gesture flags, all reset when the press is released.
	/// </summary>
	private static bool	OnswipingJump		=false;
	private static bool	OnswipeSlide		=false;
	private static bool 	OnswipeLaneshift	=false;
	private static bool	SwipeTouch			=false;
	
	private float timeJumpStarted;
	private float timeSlideStarted;
	private float timeFlyingStarted;
	private float timeFallingStarted;
	/// <summary>
	/// Rate at which vertical speed grows per second of flight or fall.
	/// </summary>
	float factGravity = 15f;
	
	bool isFalling;



		/// <summary>
		/// Clears the gesture flags so the next press can start a new swipe.
		/// </summary>
		void OnPressReleaseEvent(Core.Client.InputPressEvent e)
		{
			SwipeTouch				=	false;
			OnswipingJump			=	false;
			OnswipeSlide			=	false;
			OnswipeLaneshift		=	false;

		}

		/// <summary>
		/// A move counts as vertical if |y| &gt; 0.005 and exceeds |x|, or horizontal if |x| &gt;
		/// 0.01 and exceeds |y|. Positive y slides and negative y jumps. E.g. a delta of (0.02,
		/// 0.01) shifts right. The first accepted gesture sets SwipeTouch, which blocks the rest of
		/// that press.
		/// </summary>
		void	OnPressMovementEvent(Core.Client.InputMoveEvent e)
		{

			if(SwipeTouch)
			{
				return;
			}


			if(e.PosDelta.y > 0.005f)
			{
				if(e.PosDelta.y > Math.Abs(e.PosDelta.x))
				{
					SwipeTouch		=	true;
					if(OnswipeLaneshift)
					{
						return ;
					}
					SetSlideInProgress();
				}

			
			}
			else if(e.PosDelta.y < -0.005f)
			{
				if(e.PosDelta.y < -Math.Abs(e.PosDelta.x))
				{
					SwipeTouch		=	true;
					if(OnswipeLaneshift)
					{
						return ;
					}
			
					SetJumpInProgress ();
				}

			
			}
			if (e.PosDelta.x < -0.01f) {
					
					if (e.PosDelta.x < -Math.Abs (e.PosDelta.y)) {

							SwipeTouch = true;
							if (OnswipingJump == true) {
									return;	
							}
							if (OnswipeSlide == true) {
									return;
							}

							// The swipe's position and velocity are saved, and a lane shift is
							// flagged to run in UpdateCurrentVelocity.
							if (IsFreeMovement) {
									SwipeInstantPosition = collider.transform.position;
									estimatedheight = SwipeInstantPosition.y + 1;
									SwipeInstantVelocity = rigidbody.velocity;

									SwipeMovement = true;
									OnswipeLaneshift = true;

									OnshiftLeft = true;
									OnshiftRight = false;
							}
					}
			} else if (e.PosDelta.x > 0.01f) {
					
					if (e.PosDelta.x > Math.Abs (e.PosDelta.y)) {
							SwipeTouch = true;
							if (OnswipingJump) {
									return;	
							}
							if (OnswipeSlide) {
									return;
							}
							if (IsFreeMovement) {
									SwipeInstantPosition = collider.transform.position;
									SwipeInstantVelocity = rigidbody.velocity;
									estimatedheight = SwipeInstantPosition.y + 1;
									SwipeMovement = true;
									OnswipeLaneshift = true;

									OnshiftLeft = false;
									OnshiftRight = true;
							}
					}
			}
		}
	
	/// <summary>
	/// Ignored while flying or falling, and a second request mid-jump changes nothing.
	/// </summary>
	void SetJumpInProgress()
	{
		if (isFlyingOnCarpet == true) {
			return;
				}
		else if (isFalling) {
			return;	
		}
			
		// A jump asked for while sliding is queued and starts when the slide ends.
		if (isSliding == true) {
			
			EndSlideNow ();
			return;
		}
		
		if (isJumping == false) {
			int value = UnityEngine.Random.Range (0, 3);
			
			isJumping = true;
			
			// Near-zero collider height while airborne; the landing code restores
			// initialColliderHeight.
			collider.height = 0.02f;
			
			timeJumpStarted = Now;
		}
	}
	
	/// <summary>
	/// Ignored while flying or falling. A fresh slide picks animation variant 0 or 1 and lowers the
	/// collider to height 0.7, centered at y 0.4.
	/// </summary>
	void SetSlideInProgress()
	{
		
		if (isFlyingOnCarpet == true) {
				return;
		}
				else if (isFalling) {
						return;
				}

		
		// A slide asked for while jumping is queued and starts on landing.
		if (isJumping == true) {

			EndJumpNow ();
			return;
		}
		
		if (isSliding == false) {
			int value=UnityEngine.Random.Range(0,2);
			animator.SetInteger("RandomParamter",value);
			isSliding=true;
			
			
			collider.height = 0.7f;
			collider.center = new Vector3 (0, 0.4f, 0);
			
			timeSlideStarted = Now;
		}
	}
	
	/// <summary>
	/// A second request while a jump is already queued does nothing. The slide's start is moved 0.5
	/// s back, no earlier than 0, and the jump is queued.
	/// </summary>
	void EndSlideNow()
	{
		if (startJumpWhenSlideEnds == true) {
			return;
				}
		timeSlideStarted = Now - 0.5f;
		
		Core.Num.ClampLow (ref timeSlideStarted, 0);
		
		startJumpWhenSlideEnds = true;
	}
	
	/// <summary>
	/// Only the first call per jump takes effect. Since gravity is 3 × MaxYVelocity, a start 0.5 s
	/// back gives vertical speed -0.5 × MaxYVelocity.
	/// </summary>
	void EndJumpNow()
	{
		if (startSlideWhenJumpEnds == true) {
						return;
				}
		
		// Backdating by 0.5 s puts the jump past its peak so it lands sooner, and the queued slide
		// then starts.
		timeJumpStarted = Now - 0.5f;
		
		Core.Num.ClampLow (ref timeJumpStarted, 0);

		startSlideWhenJumpEnds = true;
	}
	
	/// <summary>
	/// Re-stamped every tick while no shift is moving, so during a shift it holds the tick the
	/// shift began.
	/// </summary>
	void SetShiftTime()
	{
		if (IsFreeMovement == false) {
			return;
				}
		TimeShiftingStarted = Now;
	}
}


}
