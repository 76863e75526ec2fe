/*
 * Implements IVibrator with a Vibrate that does nothing.
 */
namespace Battle_Royale
{
	public class IOSVibrator : IVibrator
	{
		public void Vibrate(long milliseconds)
		{
		}
	}
}
