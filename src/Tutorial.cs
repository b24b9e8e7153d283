/*
 * texts and nextNo are parallel arrays indexed by text number. next hides the window and sets the
 * static step before it notifies anything. Text 0 leaves for ChangeName without notifying. Every
 * other text sends the new step to tutorialController on the one active instance of each owner
 * type that is found. Types absent from the scene are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// チュートリアルのテキスト表示。閉じるとテキストごとに決まった次の番号へ進め、
/// シーンのスクリプト（Manager, GameOrder, Scout, Ready, Education）のtutorialControllerを呼ぶ。
/// </summary>
public class Tutorial : MonoBehaviour {
	/// <summary>-1:未読込（PlayerPrefs "tutorialNo"から読む）</summary>
	public static int tutorialNo = -1;
	public Text tutorialText;
	private int textNo;
	private static readonly string[] texts = {
		"ようこそ！今日からあなたがチームの監督です。\nまずはチーム名を決めましょう。",
		"チームの準備ができました。\nグラウンドのアイテムを集めてポイントを貯めましょう。",
		"ポイントが貯まりました！\nポイントを使ってボールのレベルを上げましょう。",
		"レベルが上がると一度に貰えるポイントが増えます。\nさあ、試合に出てみましょう！",
		"試合には9人必要です。\n参加していない選手をCallして呼び込みましょう。",
		"参加してくれました！\nメンバーが揃ったら次へ進みましょう。",
		"試合に出るメンバーの打順と守備位置を決めましょう。",
		"選手を選択しました。\n次は入れ替える相手の選手を選びましょう。",
		"打順が入れ替わりました！\n守備位置も同じように変更できます。",
		"初試合お疲れ様でした！\n次はポイントで選手を育成しましょう。",
		"ポイントを使って選手の能力を上げることができます。",
		"選手のステータスです。\n能力ごとに育成に必要なポイントが違います。",
		"育成はチームメニューからいつでもできます。\nホームに戻りましょう。",
		"チュートリアルは以上です。\nリーグ戦を勝ち抜いて上の部を目指しましょう！",
		"7月はトーナメント大会があります。\nエントリーして腕試ししましょう。",
		"12月はスカウトの季節です。\n新しい選手をチームに迎えましょう。",
		"条件を選んで選手を発掘しましょう。\n発掘にはスタジアムPが必要です。",
		"候補の選手が見つかりました！\n選手を選んでスカウトしましょう。",
	};
	/// <summary>テキストnを閉じた後のtutorialNo</summary>
	private static readonly int[] nextNo = { 1, 2, 3, 5, 7, 12, 13, 15, 17, 19, 21, 23, 27, 28, 29, 30, 31, 32 };
	/// <summary>
	/// Example: closing text 4 sets the step to 7, and Ready.tutorialController(7) then shows the
	/// hand.
	/// </summary>
	private static readonly System.Type[] owners = { typeof(Manager), typeof(GameOrder), typeof(Scout), typeof(Ready), typeof(Education) };

	public void SetText(int no){
		textNo = no;
		tutorialText.text = texts[no];
	}

	/// <summary>次へ（閉じる）ボタン</summary>
	public void next(){
		gameObject.SetActive(false);
		// This is set before the SendMessage loop, so receivers that read Tutorial.tutorialNo
		// already see the new step.
		tutorialNo = nextNo[textNo];
		//最初はチーム名の設定へ
		if(textNo == 0){
			SceneManager.LoadSceneAsync("ChangeName");
			return;
		}
		foreach(System.Type type in owners){
			Component owner = (Component)FindObjectOfType(type);
			if(owner != null){
				owner.SendMessage("tutorialController", tutorialNo);
			}
		}
	}
}
