/*
 * Groups the game's state and category enums inside one class, so they are referenced as
 * SystemEnums.cActorUpPartState and so on. Each enum uses default numbering from zero.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class SystemEnums : MonoBehaviour
    {
        /// <summary>
        /// SystemLoader steps through these in the declared order. Because init is the default
        /// value of a new field, the loader starts there without setting it.
        /// </summary>
        public enum cLoadingState
        {
            init,
            loading,
            tapStoStart,
            update
        }

        public enum cActorDownPartState
        {
            idle,
            walkingForward,
            walkingBackward,
            runningForward,
            runningForwardFromDanger,
            strafeLeft,
            strafeRight,
        }

        public enum cActorUpPartState
        {
            notArmed,
            armed,
            reloading,
            shooting,
        }


        public enum cWeaponStyle
        {
            pistol,
            rifle,
            bazooka,
        }


        public enum cControllableType
        {
            human,
            landDrivable,
            airDrivable,
            seaDrivable
        }

        public enum cGender
        {
            male,
            female,
        }


        public enum cItemType
        {
            money,
            ammunition,
            health,
            randomWeapon,
        }

        public enum cBehaviourType
        {
            neutral,
            peaceful,
            scared,
            killer,
            slender
        }

        public enum cHumanType
        {
            manual,
            AI,
        }
    }
}
