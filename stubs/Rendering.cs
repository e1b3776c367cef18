// Stand-in for the game engine's camera, renderer, assets and UI components (UnityEngine, UnityEngine.UI): written from what the game's scripts call.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class PhysicMaterial : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool isVisible => enabled && go.Live;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;

        // The first enabled camera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                    if (c is Camera cam && cam.isActiveAndEnabled && !cam.destroyed) return cam;
                return null;
            }
        }

        // A perspective ray through a screen point (pixels), starting on the near plane.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.width / (float)Screen.height;
            Vector3 local = new Vector3((pos.x / Screen.width * 2 - 1) * tan * aspect, (pos.y / Screen.height * 2 - 1) * tan, 1);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic { }
}
