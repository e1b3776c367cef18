using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVex.VRSystem
{
    public class GuiSystemTime : MonoBehaviour
    {
        Text text = null;


        // Use this for initialization
        void Start()
        {
            text = GetComponent<Text>();
        }


        // Update is called once per frame
        void Update()
        {
            // Local clock in the current culture's short time format, refreshed every frame.
            text.text = DateTime.Now.ToShortTimeString();
        }
    }


    public class ObjectFollower : MonoBehaviour
    {
        public Transform target;


        // Update is called once per frame
        void FixedUpdate()
        {
            // Copies position only, not rotation, in FixedUpdate. It stays put while target is
            // null.
            if (target)
            {
                transform.position = target.position;
            }
        }
    }
}
