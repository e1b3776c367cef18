/*
 * An empty component, marked to run in edit mode as well as in play mode.
 */
using UnityEngine;
using MelsaVex.VRSystem;

namespace MelsaVex.VRSystem
{
[ExecuteInEditMode]
public class SystemHandler : MonoBehaviour {

}
}
