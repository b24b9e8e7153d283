/*
 * Forwards taps from the player row buttons and the two team buttons to the ChangeName component
 * on the object named Content, playing the cursor sound first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeNameBtn : MonoBehaviour {
    /// <summary>
    /// Found in Start by the object name Content, so that object must exist and carry ChangeName
    /// before any tap arrives.
    /// </summary>
    private ChangeName changeName;

    // Use this for initialization
    private void Start() {
        //ソースコードをアタッチ
        changeName = GameObject.Find("Content").transform.GetComponent<ChangeName>();
    }

    // Update is called once per frame
    void Update() {

    }

    public void OnClick(int type) {
        switch (type) {
            case 0:
                //カーソル表示音
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0f);
                // The object's name is its row index, set by ChangeName when it built the row;
                // int.Parse throws if the name is not a number.
                int row = int.Parse(this.gameObject.name);
                changeName.onClickScrollBtn(row);
                break;
            case 1:
                //カーソル表示音
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0f);
                // editTeam receives the same value, so type 1 edits the team name and type 2 the
                // abbreviation.
                changeName.editTeam(type);
                break;
            case 2:
                //カーソル表示音
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0f);
                changeName.editTeam(type);
                break;
            default:
                break;
        }
    }
}
