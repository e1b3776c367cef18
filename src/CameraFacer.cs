using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class CameraFacer : MonoBehaviour
    {


        // Update is called once per frame
        void Update()
        {
            // Turns to face the main camera each frame; idle while no main camera exists.
            if (Camera.main)
            {
                transform.LookAt(Camera.main.transform);
            }
        }


    }
}
