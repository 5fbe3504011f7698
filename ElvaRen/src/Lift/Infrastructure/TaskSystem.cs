using System.Threading;

namespace Lift.Infrastructure
{
	//
	//  This class handles pooling a task that you wish to perform on a seperate thread.  Essentially if you have something to do where you don't
	//  want the game to frame spike, then you can create a task and call this which will force the call on an
	//  object from the ThreadpPool.  It will return a TaskHandle which you can poll/query at anytime to see if the async task is done.
	//
	public class TaskSystem
	{
		//  Simple delegate that represents the "task" to perform.  This function runs unsynchronized to the rest of the game so 
		//  only do calls from this function that are safe to do so, but you should not attempt to access UnityEngine interfaces
		//  for the most part, since that's all expecting main thread.
		public delegate object AsyncTask();

		//  Call this to start the async task, just pass the function that you want to call.
		public static TaskHandle Start( AsyncTask task )
		{
			//  Create thread safe object for querying request in an async fashion - the caller will get immediately returned this so it can hold the object
			//  and query it at anytime for when it's complete...
			TaskHandle handle = new TaskHandle();

			//  Submit it to the threadpool...
			ThreadPool.QueueUserWorkItem( (o) => { handle.InternalTaskComplete( task() ); } );

			//  Immediatley return this so they can check back for when it aint done...
			return handle;
		}
	}

	//
	//  This is an object returned when you request a task to be done asynchronously.  It acts quite like an event, where you can ask
	//  it to wait on the data to be returned, or you can poll for the result yourself when you want to see if it's complete.
	//
	public class TaskHandle
	{
		//  Internal signal to wait on when you need data back from the call.
		private ManualResetEvent Signal = new System.Threading.ManualResetEvent(false);
		//  Internal object that represents the underlying object passed back when the call is completed.
		private object ReturnValue = null;
		//  Internal signal flag to avoid unneccessary checks on a queue slot...
		private int SignalTripped = 0;

		//
		//  This function will check if the call has finished on the other thread, and if it has already, it won't wait.  If it hasn't finished
		//  it will wait until it is done, then return.  Finally, it returns the underlying object that represents the data passed back.
		//
		public object WaitOn() 
		{ 
			// Adding 0 with Interlocked is an atomic read with a full fence. Once the flag is set,
			// WaitOne is skipped.
			if( Interlocked.Add( ref SignalTripped, 0) == 0 )
				Signal.WaitOne();

			return ReturnValue;
		}

		//
		//  You can call this to check if the call returned yet...
		//
		public bool IsDone { get { return Interlocked.Add( ref SignalTripped, 0 ) != 0; } }

		//
		//  This is an internal function that gets called when underlying taks system is complete
		//
		public void InternalTaskComplete( object obj )
		{
			// ReturnValue is stored before the flag is raised and the event is set, so a caller
			// that sees IsDone, or wakes from WaitOn, reads the final value.
			ReturnValue = obj;
			Interlocked.Increment( ref SignalTripped );
			// The manual-reset event stays set, so later WaitOn calls also return at once.
			Signal.Set();
		}
	}
}
