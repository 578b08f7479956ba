/*
 * Shares a screenshot of the game along with a post text. A button handler starts the Share
 * coroutine, which captures the screen and waits for the image file. It then picks Japanese or
 * English text by GlobalParam.langage and hands the share call either the file path or a loaded
 * texture. Type 0 is the in-play share and type 1 the clear share.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShearButtonScript : MonoBehaviour {

	string postTextJp;
	string postTextEn = "I'm playing DokaDoka Battle Hero! \nhttps://heroes-en.example/";

	public void ShearButton() {
		// In-play sharing is skipped while the menu flag is set; the clear share has no such
		// check.
		if (!GlobalParam.menuOpenFlg) {
			StartCoroutine(Share(0));
		}
	}

	public void ClearShearButton() {
		StartCoroutine(Share(1));
	}

	public IEnumerator Share(int type)
	{
		// On mobile the relative name saves under persistentDataPath, read back via imagePath; the
		// file appears only after the frame renders, so the old one is removed and the new one
		// waited for.
		if (File.Exists(imagePath)) {
			File.Delete(imagePath);
		}
		Application.CaptureScreenshot ("image.png");
		do {
			yield return new WaitForEndOfFrame();
		} while (!File.Exists(imagePath));

		if (GlobalParam.langage == 0) {

			if (type == 0) {
				// The stage value comes from the GiftMissonProgress8 key; if that key is missing,
				// GetInt returns 0.
				postTextJp =  "ドカドカバトルやってます\n最高到達ステージ " + PlayerPrefs.GetInt("GiftMissonProgress8") + " #ドカドカバトル \nhttps://heroes-jp.example/";
			} else {
				postTextJp = "勇者突撃！ドカドカバトルをクリアしました！\n #ドカドカバトル \nhttps://heroes-jp.example/";
			}

			AndroidSocialGate.ShareTwitterGif (imagePath, postTextJp);
		} else  {
			// LoadImage replaces the 0x0 size with the decoded PNG's dimensions.
			Texture2D texture = new Texture2D(0, 0);
			texture.LoadImage(LoadBytes(imagePath));
			if (type == 0) {
				postTextEn = "I'm playing Killing Time Heroes! \nhttps://heroes-en.example/";
			} else {
				postTextEn = "I'm Cleared Killing Time Heroes! \nhttps://heroes-en.example/";
			}
			AndroidSocialGate.StartShareIntent ("Knights of Dungeon", postTextEn, texture, "");
		}

		yield return new WaitForSeconds(1);
	}

	private string imagePath {
		get {
			return Application.persistentDataPath + "/" + "image.png";
		}
	}

	private byte[] LoadBytes(string path)
	{
		FileStream fileStream = new FileStream (path, FileMode.Open);
		BinaryReader binaryReader = new BinaryReader (fileStream);
		// Reads the whole file in one call; the int cast limits this to files under 2 GB.
		byte[] data = binaryReader.ReadBytes ((int)binaryReader.BaseStream.Length);
		binaryReader.Close ();
		return data;
	}
}
