using UnityEngine;

namespace MelsaVex.VRSystem
{
/// <summary>
/// A pick-up released by a dead actor. When the main human touches it, it gives what its type says
/// and disappears.
/// </summary>
public class ItemGetterType : MonoBehaviour {
	public SystemEnums.cItemType itemType = SystemEnums.cItemType.money;
	public int value = 100;

	void OnTriggerEnter(Collider other){
		HumanType h = SystemFunctions.GetParentHumanType(other.transform);

		if(h && h == HumanType.Singleton && TotalHandler.Singleton && TotalHandler.Singleton.MainActor == h){
			switch(itemType){
			case SystemEnums.cItemType.money:
				TotalHandler.Singleton.IncreasePlayerMoney(value);
				if(SoundHandler.Singleton)
					SoundHandler.Singleton.NewMoneyIncrease();
				break;
			case SystemEnums.cItemType.health:
				h.Health = MainDefines.MAX_HEALTH;
				break;
			}

			Destroy(gameObject);
		}
	}
}
}
