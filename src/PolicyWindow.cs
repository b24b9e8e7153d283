/*
 * Shows and hides the team-policy window. A chosen policy is passed to Manager and then saved to
 * prefs.
 */
using UnityEngine;

public class PolicyWindow : MonoBehaviour {
	public Manager manager = null;
	private string teamPolicyKey = "teamPolicy";

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

  public void closeWindow(){
    this.gameObject.SetActive(false);
  }

  public void changeTeamPolicy(int type){
    // The policy reaches Manager by SendMessage before the value is stored under teamPolicy and
    // PlayerPrefs.Save is called.
    manager.SendMessage("setTeamPolicy", type);
    myPrefs.SetInt(teamPolicyKey, type);
    PlayerPrefs.Save();
  }

  public void showWindow(){
    this.gameObject.SetActive(true);
  }

}
