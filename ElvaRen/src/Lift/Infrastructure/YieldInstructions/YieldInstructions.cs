/*
 * These are plain marker types that a coroutine yields to CoroutineScheduler, meaning wait one
 * update or wait a number of seconds.
 */
namespace Lift.Infrastructure.YieldInstructions
{
    public class WaitForNextUpdate {
    	public WaitForNextUpdate() { }
    	protected internal WaitForNextUpdate(System.UIntPtr dummy) { }
    }
    
    public class WaitForSeconds
    {
        public float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
