using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class DrivableForcer : MonoBehaviour
    {


        // Use this for initialization
        void Start()
        {
        }


        // Update is called once per frame
        void Update()
        {
            if (TotalHandler.Singleton)
            {
                // Called every frame while a TotalHandler exists, not only once.
                TotalHandler.Singleton.EnterADrivable(gameObject.GetComponent<DrivableType>());
            }
        }


    }
}
