using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Base of every actor the player can control: health, camera settings and the focus children
/// the follow camera aims at.
/// </summary>
public class ActorTypeExpanded : MonoBehaviour {
	public SystemEnums.cControllableType controllableType = SystemEnums.cControllableType.human;
	public float Health = MainDefines.MAX_HEALTH;
	public bool showDebug = false;

	// Read each frame by CameraHandler
	public Vector3 cameraPositionOffset = Vector3.zero;
	public Vector3 cameraLookAtOffset = Vector3.zero;
	public Vector3 cameraLookAtExtraOffset = Vector3.zero;
	public float cameraFOV = 60;

	protected Transform mainFocus;
	protected Transform mainFocusNormal;
	protected Transform mainFocusShooting;

	public bool Alive{
		get{return Health > 0;}
	}

	// Private on purpose: the engine finds it on the derived actors too, which have no Awake
	void Awake () {
		mainFocus = SystemFunctions.GetTransformInChildsByName(transform, "MainFocus");
		mainFocusNormal = SystemFunctions.GetTransformInChildsByName(transform, "MainFocusNormal");
		mainFocusShooting = SystemFunctions.GetTransformInChildsByName(transform, "MainFocusShooting");
	}

	public Transform GetMainFocus(){
		return mainFocus ? mainFocus : transform;
	}

	public virtual bool GetLookingUp(){
		return false;
	}

	public virtual bool GetLookingDown(){
		return false;
	}

	public virtual bool GetWeaponInHands(){
		return false;
	}

	public virtual bool CrosshairCanBeShowed(){
		return GetWeaponInHands();
	}

	public virtual void Restore(Vector3 pos){
		transform.position = pos;
	}

	public bool WeCanEnterOrExit(){
		return Alive;
	}

	// Where a human who leaves this actor is put: beside it, on its right
	public Vector3 GetBasicLeavingPosition(){
		return transform.position + 2.5f * transform.right;
	}
}
}
