/*
 * Another IVibrator whose Vibrate ignores its duration and does nothing.
 */
namespace Battle_Royale
{
	public class OtherPlatformsVibrator : IVibrator
	{
		public void Vibrate(long milliseconds)
		{
		}
	}
}
