namespace MelsaVex.VRSystem
{
/// <summary>
/// Free debug lines written by the handlers (VR sensor values, cursor position).
/// </summary>
public class DebugHandler {
	public static string DEBUG_1 = string.Empty;
	public static string DEBUG_2 = string.Empty;
	public static string DEBUG_3 = string.Empty;
	public static string DEBUG_4 = string.Empty;
	public static string DEBUG_5 = string.Empty;
}
}
