/*
 * Keeps one sound-state object across scenes and records the last requested sound effect and music
 * names instead of playing anything. Volumes load from PlayerPrefs and are saved back as soon as
 * they change.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲーム全体で1つのサウンド管理。音は名前で指定し、再生中のBGM名をnowBgmに持つ。
/// 音量はSettingと同じキーでPlayerPrefsに保存する。
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {
	private const string BGM_VOLUME_KEY = "BGM_VOLUME_KEY";
	private const string SE_VOLUME_KEY = "SE_VOLUME_KEY";
	private const float VOLUME_DEFAULT = 0.8f;
	public float bgmVolume;
	public float seVolume;
	public string nowBgm = string.Empty;
	public string nowSe = string.Empty;

	void Awake(){
		// Any instance other than Instance destroys its object before touching state, so only the
		// first one keeps the values.
		if(this != Instance){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		bgmVolume = PlayerPrefs.GetFloat(BGM_VOLUME_KEY, VOLUME_DEFAULT);
		seVolume = PlayerPrefs.GetFloat(SE_VOLUME_KEY, VOLUME_DEFAULT);
	}

	public void PlaySE(string seName, float delay = 0f){
		StartCoroutine(playSE(seName, delay));
	}

	private IEnumerator playSE(string seName, float delay){
		if(delay > 0f){
			yield return new WaitForSeconds(delay);
		}
		// With a delay, nowSe changes only after that time passes, so reading it right after
		// PlaySE can still show the previous name.
		nowSe = seName;
	}

	/// <summary>BGMを名前で切り替える（fade:切り替えの時間）</summary>
	public void PlayBGM(string bgmName, float fade){
		// fade is ignored, and the name switches at once.
		nowBgm = bgmName;
	}

	public void StopBGM(){
		nowBgm = string.Empty;
	}

	public void ChangeBGMVolume(float volume){
		bgmVolume = volume;
		PlayerPrefs.SetFloat(BGM_VOLUME_KEY, volume);
		PlayerPrefs.Save();
	}

	public void ChangeSEVolume(float volume){
		seVolume = volume;
		PlayerPrefs.SetFloat(SE_VOLUME_KEY, volume);
		PlayerPrefs.Save();
	}
}
