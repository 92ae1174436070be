/*
 * Holds one wheel slot's reward id, draw weight and amount; GetRandOK is true when a 0 to 9999
 * roll is at most mAdd.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CoreUtils.Collections;
using SimpleJSON;
using LitJson;

public class GameLotteryItem : MonoBehaviour
{
	public int mIDS;
	public int mAdd;
	public int mAddValue;

	void Start ()
	{
	}

	public bool GetRandOK()
	{
		if (UnityEngine.Random.Range (0, 10000) <= mAdd)
			return true;

		return false;
	}

	void Update ()
	{
	}
}
