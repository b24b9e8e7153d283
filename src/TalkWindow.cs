using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 会話ウィンドウ。セリフを1行ずつマネージャーの表情（0:普通 1:嬉 2:怒）付きで表示し、最後の次で閉じてメインを読み直す（新しいポイント・能力・シーズンボーナスを反映）。
/// </summary>
public class TalkWindow : MonoBehaviour {
	public Text talkText;
	public Image faceImg;
	public Sprite normalFace;
	public Sprite happyFace;
	public Sprite angryFace;
	private List<string> textList;
	private List<int> faceList;
	private int index;

	/// <summary>
	/// faces needs an entry for every line of texts; both lists are kept, not copied. An empty
	/// texts throws here.
	/// </summary>
	public void SetText(List<string> texts, List<int> faces){
		textList = texts;
		faceList = faces;
		index = 0;
		gameObject.SetActive(true);
		showLine();
	}

	/// <summary>次へ（タップ）</summary>
	public void next(){
		index++;
		if(index < textList.Count){
			showLine();
		}else{
			gameObject.SetActive(false);
			SceneManager.LoadSceneAsync("Main");
		}
	}

	private void showLine(){
		talkText.text = textList[index];
		int face = faceList[index];
		// Any number but 1 or 2 shows the normal face.
		faceImg.sprite = (face == 1) ? happyFace : (face == 2) ? angryFace : normalFace;
	}
}
