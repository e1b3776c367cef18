using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// A striking trigger (a fist, a weapon): hurts the humans it touches, except its owner.
/// </summary>
public class ActorStrikerType : MonoBehaviour {
	public float speed = 4;
	public float damage = 5;

	void OnTriggerEnter(Collider other){
		HumanType h = SystemFunctions.GetParentHumanType(other.transform);

		// A striker with no human above it (NeganType's) has no owner to spare
		if(h && h != SystemFunctions.GetParentHumanType(transform)){
			if(h.Strike(transform.position, speed, damage, true, true, false, "ActorStrikerType") && SoundHandler.Singleton)
				SoundHandler.Singleton.NewStrike();
		}
	}
}
}
