// Stand-in for AdfurikunMovieRewardUtility (movie-reward ad SDK): an ad is always ready and every movie is watched to the end.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour {
	public enum ADF_MovieStatus { PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	GameObject srcObject;

	/// <summary>Sets the object told through MovieRewardCallback; an ad is ready at once.</summary>
	public void setMovieRewardSrcObject(GameObject obj) {
		srcObject = obj;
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
