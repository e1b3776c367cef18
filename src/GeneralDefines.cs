/*
 * Holds shared constants: a far-off position and a large number used to hide objects and push
 * intervals out of reach, animator layer indices, a save limit, and the animator state names that
 * scripts cross-fade to.
 */
using UnityEngine;
using MelsaVex.VRSystem;

namespace MelsaVex.VRSystem
{
    public class GeneralDefines
    {
        /// <summary>
        /// SystemLoader moves finished splash panels here rather than deactivating them; 999999 on
        /// every axis puts them far outside the scene.
        /// </summary>
        public static Vector3 HIDDEN_POSITION = 999999 * Vector3.one;
        public static float TOO_HIGH_VALUE = 999999;
        public static string NOTHING_PRESSED = "NOTHING_PRESSED";

        public const int DOWN_PART_LAYER = 0;
        public const int UP_PART_LAYER = 1;

        public static int MAX_ITEMS_TO_SAVE = 40;


        /// <summary>
        /// These must match state names in the animator controller exactly, because NeganType
        /// passes them to both IsName and CrossFade.
        /// </summary>
        public static string ANIMATION_ATTACK_1 = "Attack_1";
        public static string ANIMATION_ATTACK_2 = "Attack_2";
        public static string ANIMATION_ATTACK_3 = "Attack_3";
        public static string ANIMATION_RECEIVING_HIT = "ReceiveHit";
        public static string ANIMATION_IDLE_NORMAL = "IdleNormal";
        public static string ANIMATION_WALKING_FORWARD_NORMAL = "WalkForwardNormal";
        public static string ANIMATION_WALKING_BACKWARD_NORMAL = "WalkBackwardNormal";
        public static string ANIMATION_WALKING_LEFT_NORMAL = "WalkStrafeLeft";
        public static string ANIMATION_WALKING_RIGHT_NORMAL = "WalkStrafeRight";
        public static string ANIMATION_RUNNING_FORWARD_NORMAL = "RunForwardNormal";

        public static string ANIMATION_PISTOL_ARMED = "PistolArmed";
        public static string ANIMATION_RIFLE_ARMED = "RifleArmed";
        public static string ANIMATION_BAZOOKA_ARMED = "BazookaArmed";


        public static string ACTOR_ALWAYS_VISIBLE_RENDERER_A = "f01";
        public static string ACTOR_ALWAYS_VISIBLE_RENDERER_B = "f01";
    }
}
