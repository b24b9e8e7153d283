/*
 * Relays input field events: value changes go to Versus, and end of editing goes to ChangeName,
 * which is looked up by the object name Content when no Versus is assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckInputField : MonoBehaviour {
    public Versus versus;
    public ChangeName changeName;
    // Use this for initialization
    void Start() {
        if (versus == null) {
            //ソースコードをアタッチ
            changeName = GameObject.Find("Content").transform.GetComponent<ChangeName>();
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void OnValueChanged(int type) {
        versus.idEdit();
    }

    public void OnEndEdit(int type) {
        switch (type) {
            case 0:
                changeName.setTeamName();
                break;
            case 1:
                changeName.setTeamIni();
                break;
            case 2:
                // Player inputs were renamed to their row index by ChangeName, so the name parses
                // back to that row.
                int row = int.Parse(this.gameObject.name);
                changeName.setTeamPlayer(row);
                break;
            default:
                break;
        }
    }
}
