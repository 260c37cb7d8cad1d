using System;
using UnityEngine;

// Stand-in for the LeanTween plug-in's tween descriptor.
public class LTDescr {
	private readonly GameObject target;
	private readonly float duration;
	private readonly Action<float> apply;
	private Action onComplete;
	private float passed;

	internal LTDescr(GameObject pTarget, float pTime, Action<float> pApply) {
		target = pTarget;
		duration = pTime;
		apply = pApply;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>Older releases let the caller start the tween here; tweens start when made, so nothing is left to do.</summary>
	public void init() { }

	/// <summary>Advances the tween; true once it has ended (its callback called once).</summary>
	internal bool Step(float pSeconds) {
		if (target == null) return true;
		passed += pSeconds;
		float t = duration <= 0 ? 1f : Mathf.Min(passed / duration, 1f);
		apply(t);
		if (t < 1f) return false;
		if (onComplete != null) onComplete();
		return true;
	}
}
