namespace MelsaVex.VRSystem
{
/// <summary>
/// Advert settings. A period of 0 or less turns the automatic videos off.
/// </summary>
public class AdvertisingConfig {
	public static bool ADVERTISING_ENABLED = true;
	// Not 300, AdsHandler's own period from the same start: one ad plays at a time, so ours met it busy.
	// At 310 the k-th comes 10k s after AdsHandler's, apart for the first 29 periods (2.5 hours).
	public static float TIME_PERIOD_TO_SHOW_ADVERTISING = 310;
}
}
