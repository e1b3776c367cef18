/*
 * Bobs the object vertically: PingPong over Time.time moves it from its start height to 0.1 above
 * and back every two seconds.
 */
using UnityEngine;
using MelsaVex.VRSystem;

namespace MelsaVex.VRSystem
{
    public class WaterOscilationSimulator : MonoBehaviour
    {
        private Vector3 originalPosition;
        void Start()
        {
            this.originalPosition = this.transform.position;
        }
        void Update()
        {

            // Assigns the position outright from the height captured in Start, so any other
            // movement of this transform is overwritten each frame.
            this.transform.position = this.originalPosition + 0.1f * Mathf.PingPong(Time.time, 1) * Vector3.up;
        }
    }
}
