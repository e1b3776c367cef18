using UnityEngine;
using System.Collections.Generic;

namespace MelsaVex.VRSystem
{
public class VRInputHandler : MonoBehaviour
{
	float enableCursorCounter = 0;

	/// <summary>
	/// Static, so every instance shares it. Cleared on destroy so buttons from a previous scene
	/// don't linger.
	/// </summary>
	static List<RectTransform> buttonList = new List<RectTransform>();
	static VRButton lastPressedButton = null;
	
	void OnDestroy()
	{
		buttonList.Clear();
		lastPressedButton = null;
	}
	
	public static void AddNewButton (RectTransform b)
	{
		buttonList.Add(b);
	}	
	
	public static bool GetButtonPressedByName(string name)
	{
		if(lastPressedButton && lastPressedButton.Pressed)
		{
			// Only true while the last button hit still reports Pressed.
			return lastPressedButton.name == name;
		}
		
		return false;
	}
	
	//the input manager need millions of errors, because the unity Input class is dead in the mobile
	//VRInputHandler is the real input
	public static void HandleAllPressed(RectTransform rt)
	{
		// If hit areas overlap, the last matching button in the list wins.
		lastPressedButton = null;
		
		//check all
		for(int n = 0; n < buttonList.Count;n++)
		{
			//check all the square
			bool isOnButton = true;

			// The hit area extends rect.width from the position across and rect.height up and down.
			// For 100 × 50 at (500, 300), x runs 400–600 and y runs 250–350.
			float bleft = buttonList[n].position.x - buttonList[n].rect.width;
			float bright = buttonList[n].position.x + buttonList[n].rect.width;
			float btop = buttonList[n].position.y + buttonList[n].rect.height;
			float bdown = buttonList[n].position.y - buttonList[n].rect.height;
						
			//left
			if(rt.position.x < bleft)
				isOnButton = false;
			
			//right
			if(rt.position.x > bright)
				isOnButton = false;
			
			//top
			if(rt.position.y > btop)
				isOnButton = false;
			
			//down
			if(rt.position.y < bdown)
				isOnButton = false;
			
			//action
			buttonList[n].GetComponent<VRButton>().Pressing = isOnButton;
			if(isOnButton)
			{
				lastPressedButton = buttonList[n].GetComponent<VRButton>();
			}			
		}
	}
	
	void Update ()
	{
		//go to menu
		if(TotalHandler.Singleton && TotalHandler.Singleton.MainActor && GuiHandler.Singleton)
			if(GeneralConfig.VR_MENU_ENABLED && !SystemDefines.WE_ARE_ON_VR_MENU)
		{
			if(TotalHandler.Singleton.MainActor.GetLookingUp())
			{
				// Looking up for TIME_FOR_VR_ACTIONS seconds opens the VR menu. Looking away
				// restarts the count.
				enableCursorCounter += Time.deltaTime;
				GuiHandler.Singleton.NoticeSomethingInteresting(enableCursorCounter,"GO TO MENU");
			}
			else
				enableCursorCounter = 0;      
			
			if(enableCursorCounter >= GeneralConfig.TIME_FOR_VR_ACTIONS)
				SystemDefines.WE_ARE_ON_VR_MENU = true;
		}
		else
			enableCursorCounter = 0;
	}
}
}
