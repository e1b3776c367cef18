namespace MelsaVex.VRSystem
{
/// <summary>
/// Gameplay tuning shared by the actors and the camera.
/// </summary>
public class MainDefines {
	public static float MAX_HEALTH = 100;
	public static bool INSTANT_DESCRIPTIONS = false;

	// Rotation damping of the follow camera, multiplied by deltaTime in its LerpAngle
	public static float CAMERA_ROTATION_SPEED_ARMED = 20;
	public static float CAMERA_ROTATION_SPEED_NORMAL = 9;

	// The head pitch grows toward "down" and shrinks toward "up"; a level head (0) is neither.
	// Negative, so that "down" is pitch >= 20 and 0 does not count as down (level walks, down runs)
	public static float VR_LOOKING_DOWN_DETECTION_LIMIT = -20;
	// "Up" is pitch <= -20 (stops)
	public static float VR_LOOKING_UP_DETECTION_LIMIT_FOR_HUMANS = 20;
	// Above both detection limits, so the head can reach up and down
	public static float MAIN_SPINE_ROTATION_LIMIT = 45;

	// Degrees a frame per unit of touchpad axis; 2 x 0.5 x gyro rad/s is about the device's own
	// turn in degrees a frame at 50-60 frames a second
	public static float MOUSE_LOOK_SPEED = 0.5f;

	public static float AI_ACTORS_OFFSET_FROM_FLOOR = 0;
}
}
