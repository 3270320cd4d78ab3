/*
 * Checks small pieces of the game inside a freshly built scene: the notification queue, a dev-mode
 * flag, recipe text, a toggle button's scale, the ad log line and the progress bar. Host.Run
 * advances simulated time, so each timed assertion reads the state a set number of seconds later.
 */
using System.Collections.Generic;
using Assets.Scripts.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Velnotia;
using Velnotia.Ads;
using Velnotia.Core.Ads;
using Velnotia.UI;
using Xunit;

public class CoreTests : SceneTest
{
    [Fact]
    public void NotificationsShowOneAtATimeAndRunTheirAction()
    {
        var context = (NotificationContext)Program.Contexts["Notification"];
        var done = new List<string>();
        // The tester's notification shows first and the second one waits behind it. At 4.1 s the
        // first has hidden and the next isn't up yet, and by 4.6 s the queued one is showing with
        // its action button and no icon.
        Run("call NotificationTester ScheduleTestNotif");
        context.ShowNotification("SecondKey", null, "OpenInteractKey", () => done.Add("action"));
        Assert.Equal("TestNotificationKey", context.TextKey);

        Host.Run(4.1f);
        Assert.False(context.IsVisible);
        Assert.Equal("TestNotificationKey", context.TextKey);

        Host.Run(0.5f);
        Assert.True(context.IsVisible && context.HasAction && context.IconVisible == false);
        Assert.Equal("SecondKey", context.TextKey);
        context.ButtonActionCmd();
        Assert.Equal(new[] { "action" }, done);

        Host.Run(4.6f);
        Assert.False(context.IsEnabled);
    }

    [Fact]
    public void DevModeFeaturesComeFromTheSettingsAsset()
    {
        Assert.False(DevModeController.IsFeatureEnabled(DevModeFeature.SkipTutorial));
    }

    [Fact]
    public void RecipeItemReadsAsAmountInputAndOutput()
    {
        Assert.Equal("3x Wood -> Plank", new RecipeItem("Wood", "Plank", null, null, 3).ToString());
    }

    [Fact]
    public void ToggleButtonFlipsItsScaleOnEachPress()
    {
        var toggle = Program.Find("Canvas/HUD/Toggle").transform;
        Run("click Canvas/HUD/Toggle");
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), toggle.localScale);
        // A click flips the scale to 0.9, and a separate press and release flips it back to one.
        Run("press Toggle");
        Run("release Toggle");
        Assert.Equal(Vector3.one, toggle.localScale);
    }

    [Fact]
    public void InterstitialReachesTheAdNetwork()
    {
        Assert.Contains("[Ads] interstitial RandomGift", Output(() => AdsManager.ShowInterstitial(AdTags.RandomGift)));
    }

    ProgressBar NewProgressBar()
    {
        // The private _progress Image is set before the bar is activated, so the bar already has
        // its fill when it becomes active.
        var bar = Program.Make("ProgressBar", null, typeof(ProgressBar)).GetComponent<ProgressBar>();
        Program.Set(bar, "_progress", Program.Make("Fill", bar.transform, typeof(Image)).GetComponent<Image>());
        bar.gameObject.SetActive(true);
        return bar;
    }

    [Fact]
    public void ProgressBarFillsOverItsTimeThenCallsBack()
    {
        var bar = NewProgressBar();
        var fill = bar.GetComponentInChildren<Image>();
        var filled = 0;
        bar.Init(1.5f, 2f, () => filled++);
        Assert.Equal(1f, fill.fillAmount);
        // Only the second Init takes effect. One second after StartFill the fill is about (0.5 +
        // 1) / 2 = 0.75 and no callback has run; 1.1 s later the bar is full and the callback has
        // run exactly once.
        bar.Init(0.5f, 2f, () => filled++);

        bar.StartFill();
        Host.Run(1f);
        Assert.InRange(fill.fillAmount, 0.7f, 0.8f);
        Assert.Equal(0, filled);
        Host.Run(1.1f);
        Assert.InRange(fill.fillAmount, 0.99f, 1.01f);
        Assert.Equal(1, filled);
    }

    [Fact]
    public void StoppedProgressBarNeverCallsBack()
    {
        var bar = NewProgressBar();
        var filled = false;
        bar.Init(0f, 1f, () => filled = true);
        bar.StartFill();
        Host.Run(0.5f);
        bar.StopFill();
        Host.Run(1f);
        Assert.False(filled);
    }
}
