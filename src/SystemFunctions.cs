/*
 * Provides static helpers for transform hierarchies. One search goes downward, depth first, by
 * name. Others walk upward from a transform to the first ancestor, or the transform itself,
 * carrying a given component. Recursive helpers toggle physics and set velocities across a whole
 * subtree. A further helper reuses or creates a root object by name, and another normalises
 * strings.
 */
using System;
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class SystemFunctions
    {

        /// <summary>
        /// Drops every space and colon and lowercases the rest, so "Main Level: 2" becomes
        /// "mainlevel2". Lowercasing follows the current culture.
        /// </summary>
        public static string GetForBundleString(string original)
        {
            string result = string.Empty;

            for (int i = 0; i < original.Length; i++)
            {
                if (original[i].ToString() != " ")
                    if (original[i].ToString() != ":")
                        result += original[i].ToString().ToLower();
            }

            return result;
        }

        /// <summary>
        /// Unity's Vector3 inequality uses a small tolerance, so a nearly equal position is left
        /// unassigned.
        /// </summary>
        public static void SetTransformLocalPosition(Transform transform, Vector3 pos)
        {
            if (transform.localPosition != pos)
                transform.localPosition = pos;
        }
        public static void SetTransformPosition(Transform transform, Vector3 pos)
        {
            if (transform.position != pos)
                transform.position = pos;
        }

        /// <summary>
        /// Searches pre-order, including mainTransform itself, and returns the first match.
        /// Transform enumeration also visits inactive children. It returns null when nothing
        /// matches, and callers that chain GetComponent then throw.
        /// </summary>
        public static Transform GetTransformInChildsByName(Transform mainTransform, string name)
        {
            if (mainTransform.name == name)
            {
                return mainTransform;
            }

            foreach (Transform child in mainTransform)
            {
                Transform result = GetTransformInChildsByName(child, name);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Starts at t itself and stops at the nearest object carrying the component; the bool test
        /// uses Unity's check for destroyed objects. The parent-walking helpers below follow the
        /// same pattern.
        /// </summary>
        public static TrafficCarType GetParentTrafficCarType(Transform t)
        {
            for (Transform n = t; n != null; n = n.parent)
            {
                TrafficCarType dt = n.gameObject.GetComponent<TrafficCarType>();
                if (dt)
                {
                    return dt;
                }
            }

            return null;
        }

        public static DrivableType GetParentDrivableType(Transform t)
        {
            for (Transform n = t; n != null; n = n.parent)
            {
                DrivableType dt = n.gameObject.GetComponent<DrivableType>();
                if (dt)
                {
                    return dt;
                }
            }

            return null;
        }

        public static ExplosionableType GetParentExplosionableType(Transform t)
        {
            for (Transform n = t; n != null; n = n.parent)
            {
                ExplosionableType dt = n.gameObject.GetComponent<ExplosionableType>();
                if (dt)
                {
                    return dt;
                }
            }

            return null;
        }






        public static ActorTypeExpanded GetParentActorTypeExpanded(Transform t)
        {
            for (Transform n = t; n != null; n = n.parent)
            {
                ActorTypeExpanded dt = n.gameObject.GetComponent<ActorTypeExpanded>();
                if (dt)
                {
                    return dt;
                }
            }

            return null;
        }

        public static HumanType GetParentHumanType(Transform t)
        {
            for (Transform n = t; n != null; n = n.parent)
            {
                HumanType dt = n.gameObject.GetComponent<HumanType>();
                if (dt)
                {
                    return dt;
                }
            }

            return null;
        }

        /// <summary>
        /// GameObject.Find sees only active objects, so an inactive object with this name is not
        /// reused and a duplicate is created.
        /// </summary>
        public static GameObject GenerateNewRootGameObject(string name)
        {
            GameObject result = GameObject.Find(name);
            if (!result)
            {
                result = new GameObject(name);
            }

            return result;
        }

        /// <summary>
        /// Makes each Rigidbody kinematic and disables one Collider per object, since GetComponent
        /// returns only the first; ActivateAllChildsRigidBody reverses both.
        /// </summary>
        public static void DesactivateAllChildsRigidBody(Transform src)
        {
            if (src)
            {
                if (src.GetComponent<Rigidbody>())
                    src.GetComponent<Rigidbody>().isKinematic = true;
                if (src.GetComponent<Collider>())
                    src.GetComponent<Collider>().enabled = false;

                foreach (Transform child in src)
                {
                    DesactivateAllChildsRigidBody(child);
                }
            }
        }

        public static void ActivateAllChildsRigidBody(Transform src)
        {
            if (src)
            {
                if (src.GetComponent<Rigidbody>())
                    src.GetComponent<Rigidbody>().isKinematic = false;
                if (src.GetComponent<Collider>())
                    src.GetComponent<Collider>().enabled = true;

                foreach (Transform child in src)
                {
                    ActivateAllChildsRigidBody(child);
                }
            }
        }

        /// <summary>
        /// For each non-kinematic body closer than r to o, sets a velocity of the given speed along
        /// o to p, the same direction for every body, with upward speed capped at 4. For example,
        /// o=(0,0,0), p=(0,10,0) and speed 20 give (0,20,0), clamped to (0,4,0).
        /// </summary>
        public static void SetVelocityToAllChilds(Transform src, Vector3 o, Vector3 p, float speed, float r)
        {
            if (src.GetComponent<Rigidbody>() && !src.GetComponent<Rigidbody>().isKinematic)
            {
                Vector3 v, d = src.transform.position - o;
                if (d.magnitude < r)
                {
                    v = p - o;

                    v = speed * v.normalized;

                    if (v.y > 4f)
                        v.y = 4f;

                    src.GetComponent<Rigidbody>().velocity = v;
                }
            }
            // Recursion continues through children even when this object has no Rigidbody or lies
            // out of range.
            foreach (Transform child in src)
            {
                SetVelocityToAllChilds(child, o, p, speed, r);
            }
        }
    }
}
