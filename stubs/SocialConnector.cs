// Stand-in for SocialConnector (native share sheet plug-in): logs what would be shared.
using UnityEngine;

public static class SocialConnector {
	public static void Share(string text, string url, string textureUrl) {
		Debug.Log("SocialConnector share: " + text + " " + url + " " + textureUrl);
	}
}
