using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using MelsaVex.VRSystem;

namespace MelsaVex.VRSystem
{
    /// <summary>
    /// Gaze button: counts how long it has been held and reports Pressed once the hold reaches
    /// GeneralConfig.TIME_FOR_VR_ACTIONS.
    /// </summary>
    public class VRButton : MonoBehaviour
    {
        private bool pressing;
        private float pressingCounter;
        private void Awake()
        {
            // Only registered with the VR input handler when VR is on, so in non-VR builds nothing
            // sets Pressing from gaze.
            if (GeneralConfig.VR_ENABLED)
            {
                VRInputHandler.AddNewButton(this.gameObject.GetComponent<RectTransform>());
            }
        }
        public bool Pressed
        {
            get
            {
                return this.pressingCounter >= GeneralConfig.TIME_FOR_VR_ACTIONS;
            }
        }
        public float PressingCounter
        {
            get
            {
                return this.pressingCounter;
            }
        }
        public bool Pressing
        {
            set
            {
                this.pressing = value;
            }
        }
        void OnEnable()
        {
            // Re-enabling starts the hold from zero, so a hold from before the disable never
            // carries over.
            pressingCounter = 0;
        }
        void Update()
        {
            if (this.pressing)
            {
                // Adds the real frame time, so the hold lasts the same at any frame rate, and also
                // while the VR menu has stopped the time scale.
                this.pressingCounter += Time.unscaledDeltaTime;
            }
            else
            {
                // Releasing resets the count, so a hold must be continuous.
                this.pressingCounter = 0;
            }
        }
    }
}
