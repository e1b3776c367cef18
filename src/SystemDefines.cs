/*
 * Holds global static state shared between scripts: a version string, screen flags and slow-motion
 * values. The lock reports true while any of the four screen flags is set.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class SystemDefines
    {
        public static string SOURCE_VERSION = "0.1.4.4";

        public static bool WE_ARE_ON_GENERAL_LOCK
        {
            // While SystemLoader's startup sequence runs, WE_ARE_STARTING alone keeps this lock
            // true.
            get { return SystemDefines.WE_ARE_STARTING || SystemDefines.WE_ARE_ON_VR_MENU || SystemDefines.WE_ARE_ON_SHOPPING || SystemDefines.WE_ARE_ON_SELECTING_WEAPON; }
        }

        public static bool WE_ARE_STARTING;
        public static bool WE_ARE_ON_VR_MENU;
        public static bool WE_ARE_ON_SHOPPING;
        public static bool WE_ARE_ON_SELECTING_WEAPON;


        public static float SLOW_MOTION_TIMER;
        public static Camera SLOW_MOTION_CAMERA;

    }
}
