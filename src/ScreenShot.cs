/*
 * Saves a PNG screenshot into the application data folder each time Space is pressed, named by the
 * local time to the second.
 */
using UnityEngine;
using System;

public class ScreenShot : MonoBehaviour {

	//画像のファイル形式
	private string format;


	void Start () {
		//画像のフォーマットを設定
		format = "yyyy-MM-dd-HH-mm-ss";
	}
	
	void Update () {
		//スペースキーを押したら
		if (Input.GetKeyDown (KeyCode.Space)) {
			//取得した画像の保存先とファイル名を設定
			Application.CaptureScreenshot (Application.dataPath + "/" + DateTime.Now.ToString (format) + ".png");
		}
	}
}
