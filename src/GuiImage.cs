/*
 * Drives the alpha of an Image, a RawImage or both on the same object from one fading value, and
 * reapplies it every frame in Update. The increase and decrease helpers keep that value within 0
 * to 1, while SetFading stores whatever it is given. Start caches whichever components exist, and
 * Update skips any that are missing. A second class in this file spins a RectTransform
 * continuously.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVex.VRSystem
{
    public class GuiImage : MonoBehaviour
    {
        Image imageComponent;
        RawImage rawImageComponent;

        Vector3 baseScale = Vector3.zero;
        /// <summary>
        /// Starts at 1, so the image is fully opaque until something lowers it.
        /// </summary>
        float fading = 1f;


        // Use this for initialization
        void Start()
        {
            imageComponent = GetComponent<Image>();
            rawImageComponent = GetComponent<RawImage>();

            if (imageComponent)
            {
                baseScale = imageComponent.rectTransform.localScale;
            }

            if (rawImageComponent)
            {
                // Runs after the Image check, so when both components exist the RawImage scale is
                // the one kept.
                baseScale = rawImageComponent.rectTransform.localScale;
            }
        }


        public Image GetImageComponent()
        {
            return imageComponent;
        }


        //porcentaje de 0.0f a 1.0f
        public void SetFading(float f)
        {
            // Unlike the increase and decrease helpers, this does not clamp, so the value given
            // reaches the alpha unchanged in Update.
            fading = f;
        }

        public float GetFading()
        {
            return fading;
        }
        public void IncreaseFading(float f)
        {
            fading += f;

            // Clamps at the top, e.g. 0.8 plus 0.3 gives 1 rather than 1.1.
            if (fading >= 1f)
            {
                fading = 1f;
            }
        }


        public void DecreaseFading(float f)
        {
            fading -= f;

            // Clamps at the bottom, so repeated fade-outs never give a negative alpha.
            if (fading <= 0f)
            {
                fading = 0f;
            }
        }


        // Update is called once per frame
        void Update()
        {
            if (imageComponent)
            {
                // Color is a struct, so a copy is edited and assigned back; writing to
                // imageComponent.color.a directly would not compile.
                Color newColor = imageComponent.color;
                newColor.a = fading;
                imageComponent.color = newColor;
            }

            if (rawImageComponent)
            {
                Color newColor = rawImageComponent.color;
                newColor.a = fading;
                rawImageComponent.color = newColor;
            }
        }

    }
}

/// <summary>
/// Declared outside the namespace, and rotates its own RectTransform about Z every frame.
/// </summary>
public class GuiImageRotator : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // Turns 90 degrees per real second at any frame rate and time scale.
        gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90f) * Time.unscaledDeltaTime);
    }
}
