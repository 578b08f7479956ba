// Stand-in for NGUI's UITweener and its TweenPosition, TweenScale and TweenAlpha: while enabled, the
// tween moves its factor 0->1 (PlayForward) or 1->0 (PlayReverse) over `duration` seconds of unscaled
// time (NGUI's default ignoreTimeScale), applies from/to, then disables itself and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;
	bool mForward = true;

	void Update()
	{
		float step = duration > 0f ? EngineHost.FrameSeconds / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		OnUpdate(mFactor);
		if (mForward ? mFactor >= 1f : mFactor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play() { Play(true); }
	public void Play(bool forward) { mForward = forward; enabled = true; }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void ResetToBeginning() { mFactor = mForward ? 0f : 1f; OnUpdate(mFactor); }

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
	public void SetEndToCurrentValue() { to = value; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mValue = 1f;
	// The alpha; also applied to a UIWidget on the same object.
	public float value
	{
		get { return mValue; }
		set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}
	protected override void OnUpdate(float f) { value = Mathf.Lerp(from, to, f); }
}
