/*
 * Declares two public methods that take a float and whose bodies do nothing.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class AnimatedModelEventReceiver : MonoBehaviour
    {

        public void ExecuteEvent(float theValue)
        {
        }

        public void ExecuteEventNoUpperTransition(float theValue)
        {
        }
    }
}
