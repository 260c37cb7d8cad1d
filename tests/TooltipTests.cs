/*
 * Checks that queued tooltips on the game scene's controller show one at a time. The text and
 * background fade in, the box is sized to the text width plus 30, and the show callback fires once
 * per tip.
 */
using Host;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The game scene's tooltip controller.
	/// </summary>
	public class TooltipTests : CTestScene {
		private readonly CTooltipController tooltips;
		private readonly Text text;
		private readonly Image background;

		public TooltipTests() {
			CSceneBuilder.Load("game");
			tooltips = Find<CTooltipController>("Tooltip");
			text = Find<Text>("TooltipText");
			background = Find<Image>("TooltipBg");
		}

		[Fact]
		public void TooltipsShowInTurnSizedToTheirTextThenHide() {
			// A tip stays queued while it is shown. At 0.5 s the first tip is up and both are
			// queued, at 2 s the second is up with one left, and at 4 s the queue is empty with
			// the text faded out.
			int shown = 0;
			tooltips.OnTooltipShowAction = () => shown++;
			tooltips.AddTooltip("First tip", 1f);
			tooltips.AddTooltip(new STooltipData("Second, longer tip", 1f));
			Assert.Equal(2, tooltips.QueueSize);
			Wait(0.5f);
			Assert.Equal(2, tooltips.QueueSize);
			Assert.Equal("First tip", text.text);
			Assert.Equal(1f, text.color.a, 3);
			Assert.Equal(0.5f, background.color.a, 3);
			Assert.Equal(text.preferredWidth + 30, ((RectTransform) tooltips.transform).sizeDelta.x, 3);
			Wait(1.5f);
			Assert.Equal("Second, longer tip", text.text);
			Assert.Equal(1, tooltips.QueueSize);
			Wait(2f);
			Assert.Equal(0, tooltips.QueueSize);
			Assert.Equal(0f, text.color.a, 3);
			Assert.Equal(2, shown);
		}

		[Fact]
		public void SetParamsClampsAlphasAndRefusesZeroTime() {
			// Alphas are clamped, 1.4 to 1 and -0.2 to 0. A call whose third value is 0 is ignored
			// as a whole, so the text alpha stays 1 instead of 0.3.
			tooltips.SetParams(1.4f, -0.2f, 0.1f);
			tooltips.AddTooltip("Tip", 1f);
			Wait(0.5f);
			Assert.Equal(1f, text.color.a, 3);
			Assert.Equal(0f, background.color.a, 3);
			Wait(1.5f);
			tooltips.SetParams(0.3f, 0.3f, 0f);
			tooltips.AddTooltip("Tip", 1f);
			Wait(0.5f);
			Assert.Equal(1f, text.color.a, 3);
		}
	}
}
