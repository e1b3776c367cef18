/*
 * Runs the weapon-selection pause when VR is off. While SystemDefines.WE_ARE_ON_SELECTING_WEAPON
 * is set, it shows the SelectableWeapons child, moves the GUI handler out of view, freezes time
 * and reads the selection buttons. Otherwise it brings the GUI back and sets time scale to 0.2
 * while the slow-motion timer runs, or 1 when it does not. First, it hands control to the
 * advertising handler while videos remain. It acts only while a main actor exists.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace MelsaVex.VRSystem
{
    public class WeaponSelectorHandler : MonoBehaviour
    {
        public static WeaponSelectorHandler Singleton = null;

        Transform SelectableWeapons = null;


        // Use this for initialization
        void Start()
        {
            // With VR enabled, the object disables itself without setting Singleton, so Singleton
            // stays null.
            if (GeneralConfig.VR_ENABLED == true)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Singleton = this;
                LoadObjects();
            }
        }


        void LoadObjects()
        {
            SelectableWeapons = SystemFunctions.GetTransformInChildsByName(transform, "SelectableWeapons");
            // Found by child name; Update uses it without a null check, so that child must exist
            // under this object.
            SelectableWeapons.localPosition = Vector3.zero;
        }


        void UpdateSelection()
        {
            if (CrossPlatformInputManager.GetButtonDown("HandsSelectionButton"))
            {
                // Choosing hands or any weapon ends the selection; the next Update restores the
                // GUI and time scale.
                HumanType.Singleton.ChangeToHands();

                SystemDefines.WE_ARE_ON_SELECTING_WEAPON = false;
            }

            // Buttons WeaponSelectionButton_1 to _5 map to weapon indices 0 to 4.
            for (int i = 0; i < 5; i++)
            {
                if (CrossPlatformInputManager.GetButtonDown("WeaponSelectionButton_" + (i + 1).ToString()))
                {
                    HumanType.Singleton.ChangeToWeaponIndex(i);

                    SystemDefines.WE_ARE_ON_SELECTING_WEAPON = false;
                }
            }

            if (CrossPlatformInputManager.GetButtonDown("ContinueButtonFromWeaponSelector"))
            {
                SystemDefines.WE_ARE_ON_SELECTING_WEAPON = false;
            }
        }


        // Update is called once per frame
        void Update()
        {
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                SelectableWeapons.gameObject.SetActive(SystemDefines.WE_ARE_ON_SELECTING_WEAPON);

                //ademas busca ver el video ahora
                if (AdversitingHandler.Singleton.leftVideosToSee > 0)
                {
                    if (AdversitingHandler.Singleton.weCanSeeVideosNow)
                    {
                        AdversitingHandler.Singleton.ShowVideo(true, "InputManager:Update");
                    }
                    // Returns whenever videos remain, even if none can be shown yet, so time scale
                    // and selection input stay untouched until leftVideosToSee reaches 0.
                    return;
                }


                if (SystemDefines.WE_ARE_ON_SELECTING_WEAPON)
                {
                    SystemFunctions.SetTransformPosition(GuiHandler.Singleton.transform, GeneralDefines.HIDDEN_POSITION);

                    // A time scale of 0 stops anything driven by Time.deltaTime, while code using
                    // unscaled time keeps running.
                    Time.timeScale = 0;

                    UpdateSelection();
                }
                else
                {
                    SystemFunctions.SetTransformPosition(GuiHandler.Singleton.transform, Vector3.zero);

                    //slow mov
                    if (SystemDefines.SLOW_MOTION_TIMER > 0f)
                    {
                        // The timer uses scaled deltaTime, which is 0.2 of real time here, so a
                        // timer of 1 lasts about 5 real seconds.
                        SystemDefines.SLOW_MOTION_TIMER -= Time.deltaTime;
                        Time.timeScale = 0.2f;
                    }
                    else
                    {
                        Time.timeScale = 1f;
                    }
                }

                // Applied again after input, so a selection that clears the flag this frame hides
                // the weapons immediately.
                SelectableWeapons.gameObject.SetActive(SystemDefines.WE_ARE_ON_SELECTING_WEAPON);
            }
        }


    }
}
