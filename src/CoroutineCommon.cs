/*
 * Runs an action one frame later by starting a coroutine on a CoroutineCommon GameObject that is
 * created on the first call and reused afterwards.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 処理を1フレーム後に実行する。実行用のオブジェクトはシーンに1つ作る。
/// </summary>
public class CoroutineCommon : MonoBehaviour {
	private static CoroutineCommon instance;

	public static void CallWaitForOneFrame(System.Action action){
		if(instance == null){
			instance = new GameObject("CoroutineCommon").AddComponent<CoroutineCommon>();
		}
		instance.StartCoroutine(waitForOneFrame(action));
	}

	private static IEnumerator waitForOneFrame(System.Action action){
		yield return null;
		action();
	}
}
