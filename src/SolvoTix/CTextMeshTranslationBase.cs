/*
 * Shows the translated text for a key and refreshes it each time the translation singleton
 * announces a language change. Subclasses decide where the text is written.
 */
using UnityEngine;
using System;



namespace SolvoTix {

	public abstract class CTextMeshTranslationBase : MonoBehaviour
	{
		[Space( 10 )]
		public String key;

		protected CTranslation.ShowModifier showModifier;


		CTranslation translation;

		protected virtual void Awake () {
			translation = CTranslation.Instance;
		}

		protected virtual void Start () {
			OnLanguageChanged(translation);
		}

		protected virtual void OnEnable () {
			// Subscribing here and unsubscribing in OnDisable keeps disabled objects off the
			// event, and the immediate refresh picks up any change made while disabled.
			translation.OnLanguageChanged += OnLanguageChanged;
			OnLanguageChanged (translation);
		}

		protected virtual void OnDisable () {
			translation.OnLanguageChanged -= OnLanguageChanged;
		}

		protected virtual void OnDestroy () {
			translation = null;
		}

		protected virtual void OnLanguageChanged (CTranslation trans) {
			showModifier.modifier = CTranslation.TextShowModifier.none;
			showModifier.value = 0;
			var txt = trans.GetText (key);

			if (txt != null) {
				if (trans.GetTextShowModifier (key, out showModifier)) {
				}

				SetText (txt);
			}
		}

		protected abstract void SetText(String text);

	}
}
