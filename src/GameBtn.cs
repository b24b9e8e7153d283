/*
 * Routes button clicks on the match screen to the Game component by an integer code that each
 * button passes in. Most codes play a sound effect and then call one Game method, such as changing
 * speed, loading a named scene, or opening and closing the interview and review panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameBtn : MonoBehaviour {

    public Game game;
    public GameObject bonusResult;

    // Use this for initialization
    void Awake () {
	
	}
	
	void Start () {}
    void Update() { }

    public void OnClick(int type)
    {
        // Codes 8, 9 and any value not listed match no case and do nothing, and codes 12 and 13
        // are accepted but also do nothing.
        switch (type)
        {
            case 0://プレイ操作
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.controlGamePanel(2);
                break;
            // Codes 1 to 3 pass their own number as the speed argument, so code 2 calls
            // changeGameSpeed(2).
            case 1://倍速
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.changeGameSpeed(1);
                break;
            case 2://倍速
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.changeGameSpeed(2);
                break;
            case 3://倍速
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.changeGameSpeed(3);
                break;
            // Codes 4 to 7 differ only in the scene name handed to game.loadScene; for example,
            // code 5 passes "Shunting".
            case 4://スキップ
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.loadScene("LeagueResult");
                break;
            case 5://スキップ
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.loadScene("Shunting");
                break;
            case 6://スキップ
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.loadScene("TournamentResult");
                break;
            case 7://スキップ
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.loadScene("Versus");
                break;
            case 10://取材
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.openInterview();
                break;
            case 11://共有
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.share();
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                // Closing the interview plays the "cancel" sound instead of "cursor", unlike the
                // other codes.
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel");
                game.closeInterview();
                break;
            case 15://評価
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.review();
                break;
            case 16://低評価
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                game.ngReview();
                break;
            case 17:
                // Code 17 closes the review without playing any sound.
                game.closeReview();
                break;
        }
    }
}
