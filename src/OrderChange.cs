/*
 * On start, logs the order-setting screen to analytics and shows the chosen manager's portrait and
 * message 3. The manager number comes from prefs, with 1 as the default.
 */
using UnityEngine.UI;
using UnityEngine;

public class OrderChange : MonoBehaviour {
  /**googleAnalytics*/
	public GoogleAnalyticsV3 googleAnalytics = null;
	public Image girlImg = null;

	public HyphenationJpn managerMessage = null;

	void Start () {
		if(GoogleAnalyticsV3.instance == null){
			googleAnalytics = Instantiate(googleAnalytics);
		}
		googleAnalytics.LogScreen("kusayakyu2:オーダー設定");

		int myCharacterNo = myPrefs.GetInt("myManager", 1);
    girlImg.sprite = Common.setManager(myCharacterNo);
    managerMessage.GetText(Common.setManagerMessage(myCharacterNo, 3));
  }

	// Update is called once per frame
	void Update () {
	}
}
