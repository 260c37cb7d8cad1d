using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = System.Random;
using Object = UnityEngine.Object;

namespace SolvoTix {
    [CSingleton(true)]
    public class CTranslation : CSingleton<CTranslation>
    {
        private string systemLanguage;


        /// <summary>
        /// aktualni jazyk
        /// </summary>
        public string CurrentLanguage { get; private set; }

        private CTranslationData defaultTranslationData;
        private CTranslationData translationData;
        private bool inited;

        public event Action<CTranslation> OnLanguageChanged;


        public string FontName
        {
            get
            {
                if (translationData == null)
                    return string.Empty;

                return translationData.CurrentFont;
            }
        }

        public string DefaultFontName
        {
            get
            {
                if (defaultTranslationData == null)
                    return string.Empty;

                return defaultTranslationData.CurrentFont;
            }
        }

        #region InternalMethod
        protected override void Init()
        {
            if (inited)
                return;
            inited = true;
            // Only the system language code is stored here; translationData stays null until
            // SetLanguage or ChangeLanguage is called, so GetText uses English until then.
            AssignLanguageFromSystem ();


            defaultTranslationData = new CTranslationData ();

            // default jazyk je anglictina
            defaultTranslationData.Load("en");
        }

        /// <summary>
        /// nastavi jazyk, pri null se pouzije jazyk systemu
        /// </summary>
        /// <param name="lang">Lokalizacni kod jazyka</param>
        public void SetLanguage(string lang)
        {
            // Null falls back to the detected system language; a new data object is made, so
            // nothing from the previous language remains.
            CurrentLanguage = lang == null ? systemLanguage : lang;
            translationData = new CTranslationData();
            translationData.Load(CurrentLanguage);

            if (OnLanguageChanged != null)
            {
                OnLanguageChanged(this);
            }
        }

        private void AssignLanguageFromSystem () {
            // je mozne tezko se zkoumaji vsechny jazyky z https://docs.unity3d.com/ScriptReference/SystemLanguage.html
            switch (Application.systemLanguage) {
                case SystemLanguage.Czech:
                case SystemLanguage.Slovak:
                    systemLanguage = "cs";
                    break;
                case SystemLanguage.German:
                    systemLanguage = "de";
                    break;
                case SystemLanguage.Russian:
                    systemLanguage = "ru";
                    break;
                case SystemLanguage.Italian:
                    systemLanguage = "it";
                    break;
                case SystemLanguage.Spanish:
                    systemLanguage = "es";
                    break;
                case SystemLanguage.Portuguese:
                    // Portuguese uses the code "br", so the resource file must be named to match.
                    systemLanguage = "br";
                    break;
                case SystemLanguage.French:
                    systemLanguage = "fr";
                    break;
                case SystemLanguage.Chinese:
                // Vietnamese is also mapped to "zh" here.
                case SystemLanguage.Vietnamese:
                    systemLanguage = "zh";
                    break;
                case SystemLanguage.Japanese:
                    systemLanguage = "jp";
                    break;
                default:
                    systemLanguage = "en";
                    break;
            }
        }


        /// <summary>
        /// zkontroluje existenci klice v lokalizaci
        /// </summary>
        public bool KeyExists(string key)
        {
            // Checks only the English data, so a key present in the current language alone counts
            // as missing.
            return defaultTranslationData.KeyExists(key);
        }

        /// <summary>
        /// vrati lokalizovany text daneho klice
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        /// 
        public string GetText(string key)
        {
            // An empty or missing translation, including one flagged as new, falls back to
            // English; the result is null if English lacks it too.
            string translation = (translationData == null ) ? null : translationData.GetText ( key );
            if (string.IsNullOrEmpty(translation)){
                translation = defaultTranslationData.GetText(key);
            }

            return translation;
        }

        /// <summary>
        /// vrati modifier u textu s daneho klice
        /// </summary>
        public bool GetTextShowModifier(string key, out ShowModifier modifier)
        {
            // The out value is set first so callers always get none and 0 when no current-language
            // data or key is found; English modifiers are never used.
            modifier.modifier = TextShowModifier.none;
            modifier.value = 0;
            if (translationData != null)
                if (translationData.GetTextShowModififer(key, out modifier))
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Vrati preformatovany text
        /// </summary>
        public string GetText(string key, params object[] args)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            if (!KeyExists(key)) 
                return null;

            // formatovani textu
            // The text format and args must match; a placeholder with no matching argument makes
            // string.Format throw.
            return string.Format(GetText(key), args);
        }
        #endregion

        /// <summary>
        /// zmeni jazyk
        /// </summary>
        /// <param name="lang">Lokalizacni kod jazyka</param>
        public void ChangeLanguage(string lang)
        {
            // Unlike SetLanguage, this reuses the existing data object; a code with no resource
            // file changes nothing, so the previous language stays.
            if (translationData == null)
                translationData = new CTranslationData();
            if (!translationData.Load(lang))
                return;
            CurrentLanguage = lang;

            if (OnLanguageChanged != null)
            {
                OnLanguageChanged(this);
            }
        }
    
        /// <summary>
        /// Vrati seznam podporovanych jazyku.
        /// </summary>
        public List<string> GetSuppotedLanguages()
        {
            List<string> ret = new List<string>();
            // Each line of the build list is returned as a language code; the result is null if
            // the file is missing.
            TextAsset buildFile = Resources.Load<TextAsset>("Localizations/build");
            if (buildFile == null)
                return null;
            using (var sr = new StringReader(buildFile.text))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    ret.Add(line);
                }
            }
            return ret;
        }

        #region Release

        protected override void OnDestroy()
        {
            // Drops all subscribers so destroyed text components are not called back.
            OnLanguageChanged = null;

            if (defaultTranslationData != null)
            {
                defaultTranslationData.Clear();
                defaultTranslationData = null;
            }

            if (translationData != null)
            {
                translationData.Clear();
                translationData = null;
            }

            base.OnDestroy();
        }
        #endregion

        #region DataStructure

        /// <summary>
        /// Enumerator modifikatoru zobrazeni.
        /// </summary>
        public enum TextShowModifier
        {
            none,
            /// <summary>
            /// zmenší text, aby se vešel do daného width komponent
            /// </summary>
            scale,
            /// <summary>
            /// zmenší text, aby se vešel do daného width komponent
            /// </summary>
            scaleToWidth,
            /// <summary>
            /// zmenší text, aby se vešel do daného width width parentu
            /// </summary>
            scaleToParentSprite
        }

        /// <summary>
        /// Struktura modifikatoru zobrazeni
        /// </summary>
        public struct ShowModifier
        {
            public TextShowModifier modifier;
            public int value;
            public ShowModifier(TextShowModifier mod, int val)
            {
                modifier = mod;
                value = val;
            }
        }
        #endregion

    }
}
