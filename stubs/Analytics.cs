// Stand-in for the analytics SDKs (TalkingData's TalkingDataGA, TDGA*, and Umeng): plain
// stand-ins that keep the events they are given, in Events, newest last.
using System.Collections.Generic;

public static class AnalyticsEvents
{
    public static readonly List<string> Events = new List<string>();
    internal static void Add(string e) { lock (Events) Events.Add(e); }
}

public enum AccountType { ANONYMOUS, REGISTERED }
public enum Gender { UNKNOWN, MALE, FEMALE }

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { AnalyticsEvents.Add("OnStart " + appId + " " + channelId); }
    public static void OnEnd() { AnalyticsEvents.Add("OnEnd"); }
    /// <summary>
    /// Only the event name is kept; the values are dropped, while the SDK sends them with the
    /// event.
    /// </summary>
    public static void OnEvent(string name, Dictionary<string, object> values) { AnalyticsEvents.Add("OnEvent " + name); }
}

public class TDGAAccount
{
    public string accountId;
    public static TDGAAccount SetAccount(string accountId) { AnalyticsEvents.Add("SetAccount " + accountId); return new TDGAAccount { accountId = accountId }; }
    public void SetAccountName(string name) { AnalyticsEvents.Add("SetAccountName " + name); }
    public void SetAccountType(AccountType type) { AnalyticsEvents.Add("SetAccountType " + type); }
    public void SetLevel(int level) { AnalyticsEvents.Add("SetLevel " + level); }
    public void SetGender(Gender gender) { AnalyticsEvents.Add("SetGender " + gender); }
}

public static class TDGAMission
{
    public static void OnBegin(string mission) { AnalyticsEvents.Add("Mission.OnBegin " + mission); }
    public static void OnCompleted(string mission) { AnalyticsEvents.Add("Mission.OnCompleted " + mission); }
    public static void OnFailed(string mission, string cause) { AnalyticsEvents.Add("Mission.OnFailed " + mission + " " + cause); }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int number, double price) { AnalyticsEvents.Add("Item.OnPurchase " + item + " " + number); }
    public static void OnUse(string item, int number) { AnalyticsEvents.Add("Item.OnUse " + item + " " + number); }
}

public static class TDGAVirtualCurrency
{
    /// <summary>
    /// Only the two ids are kept; the amounts, currency and pay type are ignored.
    /// </summary>
    public static void OnChargeRequest(string orderId, string iapId, double amount, string currency, double virtualAmount, string payType)
    {
        AnalyticsEvents.Add("ChargeRequest " + orderId + " " + iapId);
    }
    public static void OnChargeSuccess(string orderId) { AnalyticsEvents.Add("ChargeSuccess " + orderId); }
    public static void OnReward(double amount, string reason) { AnalyticsEvents.Add("Reward " + amount + " " + reason); }
}

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { AnalyticsEvents.Add("Umeng.Start " + appKey + " " + channelId); }
    }
}
