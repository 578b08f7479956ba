using UnityEngine;

/// <summary>
/// Plays the game's sounds through the scene's AudioSources: seAudio[id] for each sound id (0 to
/// 36) and bgmAudio[n] for each music track.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioSource[] seAudio;
	public AudioSource[] bgmAudio;

	public void SoundPlay(int se){
		seAudio[se].Play();
	}

	public void CallBGMStop(){
		for(int i = 0; i < bgmAudio.Length; i++){
			bgmAudio[i].Stop();
		}
	}

	//	Stops every track, then plays track bgm.
	public void CallBGMChange(int bgm){
		CallBGMStop();
		bgmAudio[bgm].Play();
	}
}
