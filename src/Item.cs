/*
 * Plays the animation when an item is merged: the item object pulses, flies to the icon for its
 * category and fades out. When the fade ends, iTween calls complete, which destroys this object's
 * children and reports the item type to Manager.changePoint. The category icon then pulses to show
 * the gain. The item's name chooses where it flies, and Common.getItemType chooses the type number
 * that is reported and which icon pulses.
 */
using System;
using UnityEngine;

public class Item : MonoBehaviour {
    public GameObject ballImg;
    public GameObject batImg;
    public GameObject globeImg;
    public GameObject stadiumImg;
    public Manager manager;

    //---初期化
    void Awake () {

    }

    void Start () {
        Application.targetFrameRate = 15;
    }

    //---破棄
    void OnDestroy() {
        // iTween.Stop runs only when iTween reports no active tweens.
        if(iTween.Count() == 0) {
            iTween.Stop();
        }
    }

    //---Manager.prepareItemsで生成されたオブジェクトを破棄する
    void TappedDestroy() {
        // Only the children are destroyed; this object and its icon references stay in place for
        // the next item.
        foreach (Transform child in this.gameObject.transform) {
            Destroy(child.gameObject);
        }

        if(iTween.Count() == 0) {
            iTween.Stop();
        }
    }

    //---重複したときにアイテムを移動させる
    public void moveItem(GameObject moveItem) {

        //---itemの種類によって位置を決めて移動させる
        Vector3 targetPosition = getItemTypePosition(moveItem);
        int itemType = Common.getItemType(moveItem);

        // Delays overlap on purpose: growth to 2x starts at 0s, shrinking to 1.2x at 0.2s and to
        // 0.8x at 0.3s, while movement and fading both run from 0.4s to 1.2s.
        iTween.ScaleTo(moveItem, iTween.Hash("x", 2.0f, "y", 2.0f, "time", 0.5f));
        iTween.ScaleTo(moveItem, iTween.Hash("x", 1.2f, "y", 1.2f, "delay", 0.2f, "time", 1.0f));
        iTween.ScaleTo(moveItem, iTween.Hash("x", 0.8f, "y", 0.8f, "delay", 0.3f, "time", 0.9f));
        iTween.MoveTo(moveItem, iTween.Hash("x", targetPosition.x, "y", targetPosition.y, "delay", 0.4f, "time", 0.8f,"easetype" , iTween.EaseType.easeOutSine));
        // When the fade finishes, iTween calls the method named complete on this gameObject and
        // passes itemType as its argument.
        iTween.FadeTo(moveItem, iTween.Hash("alpha", 0f, "time", 0.8f, "delay", 0.4f, "oncomplete", "complete", "oncompletetarget", this.gameObject,"oncompleteparams",itemType));

        GameObject iconItem =  scaleItem(itemType);
        // The icon grows to 1.5x at 1.1s, just before the item arrives at 1.2s, then settles back
        // to 1x from 1.4s to 1.9s.
        iTween.ScaleTo(iconItem, iTween.Hash("x", 1.5f, "y", 1.5f, "delay", 1.1f, "time", 0.3f));
        iTween.ScaleTo(iconItem, iTween.Hash("x", 1.0f, "y", 1.0f, "delay", 1.4f, "time", 0.5f));
    }

    void complete(int type) {
        TappedDestroy();
        manager.changePoint(type);
    }

    GameObject scaleItem(int type) {
        GameObject iconItem;
        // Types 1 to 4 map to ball, bat, globe and stadium; any other value falls back to the ball
        // icon.
        switch (type) {
            case 1:
                iconItem = ballImg;
                break;
            case 2:
                iconItem = batImg;
                break;
            case 3:
                iconItem = globeImg;
                break;
            case 4:
                iconItem = stadiumImg;
                break;
            default:
                iconItem = ballImg;
                break;
        }
        return iconItem;
    }

    Vector3 getItemTypePosition(GameObject obj) {
        // Matching is on exact object names, and any name other than ball, bat or globe goes to
        // the stadium icon.
        if (obj.name == "ball") {
            return ballImg.transform.position;
        } else if (obj.name == "bat") {
            return batImg.transform.position;
        } else if (obj.name == "globe") {
            return globeImg.transform.position;
        } else {
            return stadiumImg.transform.position;
        }
    }
}
