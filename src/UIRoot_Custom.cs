/*
 * Adjusts NGUI's UIRoot manual height every frame, in the editor too, so the visible width stays
 * at manualWidth units.
 */
using UnityEngine;


[ExecuteInEditMode]
public class UIRoot_Custom : MonoBehaviour
{
	private UIRoot uiRoot_;

	public int manualWidth = 320;
	public int manualHeight = 240;

	private void Awake()
	{
		uiRoot_ = GetComponent<UIRoot>();
	}

	private void Update()
	{
		if (uiRoot_ != null && manualWidth > 0 && manualHeight > 0)
		{
			//スクリーンの横幅が常に320となるように調整.
			int height = manualHeight;

			//実際のスクリーンの横幅と縦幅との比率を計算.
			//(ゲーム画面のスクリーンは横長)
			var screenRatio = (float)(Screen.height * this.manualWidth) / (Screen.width * this.manualHeight);
			// Only screens taller than manualWidth:manualHeight raise the height. A 1080x1920
			// screen gives 1920·320/(1080·240) ≈ 2.37, so the height becomes 568.
			if (1 < screenRatio)
			{
				//縦の方が大きい場合、スクリーンの横幅が常に一定になるような縦幅から、その比率分を掛け計算する.
				height = (int)(height * screenRatio);
			}

			if (uiRoot_.manualHeight != height)
			{
				uiRoot_.manualHeight = height;
			}
		}
	}
}
