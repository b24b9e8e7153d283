/*
 * Plays the cursor sound, then passes its item code to TeamItem.changeTglValue.
 */
using UnityEngine;

public class TeamItemBtn : MonoBehaviour {
	
	public TeamItem teamItem;
	
	void Start () {
	
	}
	
	void Update () {
	
	}	
	public void OnClick(int type) {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0.0f);
		teamItem.changeTglValue(type);
	}
}
