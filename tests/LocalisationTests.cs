/*
 * Checks the translation singleton against the localisation files beside the test binary: default
 * English, switching to Czech, fallbacks for missing or empty texts, format arguments, per-text
 * show modifiers, and labels that refresh on a change. The constructor fetches the instance after
 * the base class has reset the engine, so each test begins in English.
 */
using System;
using System.IO;
using Host;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// CTranslation with the shipped Localizations, and the labels that follow it.
	/// </summary>
	public class LocalisationTests : CTestScene {
		private readonly CTranslation translation;

		public LocalisationTests() {
			translation = CSingleton<CTranslation>.Instance;
		}

		[Fact]
		public void EnglishIsTheDefaultAndLanguagesChange() {
			Assert.Equal("New world", translation.GetText("MainMenu.NewWorld"));
			Assert.Equal(new[] { "en", "cs" }, translation.GetSuppotedLanguages());
			translation.SetLanguage("cs");
			Assert.Equal("cs", translation.CurrentLanguage);
			Assert.Equal("Novy svet", translation.GetText("MainMenu.NewWorld"));
			Assert.Equal("Arial", translation.FontName);
			// An unknown language code leaves the current language in place, so the texts stay
			// Czech.
			translation.ChangeLanguage("xx");
			Assert.Equal("Novy svet", translation.GetText("MainMenu.NewWorld"));
		}

		[Fact]
		public void ARepeatedKeyKeepsTheRestOfTheFile() {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localizations", "zz.txt");
			// Each line holds a quoted key, an empty quoted field and the quoted text, separated
			// by colons. "Key" appears twice and the later value wins, and the line after the
			// repeat still loads.
			File.WriteAllText(file, "\"Key\":\"\":\"one\"\n\"Key\":\"\":\"two\"\n\"MainMenu.NewWorld\":\"\":\"Nuevo\"\n");
			try {
				translation.ChangeLanguage("zz");
				Assert.Equal("two", translation.GetText("Key"));
				Assert.Equal("Nuevo", translation.GetText("MainMenu.NewWorld"));
			} finally {
				// Deleted in finally because the file sits in the shared output folder and would
				// otherwise add a language that breaks the exact language list checked elsewhere.
				File.Delete(file);
			}
		}

		[Fact]
		public void MissingNewAndEmptyTextsFallBackToEnglish() {
			translation.SetLanguage("cs");
			Assert.Equal("Rate us", translation.GetText("MainMenu.Rate"));
			Assert.Equal("Do you like the game? Rate it!", translation.GetText("RateMenu.Text"));
			Assert.Equal("Try our other game", translation.GetText("PromoMenu.Title"));
			// An unknown key yields null, not the key itself, and the same holds when format
			// arguments are passed.
			Assert.Null(translation.GetText("No.Such.Key"));
			Assert.False(translation.KeyExists("No.Such.Key"));
		}

		[Fact]
		public void FormatArgumentsAndShowModifiers() {
			Assert.Equal("Advertisement in 3", translation.GetText("CommercialBreak.Countdown", 3));
			Assert.Null(translation.GetText("No.Such.Key", 3));
			CTranslation.ShowModifier modifier;
			Assert.False(translation.GetTextShowModifier("Options.Title", out modifier));
			translation.SetLanguage("cs");
			Assert.True(translation.GetTextShowModifier("Options.Title", out modifier));
			Assert.Equal(CTranslation.TextShowModifier.scale, modifier.modifier);
			Assert.Equal(120, modifier.value);
			Assert.True(translation.GetTextShowModifier("MainMenu.Title", out modifier));
			Assert.Equal(CTranslation.TextShowModifier.none, modifier.modifier);
		}

		[Fact]
		public void LabelsFollowLanguageChangesEvenWhileHidden() {
			CSceneBuilder.Load("menu");
			Engine.RunFrame(CSceneBuilder.FRAME);
			Text label = Find<Text>("NewWorld");
			Assert.Equal("New world", label.text);
			translation.ChangeLanguage("cs");
			Assert.Equal("Novy svet", label.text);
			GameObject menu = Engine.FindObject("MainMenu");
			menu.SetActive(false);
			translation.ChangeLanguage("en");
			// While its menu is inactive the label keeps the old text, and it refreshes as soon as
			// the menu is activated again.
			Assert.Equal("Novy svet", label.text);
			menu.SetActive(true);
			Assert.Equal("New world", label.text);
		}
	}
}
