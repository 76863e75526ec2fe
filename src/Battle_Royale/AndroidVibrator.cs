/*
 * Drives the Android device vibrator through Unity's Java bridge; the static fields fetch the
 * current activity and its vibrator service once, when the type is first used.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class AndroidVibrator : IVibrator
	{
		public static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		public static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		public static AndroidJavaObject vibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");

		public void Vibrate(long milliseconds)
		{
			vibrator.Call("vibrate", milliseconds);
		}

		public void Cancel()
		{
			vibrator.Call("cancel");
		}
	}
}
