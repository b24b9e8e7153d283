/*
 * Holds one game log entry: type, inning label, text and detail strings, out count, points and an
 * attention flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLog {

    public int type { get; set; }
    public string inning { get; set; }
    public string log { get; set; }//文字列データ
    public string detail { get; set; }//文字列データ
    public int outCount { get; set; }
    public int point { get; set; }
    public bool attention { get; set; }
    
    //コンストラクタ
    public GameLog()
    {
    }
}
