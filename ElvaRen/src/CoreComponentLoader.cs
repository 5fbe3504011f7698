/*
 * Wraps one load step, either a plain action run at once or a coroutine started on Core.Instance,
 * and tracks whether that step has finished. The coroutine receives LoadingCallback as its
 * completion action and must invoke it to mark the step loaded and run the optional done action.
 * AllowLoadingNext lets a caller hold back later steps until this one completes, unless suspending
 * was turned off.
 */
using System;
using System.Collections;

using UnityEngine;

public class CoreComponentLoader
{
	private readonly Action loadAction;
	private readonly Func<Action, IEnumerator> asyncLoadAction;
	private readonly Action loadDoneAction;
	private readonly string name;
	private readonly bool isAsync;
	private readonly bool suspendLoadingNextWhileLoading;

	private bool isLoaded;
	private float timeBeforeLoad;

	public float LoadStartTime;

	public CoreComponentLoader( Action loadAction, string name )
	{
		this.loadAction = loadAction;
		this.name = name;
		this.isAsync = false;
		this.isLoaded = false;
		this.timeBeforeLoad = -1;
	}

	public CoreComponentLoader( Func<Action, IEnumerator> asyncLoadAction, string name, bool suspendLoadingNextWhileLoading = true )
	{
		this.asyncLoadAction = asyncLoadAction;
		this.name = name;
		this.isAsync = true;
		this.isLoaded = false;
		this.suspendLoadingNextWhileLoading = suspendLoadingNextWhileLoading;
		this.timeBeforeLoad = -1;
	}

	public CoreComponentLoader( Func<Action, IEnumerator> asyncLoadAction, Action loadDoneAction, string name, bool suspendLoadingNextWhileLoading = true )
	{
		this.asyncLoadAction = asyncLoadAction;
		this.loadDoneAction = loadDoneAction;
		this.name = name;
		this.isAsync = true;
		this.isLoaded = false;
		this.suspendLoadingNextWhileLoading = suspendLoadingNextWhileLoading;
		this.timeBeforeLoad = -1;
	}

	public bool AllowLoadingNext
	{
		get
		{
			// False only while suspending is on and loading has not finished; the synchronous
			// constructor leaves suspending at its default false, so such loaders always allow the
			// next step.
			return suspendLoadingNextWhileLoading && !isLoaded ? false : true;
		}
	}

	public void LoadComponent()
	{
		this.LoadStartTime = Time.realtimeSinceStartup;

		this.timeBeforeLoad = Time.realtimeSinceStartup;

		if( isAsync )
		{
			Core.Instance.StartCoroutine( asyncLoadAction( LoadingCallback ) );
		}
		else
		{
			loadAction();
			// Synchronous loads complete inline, so isLoaded is already true when LoadComponent
			// returns.
			LoadingCallback();
		}
	}

	private void LoadingCallback()
	{
		isLoaded = true;

		if ( loadDoneAction != null )
		{
			loadDoneAction();
		}
	}

	public override string ToString()
	{
		return name;
	}
}
