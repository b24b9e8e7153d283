// Stand-in for HyphenationJpn (Japanese line-wrapping text component): shows the text on the object's Text as given.
using UnityEngine;
using UnityEngine.UI;

public class HyphenationJpn : MonoBehaviour {
	public string text {
		get { return GetComponent<Text>().text; }
		set { GetComponent<Text>().text = value; }
	}

	public void GetText(string str) { text = str; }
}
