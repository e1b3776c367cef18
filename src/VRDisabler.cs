/*
 * When VR is off, disables the CardboardHead and StereoController on this object during Awake. It
 * then deactivates the whole object unless it also carries a CameraHandler, so only the camera
 * used without VR stays active.
 */
using UnityEngine;
using MelsaVex.VRSystem;

namespace MelsaVex.VRSystem
{
    public class VRDisabler : MonoBehaviour
    {
        void Awake()
        {
            if (!GeneralConfig.VR_ENABLED)
            {
                CardboardHead h = gameObject.GetComponent<CardboardHead>();
                if (h)
                {
                    h.enabled = false;
                }
                StereoController s = gameObject.GetComponent<StereoController>();
                if (s)
                {
                    s.enabled = false;
                }

                if (!gameObject.GetComponent<CameraHandler>())
                    gameObject.SetActive(false);
            }
        }
    }
}
