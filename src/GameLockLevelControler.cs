/*
 * Holds a lock's needed level and stars, copies needLevel into SpritePosZ, and each frame shows
 * stars as jxsl/needStar, such as 12/30.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CoreUtils.Collections;
using SimpleJSON;
using LitJson;

public class GameLockLevelControler : MonoBehaviour
{
	public UIAnimationShowButton mUIControler;
	public int needLevel;
	public int hasLevel;

	public int needStar;

	public UILabel needNumbers;

	public int SpritePosZ;

	void Start()
	{
		SpritePosZ = needLevel;
	}

	void Update ()
	{
		needNumbers.text = GlobalGameDate.jxsl + "/" + needStar;
	}

}
