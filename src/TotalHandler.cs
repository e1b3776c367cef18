using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Owns which actor the player controls, vehicle entering and leaving, time scale and VR setup.
/// </summary>
public class TotalHandler : MonoBehaviour {
	public static TotalHandler Singleton = null;

	public bool fogEnabled;

	ActorTypeExpanded mainActor;
	public ActorTypeExpanded MainActor{get{return mainActor;}}

	void Awake () {
		Singleton = this;
		
		CheckImpossibles();
		CheckOptions();
	}

	void Start () {
		SavegamesHandler.LoadIfNotExists();
	}

	void CheckOptions()
	{
		RenderSettings.fog = fogEnabled;
	}

	void CheckImpossibles()
	{
		//VR MODE is not compatible with menus around it
		if(GeneralConfig.VR_MENU_ENABLED)
			GeneralConfig.VR_LEAVE_DRIVABLE_LOOKING_UP = false;
	}

	public void IncreasePlayerMoney(int value)
	{
		SavegamesHandler.Singleton.parameters.playerMoney+= value;
		// Money is written to disk on every increase.
		SavegamesHandler.Singleton.SaveConfig();
	}

	public bool GetEnterOrExitVehicleButtonButtonPosible()
	{
		if(MainActor.WeCanEnterOrExit())
		{
			//true when we are in a drivable, impossible in humanType
			if(MainActor.controllableType != SystemEnums.cControllableType.human)
				return true;
			else
			if(VehicleHandler.Singleton && VehicleHandler.Singleton.GetVehicleNearMainHumanType())
				return true;
		}
		return false;
	}

	void UpdateDrivingState()
	{
		// Leaving: the vehicle is disabled, the human is reactivated at the leaving position, and
		// control returns to the human.
		if(action_EnterOrExitVehicleButton)
		{
			lastRealVehicle = MainActor.GetComponent<DrivableType>();
			lastRealVehicle.DrivingEnabled(false);

			//player is obligued to be on the right
			HumanType.Singleton.transform.position = MainActor.GetBasicLeavingPosition();
			HumanType.Singleton.gameObject.SetActive(true);
			mainActor = HumanType.Singleton;
		}
	}

	void UpdateActorState()
	{
		if(action_EnterOrExitVehicleButton)
		{
			// VehicleHandler is non-null here because UpdateMain checks it first.
			DrivableType vehicleNearMainActorType = VehicleHandler.Singleton.GetVehicleNearMainHumanType();

			//if there is driving free
			EnterADrivable(vehicleNearMainActorType);
		}	
	}

	public void EnterADrivable(DrivableType vehicleNearMainActorType)
	{
		// A null vehicle leaves control with the human.
		if(vehicleNearMainActorType)
		{
			lastRealVehicle = vehicleNearMainActorType;
			lastRealVehicle.DrivingEnabled(true);
			
			HumanType.Singleton.gameObject.SetActive(false);
			
			mainActor = lastRealVehicle;
		}
	}

	void UpdateAdvertisingManager()
	{
		//first advertisments
		if(AdversitingHandler.Singleton != null)
			AdversitingHandler.Singleton.Update();
	}

	float VRExitDrivableCounter = 0;
	void UpdateVRDrivableExiting()
	{
		//can we exit from a vehicle lokking up ?
		if(GeneralConfig.VR_LEAVE_DRIVABLE_LOOKING_UP)
		{
			if(Singleton.MainActor.GetLookingUp())
			{
				// Gaze must be held for TIME_FOR_VR_ACTIONS seconds. Looking away restarts the
				// count.
				VRExitDrivableCounter += Time.deltaTime;
				GuiHandler.Singleton.NoticeSomethingInteresting(VRExitDrivableCounter,"LEAVE VEHICLE");

				if(VRExitDrivableCounter > GeneralConfig.TIME_FOR_VR_ACTIONS)
				{
					// Raises the same one-frame action as the button, so UpdateDrivingState
					// handles it this frame.
					action_EnterOrExitVehicleButton = true;
					VRExitDrivableCounter = 0;
				}
			}
			else
				VRExitDrivableCounter = 0;
		}
	}

