using UnityEngine;

/// <summary>
/// Handler for legend screen buttons: type 0 picks a player, type 1 opens the player window.
/// </summary>
public class LegendBtn : MonoBehaviour
{
    public LegendList legend;

    void Awake () {

        //Contentオブジェクトを取得
        // This needs an active object named "Content" that carries LegendList; otherwise legend is
        // null.
        legend = GameObject.Find("Content").transform.GetComponent<LegendList>();

    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick(int type) {

        switch(type){

            case 0:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0);
                // The object name is the row index LegendList assigns, and any other name throws
                // here.
                int row = int.Parse(gameObject.name);
                legend.setAttentionPlayer(row);
                legend.closePlayerWindow();
                break;

            case 1:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0);
                legend.openPlayerWindow();
                break;

            default:
                break;

        }


    }

}
