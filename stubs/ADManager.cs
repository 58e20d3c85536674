// Stand-in for the ad service, which can't be had here: no ad is ever shown or watched, so isAD
// stays false unless a test sets it itself; each call only logs what it would open.
using UnityEngine;

public static class ADManager
{
	public static bool isAD;
	public static void openAD() { Debug.Log("ADManager: would open an ad"); }
	public static void openStore() { Debug.Log("ADManager: would open the store"); }
	public static void openADView() { Debug.Log("ADManager: would open the ad view"); }
}