	bool action_EnterOrExitVehicleButton = false;
	DrivableType lastRealVehicle;
	void UpdateMain()
	{
		if(VehicleHandler.Singleton && HumanType.Singleton)
		{		
			//main actor is the human as default
			if(!mainActor)
			   mainActor = HumanType.Singleton;

			// The action lasts a single frame and is cleared before input is read.
			action_EnterOrExitVehicleButton = false;

			//enter vehcile
			if(CrossPlatformInputManager.GetButtonDown("EnterOrExitVehicleButton"))
				action_EnterOrExitVehicleButton = true;
	
			//general purpose
			switch(MainActor.controllableType)
			{
			case SystemEnums.cControllableType.landDrivable:
			case SystemEnums.cControllableType.airDrivable:
			case SystemEnums.cControllableType.seaDrivable:
				// Must run before UpdateDrivingState so a gaze-triggered exit is acted on in the
				// same frame.
				UpdateVRDrivableExiting();
				UpdateDrivingState();
				break;
			case SystemEnums.cControllableType.human:
				UpdateActorState();
				break;		
			}

			//make the focus
			if(CameraHandler.Singleton)
				CameraHandler.Singleton.target = Singleton.MainActor.GetMainFocus();
		}
	}

	void UpdateTimeScale()
	{
		// During a general lock time stops, except while starting.
		if(SystemDefines.WE_ARE_ON_GENERAL_LOCK && !SystemDefines.WE_ARE_STARTING)
	   	 	Time.timeScale = 0;
		else
		if(SystemDefines.SLOW_MOTION_TIMER > 0)
		{
			Time.timeScale = 0.2f;
			// Dividing by timeScale counts real seconds. At 0.2, one real second adds 0.2 of
			// deltaTime, and 0.2/0.2 = 1.
			SystemDefines.SLOW_MOTION_TIMER -= Time.deltaTime/Time.timeScale;
		}
		else
			Time.timeScale = 1;

		//cameras
		if(CameraHandler.Singleton)
			CameraHandler.Singleton.gameObject.SetActive(SystemDefines.SLOW_MOTION_TIMER < 0 || !SystemDefines.SLOW_MOTION_CAMERA);

		//extra camera
		if(SystemDefines.SLOW_MOTION_CAMERA)
		{
			SystemDefines.SLOW_MOTION_CAMERA.transform.LookAt(Singleton.mainActor.transform);
			SystemDefines.SLOW_MOTION_CAMERA.gameObject.SetActive(SystemDefines.SLOW_MOTION_TIMER > 0);
		}
	}

	void UpdateVR()
	{
		if(GeneralConfig.VR_ENABLED)
		{
			//input.gyro is an alternative for external usage
			Input.gyro.enabled = true;
			
			//debug, the variables are abstract

			//offset from original orientation including the nominal, that means gravity.
			//The rotation of the device is expressed as a rate of rotation using the right-hand rule.
			DebugHandler.DEBUG_1= "rotationRateUnbiased: " +Input.gyro.rotationRateUnbiased.ToString();

			//rotation per second. The rotation of the device is expressed as a rate of rotation using the right-hand rule.
			DebugHandler.DEBUG_2= "rotationRate: " +Input.gyro.rotationRate.ToString();
			//Gravity vector expressed in the device's reference frame.
			DebugHandler.DEBUG_3= "gravity: " +Input.gyro.gravity.ToString();
			//User acceleration vector expressed in the device's reference frame. Note that total acceleration is a sum of gravity and userAcceleration.
			DebugHandler.DEBUG_4= "userAcceleration: " +Input.gyro.userAcceleration.ToString();

			
			// Nothing happens if the scene has no Cardboard component.
			Cardboard vrEffect = FindObjectOfType<Cardboard>();
			if(vrEffect)
			{
				vrEffect.enabled = true;
				vrEffect.VRModeEnabled = true;
			}

		}
	}

	void Update()
	{
		// Adverts first, then control, then time scale, so the time scale applies to the next
		// frame's updates.
		UpdateAdvertisingManager();
		UpdateMain();
		UpdateTimeScale();
		UpdateVR();
	}
}
}
