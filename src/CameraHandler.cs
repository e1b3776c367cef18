/*
 * Drives a third-person follow camera for the main actor. Each frame, Update copies the actor's
 * offsets and field of view and picks height limits, distance and damping from the actor's
 * controllable type. It also ties the blur effect to the general lock outside VR and, when VR is
 * on, points the Cardboard head and stereo controller at the actor. FixedUpdate then places the
 * camera behind the target along a smoothed yaw, at a smoothed height, and aims it at the target
 * plus the look-at offsets. None of this placement happens unless target is assigned.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace MelsaVex.VRSystem
{
    public class CameraHandler : MonoBehaviour
    {
        public Transform target;
        public Vector3 positionOffset = Vector3.zero;
        public Vector3 lookAtOffset = Vector3.zero;
        public Vector3 lookAtExtraOffset = Vector3.zero;

        public static CameraHandler Singleton = null;

        /// <summary>
        /// maxHeight, minHeight and height together bound the camera's height above the target;
        /// HandleCameraType overwrites the limits and FixedUpdate clamps height into them.
        /// </summary>
        private float maxHeight = 2.0f;
        private float minHeight = 0;
        private float height = 1;

        private float distance = 7;
        private float lateralDistance = 0;
        /// <summary>
        /// heightDamping and rotationDamping are multiplied by deltaTime to form each step's Lerp
        /// fraction, so larger values follow the target faster.
        /// </summary>
        private float heightDamping = 9;

        private float rotationDamping = 9;

        private bool rotationAllowed = false;

        private Vector3 actualRotation = Vector3.zero;

        BlurOptimized blurOptimized = null;

        private Vector3 extraRotationTarget = Vector3.zero;
        private Vector3 extraRotationActual = Vector3.zero;

        CardboardHead cardboardHead = null;
        StereoController stereoController = null;
        Camera cameraHandler_Left = null;
        /// <summary>
        /// Stays null unless VR was enabled when LoadVR ran in Start.
        /// </summary>
        public Camera CameraHandler_Left
        {
            get
            {
                return cameraHandler_Left;
            }
        }

        void Start()
        {
            Singleton = this;
            blurOptimized = this.gameObject.GetComponent<BlurOptimized>();
            LoadVR();
        }

        void LoadVR()
        {
            if (GeneralConfig.VR_ENABLED)
            {
                cardboardHead = this.gameObject.GetComponent<CardboardHead>();
                stereoController = this.gameObject.GetComponent<StereoController>();
                // Needs a child named "CameraHandler Left" carrying a Camera whenever VR is on.
                cameraHandler_Left = SystemFunctions.GetTransformInChildsByName(this.transform, "CameraHandler Left").GetComponent<Camera>();
            }
        }

        void UpdateVR()
        {
            if (GeneralConfig.VR_ENABLED && TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                cardboardHead.target = TotalHandler.Singleton.MainActor.transform;
                stereoController.centerOfInterest = TotalHandler.Singleton.MainActor.transform;
            }
        }

        void HandleCameraType()
        {
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                positionOffset = TotalHandler.Singleton.MainActor.cameraPositionOffset;
                lookAtOffset = TotalHandler.Singleton.MainActor.cameraLookAtOffset;
                lookAtExtraOffset = TotalHandler.Singleton.MainActor.cameraLookAtExtraOffset;
                GetComponent<Camera>().fieldOfView = TotalHandler.Singleton.MainActor.cameraFOV;

                // Each branch rewrites every tuning field, so switching actor type never keeps
                // values from the previous type; the default branch keeps whatever was last set.
                switch (TotalHandler.Singleton.MainActor.controllableType)
                {
                    case SystemEnums.cControllableType.human:
                        if (HumanType.Singleton.GetWeaponInHands())
                        {
                            //the camera when you have a weapon
                            minHeight = 1.5f;
                            maxHeight = 1.5f;
                            distance = 1.5f;
                            // At 999 the height Lerp fraction exceeds 1 at any normal frame time,
                            // and Mathf.Lerp clamps it, so the camera snaps straight to the wanted
                            // height.
                            heightDamping = 999;
                            rotationDamping = MainDefines.CAMERA_ROTATION_SPEED_ARMED;
                            lateralDistance = 0;
                            GetComponent<Camera>().nearClipPlane = 0.1f;
                        }
                        else
                        {
                            //the camera when you don't have a weapon
                            minHeight = 1.5f;
                            maxHeight = 1.5f;
                            distance = 1.5f;
                            heightDamping = 999;
                            if (GeneralConfig.VR_ENABLED)
                            {
                                // In VR the unarmed camera turns with a fraction of 40 * deltaTime
                                // instead of the configured speed; at a 0.025 s step that already
                                // reaches 1 and snaps the yaw.
                                rotationDamping = 40;
                            }
                            else
                            {
                                rotationDamping = MainDefines.CAMERA_ROTATION_SPEED_NORMAL;
                            }
                            lateralDistance = 0;
                            GetComponent<Camera>().nearClipPlane = 0.1f;
                        }
                        break;
                    case SystemEnums.cControllableType.landDrivable:
                        minHeight = 1.5f;
                        maxHeight = 1.5f;
                        distance = 4.5f;
                        heightDamping = 9;
                        rotationDamping = 4;
                        lateralDistance = 0;
                        GetComponent<Camera>().nearClipPlane = 0.1f;
                        break;
                    case SystemEnums.cControllableType.airDrivable:
                        minHeight = 1.5f;
                        maxHeight = 1.5f;
                        distance = 4.5f;
                        heightDamping = 9;
                        rotationDamping = 4;
                        lateralDistance = 0;
                        GetComponent<Camera>().nearClipPlane = 0.1f;
                        break;
                    case SystemEnums.cControllableType.seaDrivable:
                        minHeight = 0.0f;
                        maxHeight = 2.0f;
                        distance = 7;
                        heightDamping = 9;
                        rotationDamping = 9;
                        lateralDistance = 0;
                        GetComponent<Camera>().nearClipPlane = 0.1f;
                        break;
                    default:
                        break;
                }
            }
        }

        void Update()
        {
            if (target)
            {
                HandleCameraType();
            }

            //we dont want this to work in VR
            if (!GeneralConfig.VR_ENABLED)
            {
                blurOptimized.enabled = SystemDefines.WE_ARE_ON_GENERAL_LOCK;
            }

            UpdateVR();
        }

        public virtual void FixedUpdate()
        {
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                // Detaches from any parent on every step so the world-space position written below
                // is not shifted by a parent transform.
                transform.parent = null;

                if (target)
                {
                    //rotation
                    if (rotationAllowed)
                    {
                        float horizontalAxis = Input.GetAxis("Horizontal");
                        extraRotationTarget.y = 90 * horizontalAxis;
                        extraRotationActual = Vector3.Lerp(extraRotationActual, extraRotationTarget, 1 * UnityEngine.Time.deltaTime);

                        actualRotation += new Vector3(0, Input.GetAxis("MovementTouchpad_X"), 0);
                    }

                    //hegith controller
                    if (height > maxHeight)
                    {
                        height = maxHeight;
                    }

                    if (height < minHeight)
                    {
                        height = minHeight;
                    }

                    if (target)
                    {
                        //position
                        float wantedRotationAngle = target.eulerAngles.y;
                        float wantedHeight = target.position.y + height;
                        float currentRotationAngle = transform.eulerAngles.y;
                        // Starts from the camera's previous height plus positionOffset.y, so the
                        // height smoothing carries over from the last step.
                        float currentHeight = transform.position.y + positionOffset.y;
                        // LerpAngle takes the short way round 360: going from 350 to 10 degrees
                        // with a fraction of 0.18 (9 * a 0.02 s step) moves to 353.6 rather than
                        // sweeping back through 180.
                        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * UnityEngine.Time.deltaTime);
                        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * UnityEngine.Time.deltaTime);
                        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
                        transform.position = target.position + positionOffset;

                        // The rotation is yaw only, so this moves the camera distance units
                        // straight back horizontally; lateralDistance then shifts it along world
                        // X, not along the camera's own right.
                        transform.position -= currentRotation * Vector3.forward * distance;
                        transform.position += lateralDistance * Vector3.right;
                        // The y from target.position + positionOffset is discarded here in favour
                        // of the smoothed height.
                        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

                        transform.LookAt(target.position + lookAtOffset + lookAtExtraOffset);
                    }
                }
            }
        }
    }

}
