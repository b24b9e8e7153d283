/*
 * The static fields keep their settings across scenes. Only 9 and 10 touch individual, so that
 * field must be set wherever those buttons exist.
 */
using UnityEngine;

/// <summary>
/// 個人成績の表示条件（ソート・通算/シーズン・投手/打者）。OnClickの番号で切り替える。
/// 個人成績画面では通算/シーズンの変更で同じ選手の成績を表示し直す。
/// </summary>
public class TeamBtn : MonoBehaviour {
	public static int sortType = 0;
	public static bool pithcerIndividual = false;
	public static bool careerFlg = true;
	public Individual individual;	//個人成績画面のみ

	/// <summary>0～8:ソート 9:通算 10:シーズン 11:打者 12:投手</summary>
	public void OnClick(int type){
		if(type <= 8){
			sortType = type;
		}else if(type <= 10){
			careerFlg = (type == 9);
			individual.controlBtn(type - 9);
			individual.changeCareerRecord(careerFlg);
		}else{
			pithcerIndividual = (type == 12);
		}
	}
}
