namespace MelsaVex.VRSystem
{
/// <summary>
/// Advert settings. A period of 0 or less turns the automatic videos off.
/// </summary>
public class AdvertisingConfig {
	public static bool ADVERTISING_ENABLED = true;
	public static float TIME_PERIOD_TO_SHOW_ADVERTISING = 300;
}
}
