using System;
using System.Collections.Generic;
using System.Threading;

namespace SolvoTix {
	/// <summary>
	/// Runs queued callbacks one at a time and in order on a single worker thread.
	/// </summary>
	public class CAsyncThread {
		private struct TaskInfo {
			readonly WaitCallback callback;
			readonly object args;

			public TaskInfo (WaitCallback pTask, object pArgs = null) {
				callback = pTask;
				args = pArgs;
			}

			public void Invoke () {
				callback(args);
			}
		}

		private bool asyncThreadRunning;



		readonly Queue<TaskInfo> asyncThreadQueue = new Queue<TaskInfo>();
		/// <summary>
		/// Lets a plain Action go through the same queue by passing it as the callback argument.
		/// </summary>
		WaitCallback ActionInvoker = (action) => {
			(action as Action)();
		};
		
		static WaitCallback hb;

		public Thread StartAsyncThread () {
			var thread = new Thread (ThreadUpdate) { Name = "AsyncWorker" };
			asyncThreadRunning = true;
			thread.Start ();
			return thread;
		}

		public void StopAsyncThread () {
			asyncThreadRunning = false;
			lock ( asyncThreadQueue ) Monitor.PulseAll ( asyncThreadQueue );
		}

		public void Enqueue (Action pAction) {
			Enqueue (ActionInvoker, pAction);
		} 

		public void Enqueue (WaitCallback pTask, object pArgs = null) {
			lock (asyncThreadQueue) {
				asyncThreadQueue.Enqueue (new TaskInfo (pTask, pArgs));
				Monitor.PulseAll (asyncThreadQueue);
			}
		}

		private void ThreadUpdate () {
			while (true) {
				TaskInfo task;
				lock ( asyncThreadQueue ) {
					// Waits in a loop so a wakeup with an empty queue goes back to waiting; the
					// stop flag is checked only while the queue is empty, so tasks already queued
					// still run first, and a stop sent during a task is seen before waiting.
					while ( asyncThreadQueue.Count <= 0 ) {
						if ( !asyncThreadRunning ) return;
						Monitor.Wait ( asyncThreadQueue );
					}

					task = asyncThreadQueue.Dequeue ();
				}

				// A failing task is logged and the worker goes on to the next task.
				try {
					task.Invoke ();
				} catch ( Exception ex ) {
					CDebug.LogError ( ex.Message );
				}
			}
		}
	}
}
