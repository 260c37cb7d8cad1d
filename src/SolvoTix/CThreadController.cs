/*
 * Moves work between the Unity main thread and one CAsyncThread worker. Main-thread actions wait
 * in a locked queue that Update drains, and async work goes to the worker's queue. The thread id
 * captured in Awake lets each Invoke method either run the action directly or queue it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SolvoTix {
	public class CThreadController : MonoBehaviour {
		CAsyncThread asyncThread;
		Int32 mainThreadId;
		public bool inMainThread { get { return Thread.CurrentThread.ManagedThreadId == mainThreadId; } }
		readonly Queue<Action> mainThreadQueue = new Queue<Action>();

		private void Awake () {
			mainThreadId = Thread.CurrentThread.ManagedThreadId;
			asyncThread = new CAsyncThread ();
		}

		public CThreadController StartAsyncThread () {
			asyncThread.StartAsyncThread ();
			return this;
		}

		public CThreadController StopAsyncThread () {
			asyncThread.StopAsyncThread ();
			return this;
		}

		/// <summary>
		/// The lock is held only around each dequeue, so other threads can keep queueing while an
		/// action runs. Actions added during the loop still run this frame.
		/// </summary>
		private void Update () {
			while ( true ) {
				Action mainAction;

				lock ( mainThreadQueue ) {
					if ( mainThreadQueue.Count == 0 )
						break;
					mainAction = mainThreadQueue.Dequeue ();
				}

				mainAction ();
			}
		}

		public void InvokeMain (Action pAction) {
			if ( inMainThread ) pAction ();
			else AddToMainThread ( pAction );
		}

		/// <summary>
		/// Called off the main thread, the action runs inline on the calling thread, which need not
		/// be the worker.
		/// </summary>
		public void InvokeAsync (Action pAction) {
			if ( inMainThread ) AddToAsyncThread ( pAction );
			else pAction ();
		}

		public void InvokeAsync (WaitCallback pTask, object pArgs = null) {
			if ( inMainThread ) AddToAsyncThread ( pTask, pArgs );
			else pTask ( pArgs );
		}

		public void AddToMainThread (Action pAction) {
			lock ( mainThreadQueue ) mainThreadQueue.Enqueue ( pAction );
		}

		public void AddToAsyncThread (Action pAction) {
			asyncThread.Enqueue ( pAction );
		}

		public void AddToAsyncThread (WaitCallback pTask, object pArgs = null) {
			asyncThread.Enqueue ( pTask , pArgs );
		}
	}
}
