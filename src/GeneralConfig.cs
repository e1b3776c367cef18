namespace MelsaVex.VRSystem
{
/// <summary>
/// The build's settings. Static fields, not constants: a host may set them before the first scene.
/// </summary>
public class GeneralConfig {
	public static bool VR_ENABLED = false;
	public static bool VR_MENU_ENABLED = true;
	// TotalHandler turns it off while the VR menu is enabled (both are opened by looking up)
	public static bool VR_LEAVE_DRIVABLE_LOOKING_UP = true;
	// Seconds a gaze or a look up must be held
	public static float TIME_FOR_VR_ACTIONS = 3;
}
}
