/*
 * Drives the non-VR shop screen: it finds its UI pieces by child name once, then each frame shows
 * or hides the item panel and runs the shop logic while SystemDefines.WE_ARE_ON_SHOPPING is set
 * and no advert videos are pending. Weapon stats come from the children of WeaponHandler's weapon
 * container prefab. These are matched by index to the numbered WeaponButton_ children and to the
 * save data's listOfItemsToUnlock. Purchases take money from the saved parameters.
 * ShowSpecificStoreInformation replaces the money and health readout with a red message for a
 * given number of seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
public class ItemShopHandler : MonoBehaviour {
	public static ItemShopHandler Singleton = null;

	Transform ItemsToBuy;
	int selectedWeaponIndex;
	List<RectTransform> weaponButtonList = new List<RectTransform>();
	List<RectTransform> weaponLockedList = new List<RectTransform>();
	RectTransform SelectedObject;
	RectTransform UnlockButton;
	Text SeletecWeaponNameText;
	Text SeletecWeaponDescriptionText;
	Text SeletecWeaponPrice;
	Text SpecificStoreInformation;
	float specificStoreInformationCounter;
	float numberOfDescriptionCharsToShowInPause;

	/// <summary>
	/// In VR mode the object deactivates itself before LoadObjects runs, so this component leaves
	/// Singleton unset and fills none of the UI references.
	/// </summary>
	void Start () {
		if(GeneralConfig.VR_ENABLED)
			this.gameObject.SetActive(false);
		else
		{
			Singleton = this;
			LoadObjects();
		}
	}

	void LoadObjects()
	{
		//weaponButtonList
		while(true)
		{
			// Buttons are found by consecutive numbering: WeaponButton_1, WeaponButton_2 and so on
			// until the first missing number, so with buttons 1, 2 and 4, button 4 is never
			// listed. Each button needs a Locked child, kept at the same index in
			// weaponLockedList.
			int counter = weaponButtonList.Count;
			Transform WeaponButton_ = SystemFunctions.GetTransformInChildsByName(this.transform,"WeaponButton_" + (counter + 1));
			if(WeaponButton_)
			{
				weaponButtonList.Add(WeaponButton_.GetComponent<RectTransform>());
				weaponLockedList.Add(SystemFunctions.GetTransformInChildsByName(WeaponButton_,"Locked").GetComponent<RectTransform>());
			}
			else
			{
				break;	
			}
		}

		ItemsToBuy = SystemFunctions.GetTransformInChildsByName(this.transform,"ItemsToBuy");
		ItemsToBuy.localPosition = Vector3.zero;
		UnlockButton = SystemFunctions.GetTransformInChildsByName(this.transform,"UnlockButton").GetComponent<RectTransform>();
		SelectedObject = SystemFunctions.GetTransformInChildsByName(this.transform,"SelectedObject").GetComponent<RectTransform>();
		SeletecWeaponNameText = SystemFunctions.GetTransformInChildsByName(this.transform,"SeletecWeaponNameText").GetComponent<Text>();
		SeletecWeaponDescriptionText = SystemFunctions.GetTransformInChildsByName(this.transform,"SeletecWeaponDescriptionText").GetComponent<Text>();
		SeletecWeaponPrice = SystemFunctions.GetTransformInChildsByName(this.transform,"SeletecWeaponPrice").GetComponent<Text>();
		SpecificStoreInformation = SystemFunctions.GetTransformInChildsByName(this.transform,"SpecificStoreInformation").GetComponent<Text>();
	}

	//Show text until specific time
	public void ShowSpecificStoreInformation(string text,float time)
	{
		SpecificStoreInformation.text = text;
		// The counter is in seconds and UpdateShooping counts it down; while it is above zero the
		// message stays and is drawn in red instead of the money and health readout.
		specificStoreInformationCounter = time;
	}

	//if we can pay the amount of money
	bool WeCanPay(int price)
	{
		// A price equal to the current money is affordable and leaves zero.
		return (price <= SavegamesHandler.Singleton.parameters.playerMoney);
	}

	//apply and save substract money
	bool BuySomething(int price)
	{
		if(WeCanPay(price))
		{
			// Money changes only in memory here; a medkit purchase is written only when a later
			// SaveConfig runs.
			SavegamesHandler.Singleton.parameters.playerMoney-=price;
			return true;
		}
		else
			ShowSpecificStoreInformation("You don't have\nenough money!",1.5f);

		return false;
	}

	//specific case
	void HandleGetMedKit()
	{
		Debug.Log("HandleGetMedKit");
		// The refusals are checked before the 500 charge, so neither of them costs money.
		if(HumanType.Singleton.Health >= MainDefines.MAX_HEALTH)
			ShowSpecificStoreInformation("You don't need\nmedkits!",1.5f);
		else
		if(!HumanType.Singleton.Alive)
			ShowSpecificStoreInformation("Dead man don't\nneed medkits!",1.5f);
		else
		{
			if(BuySomething(500))
				HumanType.Singleton.Health = MainDefines.MAX_HEALTH;
		}
	}

	//shopping mode
	void UpdateShooping()
	{
		if(WeaponHandler.Singleton && HumanType.Singleton)
		{
			GuiImage GuiImageOfSelectedObject = SelectedObject.GetComponent<GuiImage>();
			// One pass refreshes each lock icon from the save list, where 0 means still locked,
			// and picks up a button press. It breaks at the first pressed button, so the icons
			// after it keep last frame's state for this frame.
			for(int n = 0; n < weaponButtonList.Count;n++)
			{
				//show the lock
				weaponLockedList[n].gameObject.SetActive(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[n] == 0);

				if(CrossPlatformInputManager.GetButtonDown("WeaponButton_" + (n+1)))
				{
					// Picking a weapon restarts the typewriter reveal of its description from
					// zero.
					numberOfDescriptionCharsToShowInPause = 0;
					selectedWeaponIndex = n;
					break;
				}
			}

			SelectedObject.position = weaponButtonList[selectedWeaponIndex].position;
			SelectedObject.localScale = weaponButtonList[selectedWeaponIndex].localScale;
			GuiImageOfSelectedObject.SetFading(1);

			UnlockButton.gameObject.SetActive(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[selectedWeaponIndex] == 0);

			// Child n of the weapon container prefab belongs to WeaponButton_(n+1) and to
			// listOfItemsToUnlock[n].
			SeletecWeaponNameText.text = WeaponHandler.Singleton.weaponContainerPrefab.transform.GetChild(selectedWeaponIndex).name;
			WeaponType selectedWeaponType = WeaponHandler.Singleton.weaponContainerPrefab.transform.GetChild(selectedWeaponIndex).GetComponent<WeaponType>();
			string text;
			text = "Dispersion... " + selectedWeaponType.dispersionFactor + "\n";
			// Speed is shots per second, the inverse of the delay: a timeBetweenShoots of 0.25
			// shows 4.
			text += "Speed... " + 1/selectedWeaponType.timeBetweenShoots + "\n";
			text += "Damage... " + selectedWeaponType.projectileDamage + "\n";
			text += "Bullet ratio... " + selectedWeaponType.numberOfProjectilesPerShoot + "\n";


			// Typewriter reveal: 40 characters per real second, whatever the frame rate, also while
			// the shop has stopped the time scale.
			numberOfDescriptionCharsToShowInPause += 40f* Time.unscaledDeltaTime;
			// Capping at one less than the length keeps the final newline out of the shown text.
			if(numberOfDescriptionCharsToShowInPause >= text.Length-1)
			   numberOfDescriptionCharsToShowInPause = text.Length-1;

			if(MainDefines.INSTANT_DESCRIPTIONS)
			    numberOfDescriptionCharsToShowInPause = text.Length-1;

			// The float count is truncated: after 0.1 seconds at 40 per second, 4 characters show.
			string textToShow = text.Substring(0,(int)numberOfDescriptionCharsToShowInPause);
			SeletecWeaponDescriptionText.text = textToShow;

			SeletecWeaponPrice.text = selectedWeaponType.buyPrice.ToString() + "$";
			// The price is shown only while the item is still locked.
			SeletecWeaponPrice.gameObject.SetActive(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[selectedWeaponIndex] == 0);

			//handle the specific store information
			if(specificStoreInformationCounter <= 0)
			{
				// With no message pending, the panel turns back to white and rebuilds money and
				// health every frame.
				SpecificStoreInformation.color = Color.white;

				SpecificStoreInformation.text = "Money: " + SavegamesHandler.Singleton.parameters.playerMoney.ToString() + "$\n";
				SpecificStoreInformation.text += "Health: " + HumanType.Singleton.Health.ToString()+ "\n";
			}
			else
			   SpecificStoreInformation.color = Color.red;

			// The message timer counts real seconds, whatever the frame rate.
			specificStoreInformationCounter -= Time.unscaledDeltaTime;
				

			// At most one of these shop buttons is handled per frame, the first pressed in this
			// order.
			if(CrossPlatformInputManager.GetButtonDown("UnlockButton"))
			{
				Debug.Log("UnlockButton");
				if(BuySomething(selectedWeaponType.buyPrice))
				{
					// Unlocking stores 1 in the save list and saves at once, which also writes the
					// deducted money.
					SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[selectedWeaponIndex] = 1;
					SavegamesHandler.Singleton.SaveConfig();
				}
			}
			else
			if(CrossPlatformInputManager.GetButtonDown("GetAmmoButton"))
			{
				Debug.Log("GetAmmoButton");
			}
			else
			if(CrossPlatformInputManager.GetButtonDown("GetMedkitButton"))
			{
				HandleGetMedKit();
			}
			else
			if(CrossPlatformInputManager.GetButtonDown("WatchVideoButton"))
			{
				//Budge increase
				AdversitingHandler.Singleton.leftVideosToSee+=1;
				// Each request queues one more video; Update then shows adverts before any shop
				// logic until the queue is empty.
				AdversitingHandler.Singleton.PerVideoMoneyIncrease = 2000;
				
				SavegamesHandler.Singleton.SaveConfig();
			}
			
			// Clearing the flag leaves the shop; Update hides the panel after this call in the
			// same frame and puts the GUI back at the origin from the next frame.
			if(CrossPlatformInputManager.GetButtonDown("ContinueButtonFromWE_ARE_ON_SHOPPING"))
				SystemDefines.WE_ARE_ON_SHOPPING = false;

		}   					
	}

	void Update () {
		// Nothing runs until TotalHandler has a main actor. Pending videos take priority: the
		// method returns before the shop logic or GUI placement runs, and a video is started only
		// when AdversitingHandler allows it.
		if(TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
		{
			//enable when we  shopping
			ItemsToBuy.gameObject.SetActive(SystemDefines.WE_ARE_ON_SHOPPING);

			//firt handle advertisments
			if(AdversitingHandler.Singleton.leftVideosToSee > 0)
			{
				if(AdversitingHandler.Singleton.weCanSeeVideosNow)
					AdversitingHandler.Singleton.ShowVideo(true,"InputManager:Update");
				return;
			}
			else
			if(SystemDefines.WE_ARE_ON_SHOPPING)
			{
				// While shopping, the main GUI is moved to a hidden position rather than disabled.
				SystemFunctions.SetTransformPosition(GuiHandler.Singleton.transform,GeneralDefines.HIDDEN_POSITION);

				UpdateShooping();

			}
			else
				SystemFunctions.SetTransformPosition(GuiHandler.Singleton.transform,Vector3.zero);
      	   
			// Visibility is set again after UpdateShooping, so leaving the shop inside that call
			// hides the panel in the same frame.
			ItemsToBuy.gameObject.SetActive(SystemDefines.WE_ARE_ON_SHOPPING);
		}

	}
}
}
