using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
/// <summary>
/// An actor the player drives. With no spine, it keeps its own head pitch from the same inputs as
/// HumanType.UpdateIK, so that looking up works inside it too.
/// </summary>
public class DrivableType : ActorTypeExpanded {
	bool drivingEnabled = false;
	float headPitch = 0;

	// A drivable is never a human; the scene may still choose air or sea
	public DrivableType(){
		controllableType = SystemEnums.cControllableType.landDrivable;
	}

	// The player takes (true) or leaves (false) the wheel: a left drivable stops
	public void DrivingEnabled(bool enabled){
		drivingEnabled = enabled;
	}

	protected bool Driven{
		get{return drivingEnabled && TotalHandler.Singleton && TotalHandler.Singleton.MainActor == this;}
	}

	// Accumulated and limited exactly as the human's spine rotation on Z
	protected virtual void Update () {
		if(Driven && !SystemDefines.WE_ARE_ON_GENERAL_LOCK){
			float additionalMovementForVR = CrossPlatformInputManager.GetAxis("MovementTouchpad_Y");

			if(GeneralConfig.VR_ENABLED){
				Input.gyro.enabled = true;
				additionalMovementForVR += 2 * MainDefines.MOUSE_LOOK_SPEED * Input.gyro.rotationRateUnbiased.x;
			}

			headPitch += 2 * additionalMovementForVR;
			if(headPitch > MainDefines.MAIN_SPINE_ROTATION_LIMIT || headPitch < -MainDefines.MAIN_SPINE_ROTATION_LIMIT)
				headPitch -= 2 * additionalMovementForVR;
		}else{
			headPitch = Mathf.Lerp(headPitch, 0, 2 * Time.deltaTime);
		}
	}

	public override bool GetLookingDown(){
		return (headPitch >= -MainDefines.VR_LOOKING_DOWN_DETECTION_LIMIT);
	}

	public override bool GetLookingUp(){
		return (headPitch <= -MainDefines.VR_LOOKING_UP_DETECTION_LIMIT_FOR_HUMANS);
	}
}
}
