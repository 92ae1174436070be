/*
 * Checks persistence through GlobalGameDate: values written by the Save methods come back after
 * PlayerPrefs.Reload and ReadDate, and the name filter loaded by GetFilterSpecialConfig refuses
 * two names and lets a third through.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void WhatTheSaveMethodsKeepReadsBackAfterARestart()
    {
        Fresh.Start();
        GlobalGameDate.ReadDate();
        GlobalGameDate.Gold = 321;
        GlobalGameDate.array_GoodsCount[2] = 7;
        GlobalGameDate.PlayerName = "勇士";
        GlobalGameDate.eoa = false;
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();
        GlobalGameDate.SavePlayer();
        GlobalGameDate.SaveGameSetting();

        PlayerPrefs.Reload();
        // Each value is changed to differ from what was saved, so the checks below only pass if
        // ReadDate restores them from PlayerPrefs.
        GlobalGameDate.Gold = 0;
        GlobalGameDate.array_GoodsCount[2] = 0;
        GlobalGameDate.PlayerName = "";
        GlobalGameDate.eoa = true;
        GlobalGameDate.ReadDate();

        Assert.Equal(321, (int)GlobalGameDate.Gold);
        Assert.Equal(7, (int)GlobalGameDate.array_GoodsCount[2]);
        Assert.Equal("勇士", (string)GlobalGameDate.PlayerName);
        Assert.False(GlobalGameDate.eoa);
    }

    [Fact]
    public void ANameHoldingAFilteredWordIsRefusedAndAnotherIsLetThrough()
    {
        GlobalGameDate.GetFilterSpecialConfig("armour");
        Assert.True(GlobalGameDate.CheckFilterSpecialConfig("我是管理员"));
        Assert.True(GlobalGameDate.CheckFilterSpecialConfig("SuperAdmin"));
        Assert.False(GlobalGameDate.CheckFilterSpecialConfig("方块勇士"));
    }
}
