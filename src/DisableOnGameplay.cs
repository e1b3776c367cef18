/*
 * Deactivates its own GameObject in Awake, so it is hidden once play starts.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class DisableOnGameplay : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
            gameObject.SetActive(false);
        }

    }
}
