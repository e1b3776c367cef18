/*
 * Sets up road traffic. At startup it collects the objects named Waypoint_1, Waypoint_2 and so on,
 * in order, links them into a ring and hides their renderers. When traffic is enabled, it also
 * spawns one car per waypoint, starting on that waypoint. Cars registered through AddCar have
 * CheckActivation called every LateUpdate, which also recounts the active ones, and they can be
 * searched for one near the main human. Awake publishes the instance as the static Singleton.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class VehicleHandler : MonoBehaviour
    {
        public static VehicleHandler Singleton = null;

        public CarType carPrefab;
        int totalEnabledCars = 0;
        public bool trafficEnabled = true;
        /// <summary>
        /// Index i holds Waypoint_(i+1); Start relies on this order for placing cars and linking
        /// waypoints.
        /// </summary>
        private List<TrafficCarWaypoint> waypointList = new List<TrafficCarWaypoint>();
        private List<TrafficCarType> trafficCarList = new List<TrafficCarType>();
        private List<CarType> totalTrafficList = new List<CarType>();


        void Awake()
        {
            Singleton = this;
        }


        // Use this for initialization
        void Start()
        {
            FindWaypoints();

            if (trafficEnabled == true)
            {
                for (int i = 0; i < waypointList.Count; i++)
                {
                    CarType car = Instantiate(carPrefab).GetComponent<CarType>();

                    // Names take a 1-based suffix, e.g. the car for the third waypoint ends in _3.
                    car.name = carPrefab.name + "_" + (i + 1);
                    car.gameObject.AddComponent<TrafficCarType>();
                    trafficCarList.Add(car.GetComponent<TrafficCarType>());

                    // Only this loop adds to trafficCarList, so index i is this car and it starts
                    // at waypoint i.
                    trafficCarList[i].ActualWaypoint = waypointList[i];
                }
            }

            for (int i = 0; i < waypointList.Count; i++)
            {
                // The last waypoint links back to the first to close the route; with a single
                // waypoint it links to itself.
                if (i == WaypointList.Count - 1)
                {
                    waypointList[i].Next = waypointList[0];
                }
                else
                {
                    waypointList[i].Next = waypointList[i + 1];
                }

                // Markers stay active but are invisible during play.
                waypointList[i].GetComponent<Renderer>().enabled = false;
            }
        }


        private void FindWaypoints()
        {
            // Probes Waypoint_1, Waypoint_2 and so on, and stops at the first missing name, so
            // Waypoint_5 is ignored if Waypoint_4 is absent.
            bool keepWeSearching = true;
            while (keepWeSearching == true)
            {
                string gameObjectName = "Waypoint_" + (waypointList.Count + 1);

                GameObject gameObjectFound = GameObject.Find(gameObjectName);

                if (gameObjectFound)
                {
                    waypointList.Add(gameObjectFound.GetComponent<TrafficCarWaypoint>());
                }
                else
                {
                    keepWeSearching = false;
                }
            }

            // With no waypoints the handler deactivates itself; Start still runs on after the
            // return, but both its loops run zero times.
            if (waypointList.Count <= 0)
            {
                Debug.Log("Warning: There is no waypointList defined");
                gameObject.SetActive(false);
                return;
            }
        }


        public List<TrafficCarWaypoint> WaypointList
        {
            get
            {
                return waypointList;
            }
        }


        /// <summary>
        /// Returns the first registered car, in AddCar order, whose GetMainHumanTypeNear is true,
        /// or null when none is.
        /// </summary>
        public DrivableType GetVehicleNearMainHumanType()
        {
            for (int i = 0; i < totalTrafficList.Count; i++)
            {
                if (totalTrafficList[i].GetMainHumanTypeNear())
                {
                    return totalTrafficList[i];
                }
            }

            return null;
        }


        public void AddCar(CarType car)
        {
            // There is no duplicate check: a car added twice is processed and counted twice in
            // LateUpdate.
            totalTrafficList.Add(car);
        }



        public int TotalEnabledCars
        {
            get
            {
                return totalEnabledCars;
            }
        }



        void LateUpdate()
        {
            // Reset each pass; CheckActivation runs before the activeSelf read, so the count
            // reflects this frame's activation result.
            totalEnabledCars = 0;

            for (int i = 0; i < totalTrafficList.Count; i++)
            {
                totalTrafficList[i].CheckActivation();

                if (totalTrafficList[i].gameObject.activeSelf == true)
                {
                    totalEnabledCars++;
                }
            }
        }


    }
}
