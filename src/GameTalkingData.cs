/*
 * Wraps TalkingData analytics, plus a Umeng start call, behind a lazily created singleton. Its
 * methods forward only while isUseCustudy is set. Event parameters pass through one shared
 * dictionary: the OnEvent overloads clear it, fill it and call the single-argument OnEvent, which
 * sends it and clears it again. The account setters do nothing until SetAccount has stored a
 * non-null account.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameTalkingData
{
	private const string iOSAppId = "YOUR_TALKINGDATA_IOS_APP_ID";
	private const string androidAppId = "YOUR_TALKINGDATA_ANDROID_APP_ID";
		
	private static GameTalkingData _instance;
	
	private TDGAAccount account;
	/// <summary>
	/// 使用talkingdata client service
	/// </summary>
	static bool isUseCustudy = true;
	
	
    /// <summary>
    /// 使用umeng的服务
    /// </summary>
    static bool isUseCustudyUmeng = true;
	
	/// <summary>
	/// appId
	/// </summary>
	static string APPID = iOSAppId;
	static string UMengURL = "YOUR_UMENG_APP_KEY";
	
	/// <summary>
	/// Created on the first call and kept in the static field for every later call.
	/// </summary>
	public static GameTalkingData getInstance()
	{
		if( _instance == null)
		{
			_instance = new GameTalkingData();
		}
		return _instance;
	}
	
	/// <summary>
	/// If use talkingdata mtaasdk plugin, please use this function.
	/// </summary>
	public void OnStart()
	{
		if( isUseCustudy)
		{
			// Both services receive the same channel id, read from the application metadata key
			// "TD_CHANNELID".
			TalkingDataGA.OnStart( APPID,MiPayControler.instence.getApplicationMetaData("TD_CHANNELID"));
		}
		
		if( isUseCustudyUmeng)
		{
			Umeng.Analytics.StartWithAppKeyAndChannelId (UMengURL ,MiPayControler.instence.getApplicationMetaData("TD_CHANNELID"));
		}
	}
	/// <summary>
	/// If use talkingdata mtaasdk plugin, please use this function.
	/// </summary>
	public void OnEnd()
	{
		if( isUseCustudy)
		{
			TalkingDataGA.OnEnd();
		}
	}
	/// <summary>
	/// Shared by AddDic and the OnEvent overloads. Entries added with AddDic are sent with the next
	/// single-argument OnEvent and then cleared by it.
	/// </summary>
	private Dictionary<string,System.Object> dic = new Dictionary<string,object>();
	
	public void AddDic(string id,System.Object holder)
	{
		// Dictionary.Add throws if the id is already present, so each key can be added only once
		// per event.
		dic.Add(id,holder);
	}
	
	public void OnEvent(string onEventName)
	{
		if( isUseCustudy)
			TalkingDataGA.OnEvent(onEventName,dic);
		
		// Cleared even when sending is off, so parameters never carry over to the next event.
		dic.Clear();
	}
	
	public void OnEvent(string onEventName,string idName,System.Object idHolder)
	{
		// Clearing first drops anything queued through AddDic; repeated names among the pairs make
		// Add throw.
		dic.Clear();
		dic.Add(idName,idHolder);
		OnEvent(onEventName);
	}
	public void OnEvent(string onEventName,string idName1,System.Object idHolder1,string idName2,System.Object idHolder2)
	{
		dic.Clear();
		dic.Add(idName1,idHolder1);
		dic.Add(idName2,idHolder2);
		OnEvent(onEventName);
	}
	
	public void OnEvent(string onEventName,string idName1,System.Object idHolder1,string idName2,System.Object idHolder2,string idName3,System.Object idHolder3)
	{
		dic.Clear();
		dic.Add(idName1,idHolder1);
		dic.Add(idName2,idHolder2);
		dic.Add(idName3,idHolder3);
		OnEvent(onEventName);
	}
	
	/// <summary>
	/// Sets the account.
	/// </summary>
	/// <param name="accountId">Account.</param>
	public void SetAccount(string accountId)
	{
		if( isUseCustudy)
		{
			// The returned account is kept for the setters below; a null result leaves them as
			// no-ops.
			account = TDGAAccount.SetAccount(accountId);
			Debug.Log("SetAccount:" + accountId);
			if( account != null)
			{
				Debug.Log("account ok");
			}
		}
	}
	
	public void SetAccountName(string accountName)
	{
		if( isUseCustudy && account != null)
		{
			account.SetAccountName(accountName);
			Debug.Log("SetAccountName:" + accountName);
		}
	}
	
	public void SetAccountType(AccountType accountType)
	{
		if( isUseCustudy && account != null)
		{
			account.SetAccountType(accountType);
		}
	}
	
	public void SetLevel(int level)
	{
		if( isUseCustudy && account != null)
		{
			account.SetLevel(level);
		}
	}
	
	public void SetGender(Gender gender)
	{
		if( isUseCustudy && account != null)
		{
			account.SetGender(gender);
		}
	}
	
	public void OnPurchase(string item,int itemNumber,double priceInVirtualCurrency)
	{
		if( isUseCustudy)
		{
			TDGAItem.OnPurchase(item,itemNumber,priceInVirtualCurrency);
		}
	}
	
	public void OnUse(string item,int itemNumber)
	{
		if( isUseCustudy)
		{
			TDGAItem.OnUse(item,itemNumber);
		}
	}
	
	public void OnBegin(string missionId)
	{
		if( isUseCustudy)
		{
			TDGAMission.OnBegin(missionId);
		}
	}
	
	public void OnCompleted(string missionId)
	{
		if( isUseCustudy)
		{
			TDGAMission.OnCompleted(missionId);
		}
	}
	
	public void OnFailed(string missionId,string failedCause)
	{
		if( isUseCustudy)
		{
			Debug.Log("OnFailed missionId:" + missionId + " failedCause:" + failedCause);
			TDGAMission.OnFailed(missionId,failedCause);
		}
	}
	
	public void OnChargeRequest(string orderId,string iapId,double currencyAmount,string currencyType,double virtualCurrencyAmount,string paymentType)
	{
		if( isUseCustudy)
		{
			TDGAVirtualCurrency.OnChargeRequest(orderId,iapId,currencyAmount,currencyType,virtualCurrencyAmount,paymentType);
		}
	}
	
	public void OnChargeSuccess(string orderId)
	{
		if( isUseCustudy)
		{
			TDGAVirtualCurrency.OnChargeSuccess(orderId);
		}
	}
	
	public void OnReward(double virtualCurrencyAmount,string reason)
	{
		if( isUseCustudy)
		{
			TDGAVirtualCurrency.OnReward(virtualCurrencyAmount,reason);
		}
	}
	
}
