/*
 * Tests the daily reward and the random gift in a fresh scene. Grants are recorded by subscribing
 * to the two static reward events only while a command runs. Values written to LocalStorage before
 * Host.Run set up earlier claims. The daily window opens about two seconds in, the gift falls at
 * sixty seconds, and both close on timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.MVVM.Contexts;
using Assets.Scripts.RandomGift;
using UnityEngine;
using Velnotia.Core.AppModel;
using Velnotia.Storage;
using Xunit;

public class RewardTests : SceneTest
{
    readonly List<string> _rewards = new List<string>();

    void Reward(string id, int count)
    {
        _rewards.Add(id + " " + count);
    }

    DailyRewardContext Daily
    {
        get { return (DailyRewardContext)Program.Contexts["DailyReward"]; }
    }

    RandomGiftContext Gift
    {
        get { return (RandomGiftContext)Program.Contexts["RandomGift"]; }
    }

    /// <summary>Runs the action with this test's hands on the reward events.</summary>
    void Catching(Action action)
    {
        // The handlers are removed in finally so the static events never call into this test
        // instance after it ends.
        DailyRewardContext.OnDailyRewardClaimed += Reward;
        RandomGiftContext.OnGetReward += Reward;
        try
        {
            action();
        }
        finally
        {
            DailyRewardContext.OnDailyRewardClaimed -= Reward;
            RandomGiftContext.OnGetReward -= Reward;
        }
    }

    [Fact]
    public void DailyRewardOpensOnANewSaveAndIsClaimedOnce()
    {
        Host.Run(1.9f);
        Assert.False(Daily.IsOpened);
        Host.Run(0.2f);
        Assert.True(Daily.IsOpened && Daily.RewardItems[0].IsCurrent);

        Catching(() =>
        {
            // The second claim grants nothing more, and the stored index becomes day 0.
            Daily.ClaimCmd();
            Daily.ClaimCmd();
        });
        Assert.Equal(new[] { "Wood 50" }, _rewards);
        Assert.Equal(0, LocalStorage.GetInt("lastDailyIndex", -1));
        Host.Run(2.6f);
        Assert.False(Daily.IsOpened || Daily.IsEnabled);
    }

    /// <summary>
    /// The rows are: 30 hours after day 2 the streak goes on to day 3; 50 hours resets it to day 0;
    /// 30 hours after day 6 starts over at 0; 5 hours is too soon, so the window stays shut and no
    /// day is current.
    /// </summary>
    [Theory]
    [InlineData(30, 2, 3)]
    [InlineData(50, 2, 0)]
    [InlineData(30, 6, 0)]
    [InlineData(5, 2, -1)]
    public void DailyStreakGoesOnResetsOrWaits(int hoursAgo, int lastIndex, int expectedDay)
    {
        LocalStorage.SetLong("lastDailyRewardClaimTime", DateTime.Now.AddHours(-hoursAgo).Ticks);
        LocalStorage.SetInt("lastDailyIndex", lastIndex);
        Host.Run(2.1f);

        Assert.Equal(expectedDay >= 0, Daily.IsOpened);
        Assert.Equal(expectedDay, Daily.RewardItems.ToList().FindIndex(item => item.IsCurrent));
        // Days before the current one count as claimed, and Math.Max keeps the expected count at 0
        // when no day is current.
        Assert.Equal(Math.Max(expectedDay, 0), Daily.RewardItems.Count(item => item.IsClaimed));
    }

    [Fact]
    public void DailyRewardWaitsForTheTutorial()
    {
        // The flag only has to hold while the scene is built. It is reset in finally so that later
        // tests don't inherit it.
        Host.Clear();
        RpgData.ShowTutorial = true;
        try
        {
            Program.BuildScene();
        }
        finally
        {
            RpgData.ShowTutorial = false;
        }
        Host.Run(3f);
        Assert.False(Daily.IsOpened);
    }

    [Fact]
    public void DoubleRewardNeedsAVideo()
    {
        Host.Run(2.1f);
        // With VELNOTIA_NO_VIDEO set, the video fails, so doubling shows an error that clears
        // within 2.6 s and grants nothing. With the variable cleared, the grant doubles to 100
        // wood.
        Environment.SetEnvironmentVariable("VELNOTIA_NO_VIDEO", "1");
        Catching(Daily.DoubleCmd);
        Assert.True(Daily.ShowError);
        Assert.Empty(_rewards);
        Host.Run(2.6f);
        Assert.False(Daily.ShowError);

        Environment.SetEnvironmentVariable("VELNOTIA_NO_VIDEO", null);
        Catching(Daily.DoubleCmd);
        Assert.Equal(new[] { "Wood 100" }, _rewards);
        Assert.Equal("x100", Daily.RewardItems[0].Count);
    }

    [Fact]
    public void GiftFallsWithThreeConsecutiveItemsAndFallsAwayUnclicked()
    {
        Host.Run(59.9f);
        Assert.False(Gift.IsGiftFalling);
        Host.Run(0.2f);
        Assert.True(Gift.IsGiftFalling && Gift.IsEnabled);

        var items = Resources.Load<RandomGiftData>("RandomGiftData").Items.Select(item => item.Id).ToList();
        var first = items.IndexOf(Gift.RewardItems[0].Id);
        // The three items are consecutive in RandomGiftData and wrap past the end. For example,
        // with five items and the first at index 3, they are at 3, 4 and 0.
        Assert.Equal(Enumerable.Range(first, 3).Select(i => items[i % items.Count]), Gift.RewardItems.Select(item => item.Id));

        Host.Run(5.1f);
        Assert.False(Gift.IsGiftFalling || Gift.IsEnabled);
    }

    [Fact]
    public void OpenedGiftGrantsOneOfItsItems()
    {
        Gift.ShowGift();
        Gift.GiftClickCommand();
        Assert.True(Gift.IsOpened && !Gift.IsGiftFalling);

        Catching(Gift.OpenGiftCmd);
        Assert.Contains(_rewards.Single(), Gift.RewardItems.Select(item => item.Id + " " + item.IntCount));
        Host.Run(0.6f);
        Assert.False(Gift.IsOpened || Gift.IsEnabled);
    }

    [Fact]
    public void FailedGiftVideoShowsTheErrorForThreeSeconds()
    {
        Gift.ShowGift();
        Gift.GiftClickCommand();
        Environment.SetEnvironmentVariable("VELNOTIA_NO_VIDEO", "1");
        Catching(Gift.OpenGiftCmd);
        Assert.True(Gift.IsError && Gift.IsOpened);
        Assert.Empty(_rewards);
        Host.Run(3.1f);
        Assert.False(Gift.IsError);
    }

    [Fact]
    public void GiftCountdownGoesOnAfterARestart()
    {
        // Forty of the sixty seconds pass before quitting. The rebuilt scene drops the gift
        // between 19.8 s and 20.2 s, so the elapsed time carries across the restart.
        Host.Run(40f);
        Program.Quit();
        Host.Clear();
        Program.BuildScene();
        Host.Run(19.8f);
        Assert.False(Gift.IsGiftFalling);
        Host.Run(0.4f);
        Assert.True(Gift.IsGiftFalling);
    }
}
