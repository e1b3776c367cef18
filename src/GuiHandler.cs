/*
 * Runs the main heads-up display. Start registers the singleton, makes sure the save data exists,
 * looks up the widgets by child name and resets the layer positions. Update does nothing until a
 * main actor exists. After that it either keeps asking AdversitingHandler to play queued rewarded
 * videos or, when none are queued, updates button visibility, the money text, the hit flash and
 * the VR layer in that order. NewStroke and Died are the public hooks that start the hit flash and
 * show the death screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace MelsaVex.VRSystem
{
    public partial class GuiHandler : MonoBehaviour
    {
        public static GuiHandler Singleton = null;

        Transform Crosshair;
        Transform DownLayer;
        Transform UpLayer;
        Transform InputButtons;
        Transform CarVehicleButtons;
        Transform ActorControlButtons;
        Transform EnterOrExitVehicleButton;
        Transform ShootOrStrikeButton;
        Transform EnterItemShopButton;
        Transform EnterWeaponSelector;
        GuiImage HitReceiveBackGround;
        GuiImage DeadBackGround;
        Image Joystick;
        Sprite JoystickOriginalSprite;
        Text MoneyScore;

        void Start()
        {
            Singleton = this;
            // Makes sure SavegamesHandler.Singleton exists before HandleAllScores reads the saved
            // money each frame.
            SavegamesHandler.LoadIfNotExists();
            RetrieveMainObjects();
            InitialiseMainObjects();
        }

        void RetrieveMainObjects()
        {
            InputButtons = SystemFunctions.GetTransformInChildsByName(transform, "InputButtons");
            CarVehicleButtons = SystemFunctions.GetTransformInChildsByName(transform, "CarVehicleButtons");
            ActorControlButtons = SystemFunctions.GetTransformInChildsByName(transform, "ActorControlButtons");
            Crosshair = SystemFunctions.GetTransformInChildsByName(transform, "Crosshair");
            EnterOrExitVehicleButton = SystemFunctions.GetTransformInChildsByName(transform, "EnterOrExitVehicleButton");
            ShootOrStrikeButton = SystemFunctions.GetTransformInChildsByName(transform, "ShootOrStrikeButton");
            EnterItemShopButton = SystemFunctions.GetTransformInChildsByName(transform, "EnterItemShopButton");
            EnterWeaponSelector = SystemFunctions.GetTransformInChildsByName(transform, "EnterWeaponSelector");
            DownLayer = SystemFunctions.GetTransformInChildsByName(transform, "DownLayer");
            UpLayer = SystemFunctions.GetTransformInChildsByName(transform, "UpLayer");
            Joystick = SystemFunctions.GetTransformInChildsByName(transform, "Joystick").GetComponent<Image>();
            JoystickOriginalSprite = Joystick.sprite;
            MoneyScore = SystemFunctions.GetTransformInChildsByName(transform, "MoneyScore").GetComponent<Text>();

            HitReceiveBackGround = SystemFunctions.GetTransformInChildsByName(transform, "HitReceiveBackGround").GetComponent<GuiImage>();
            // The hit flash starts fully faded and inactive; HandleStrikeBackground turns it on
            // only while its fading is above zero.
            HitReceiveBackGround.SetFading(0);
            HitReceiveBackGround.gameObject.SetActive(false);

            DeadBackGround = SystemFunctions.GetTransformInChildsByName(transform, "DeadBackGround").GetComponent<GuiImage>();
            DeadBackGround.gameObject.SetActive(false);


            // The VR widgets are looked up here as well, so LoadVRObjects relies on this same
            // child hierarchy.
            LoadVRObjects();
        }

        void InitialiseMainObjects()
        {
            DownLayer.localPosition = Vector3.zero;
            UpLayer.localPosition = Vector3.zero;
            CarVehicleButtons.localPosition = Vector3.zero;
        }

        public void NewStroke()
        {
            // Sets full fading; HandleStrikeBackground passes 0.5 * deltaTime to DecreaseFading
            // each frame and deactivates the image once GetFading() is no longer above zero.
            HitReceiveBackGround.SetFading(1.0f);
        }

        public void Died()
        {
            DeadBackGround.gameObject.SetActive(true);
        }

        void HandleAllButtons()
        {
            if (GeneralConfig.VR_ENABLED)
            {
                Joystick.gameObject.SetActive(false);
                InputButtons.gameObject.SetActive(false);
            }
            else
            {
                if (SystemDefines.WE_ARE_ON_GENERAL_LOCK || !HumanType.Singleton.Alive)
                {
                    // When locked or dead, the buttons are moved out of view and the joystick gets
                    // an invisible sprite, rather than either being deactivated.
                    SystemFunctions.SetTransformLocalPosition(InputButtons, GeneralDefines.HIDDEN_POSITION);
                    Joystick.sprite = TextureHandler.Singleton.invissibleTexture;
                }
                else
                {
                    SystemFunctions.SetTransformLocalPosition(InputButtons, Vector3.zero);
                    Joystick.sprite = JoystickOriginalSprite;
                }
            }

            // Vehicle buttons appear only for a land vehicle and actor buttons only for a human,
            // and neither appears in VR; air and sea actors get neither set.
            CarVehicleButtons.gameObject.SetActive(!GeneralConfig.VR_ENABLED && TotalHandler.Singleton.MainActor.controllableType == SystemEnums.cControllableType.landDrivable);
            ActorControlButtons.gameObject.SetActive(!GeneralConfig.VR_ENABLED && TotalHandler.Singleton.MainActor.controllableType == SystemEnums.cControllableType.human);
            // In VR this crosshair is always active; outside VR it also needs no general lock and
            // the actor's own permission.
            Crosshair.gameObject.SetActive(GeneralConfig.VR_ENABLED || (!SystemDefines.WE_ARE_ON_GENERAL_LOCK && TotalHandler.Singleton.MainActor.CrosshairCanBeShowed()));
            EnterOrExitVehicleButton.gameObject.SetActive(!GeneralConfig.VR_ENABLED && TotalHandler.Singleton.GetEnterOrExitVehicleButtonButtonPosible());
            // The shop and weapon selector buttons share one condition, so they appear and
            // disappear together.
            EnterItemShopButton.gameObject.SetActive(!GeneralConfig.VR_ENABLED && HumanType.Singleton.CheckIfThereIsAvailableWeapons());
            EnterWeaponSelector.gameObject.SetActive(!GeneralConfig.VR_ENABLED && HumanType.Singleton.CheckIfThereIsAvailableWeapons());

            if (GeneralConfig.VR_ENABLED)
            {
                if (!HumanType.Singleton.Alive)
                {
                    // The check comes before the decrement, so the reload happens on the first
                    // frame that sees the counter at or below zero, about 241 frames after death
                    // at 60 fps.
                    if (VR_automaticRestartLevelCounter <= 0)
                    {
                        Debug.Log("VR Automatic Restarting");
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    }
                    VR_automaticRestartLevelCounter -= UnityEngine.Time.deltaTime;
                }
            }
            else
            {
                if (TotalHandler.Singleton.MainActor.GetWeaponInHands())
                {
                    ShootOrStrikeButton.GetComponent<Image>().sprite = TextureHandler.Singleton.shootWeaponButtonTexture;
                }
                else
                {
                    ShootOrStrikeButton.GetComponent<Image>().sprite = TextureHandler.Singleton.strikeButtonTexture;
                }

                // The reload and hospital buttons both reload the active scene by build index.
                if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("ReloadScene"))
                {
                    Debug.Log("Reloading map");
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }

                if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("GoToHospitalButton"))
                {
                    Debug.Log("Go to hospital");
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }

                if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("EnterItemShopButton"))
                {
                    // These buttons only raise the global shopping and weapon-selection flags.
                    SystemDefines.WE_ARE_ON_SHOPPING = true;
                }

                if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("EnterWeaponSelector"))
                {
                    SystemDefines.WE_ARE_ON_SELECTING_WEAPON = true;
                }
            }
        }

        void HandleAllScores()
        {
            // Example: saved money of 2500 shows as "2500$".
            MoneyScore.text = SavegamesHandler.Singleton.parameters.playerMoney + "$";
        }

        void HandleStrikeBackground()
        {
            HitReceiveBackGround.DecreaseFading(0.5f * UnityEngine.Time.deltaTime);
            HitReceiveBackGround.gameObject.SetActive(HitReceiveBackGround.GetFading() > 0);
        }

        void Update()
        {
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                // While videos are queued, every other HUD update is skipped. weCanSeeVideosNow is
                // false during playback, so ShowVideo is called again only after the previous
                // video has reported back or was found not ready.
                if (AdversitingHandler.Singleton.leftVideosToSee > 0)
                {
                    if (AdversitingHandler.Singleton.weCanSeeVideosNow)
                    {
                        AdversitingHandler.Singleton.ShowVideo(true, "InputManager:Update");
                    }
                }
                else
                {
                    HandleAllButtons();
                    HandleAllScores();
                    HandleStrikeBackground();
                    HandleVR();
                }
            }
        }
    }
}
