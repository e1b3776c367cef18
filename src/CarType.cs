using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
/// <summary>
/// A car: driven with the joystick (in VR it rolls on unless the player looks up, and steers with
/// the head), and switched off when far from the main actor.
/// </summary>
public class CarType : DrivableType {
	public float maxSpeed = 10; // m/s at full stick
	public float steeringSpeed = 90; // degrees a second at full stick
	public float activationDistance = 60;

	void Start () {
		if(VehicleHandler.Singleton)
			VehicleHandler.Singleton.AddCar(this);
	}

	protected override void Update () {
		base.Update();

		if(Driven && !SystemDefines.WE_ARE_ON_GENERAL_LOCK){
			float forward = CrossPlatformInputManager.GetAxis("Joystick_Vertical");
			float yaw = steeringSpeed * Time.deltaTime * CrossPlatformInputManager.GetAxis("Joystick_Horizontal");

			if(GeneralConfig.VR_ENABLED){
				forward = GetLookingUp() ? 0 : 1;
				// As ViewController turns the player
				Input.gyro.enabled = true;
				yaw += 2 * MainDefines.MOUSE_LOOK_SPEED * Input.gyro.rotationRateUnbiased.y;
			}

			transform.Rotate(new Vector3(0, yaw, 0));
			transform.position += maxSpeed * forward * Time.deltaTime * transform.forward;
		}
	}

	// The live main human within HumanType's VR reach for entering (4 m)
	public HumanType GetMainHumanTypeNear(){
		HumanType h = HumanType.Singleton;
		if(h && h.Alive && h.gameObject.activeSelf && Vector3.Distance(h.transform.position, transform.position) <= 4)
			return h;
		return null;
	}

	public void CheckActivation(){
		if(!TotalHandler.Singleton || !TotalHandler.Singleton.MainActor)
			return;

		ActorTypeExpanded mainActor = TotalHandler.Singleton.MainActor;
		bool active = (mainActor == this) || Vector3.Distance(mainActor.transform.position, transform.position) <= activationDistance;
		if(gameObject.activeSelf != active)
			gameObject.SetActive(active);
	}
}
}
