/*
 * Shakes an object's local position around its starting point by sampling a spline path each
 * frame. The offset is the spline point scaled by shakeRange, and the spline advances by
 * shakeSpeed per second. With loop off it advances through UpdateUntilEnd instead of Update, and
 * Restart resets the spline.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class TransformShaker : MonoBehaviour
    {
        public float shakeSpeed = 400f;
        public float shakeRange = 0.1f;
        public bool loop = true;

        Vector3 basePosition;
        BasicSpline shakeSpline;


        // Use this for initialization
        void Start()
        {
            // Captured once in Start; every frame writes localPosition from this, so other moves
            // of localPosition are overwritten.
            basePosition = transform.localPosition;
            shakeSpline = new BasicSpline();
            // The path starts and ends at zero offset and visits the four corners (±1, ±1, 0);
            // only the last AddPoint passes true.
            shakeSpline.AddPoint(Vector3.zero, false);
            shakeSpline.AddPoint(new Vector3(1f, 1f, 0f), false);
            shakeSpline.AddPoint(new Vector3(-1f, 1f, 0f), false);
            shakeSpline.AddPoint(new Vector3(-1f, -1f, 0f), false);
            shakeSpline.AddPoint(new Vector3(1f, -1f, 0f), false);
            shakeSpline.AddPoint(Vector3.zero, true);
            shakeSpline.UpdateUntilEnd(GeneralDefines.TOO_HIGH_VALUE);
        }


        public void Restart()
        {
            shakeSpline.Restart();
        }


        // Update is called once per frame
        void Update()
        {
            // Example: at corner (1,1,0) with shakeRange 0.1, the object sits 0.1 right of and 0.1
            // above basePosition.
            transform.localPosition = basePosition + shakeRange * shakeSpline.GetActualPoint();

            if (loop == true)
            {
                // The advance is speed times frame time, e.g. 400 at 60 fps moves the spline about
                // 6.67 per frame.
                shakeSpline.Update(shakeSpeed * Time.deltaTime);
            }
            else
            {
                shakeSpline.UpdateUntilEnd(shakeSpeed * Time.deltaTime);
            }
        }
    }
}
