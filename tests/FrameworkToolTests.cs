/*
 * Exercises framework helpers without loading a scene: singletons across a scene unload, the
 * worker thread with its hand-back to the main thread, the inspector reference checker and the
 * frame-rate label. Error log messages collect in errors through a handler added in the
 * constructor. Dispose removes that handler before the engine reset, so each test counts only its
 * own errors.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The worker thread and main-thread queue, inspector checks, the FPS counter.
	/// </summary>
	public class FrameworkToolTests : CTestScene {
		private readonly List<string> errors = new List<string>();

		public FrameworkToolTests() {
			Application.logMessageReceived += OnLog;
		}

		public override void Dispose() {
			Application.logMessageReceived -= OnLog;
			base.Dispose();
		}

		/// <summary>
		/// Keeps only Error entries, because the tests compare exact counts and warnings must not
		/// add to them.
		/// </summary>
		private void OnLog(string pText, string pTrace, LogType pType) {
			if (pType == LogType.Error)
				errors.Add(pText);
		}

		[Fact]
		public void PersistentSingletonsOutliveASceneChange() {
			Assert.True(CSingleton<CTranslation>.IsNull);
			CTranslation translation = CSingleton<CTranslation>.Instance;
			CSceneFadeOutSingleton fade = CSingleton<CSceneFadeOutSingleton>.Instance;
			Assert.False(CSingleton<CTranslation>.IsNull);
			Assert.Same(translation, CSingleton<CTranslation>.Instance);
			// Unloading the scene keeps the translation instance but drops the fade singleton, so
			// the next Instance access builds a new one.
			Engine.UnloadScene();
			Assert.Same(translation, CSingleton<CTranslation>.Instance);
			Assert.True(CSingleton<CSceneFadeOutSingleton>.IsNull);
			Assert.NotSame(fade, CSingleton<CSceneFadeOutSingleton>.Instance);
			Assert.Equal("New world", translation.GetText("MainMenu.NewWorld"));
		}

		[Fact]
		public void WorkerRunsInOrderAndHandsBackToTheMainThread() {
			CThreadController threads = new GameObject("Threads").AddComponent<CThreadController>().StartAsyncThread();
			var order = new List<string>();
			int mainThread = Thread.CurrentThread.ManagedThreadId;
			bool backOnMain = false;
			threads.InvokeAsync(() => order.Add("first"));
			// A throwing task is logged as an error and the worker carries on, so "second" still
			// runs after it.
			threads.InvokeAsync(() => { throw new InvalidOperationException("task failed"); });
			threads.InvokeAsync(pArgs => order.Add((string) pArgs), "second");
			threads.InvokeAsync(() => threads.InvokeMain(() => backOnMain = Thread.CurrentThread.ManagedThreadId == mainThread));
			// Allows up to 200 rounds of a 5 ms sleep plus one frame, about a second, for the
			// worker to queue the main-thread call, which the test expects RunFrame to execute.
			for (int i = 0; i < 200 && !backOnMain; i++) {
				Thread.Sleep(5);
				Engine.RunFrame(1f / 30f);
			}
			threads.StopAsyncThread();
			Assert.True(backOnMain);
			Assert.Equal(new[] { "first", "second" }, order);
			Assert.Contains("task failed", errors);
		}

		[Fact]
		public void StopDuringATaskEndsTheWorkerAfterTheQueuedTasks() {
			var worker = new CAsyncThread();
			Thread thread = worker.StartAsyncThread();
			var running = new ManualResetEventSlim();
			var release = new ManualResetEventSlim();
			bool queuedRan = false;
			worker.Enqueue(() => {
				running.Set();
				release.Wait();
			});
			worker.Enqueue(() => queuedRan = true);
			running.Wait();
			// Stop is requested while the first task is blocked. The test expects the already
			// queued second task to run before the thread exits, within 2 s.
			worker.StopAsyncThread();
			release.Set();
			Assert.True(thread.Join(2000));
			Assert.True(queuedRan);
		}

		private class CInspected : MonoBehaviour {
			[Tooltip("Povinne. A mandatory reference")]
			[SerializeField]
			private Text mandatory;

			[Tooltip("An optional reference")]
			public Image optional;

			public GameObject[] list;

			public void Fill() { mandatory = gameObject.AddComponent<Text>(); }
		}

		[Fact]
		public void AutoCheckReportsEmptyInspectorReferences() {
			CInspected inspected = new GameObject("Inspected").AddComponent<CInspected>();
			// The mandatory-only check reports one error, for the empty serialized Text, and the
			// full check adds three more for a total of 4. After all three fields are filled one
			// further error still appears, making 5.
			CAssert.AutoCheck(inspected, EObjectsToCheck.All, EPublicFieldsSettings.Mandatory);
			Assert.Single(errors);
			CAssert.AutoCheck(inspected);
			Assert.Equal(4, errors.Count);
			inspected.Fill();
			inspected.optional = inspected.gameObject.AddComponent<Image>();
			inspected.list = new GameObject[0];
			CAssert.AutoCheck(inspected);
			Assert.False(inspected.IsAssigned(null));
			Assert.True(inspected.IsAssigned(inspected.optional));
			Assert.Equal(5, errors.Count);
		}

		[Fact]
		public void FpsCounterShowsTheFrameRate() {
			var counter = new GameObject("Fps");
			counter.SetActive(false);
			counter.AddComponent<CDisplayFps>();
			counter.SetActive(true);
			Wait(1f);
			Assert.Equal("30 FPS", counter.GetComponent<Text>().text);
			// After DisableCounter, 20 frames of 0.1 s would read 10 FPS if still counted, yet the
			// label keeps "30 FPS".
			counter.GetComponent<CDisplayFps>().DisableCounter();
			for (int i = 0; i < 20; i++)
				Engine.RunFrame(0.1f);
			Assert.Equal("30 FPS", counter.GetComponent<Text>().text);
		}
	}
}
