/*
 * Fills the nine shared item slots in Manager.itemArray over time, where 0 marks an empty slot.
 * Slots fill every 8 seconds, or every 5 when the itemTime pref is 1. lastTimeCheck at launch and
 * lastPauseCheck on resume turn the seconds since "lasttime" into one item per whole interval
 * until the slots are full. They carry the leftover time into the generateItemByTime coroutine,
 * which then adds items at each interval through manager.prepareItems. generatePosition picks a
 * random empty slot, and getItemType rolls the item type with odds set by manager.policyType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour{
    public Manager manager;     //親クラスのオブジェクトへの参照

    private int generateItemInterval = 8;     //アイテム生成間隔(秒)
    /// <summary>
    /// Seconds already used toward the next item; the coroutine's first wait is shortened by this
    /// amount.
    /// </summary>
    private int remainder;      //時間経過の余り(秒)
    /// <summary>
    /// Set at the end of lastTimeCheck, so lastPauseCheck does nothing until the launch check has
    /// run.
    /// </summary>
    private bool awakeFlg;      //Awake()が走った判別のフラグ

    string itemArrayKey = "itemArray";   //プレイヤーが登録するアイテムのキー

    void Awake() {
        Debug.Log("ItemManager:Awake");

        if (myPrefs.GetInt("itemTime", 0) == 1) {
            generateItemInterval = 5;
        }
    }

    void Start () {
    }

    IEnumerator generateItemByTime() {
        // Example: with an interval of 8 and remainder 4 the first wait is 4 seconds; remainder is
        // then cleared so later waits are the full interval.
        int interval = generateItemInterval - remainder;
        remainder = 0;
        Debug.Log("初回待機時間：" + interval + "秒");
        yield return new WaitForSeconds(interval);
        while (true) {
            int pos = generatePosition();
            if (pos != -1) {
                Debug.Log("コルーチンの生成");
                manager.prepareItems(pos, 0);
            }
            interval = generateItemInterval;
            yield return new WaitForSeconds(interval);
        }
    }

    //---最後に起動した時刻から待機時間を求める
    public void lastTimeCheck() {
        //---最後に起動した時刻を取得
        string lastTime = PlayerPrefs.GetString("lasttime");
        int span = Common.getSpan(lastTime);

        Debug.Log("待機時間：" + span + "秒");
        remainder = span;
        // Example with an interval of 8 and a span of 20: an item is added at i=20 and at i=12,
        // the loop stops at i=4, remainder ends at 12 and is cut to 4 below, so the coroutine
        // first waits 4 seconds. A span of 8 or less adds nothing.
        for(int i = span; i > generateItemInterval; i -= generateItemInterval) {
            remainder = i;
            if (isItemMax()) {  //アイテムがいっぱいの場合は終了
                Debug.Log("Max Item");
                break;
            } else {
                int pos = generatePosition();
                if (pos != -1) {
                    Debug.Log("待機中の生成");
                    Manager.itemArray[pos] = getItemType();
                }
            }
        }

        if(remainder > generateItemInterval) {
            remainder = remainder - generateItemInterval;
        }

        //---時間経過的にアイテムを生成させる
        Debug.Log("余り時間：" + remainder + "秒");
        StartCoroutine("generateItemByTime");
        awakeFlg = true;
    }

    public void lastPauseCheck() {
        //---Awake()が走ってなければreturnする
        if(awakeFlg == false) {
            return;
        }

        // Stopped before the catch-up so that only one generation coroutine runs after the
        // restart.
        StopCoroutine("generateItemByTime");

        string lastTime = PlayerPrefs.GetString("lasttime");
        Debug.Log("ラスト時間：" + lastTime);
        int span = Common.getSpan(lastTime);

        Debug.Log("待機時間：" + span + "秒");
        remainder = span;
        for (int i = span; i > generateItemInterval; i -= generateItemInterval) {
            remainder = i;
            if (isItemMax()) {  //アイテムがいっぱいの場合は終了
                Debug.Log("Max Item");
                break;
            } else {
                int pos = generatePosition();
                if (pos != -1) {
                    Debug.Log("待機中の生成");
                    Manager.itemArray[pos] = getItemType();
                }
            }
        }

        if (remainder > generateItemInterval) {
            remainder = remainder - generateItemInterval;
        }

        StartCoroutine("generateItemByTime");
    }

    //---アイテムがすべていっぱいならtrue(最後の時間チェック用に作成)
    bool isItemMax() {
        // Loads the slots from PlayerPrefsX under itemArrayKey if no scene has set them yet.
        if(Manager.itemArray == null) {
            Manager.itemArray = PlayerPrefsX.GetIntArray(itemArrayKey, 0, 9);
        }

        foreach (int item in Manager.itemArray) {
            if(item == 0) {
                return false;
            }
        }

        return true;
    }

    //---アイテムの候補を生成
    public int generatePosition() {

        List<int> randomPosition = new List<int>();

        for(int j = 0; j < 9; j++) {
            // A slot is free when its value is 0 and, if a Manager is attached, its prefab holder
            // has no children. Without a Manager only the array is checked. At least 9 entries are
            // expected.
            if(Manager.itemArray[j] == 0 && manager == null) {
                randomPosition.Add(j);
            }else if (Manager.itemArray[j] == 0 && manager.itemPrefabs[j].transform.childCount == 0) {
                randomPosition.Add(j);
            } 
        }

        //---空きがない時は-1を返す
        if (randomPosition.Count == 0) {
            return -1;
        }

        // Every free slot is equally likely to be picked.
        int listRandom = UnityEngine.Random.Range(0, randomPosition.Count);
        return randomPosition[listRandom];
    }

    //---設置可能なアイテム座標とアイテムの種類を返す
    public int getItemType() {

        int ballValue = 74;
        int batValue = 49;
        int globeValue = 24;

        switch (manager.policyType) {
            case 5: //バランス重視
                break;
            case 6: //攻撃重視
                ballValue = 84;
                batValue = 34;
                globeValue = 19;
                break;
            case 7: //守備重視
                ballValue = 69;
                batValue = 54;
                globeValue = 19;
                break;
            case 8: //野球を楽しもう
                ballValue = 79;
                batValue = 59;
                globeValue = 39;
                break;
        }

        // Range gives 0 to 99. By default each type wins 25 of the 100 values: 75–99 gives 1,
        // 50–74 gives 2, 25–49 gives 3 and 0–24 gives 4. Under policy 6 the split is 15/50/15/20,
        // under 7 it is 30/15/35/20, and under 8 it is 20/20/20/40.
        int random = UnityEngine.Random.Range(0, 100);

        if (random > ballValue) {
            return 1;
        } else if (random > batValue) {
            return 2;
        } else if (random > globeValue) {
            return 3;
        } else {
            return 4;
        }
    }
}
