/*
 * Drives one humanoid actor, either player controlled (humanType manual) or autonomous (AI),
 * through a fixed per-frame pipeline in Update. ResetActions clears the action flags, then input
 * or AI logic sets them again, and CheckActorActions and UpdateMovement turn them into strikes,
 * shots and rigidbody velocity. CheckActorState maps the leg and torso states to animation names,
 * and CheckAnimations plays them on two animator layers. AI actors steer a NavMeshAgent according
 * to AI_BehaviourType, which Strike can switch to killer or scared when they are hurt. Setup runs
 * once through Start, MainLoad and SecondaryLoad, and the spine pitch built up in UpdateIK is
 * applied in LateUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVex.VRSystem{
	public class HumanType : ActorTypeExpanded {

		// The main variable that defines the actual behaviour
		public SystemEnums.cBehaviourType AI_BehaviourType = SystemEnums.cBehaviourType.peaceful;

		// Main states for AI
		public float AI_Resistance = 1; // The less the better
		/// <summary>
		/// Distance to the main actor under which killer and slender actors start attacking; Strike
		/// raises it to GeneralDefines.TOO_HIGH_VALUE once an AI actor is hurt.
		/// </summary>
		public float AI_DetectionRadious = 30;
		/// <summary>
		/// Together with a manual humanType, this decides whether LoadWeapons gives the actor a
		/// weapon container.
		/// </summary>
		public bool AI_WeaponsAllowed = false;

		// Moving states
		Vector3 actorVelocity = Vector3.zero;
		/// <summary>
		/// Target state names for the two animator layers; CheckActorState writes them and
		/// CheckAnimations cross-fades to them.
		/// </summary>
		string downPartAnimationName = GeneralDefines.ANIMATION_IDLE_NORMAL;
		string upPartAnimationName = GeneralDefines.ANIMATION_IDLE_NORMAL;
		float transitionDuration = 0.1f;
		float normalizedTime = 1.0f;
		bool AI_Attacking = false;
		bool AI_HaveWeapons  = false;
		/// <summary>
		/// Distance bands for the killer and slender chase: beyond the running distance the actor
		/// runs, between the two it walks, and inside the walking distance it stands. Unarmed
		/// actors overwrite both values when they start attacking.
		/// </summary>
		float AI_DistanceToMoveRunning = 5;
		float AI_DistanceToMoveWalking = 2;

		// Strike handling
		public float actorStrikerDamage = 5;
		/// <summary>
		/// Trigger spheres added to the hands by LoadActorStriker; UpdateActorStrikers enables them
		/// only during a melee attack.
		/// </summary>
		List<ActorStrikerType> manualActorStrikers = new List<ActorStrikerType>();

		// Main handlers
		int forwardMovementSpeed;
		int strafeSpeed;
		float AI_AgentSpeed;
		/// <summary>
		/// Countdown in seconds, decreased in UpdateMainCounters; when it reaches zero a peaceful
		/// actor picks a new idle or wander choice.
		/// </summary>
		float AI_CounterToMoveWaking = 1;

		// Basic actions
		bool action_moveForward;
		bool action_moveBackward;
		bool action_strafeLeft;
		bool action_strafeRight;
		bool action_run;
		bool action_ShootOrStrikeButton;
		bool action_limitMovement;
		/// <summary>
		/// Seconds the VR gaze has stayed on a nearby drivable; entering happens once it reaches
		/// GeneralConfig.TIME_FOR_VR_ACTIONS.
		/// </summary>
		float vr_enterACarCounter = 0;

		// Actor behaviour
		public SystemEnums.cHumanType humanType = SystemEnums.cHumanType.AI;
		/// <summary>
		/// Starts true and is cleared by SecondaryLoad, so the strikers and weapons are added only
		/// once per actor.
		/// </summary>
		bool actorLoaded = true;
		SystemEnums.cActorDownPartState actorDownPartState;
		/// <summary>
		/// While dead and off screen, CheckAnimations lets this counter grant one frame of
		/// AlwaysAnimate before going back to CullCompletely.
		/// </summary>
		int cullingProtectionCounter = 0; // It's to be sure to free the time of CPU for performace... The animation needs at least 1 frame to update the visibility state to force an update
		bool actorUpdateEnabled = true;

		// Main actor objects
		List<WeaponType> weaponList = new List<WeaponType>();
		Transform Model; // The object inside with the mesh itself
		/// <summary>
		/// Applied to Model.localPosition in UpdatePhysics; ResetActions sets it back to zero every
		/// frame.
		/// </summary>
		Vector3 finalPositionEspecialOffset = Vector3.zero; // This is a trick to put on the ground the final corpses, as the pivot doesn't put them in the ground
		Vector3 ActorModelRotation = Vector3.zero;
		Animator mainAnimator;
		NavMeshAgent mainAgent;
		Rigidbody mainRigidBody;
		Collider mainCollider;
		Transform MainSpine;
		/// <summary>
		/// True for rigs whose spine pitches around local Z; RetrieveMainObjects clears it for the
		/// rig names tried from "mixamorig:Spine1" onward, which pitch around X.
		/// </summary>
		bool MainSpineZRotation = true;
		Quaternion MainSpineOriginalRotation;
		/// <summary>
		/// Extra spine rotation built up in UpdateIK from touchpad and gyro input and added on top
		/// of the animated pose in CheckSpineIK.
		/// </summary>
		Vector3 MainSpineRotation = Vector3.zero;
		/// <summary>
		/// Spawn point set by Restore; peaceful actors wander around it.
		/// </summary>
		Vector3 originalPosition;
		Vector3 targetPosition;
		ViewController ViewController;
		Transform actorAlwaysVissibleRenderer;
		public SystemEnums.cGender visualType = SystemEnums.cGender.male;

		// Static main handler
		public static HumanType Singleton = null;

		// Main armed variables
		SystemEnums.cActorUpPartState actorUpPartState = SystemEnums.cActorUpPartState.notArmed;
		/// <summary>
		/// Index into weaponList for the weapon in hand. Callers must keep it valid while the actor
		/// is armed, because several methods index with it directly.
		/// </summary>
		int selectedWeaponIndex = 0;
		float distanceToMainActor;
		/// <summary>
		/// Shot cooldown: set to the weapon's timeBetweenShoots on firing, decreased by deltaTime
		/// each frame, and another shot is allowed once it is at or below zero.
		/// </summary>
		float counterBetweenShoots = 0;
		Transform Weapons;

		// States
		bool receivingShoot = false;
		/// <summary>
		/// Set by Strike only when a hit starts a new hit reaction; it is also the value Strike
		/// returns.
		/// </summary>
		bool receivingShootLastFrame = false;
		bool doingAnAttack = false;
		/// <summary>
		/// Chooses the attack animation, 0 to 2, in CheckAnimations; DoNewAttack picks it at
		/// random.
		/// </summary>
		int strikeAnimationIndex = 0;

		/////////////

		void Start(){
			// Must run before MainLoad so a manual actor is registered as HumanType.Singleton
			// before it loads.
			DefineSingleton();
			MainLoad();
		}
		/// <summary>
		/// For attacking killer and slender AI, presses the attack button each frame while the main
		/// actor is alive. An armed actor fires from any range; an unarmed one strikes only within
		/// stoppingDistance + 0.5, which is 1.5 with the stopping distance of 1 set in
		/// RetrieveMainObjects.
		/// </summary>
		void CheckAIControls(){

			if (Alive && GetAIEnabled("CheckAIControls")) {
				// Autonomous AI behaviours...
				switch (AI_BehaviourType) {
				case SystemEnums.cBehaviourType.neutral:
					break;

				case SystemEnums.cBehaviourType.peaceful:
					break;
				case SystemEnums.cBehaviourType.scared:
					break;

				case SystemEnums.cBehaviourType.killer:
				case SystemEnums.cBehaviourType.slender:
					if (AI_Attacking) {
						action_ShootOrStrikeButton = TotalHandler.Singleton.MainActor.Alive && (AI_HaveWeapons || distanceToMainActor <= mainAgent.stoppingDistance + 0.5f); // We need half meter more to "put the weapon"
						if (AI_HaveWeapons) {
							actorUpPartState = SystemEnums.cActorUpPartState.armed;
						} else {
							actorUpPartState = SystemEnums.cActorUpPartState.notArmed;
						}
					}

					break;
				}
			}
		}
		/// <summary>
		/// The agent runs only for living AI actors. During a hit reaction or an attack the stored
		/// speed is set to 0 and stays 0 until the behaviour logic assigns a new speed.
		/// </summary>
		void CheckAIAgent(){
			mainAgent.enabled = (GetAIEnabled("CheckAIAgent") && Alive);

			if (receivingShoot || doingAnAttack) {
				AI_AgentSpeed = 0f;
			}

			mainAgent.speed = AI_AgentSpeed;
		}
		/// <summary>
		/// Picks the next destination, leg state and agent speed for an AI actor from
		/// AI_BehaviourType. It is called from CheckActorState, so it only runs in the idle,
		/// walking forward, running forward and fleeing states, and only while actorUpdateEnabled
		/// is true.
		/// </summary>
		void CheckAIBehaviourTypeChange(){

			if (GetAIEnabled("CheckAIBehaviourTypeChange")) {
				// Autonomous AI behaviours...
				switch (AI_BehaviourType) {
				case SystemEnums.cBehaviourType.neutral:
					break;

				case SystemEnums.cBehaviourType.peaceful:
					// A new choice is made only when the actor is walking and has arrived within
					// stoppingDistance + 0.2 of its target, or when the countdown has run out.
					bool doAction = true;

					if (actorDownPartState == SystemEnums.cActorDownPartState.idle) {
						doAction = false;
					}

					// Still going to the destination... don't change until reach it
					if (mainAgent.remainingDistance > (mainAgent.stoppingDistance + 0.2f)) {
						doAction = false;
					}

					// Different random cases
					if ((AI_CounterToMoveWaking <= 0) || doAction) {
						// The integer overload is used here, so the countdown is 2 to 8 seconds
						// and rnd is 0 to 99. That makes rnd < 30 a 30% chance of standing still.
						AI_CounterToMoveWaking = UnityEngine.Random.Range(2, 9);
						float rnd = UnityEngine.Random.Range(0, 100);

						if (rnd < 30) {
							actorDownPartState = SystemEnums.cActorDownPartState.idle;
							targetPosition = transform.position;
							mainAgent.SetDestination(targetPosition);
							AI_AgentSpeed = 0;
						} else {
							actorDownPartState = SystemEnums.cActorDownPartState.walkingForward;
							if (showDebug) {
								Debug.Log("originalPosition: " + originalPosition);
								Debug.Log("targetPosition: " + targetPosition);
							}
							// The wander target lies within -20 to 19 units on X and Z of the
							// spawn point, not of the current position, so the actor stays near
							// where Restore placed it.
							targetPosition = originalPosition + new Vector3(UnityEngine.Random.Range(-20, 20), 0, UnityEngine.Random.Range(-20, 20));
							mainAgent.SetDestination(targetPosition);
							AI_AgentSpeed = 1;
						}
					}
					break;

				case SystemEnums.cBehaviourType.scared:
					if (!Singleton.Alive) { // If our actor dies... he goes back to peaceful behaviour
						AI_BehaviourType = SystemEnums.cBehaviourType.peaceful;
					}
					actorDownPartState = SystemEnums.cActorDownPartState.runningForwardFromDanger;
					// Flees directly away from the main actor on the ground plane. For example,
					// with the main actor at (10,0,0) and this actor at the origin, forward is
					// (1,0,0) and the target is (-4,0,0), reached at speed 4.
					Vector3 forward = TotalHandler.Singleton.MainActor.transform.position - transform.position;
					forward.y = 0;
					forward.Normalize();
					targetPosition = transform.position - 4 * forward;
					mainAgent.SetDestination(targetPosition);
					AI_AgentSpeed = 4;
					break;

				case SystemEnums.cBehaviourType.killer:
				case SystemEnums.cBehaviourType.slender:
					if (!Singleton.Alive) { // If our actor dies... he goes back to peaceful behaviour
						AI_BehaviourType = SystemEnums.cBehaviourType.peaceful;
					}

					// Turns the actor's transform straight toward the main actor every time this
					// runs, while the agent handles the path.
					mainAgent.transform.LookAt(TotalHandler.Singleton.MainActor.transform);

					// Attacking state...
					if (distanceToMainActor < AI_DetectionRadious) {
						AI_Attacking = true;

						if (!AI_HaveWeapons) {
							if (AI_BehaviourType == SystemEnums.cBehaviourType.slender) {
								// An unarmed slender actor only runs beyond 9999 units, so in
								// practice it walks toward its target at speed 1. An unarmed
								// killer runs beyond 3 units and walks inside that.
								AI_DistanceToMoveRunning = 9999f;
							} else {
								AI_DistanceToMoveRunning = 3;
							}

							AI_DistanceToMoveWalking = 0; // NEVER STOP!... TO STRIKE HARD!
						}

						// The destination is not updated during a melee swing, so the actor keeps
						// its position while the attack animation plays.
						if (!doingAnAttack) {
							if (distanceToMainActor > AI_DistanceToMoveRunning) {
								actorDownPartState = SystemEnums.cActorDownPartState.runningForward;
								targetPosition = TotalHandler.Singleton.MainActor.transform.position;
								mainAgent.SetDestination(targetPosition);
								AI_AgentSpeed = 4;
							} else if (distanceToMainActor > AI_DistanceToMoveWalking) {
								actorDownPartState = SystemEnums.cActorDownPartState.walkingForward;
								targetPosition = TotalHandler.Singleton.MainActor.transform.position;
								mainAgent.SetDestination(targetPosition);
								AI_AgentSpeed = 1;
							} else {
								// Actor is don't do anything (maybe strike)... for the paranoia effect!
							}
						}
					} else {
						// Outside the detection radius the destination still follows the main
						// actor, but speed 0 keeps the actor in place.
						actorDownPartState = SystemEnums.cActorDownPartState.idle;
						targetPosition = TotalHandler.Singleton.MainActor.transform.position;
						mainAgent.SetDestination(targetPosition);
						AI_AgentSpeed = 0;
					}

					break;
				}
			}
		}
		/// <summary>
		/// First step of each frame. It clears every action flag so that only this frame's input or
		/// AI logic can set them, and it measures the distance to the main actor that the AI
		/// methods use afterwards.
		/// </summary>
		void ResetActions(){
			actorUpdateEnabled = true;

			if (GetAIEnabled("ResetActions")) {
				distanceToMainActor = Vector3.Distance(transform.position, TotalHandler.Singleton.MainActor.transform.position);
				// AI actors that lose the NavMesh skip CheckActorState, so they stop choosing new
				// behaviour until they are restored.
				actorUpdateEnabled = mainAgent.isOnNavMesh && mainAgent.isActiveAndEnabled; // If we aren't on the Navmesh anymore the actor is not updated

				// If we don't keep in mind this, we can freeze the rigidbody with non-stopping bugs
				if (!mainAgent.isOnNavMesh) {
					if (showDebug) {
						Debug.Log ("Disabling because is not on navMesh");
					}
					mainAgent.enabled = false;
				}
			}

			// We want sure to go to idle if we have manual control... as the controls don't reset this variable...
			if (WeCanHandleManualControls) {
				actorDownPartState = SystemEnums.cActorDownPartState.idle;
			}

			// Only the vertical part of the current velocity is kept. If action_limitMovement
			// blocks UpdateMovement from recomputing it, the actor stops moving sideways but still
			// falls under gravity.
			actorVelocity = mainRigidBody.velocity;
			actorVelocity.x = 0; // Only moves forward
			actorVelocity.z = 0;
			forwardMovementSpeed = 0;
			strafeSpeed = 0;

			finalPositionEspecialOffset = Vector3.zero;

			action_moveForward = false;
			action_moveBackward = false;
			action_strafeLeft = false;
			action_strafeRight = false;
			action_run = false;
			action_ShootOrStrikeButton = false;
		}
		/// <summary>
		/// Turns joystick input into action flags for the main actor. Vertical above 0.5 walks
		/// forward, above 0.75 also runs, and below -0.5 walks back; horizontal beyond ±0.1
		/// strafes. In VR, gaze replaces most of this.
		/// </summary>
		void CheckManualControls(){
			if(WeCanHandleManualControls){
				if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Joystick_Vertical") > 0.5f){
					action_moveForward = true;
				}
				if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Joystick_Vertical") > 0.75f){
					action_run = true;
				}
				if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Joystick_Vertical") < -0.5f){
					action_moveBackward = true;
				}
				if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Joystick_Horizontal") < -0.1f){
					action_strafeLeft = true;
				}
				if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Joystick_Horizontal") > 0.1f){
					action_strafeRight = true;
				}

				if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton ("ShootOrStrikeButton")){
					action_ShootOrStrikeButton = true;
				}

				if(GeneralConfig.VR_ENABLED){
					bool insideACar = false;
					bool towardsAEnemy = false;

					if(CameraHandler.Singleton && CameraHandler.Singleton.CameraHandler_Left){ // For the first part of the split screen
						Ray ray;
						RaycastHit hit;
						// Casts a ray through the centre of the left half of the split screen, at
						// a quarter of the width and half the height, which is where the left eye
						// looks.
						ray = CameraHandler.Singleton.CameraHandler_Left.ScreenPointToRay(new Vector2(0.25f * Screen.width, 0.5f * Screen.height));
						if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
							// First we detect if we are trying to enter with our drivable
							if(hit.distance < 4f){
								DrivableType d = SystemFunctions.GetParentDrivableType(hit.collider.transform);
								if(d){
									insideACar = true;
									vr_enterACarCounter += Time.deltaTime;
									GuiHandler.Singleton.NoticeSomethingInteresting(vr_enterACarCounter, "ENTER CAR");
									if(vr_enterACarCounter >= GeneralConfig.TIME_FOR_VR_ACTIONS){
										TotalHandler.Singleton.EnterADrivable(d);
									}
								}
							}else if(hit.distance < 130f){
								HumanType h = SystemFunctions.GetParentHumanType(hit.collider.transform);

								if(h && h.Alive){ // Should cover about the same distance as our max weapon range
									towardsAEnemy = true;
								}
							}
						}
					}

					// In VR the actor walks forward on its own unless it is looking up or gazing
					// at a car, and it runs while looking down. The car counter is reset only on
					// this walking branch.
					if(GetLookingUp() || insideACar){
						action_moveForward = false;
						action_run = false;
					}else{
						action_moveForward = true;
						action_run = GetLookingDown();
						
						vr_enterACarCounter = 0;
					}

					// Strafing is turned off in VR, even if the joystick set it above.
					action_strafeLeft = false;
					action_strafeRight = false;

					if(towardsAEnemy){
						action_ShootOrStrikeButton = true;
					}else{
						// With no enemy in sight but another human reported close by, the actor
						// stands still and strikes.
						if(ActorHandler.Singleton && ActorHandler.Singleton.GetHumanTypeNear(transform)){
							action_ShootOrStrikeButton = true;
							action_moveForward = false;
							action_run = false;
						}
					}
				}
			}
		}
		/// <summary>
		/// Layers other than the two named ones are ignored.
		/// </summary>
		void SetAnimationNameByLayer(int layer, string name){
			switch(layer){
			case GeneralDefines.DOWN_PART_LAYER:
				downPartAnimationName = name;
				break;
			case GeneralDefines.UP_PART_LAYER:
				upPartAnimationName = name;
				break;
			}
		}
		/// <summary>
		/// Plays the animation names chosen this frame. Root motion is off because movement comes
		/// from the rigidbody or the agent. The leg layer cross-fades only when it is not already
		/// in a transition or in the target state, so the fade is not restarted every frame.
		/// </summary>
		void CheckAnimations(){
			mainAnimator.applyRootMotion = false;
			mainAnimator.enabled = Alive;

			if(actorAlwaysVissibleRenderer){
				// While dead and not visible, the culling mode switches between AlwaysAnimate for
				// one frame and CullCompletely for the next, because the counter is set back to 1
				// on the other branch.
				if(!Alive && !actorAlwaysVissibleRenderer.GetComponent<Renderer>().isVisible && cullingProtectionCounter > 0){
					cullingProtectionCounter--;
					mainAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
				}else{
					cullingProtectionCounter = 1;
					mainAnimator.cullingMode = AnimatorCullingMode.CullCompletely;
				}
			}

			// First we need to clean our last animation state if we are receiving a shoot..
			if(receivingShoot){
				SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_RECEIVING_HIT);
			}

			// This runs after the hit-reaction assignment, so during an attack the attack
			// animation replaces the hit reaction on the torso layer.
			if(doingAnAttack){
				switch(strikeAnimationIndex){
				case 0:
					SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_ATTACK_1);
					break;
				case 1:
					SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_ATTACK_2);
					break;
				case 2:
					SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_ATTACK_3);
					break;
				}
			}

			AnimatorStateInfo stateInfo;
			stateInfo = mainAnimator.GetCurrentAnimatorStateInfo(GeneralDefines.DOWN_PART_LAYER);
			if(!mainAnimator.IsInTransition(GeneralDefines.DOWN_PART_LAYER) && !stateInfo.IsName(downPartAnimationName)){
				mainAnimator.CrossFade(downPartAnimationName, transitionDuration, GeneralDefines.DOWN_PART_LAYER, normalizedTime);
			}

			//##### BY SCRIPT... BECAUSE WE HAVE A BUG IN UNITY ###
			stateInfo = mainAnimator.GetCurrentAnimatorStateInfo(GeneralDefines.UP_PART_LAYER);
			// During strike or receivingHit we don't by NORMAL animations... we have a problem!
			if(doingAnAttack || receivingShoot){
				// Attacks and hit reactions are replayed directly each frame instead of
				// cross-faded. Both flags are cleared once the torso state passes 99% of its
				// length, and this also ends the strikers' active window.
				if(stateInfo.normalizedTime > 0.99f){// For force exit
        	   		doingAnAttack = false;
					receivingShoot = false;
				}
				mainAnimator.Play(upPartAnimationName, GeneralDefines.UP_PART_LAYER);
			}else if(!mainAnimator.IsInTransition(GeneralDefines.UP_PART_LAYER) && !stateInfo.IsName(upPartAnimationName)){
				mainAnimator.CrossFade(upPartAnimationName, transitionDuration, GeneralDefines.UP_PART_LAYER, normalizedTime);
			}
		}
		void OnCollisionStay(Collision col){

		}
		/// <summary>
		/// Requires a valid selectedWeaponIndex in weaponList. Weapon styles with no case of their
		/// own get the rifle pose.
		/// </summary>
		string GetActualArmedAnimationName(){
			switch(weaponList[selectedWeaponIndex].weaponStyle){
			case SystemEnums.cWeaponStyle.pistol:	return GeneralDefines.ANIMATION_PISTOL_ARMED;
			case SystemEnums.cWeaponStyle.rifle:	return GeneralDefines.ANIMATION_RIFLE_ARMED;
			case SystemEnums.cWeaponStyle.bazooka:	return GeneralDefines.ANIMATION_BAZOOKA_ARMED;
			}

			return GeneralDefines.ANIMATION_RIFLE_ARMED;
		}
		/// <summary>
		/// Only a manual actor registers itself as Singleton; if there are several, the last one
		/// wins and a warning is logged.
		/// </summary>
		void DefineSingleton(){

			switch (humanType) {
			case SystemEnums.cHumanType.AI:					
				break;
			case SystemEnums.cHumanType.manual:	
				if(Singleton){
					Debug.Log("Warning: There is already an HumanType defined named " + Singleton.name);
				}
				Singleton = this;
				break;
			}
		}
		/// <summary>
		/// AI actors in a hit reaction are blocked from moving; UpdateMovement then keeps only the
		/// vertical velocity left by ResetActions.
		/// </summary>
		void CheckActorLimits(){
			action_limitMovement = false;

			if(GetAIEnabled("CheckActorLimits") && receivingShoot){
				action_limitMovement = true;
			}
		}

		///////// MAIN COMMANDS
		bool GetAIEnabled(string zone){
			switch(humanType){
			case SystemEnums.cHumanType.AI:					return true;
			case SystemEnums.cHumanType.manual:				return false;
			}

			return true;
		}
		bool WeCanHandleManualControls{
			// True only for the living, manual main actor while the general lock is off.
			get{return (Alive && TotalHandler.Singleton.MainActor == this && GetAIEnabled("WeCanHandleManualControls") == false && !SystemDefines.WE_ARE_ON_GENERAL_LOCK);}
		}
		public void SetKillerBehaviour(){
			// Dead actors keep their behaviour; Restore sets it back to peaceful.
			if(Alive){
				AI_BehaviourType = SystemEnums.cBehaviourType.killer;
			}
		}
		public void SetSlenderBehaviour(){
			if(Alive){
				AI_BehaviourType = SystemEnums.cBehaviourType.slender;
			}
		}
		public override bool CrosshairCanBeShowed(){
			return (GetWeaponInHands());
		} // This override is used to define if the crosshair can be showed... not optimal at all... but useful until I find other  solution
		/// <summary>
		/// True when any of the first weaponList.Count entries of the savegame's
		/// listOfItemsToUnlock equals 1. It returns false when weaponList is empty.
		/// </summary>
		public bool CheckIfThereIsAvailableWeapons(){
			for(int i = 0; i < weaponList.Count; i++){
				if(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[i] == 1){
					return(true);
				}
			}

			return false;
		}
		void UpdateMainCounters(){
			// Both counters go negative freely; the checks that read them only compare against
			// zero.
			AI_CounterToMoveWaking -= Time.deltaTime; // DETERMINES THE REACTION TIME!!
			counterBetweenShoots -= Time.deltaTime;
		}
		public override bool GetWeaponInHands(){
			return (actorUpPartState == SystemEnums.cActorUpPartState.armed || actorUpPartState == SystemEnums.cActorUpPartState.shooting);
		}
		/// <summary>
		/// Turns a hand bone into a melee hitter: a trigger sphere of radius 0.24, a kinematic
		/// rigidbody so trigger events fire, and a striker that carries this actor's
		/// actorStrikerDamage.
		/// </summary>
		void LoadActorStriker(Transform t){
			SphereCollider c = t.gameObject.AddComponent<SphereCollider>();
			c.isTrigger = true;
			c.radius = 0.24f;
			
			Rigidbody r = c.gameObject.AddComponent<Rigidbody>();
			r.isKinematic = true;
			
			ActorStrikerType s = c.gameObject.AddComponent<ActorStrikerType>();
			s.speed = 4f;
			s.damage = actorStrikerDamage;
			
			manualActorStrikers.Add(s);
		}
		void LoadActorStrikers(){
			
			// Tries one rig's hand bone names first and falls back to the "Bip01" names. A hand
			// that is not found under either name gets no striker.
			Transform MainLeftHand = SystemFunctions.GetTransformInChildsByName(transform, "mixamorig:LeftHand");
			Transform MainRightHand = SystemFunctions.GetTransformInChildsByName(transform, "mixamorig:RightHand");

			if(!MainLeftHand){
				MainLeftHand = SystemFunctions.GetTransformInChildsByName(transform, "Bip01 L Hand");
			}
			if(!MainRightHand){
				MainRightHand = SystemFunctions.GetTransformInChildsByName(transform, "Bip01 R Hand");
			}
			
			if(MainLeftHand){
				LoadActorStriker(MainLeftHand);
			}
			
			if(MainRightHand){
				LoadActorStriker(MainRightHand);
			}
		}
		void UpdateActorStrikers(){
			for(int i = 0; i < manualActorStrikers.Count; i++){
				// Hand colliders are active only during a living actor's attack, and their
				// rigidbodies are non-kinematic only while active.
				manualActorStrikers[i].GetComponent<SphereCollider>().enabled = doingAnAttack && Alive;
				manualActorStrikers[i].GetComponent<Rigidbody>().isKinematic = !manualActorStrikers[i].GetComponent<SphereCollider>().enabled;
			}
		}
		/// <summary>
		/// Dead actors lose their main collider. For manual actors the rigidbody becomes kinematic
		/// once dead, while AI rigidbodies keep the kinematic state set at load.
		/// </summary>
		void UpdatePhysics(){
			mainCollider.enabled = Alive;
			if(!GetAIEnabled("UpdatePhysics")){
				mainRigidBody.isKinematic = !Alive;
			}
			Model.localPosition = finalPositionEspecialOffset;
		}
		void CheckMouseMovement(){
			if(GetAIEnabled("CheckMouseMovement A")){
				ViewController.enabled = false;
			}else{
				// The view controller runs only for the living, manual actor that is the current
				// main actor.
				ViewController.enabled = (TotalHandler.Singleton.MainActor.gameObject == gameObject && GetAIEnabled("CheckSpineIK B") == false && Alive);
			}
		}
		void CheckSpineIK(){	
			// Runs in LateUpdate so the offset is added after the animator has posed the spine
			// that frame.
			if(Alive && !GetAIEnabled("CheckSpineIK") && MainSpine){
				MainSpine.Rotate(MainSpineRotation);
			}
		}
		/// <summary>
		/// Compares the pitch on the rig's spine axis against the VR look-down limit; GetLookingUp
		/// does the same with its own limit.
		/// </summary>
		public override bool GetLookingDown(){
			if(MainSpineZRotation){
				return(MainSpineRotation.z >= -MainDefines.VR_LOOKING_DOWN_DETECTION_LIMIT);
			}else{
				return(MainSpineRotation.x >= -MainDefines.VR_LOOKING_DOWN_DETECTION_LIMIT);
			}
		}	
		public override bool GetLookingUp(){
			if(MainSpineZRotation){
				return(MainSpineRotation.z <= -MainDefines.VR_LOOKING_UP_DETECTION_LIMIT_FOR_HUMANS);
			}else{
				return(MainSpineRotation.x <= -MainDefines.VR_LOOKING_UP_DETECTION_LIMIT_FOR_HUMANS);
			}
		}
		void UpdateIK(){
			// n = 2 * deltaTime is the blend factor: at 60 frames per second it is about 0.033, so
			// each frame the focus moves about 3.3% of the remaining way to its target.
			float n = 2 * Time.deltaTime;
			if(actorUpPartState != SystemEnums.cActorUpPartState.notArmed){
				mainFocus.transform.position = Vector3.Lerp(mainFocus.transform.position, mainFocusShooting.transform.position, n);
				mainFocus.transform.rotation = Quaternion.Lerp(mainFocus.transform.rotation, mainFocusShooting.transform.rotation, n);
			}else{
				mainFocus.transform.position = Vector3.Lerp(mainFocus.transform.position, mainFocusNormal.transform.position, n);
				mainFocus.transform.rotation = Quaternion.Lerp(mainFocus.transform.rotation, mainFocusNormal.transform.rotation, n);
			}

			if(Alive && !SystemDefines.WE_ARE_ON_GENERAL_LOCK){
				// Pitch input comes from the touchpad axis and, in VR, also from the gyro's X
				// rotation rate scaled by twice MOUSE_LOOK_SPEED.
				float additionalMovementForVR = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("MovementTouchpad_Y");

				if(GeneralConfig.VR_ENABLED){
					Input.gyro.enabled = true;
					additionalMovementForVR += 2 * MainDefines.MOUSE_LOOK_SPEED * Input.gyro.rotationRateUnbiased.x;
				}
				if (MainSpineZRotation) {
					MainSpineRotation += new Vector3(0, 0, 2 * additionalMovementForVR);

					// A step that would take the pitch beyond ±MAIN_SPINE_ROTATION_LIMIT is
					// undone, so the value stays inside that range.
					if(MainSpineRotation.z > MainDefines.MAIN_SPINE_ROTATION_LIMIT || MainSpineRotation.z < -MainDefines.MAIN_SPINE_ROTATION_LIMIT){
						MainSpineRotation -= new Vector3(0, 0, 2 * additionalMovementForVR);
					}
					
					// The camera's look-at point follows the pitch: for example, a Z pitch of 20
					// raises it by 0.2. The X-axis branch uses the opposite sign because its
					// rotation is subtracted.
					cameraLookAtExtraOffset.y = 0.01f * MainSpineRotation.z;
				} else {
					MainSpineRotation -= new Vector3(2 * additionalMovementForVR, 0, 0);

					if(MainSpineRotation.x > MainDefines.MAIN_SPINE_ROTATION_LIMIT || MainSpineRotation.x < -MainDefines.MAIN_SPINE_ROTATION_LIMIT){
						MainSpineRotation += new Vector3(2 * additionalMovementForVR, 0, 0);
					}

					cameraLookAtExtraOffset.y = -0.01f * MainSpineRotation.x;
				}
			}else{
				// While dead or locked, the pitch eases back to zero at the same blend rate as the
				// focus.
				MainSpineRotation = Vector3.Lerp(MainSpineRotation, Vector3.zero, n);
			}	
		}

		///////////////////////////////////////////////////////////////////////////////
		public void MainLoad(){
			this.cameraFOV = 45; // A litle bit wider the FOV of Revolver as I need more sight

			SavegamesHandler.LoadIfNotExists();
			RetrieveMainObjects();
			// Turns off the ragdoll bodies under this actor so that only the main rigidbody
			// simulates until death.
			SystemFunctions.DesactivateAllChildsRigidBody(transform);
			mainRigidBody.isKinematic = GetAIEnabled("MainLoad");
			mainCollider.enabled = true;
			SecondaryLoad(transform.position);
		}

		/// <summary>
		/// Runs its body only on the first call, because actorLoaded is cleared. Later calls do
		/// nothing, including no Restore.
		/// </summary>
		public void SecondaryLoad(Vector3 pos){
			if(actorLoaded){
				actorLoaded = false;			
				LoadActorStrikers();
				LoadWeapons();
				RetrieveMainObjects();
				Restore(pos);
			}
		}
		/// <summary>
		/// Finds all component and bone references, but only while Model is still unset. Once the
		/// model is found, repeated calls do nothing.
		/// </summary>
		void RetrieveMainObjects(){
			if(!Model){
				Model = SystemFunctions.GetTransformInChildsByName(transform, "Model");
				if(!Model){
					Debug.Log("WARNING: No ActorModel defined");
				}
				
				actorAlwaysVissibleRenderer = SystemFunctions.GetTransformInChildsByName(transform, GeneralDefines.ACTOR_ALWAYS_VISIBLE_RENDERER_A);
				if(!actorAlwaysVissibleRenderer){
					actorAlwaysVissibleRenderer = SystemFunctions.GetTransformInChildsByName(transform, GeneralDefines.ACTOR_ALWAYS_VISIBLE_RENDERER_B);
				}

				mainAnimator = Model.GetComponent<Animator>();
				mainRigidBody = GetComponent<Rigidbody>();
				mainCollider = GetComponent<Collider>();

				// Tries several spine bone names in order; the first one found becomes MainSpine,
				// and its rest rotation is saved so Strike can reset it on death.
				MainSpine = SystemFunctions.GetTransformInChildsByName(transform, "Spine");
				if(!MainSpine){
					MainSpine = SystemFunctions.GetTransformInChildsByName(transform, "Spine1");
				}
				if(!MainSpine){
					MainSpineZRotation = false;
					MainSpine = SystemFunctions.GetTransformInChildsByName(transform, "mixamorig:Spine1");
				}
				if(!MainSpine){
					MainSpine = SystemFunctions.GetTransformInChildsByName(transform, "mixamorig:Spine2");
				}

				if(!MainSpine){
					MainSpine = SystemFunctions.GetTransformInChildsByName(transform, "Bip01 Spine");
				}
				if(!MainSpine){
					MainSpine = SystemFunctions.GetTransformInChildsByName(transform, "Bip01 Spine1");
				}

				if(MainSpine){
					MainSpineOriginalRotation = MainSpine.localRotation;
				}
				
				ViewController = GetComponent<ViewController>();
				
				mainAgent = GetComponent<NavMeshAgent>();
				// Agent turning speed and stopping distance are fixed here. The stopping distance
				// of 1 feeds the strike range in CheckAIControls and the arrival test in peaceful
				// wandering.
				mainAgent.angularSpeed = 400;
				mainAgent.stoppingDistance = 1;
				mainAgent.baseOffset = MainDefines.AI_ACTORS_OFFSET_FROM_FLOOR;
			}
		}
		/// <summary>
		/// Only one movement applies, in this order of priority: forward, backward, strafe left,
		/// strafe right. Walking forward while facing +Z gives a velocity of (0, current vertical
		/// speed, 2); running gives 6.
		/// </summary>
		void UpdateMovement(){
			if(!action_limitMovement){
				if(action_moveForward){
					if(action_run){
						forwardMovementSpeed = 6;
						actorDownPartState = SystemEnums.cActorDownPartState.runningForward;
					}else{
						actorDownPartState = SystemEnums.cActorDownPartState.walkingForward;
						forwardMovementSpeed = 2;
					}
				}else if(action_moveBackward){
					actorDownPartState = SystemEnums.cActorDownPartState.walkingBackward;
					forwardMovementSpeed = -4;
				}else if(action_strafeLeft){
					actorDownPartState = SystemEnums.cActorDownPartState.strafeLeft;
					strafeSpeed = -2;
				}else if(action_strafeRight){
					actorDownPartState = SystemEnums.cActorDownPartState.strafeRight;
					strafeSpeed = 2;
				}

				actorVelocity = (forwardMovementSpeed * transform.forward + strafeSpeed * transform.right);
				actorVelocity.y = mainRigidBody.velocity.y; // In this way, we always move the Actor in the same way, without gravity bands
			}
			
			// Angular velocity is zeroed every frame so collisions cannot spin the body.
			mainRigidBody.angularVelocity = Vector3.zero;
			mainRigidBody.velocity = actorVelocity;
		}
		/// <summary>
		/// Puts the actor back at pos alive, at full health and peaceful. pos also becomes the
		/// centre of peaceful wandering.
		/// </summary>
		public override void Restore(Vector3 pos){
			RetrieveMainObjects();

			// We need to force the restoring position in two steps to the agent don't locate us in the nearest approachable position...
			mainAgent.enabled = false;
			transform.position = pos;			
			mainAgent.enabled = true;

			originalPosition = pos;
			targetPosition = pos;
			

			// The ragdoll bodies are turned off again, because a death may have activated them.
			SystemFunctions.DesactivateAllChildsRigidBody(transform);
			mainRigidBody.isKinematic = GetAIEnabled("Restore");
			mainCollider.enabled = true;
			mainAnimator.enabled = true;
			actorDownPartState = SystemEnums.cActorDownPartState.idle;
			AI_BehaviourType = SystemEnums.cBehaviourType.peaceful;
			AI_Attacking = false;
			Health = MainDefines.MAX_HEALTH;
		}
		/// <summary>
		/// Sets the animation name for each layer from the leg and torso states, and lets the AI
		/// choose new behaviour in the states that call CheckAIBehaviourTypeChange. An armed torso
		/// uses the weapon pose; an unarmed torso matches the legs. The shooting and reloading
		/// states leave the torso name unchanged.
		/// </summary>
		void CheckActorState(){
			if(actorUpdateEnabled){
				switch(actorDownPartState){
				case SystemEnums.cActorDownPartState.idle:
					CheckAIBehaviourTypeChange();

					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_IDLE_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_IDLE_NORMAL);
					break;
				case SystemEnums.cActorDownPartState.walkingForward:
					CheckAIBehaviourTypeChange();

					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_WALKING_FORWARD_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_WALKING_FORWARD_NORMAL);
					break;
				case SystemEnums.cActorDownPartState.walkingBackward:
					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_WALKING_BACKWARD_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_WALKING_BACKWARD_NORMAL);
					break;
				case SystemEnums.cActorDownPartState.runningForward:
					CheckAIBehaviourTypeChange();

					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_RUNNING_FORWARD_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_RUNNING_FORWARD_NORMAL);
					break;
				case SystemEnums.cActorDownPartState.strafeLeft:
					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_WALKING_LEFT_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_WALKING_LEFT_NORMAL);
					break;
				case SystemEnums.cActorDownPartState.strafeRight:
					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_WALKING_RIGHT_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_WALKING_RIGHT_NORMAL);
					break;
				case SystemEnums.cActorDownPartState.runningForwardFromDanger:
					CheckAIBehaviourTypeChange();

					if(actorUpPartState == SystemEnums.cActorUpPartState.armed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GetActualArmedAnimationName());
					}else if(actorUpPartState == SystemEnums.cActorUpPartState.notArmed){
						SetAnimationNameByLayer(GeneralDefines.UP_PART_LAYER, GeneralDefines.ANIMATION_RUNNING_FORWARD_NORMAL);
					}	
					SetAnimationNameByLayer(GeneralDefines.DOWN_PART_LAYER, GeneralDefines.ANIMATION_RUNNING_FORWARD_NORMAL);
					break;
				}
			}
		}
		/// <summary>
		/// The steps depend on their order. Flags are cleared, then set by input or AI, then acted
		/// on, then turned into animation and agent speed, and the counters tick last. Nothing runs
		/// until TotalHandler and its main actor exist.
		/// </summary>
		void Update () {
			if(TotalHandler.Singleton && TotalHandler.Singleton.MainActor){
				ResetActions();
				CheckManualControls();
				CheckAIControls();
				CheckActorLimits();
				CheckActorActions();
				UpdateMovement();
				
				CheckActorState();
				CheckAnimations();	
				CheckAIAgent();	
				CheckMouseMovement();		
				UpdateIK();
				
				CheckPossibleWeapons();
				UpdatePhysics();
				UpdateActorStrikers();
				UpdateMainCounters();
			}
		}
		void LateUpdate(){
			CheckSpineIK ();
		}
		public void ChangeToHands(){
			actorUpPartState = SystemEnums.cActorUpPartState.notArmed;
			Debug.Log("ChangeToHands: " + selectedWeaponIndex + " -> " + actorUpPartState.ToString());
		}
		/// <summary>
		/// i must be a valid index into weaponList; it is used directly when firing and when
		/// picking the armed pose.
		/// </summary>
		public void ChangeToWeaponIndex(int i){
			selectedWeaponIndex = i;
			actorUpPartState = SystemEnums.cActorUpPartState.armed;
		}
		void DoNewAttack(){
			doingAnAttack = true;
			
			// The integer overload gives 0 to 99, so attacks 0 and 1 each get 33 values and attack
			// 2 gets 34.
			float rnd = UnityEngine.Random.Range(0, 100); // From 0 to 99
			if(rnd < 33){
				strikeAnimationIndex = 0;
			}else if(rnd < 66){
				strikeAnimationIndex = 1;
			}else{
				strikeAnimationIndex = 2;
			}
		}
		void CheckActorActions(){
			switch(actorUpPartState){
			case SystemEnums.cActorUpPartState.armed:
				// Fires only when the button is pressed, the cooldown has run out and at least one
				// weapon exists; the cooldown is then reloaded from the selected weapon.
				if(action_ShootOrStrikeButton && counterBetweenShoots <= 0 && weaponList.Count > 0){
					counterBetweenShoots = weaponList[selectedWeaponIndex].timeBetweenShoots;
					WeaponHandler.Singleton.ShootProjectile(GetAIEnabled("CheckActorActions"), this, weaponList[selectedWeaponIndex], "CheckManualControls");
				}
				break;
			case SystemEnums.cActorUpPartState.shooting:
				AnimatorStateInfo stateInfo;
				stateInfo = mainAnimator.GetCurrentAnimatorStateInfo(GeneralDefines.DOWN_PART_LAYER);
				// Returns from shooting to armed when the leg layer's state passes 99% of its
				// length.
				if(stateInfo.normalizedTime > 0.99f){
					actorUpPartState = SystemEnums.cActorUpPartState.armed;
				}
				break;
			case SystemEnums.cActorUpPartState.notArmed:
				// A new melee attack cannot start until CheckAnimations clears doingAnAttack at
				// the end of the current one.
				if(action_ShootOrStrikeButton && !doingAnAttack){
					DoNewAttack();
				}
				break;
			case SystemEnums.cActorUpPartState.reloading:
				break;
			}
		}
		void CheckPossibleWeapons(){
			if(Weapons){

				// weaponList is filled once, from the children of the "WeaponsContainer" object
				// that LoadWeapons creates. After that, only the selected weapon is shown, and
				// only while a living actor is not unarmed.
				if(weaponList.Count <= 0){ // If we haven't list yet... we create it...
					Transform container = SystemFunctions.GetTransformInChildsByName(Weapons, "WeaponsContainer");
					foreach(Transform w in container.transform){
						weaponList.Add(w.gameObject.GetComponent<WeaponType>());
					}
				}

				for(int i = 0; i < weaponList.Count; i++){					
					weaponList[i].gameObject.SetActive(i == selectedWeaponIndex && actorUpPartState != SystemEnums.cActorUpPartState.notArmed && Alive);
				}
			}
		}
		void LoadWeapons(){
			if(humanType == SystemEnums.cHumanType.manual || AI_WeaponsAllowed){
				Weapons = SystemFunctions.GetTransformInChildsByName(transform, "Weapons");
				if(Weapons){
					// The container is placed at the "Weapons" bone with its local transform
					// reset, and named so CheckPossibleWeapons can find it.
					GameObject g = Instantiate(WeaponHandler.Singleton.weaponContainerPrefab);
					g.transform.parent = Weapons;
					g.transform.localScale = Vector3.one;
					g.transform.localPosition = Vector3.zero;
					g.transform.localRotation = Quaternion.identity;
					g.name = "WeaponsContainer";
					AI_HaveWeapons = true;
				}
			}
		}
		/// <summary>
		/// Applies a hit from pos to this actor. Hits are ignored on a dead actor or when |speed|
		/// is below 2. The return value is true only when the hit starts a new hit reaction, which
		/// also plays the attached AudioSource.
		/// </summary>
		public bool Strike(Vector3 pos, float speed, float damage, bool freeItemGetters, bool showBlood, bool hideOnDiying, string zone){
			receivingShootLastFrame = false;

			if(Alive && Mathf.Abs(speed) >= 2){
				receivingShootLastFrame = !receivingShoot;

				// A manual actor takes no further damage during its hit reaction, while AI actors
				// take damage from every hit.
				if(!receivingShoot || GetAIEnabled("Strike A")){
					// Blood should be freed always
					if(showBlood){
						ActorHandler.Singleton.FreeNewBlood(pos);
					}

					if(GetAIEnabled("Strike B")){ // IA
						AI_DetectionRadious = GeneralDefines.TOO_HIGH_VALUE; // So, the actor has been injured... all the world knows where I am!
						// AI damage is divided by resistance, so damage 5 costs 5 health at
						// resistance 1 and 2.5 at resistance 2. A manual actor takes a tenth, so
						// damage 5 costs 0.5.
						Health -= damage / AI_Resistance;
					}else{
						Health -= 0.1f * damage;
					}

					if(Health > 0){						
						if(GetAIEnabled("Strike C")){
							// A surviving AI actor becomes killer or scared with equal odds if it
							// is neutral or peaceful, or if its health is still at or above the
							// maximum. A slender actor keeps its behaviour.
							if(Health >= MainDefines.MAX_HEALTH || AI_BehaviourType == SystemEnums.cBehaviourType.neutral || AI_BehaviourType == SystemEnums.cBehaviourType.peaceful){
								// Force to switch randomly to another state...
								float rnd = UnityEngine.Random.Range(0, 100); // From 0 to 99
								if(AI_BehaviourType != SystemEnums.cBehaviourType.slender){
									if(rnd < 50){
										AI_BehaviourType = SystemEnums.cBehaviourType.killer;
									}else{
										AI_BehaviourType = SystemEnums.cBehaviourType.scared;
									}
								}
							}
						}
						receivingShoot = true;

						if(GetAIEnabled("Strike D") == false && GuiHandler.Singleton){
							GuiHandler.Singleton.NewStroke();
						}
					}else{

						// On death, health is clamped to 0. An AI actor may drop an item getter 2
						// units above itself, while a manual actor has its spine reset and the GUI
						// told.
						Health = 0;
						if(GetAIEnabled("Strike E")){
							if(freeItemGetters){
								ActorHandler.Singleton.FreeNewItemGetter(transform.position + 2 * Vector3.up);
							}
						}else{
							MainSpine.localRotation = MainSpineOriginalRotation;
							if(GuiHandler.Singleton){
								GuiHandler.Singleton.Died();
							}
						}
						mainAnimator.enabled = false;
						mainAgent.enabled = false;
						// Either hides the body at GeneralDefines.HIDDEN_POSITION, or turns on the
						// ragdoll and pushes its parts using the hit position and speed.
						if(hideOnDiying){
							gameObject.SetActive(false);
							transform.position = GeneralDefines.HIDDEN_POSITION;
						}else{
							SystemFunctions.ActivateAllChildsRigidBody(transform);
							SystemFunctions.SetVelocityToAllChilds(transform, pos, transform.position, speed, 10.9f);
						}
						// The main body stops simulating and colliding, so only the ragdoll parts
						// move after death.
						mainRigidBody.isKinematic = true;
						mainCollider.enabled = false;
					}
				}
			}

			if(receivingShootLastFrame && GetComponent<AudioSource>()){
				GetComponent<AudioSource>().Play();
			}

			return receivingShootLastFrame;
		}
	}
}
