using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Stand-in for the LeanTween plug-in: linear tweens in unscaled time, run at the end of each engine frame.
public class LeanTween : MonoBehaviour {
	/// <summary>
	/// All tweens sit in this one static list; unlike LeanTween there is no cancel call and no
	/// limit on how many run at once.
	/// </summary>
	private static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween() {
		Engine.onFrameEnd += Tick;
	}

	private static LTDescr Add(GameObject pTarget, float pTime, Action<float> pApply) {
		var d = new LTDescr(pTarget, pTime, pApply);
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) {
		return Add(gameObject, time, t => callOnUpdate(from + (to - from) * t));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
		Vector3 from = gameObject.transform.localScale;
		return Add(gameObject, time, t => gameObject.transform.localScale = from + (to - from) * t);
	}

	public static LTDescr alpha(RectTransform rectTrans, float to, float time) {
		Graphic g = rectTrans.GetComponent<Graphic>();
		float from = g.color.a;
		return Add(rectTrans.gameObject, time, t => SetAlpha(g, from + (to - from) * t));
	}

	public static LTDescr textAlpha(RectTransform rectTransform, float to, float time) {
		Text text = rectTransform.GetComponent<Text>();
		float from = text.color.a;
		return Add(rectTransform.gameObject, time, t => SetAlpha(text, from + (to - from) * t));
	}

	private static void SetAlpha(Graphic pGraphic, float pAlpha) {
		Color c = pGraphic.color;
		c.a = pAlpha;
		pGraphic.color = c;
	}

	private static void Tick(float pSeconds) {
		foreach (LTDescr d in tweens.ToArray())
			if (d.Step(pSeconds)) tweens.Remove(d);
	}
}
