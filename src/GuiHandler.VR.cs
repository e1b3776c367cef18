/*
 * Runs the VR part of the heads-up display. LoadVRObjects finds the VR widgets among the children
 * and starts the loading bar, crosshair and cursor hidden. When VR is enabled, HandleVR shows the
 * VR menu while its flag is set, steers the cursor from the gyroscope's gravity vector, and shows
 * a progress bar whose value comes from NoticeSomethingInteresting. The bar lasts one frame per
 * notice: HandleVR clears the flag at the end, so a caller must report again before each HandleVR
 * to keep it on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace MelsaVex.VRSystem
{
    public partial class GuiHandler : MonoBehaviour
    {

        Transform VRGui;
        bool VR_Loading_SomethingIntesting = false;
        float VR_Loading_SomethingIntestingLastCounter = 0;
        RectTransform VR_Loading;
        Text VR_LoadingBarPercentajeLeft;
        Text VR_LoadingBarPercentajeRight;
        Text VR_LoadingBarTextLeft;
        Text VR_LoadingBarTextRight;
        RectTransform VR_Crosshair;
        RectTransform VR_Cursor;
        RectTransform VR_Cursor_Left;

        /// <summary>
        /// Seconds of being dead in VR before GuiHandler.HandleAllButtons reloads the scene; it is
        /// only ever counted down.
        /// </summary>
        float VR_automaticRestartLevelCounter = 4;

        string VR_Loading_SomethingIntestingLastText = string.Empty;

        void LoadVRObjects()
        {
            VRGui = SystemFunctions.GetTransformInChildsByName(transform, "VRGui");

            VR_Loading = SystemFunctions.GetTransformInChildsByName(transform, "VR_Loading").GetComponent<RectTransform>();
            VR_Loading.gameObject.SetActive(false);

            VR_LoadingBarPercentajeLeft = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarPercentajeLeft").GetComponent<Text>();
            VR_LoadingBarPercentajeRight = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarPercentajeRight").GetComponent<Text>();
            VR_LoadingBarTextLeft = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarTextLeft").GetComponent<Text>();
            VR_LoadingBarTextRight = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarTextRight").GetComponent<Text>();
            VR_Crosshair = SystemFunctions.GetTransformInChildsByName(transform, "VR_Crosshair").GetComponent<RectTransform>();
            VR_Crosshair.gameObject.SetActive(false);
            VR_Cursor = SystemFunctions.GetTransformInChildsByName(transform, "VR_Cursor").GetComponent<RectTransform>();
            VR_Cursor.gameObject.SetActive(false);    
            VR_Cursor_Left = SystemFunctions.GetTransformInChildsByName(transform, "VR_Cursor_Left").GetComponent<RectTransform>();
        }

        public void NoticeSomethingInteresting(float counter, string text)
        {
            VR_Loading_SomethingIntesting = true;
            // Converts elapsed time into a percentage of TIME_FOR_VR_ACTIONS; with a limit of 2
            // and a counter of 0.5 this gives 25.
            VR_Loading_SomethingIntestingLastCounter = 100 * (counter / GeneralConfig.TIME_FOR_VR_ACTIONS);
            VR_Loading_SomethingIntestingLastText = text;
        }

        void HandleVR()
        {
            if (GeneralConfig.VR_ENABLED)
            {
                VRGui.gameObject.SetActive(SystemDefines.WE_ARE_ON_VR_MENU);

                if (SystemDefines.WE_ARE_ON_VR_MENU)
                {
                    // Leaving the menu takes effect on the next frame, when the SetActive above
                    // hides VRGui.
                    VRInputHandler.HandleAllPressed(VR_Cursor_Left);
                    if (VRInputHandler.GetButtonPressedByName("ContinueButtonFromVR"))
                    {
                        SystemDefines.WE_ARE_ON_VR_MENU = false;
                    }
                }

                if (VR_Loading_SomethingIntesting)
                {
                    // The cast truncates, so 49.9 shows as "49%"; the right-hand texts copy the
                    // left ones so both sides show the same bar.
                    VR_LoadingBarPercentajeLeft.text = ((int)VR_Loading_SomethingIntestingLastCounter) + "%";
                    VR_LoadingBarPercentajeRight.text = VR_LoadingBarPercentajeLeft.text;
                    VR_LoadingBarTextLeft.text = VR_Loading_SomethingIntestingLastText;
                    VR_LoadingBarTextRight.text = VR_LoadingBarTextLeft.text;
                }
                else
                {
                    // With no notice since the last frame, the stored value and text are cleared,
                    // so nothing carries over to the next notice.
                    VR_Loading_SomethingIntestingLastCounter = 0;
                    VR_Loading_SomethingIntestingLastText = string.Empty;
                }
                VR_Loading.gameObject.SetActive(VR_Loading_SomethingIntesting);

                Vector2 cursorPosition = Vector3.zero;

                // Gravity components from -1 to 1 map the cursor to 0..1932 horizontally and
                // 0..1200 vertically; a zero component puts it at 966 or 600.
                cursorPosition.x = 966f * (1f + Input.gyro.gravity.x);
                cursorPosition.y = 600f * (1f + Input.gyro.gravity.y);

                VR_Cursor.transform.position = cursorPosition;

                //Debug
                DebugHandler.DEBUG_5 = cursorPosition.ToString();

                VR_Cursor.gameObject.SetActive(SystemDefines.WE_ARE_ON_VR_MENU);
                // The crosshair needs no general lock, no loading bar this frame and a human main
                // actor.
                VR_Crosshair.gameObject.SetActive(!SystemDefines.WE_ARE_ON_GENERAL_LOCK && !VR_Loading_SomethingIntesting && TotalHandler.Singleton.MainActor.controllableType == SystemEnums.cControllableType.human);

                VR_Loading_SomethingIntesting = false;
            }
        } 
    }
}
