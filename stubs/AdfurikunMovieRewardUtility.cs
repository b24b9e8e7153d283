// Stand-in for AdfurikunMovieRewardUtility (movie-reward ad SDK): one object for the whole game; a movie is ready a moment (0.5 s of game time) after the source object is set, and every movie is watched to the end.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour {
	public enum ADF_MovieStatus { PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	GameObject srcObject;

	void Awake() { DontDestroyOnLoad(gameObject); }

	/// <summary>Sets the object told through MovieRewardCallback; an ad is ready a moment later, as the SDK loads one.</summary>
	public void setMovieRewardSrcObject(GameObject obj) {
		srcObject = obj;
		StartCoroutine(prepare());
	}

	IEnumerator prepare() {
		yield return new WaitForSeconds(0.5f);
		report(ADF_MovieStatus.PrepareSuccess);
	}

	/// <summary>Plays the movie to the end, closes it and readies the next one.</summary>
	public void playMovieReward() {
		Debug.Log("Adfurikun: play movie");
		report(ADF_MovieStatus.StartPlaying);
		report(ADF_MovieStatus.FinishedPlaying);
		report(ADF_MovieStatus.AdClose);
		report(ADF_MovieStatus.PrepareSuccess);
	}

	void report(ADF_MovieStatus status) {
		if (srcObject != null) srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status });
	}
}
