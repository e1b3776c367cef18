using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Turns the player about Y with the touchpad, and in VR with the head's turn. HumanType enables
/// it only on the live manual main actor.
/// </summary>
public class ViewController : MonoBehaviour {

	// The yaw twin of HumanType.UpdateIK's pitch
	void Update () {
		if(!SystemDefines.WE_ARE_ON_GENERAL_LOCK){
			float yaw = MainDefines.MOUSE_LOOK_SPEED * CrossPlatformInputManager.GetAxis("MovementTouchpad_X");

			if(GeneralConfig.VR_ENABLED){
				Input.gyro.enabled = true;
				yaw += 2 * MainDefines.MOUSE_LOOK_SPEED * Input.gyro.rotationRateUnbiased.y;
			}

			transform.Rotate(new Vector3(0, yaw, 0));
		}
	}
}
}
