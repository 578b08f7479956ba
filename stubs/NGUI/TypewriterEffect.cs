// Stand-in for NGUI's TypewriterEffect on a UILabel. The label keeps the full text as the game sets it;
// the effect counts revealed characters (charsPerSecond, unscaled time) and calls onFinished when all
// are shown, or at once on Finish(). It (re)starts on enable and on ResetToBeginning(), reading the
// label's text at that moment.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	bool mActive, mReset = true;
	float mShown;
	string mFullText = "";

	void OnEnable() { mReset = true; mActive = true; }

	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		Update();
	}

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		mShown = mFullText.Length;
		Fire();
	}

	void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mReset = false;
			mShown = 0f;
			UILabel label = GetComponent<UILabel>();
			mFullText = label != null && label.text != null ? label.text : "";
			return;
		}
		mShown += Mathf.Max(1, charsPerSecond) * EngineHost.FrameSeconds;
		if (mShown >= mFullText.Length) { mActive = false; Fire(); }
	}

	void Fire() { EventDelegate.Execute(onFinished); }
}
