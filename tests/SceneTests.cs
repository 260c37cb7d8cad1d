/*
 * Counts error and exception log messages while the menu scene and then the game scene load and
 * run. It expects no errors, the main menu gone and a block at the origin. The handler is removed
 * in finally so a throw cannot leave it attached.
 */
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests {
	public class SceneTests : CTestScene {
		[Fact]
		public void BothScenesBuildAndRunWithoutErrors() {
			int errors = 0;
			UnityEngine.Application.LogCallback count = (pText, pTrace, pType) => {
				if (pType == UnityEngine.LogType.Error || pType == UnityEngine.LogType.Exception)
					errors++;
			};
			UnityEngine.Application.logMessageReceived += count;
			try {
				CSceneBuilder.Load("menu");
				Wait(2);
				CSceneBuilder.Load("game");
				Wait(10);
			} finally {
				UnityEngine.Application.logMessageReceived -= count;
			}
			Assert.Equal(0, errors);
			Assert.Null(Engine.FindObject("MainMenu"));
			Assert.NotNull(CSingleton<CInGameController>.Instance.world.GetBlock(new CPosition3(0, 0, 0)));
		}
	}
}
