/*
 * Holds one language's texts, loaded from a text resource under Localizations and parsed line by
 * line into a key table. Each entry carries a flag and a display modifier. Load replaces the
 * table, so a reused object keeps only the last language read. Lookups treat entries marked as new
 * like missing ones.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;


namespace SolvoTix {
	/// <summary>
	/// Trida, reprezentujici lokalizaci konkretniho jazyka.
	/// </summary>
	public class CTranslationData
	{
		#region DataStructure

		public enum TranslationFlags
		{
			none = 0x01,
			/// <summary>
			/// Set when the text contains the marker &lt;new&gt;, which makes GetText return null
			/// for that key.
			/// </summary>
			isNew = 0x02
		}

		public struct TranslationValue
		{
			public string text;
			public TranslationFlags flag;
			public CTranslation.ShowModifier showModifier;
		}
		#endregion

		private Dictionary<string, TranslationValue> data = new Dictionary<string, TranslationValue>();
		private string currentLang = "en";
		private string currentFont = string.Empty;
		public string CurrentFont { get { return currentFont; } }

		public CTranslationData()
		{

		}

		public CTranslationData(string lang)
		{
			Load(lang);
		}

		/// <summary>
		/// Nacte jazyk ze souboru 'assets/resources/localizations/[2pisma jazyka].txt
		/// </summary>
		/// <returns>False when the file is missing.</returns>
		public bool Load(string lang)
		{
			currentLang = lang;

			// For example, Load("de") reads Localizations/de. If that file is missing, the entries
			// and font from the previous load stay.
			var locFile = Resources.Load<TextAsset>("Localizations/" + lang);
			if (locFile == null)
				return false;
			Parse ( locFile.text );
			locFile = null;
			return true;
		}

		/// <summary>
		/// Parsuje soubory lokalizace.
		/// </summary>
		void Parse(string txt)
		{
			data.Clear();

			// A line must read "key":"comment":"value", optionally followed by :"modifier". Key
			// and value must not be empty, and no field may contain a double quote. For example,
			// "title":"":"Hi":"1;24" gives key title with text Hi.
			Regex re = new Regex(@"^""(?<key>[^""]+)"":""(?<comment>[^""]*)"":""(?<value>[^""]+)""(:""(?<showModifier>[^""]*)"")*$");
			Regex reFont = new Regex(@"^Font:""(?<fontName>[^""]*)""$");
			bool fontParsed = false;

			using (var sr = new StringReader(txt))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					Match m = re.Match(line);
					// Only the first Font line is taken. A file without one keeps the font from an
					// earlier load.
					if (!fontParsed)
					{
						var mf = reFont.Match(line);
						if (mf.Success)
						{
							currentFont = mf.Groups["fontName"].Value;
							fontParsed = true;
							continue;
						}
					}
					if (m.Success)
					{
						TranslationValue val = new TranslationValue();
						val.text = m.Groups["value"].Value;
						val.text = val.text.Replace("\\n", "\n");
						if (val.text.IndexOf("<new>") != -1)
						{
							val.flag |= TranslationFlags.isNew;
						}

						string showModifier = m.Groups["showModifier"].Value;
						val.showModifier = new CTranslation.ShowModifier(CTranslation.TextShowModifier.none, 0);
						if (!string.IsNullOrEmpty(showModifier))
						{
							// For example, "1;24" sets scale with value 24, and "2" sets only the
							// modifier. Three or more parts leave the value at 0, and parts that
							// are not numbers are skipped.
							string[] mods = showModifier.Split(new char[] { ';' });

							if (mods.Length >= 1)
							{
								int modifierInt = 0;
								if (Int32.TryParse(mods[0], out modifierInt))
								{
									val.showModifier.modifier = (CTranslation.TextShowModifier)modifierInt;
								}
							}
							if (mods.Length == 2)
							{
								int intVal = 0;
								if (Int32.TryParse(mods[1], out intVal))
								{
									val.showModifier.value = intVal;
								}
							}
						}

						// A repeated key takes the text of its last line.
						data[m.Groups["key"].Value] = val;
					}
				}
			}
		}


		/// <summary>
		/// vrati existenci klice v lokalizaci
		/// </summary>
		/// <returns><c>true</c>, if key exists was containsed, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		public bool KeyExists(string key)
		{
			if (string.IsNullOrEmpty(key))
				return false;
			return data.ContainsKey(key);
		}


		/// <summary>
		/// vrati modifier zobrazeni daneho textu
		/// </summary>
		/// <returns></returns>
		/// <param name="key">klic hledaneho textu</param>
		/// <param name="modifier">vystupni hodnota modifieru zobrazeni</param>
		public bool GetTextShowModififer(string key, out CTranslation.ShowModifier modifier)
		{
			modifier.modifier = CTranslation.TextShowModifier.none;
			modifier.value = 0;
			if (string.IsNullOrEmpty(key))
				return false;
			if (!KeyExists(key))
				return false;

			modifier = data[key].showModifier;
			return true;
		}

		/// <summary>
		/// Vrati text pro klic.
		/// </summary>
		/// <param name="key">Key.</param>
		public string GetText(string key)
		{
			if (!KeyExists(key))
			{
				return null;
			}
			// Returning null here makes CTranslation fall back to the default language for this
			// key.
			if (HasFlag(key, TranslationFlags.isNew))
				return null;

			return data[key].text;
		}

		private bool HasFlag(string key, TranslationFlags flag)
		{
			if (!KeyExists(key))
				return false;

			return (data[key].flag & flag) == flag;
		}

		public void Clear()
		{
			// Only the entries are emptied; the font name stays.
			data.Clear();
		}

		public string GetFont()
		{
			return null;
		}
	}
}
