/*
 * Tests the shop and its inbox. It covers pages switched by tabs, the badge and notification
 * raised by a free timed offer, and rewards landing in the inbox and being taken into the
 * inventory. It also covers partial takes when the inventory is full, pack entries, logging of
 * unknown entries, and ResourceManager's loading, caching and missing-path messages.
 */
using System;
using System.Linq;
using Assets.Scripts.MVVM.Contexts;
using Assets.Scripts.Notifications;
using Assets.Scripts.RandomGift;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using Velnotia;
using Velnotia.Core.AppModel;
using Velnotia.Notifications;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Shop;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// The row spawned in the inbox list for a reward; each test here puts a single reward in the
    /// inbox.
    /// </summary>
    const string Inbox = "Canvas/Shop/InboxPage/List/InboxItem(Clone)";

    static string Text(string path)
    {
        return Get<TextMeshProUGUI>(path).text;
    }

    [Fact]
    public void ShopOpensOnOnePage()
    {
        Run("call Shop Open Inbox");
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/Shop").alpha);
        var inbox = Get<CanvasGroup>("Canvas/Shop/InboxPage");
        var best = Get<CanvasGroup>("Canvas/Shop/BestPage");
        // An open page is visible, interactable and blocks raycasts, while a hidden page has all
        // three off so it can't catch clicks.
        Assert.True(inbox.alpha == 1f && inbox.interactable && inbox.blocksRaycasts);
        Assert.True(best.alpha == 0f && !best.interactable && !best.blocksRaycasts);

        Run("click Canvas/Shop/Tabs/Best");
        Assert.Equal(0f, Get<CanvasGroup>("Canvas/Shop/InboxPage").alpha);
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/Shop/BestPage").alpha);
    }

    [Fact]
    public void FreeOfferRaisesTheBadgeAndANotificationThatOpensTheShop()
    {
        Host.Run(0.2f);
        Assert.False(Program.Find("Canvas/Shop/Tabs/Best/Badge").activeSelf);
        // Backdating the offer's start by a minute makes the free offer ready on the next tick.
        LocalStorage.SetLong("timedVideoOfferStartTime", DateTime.Now.AddMinutes(-1).Ticks);
        Host.Run(0.1f);

        Assert.True(Program.Find("Canvas/Shop/Tabs/Best/Badge").activeSelf);
        Assert.Equal("1", Text("Canvas/Shop/Tabs/Best/Badge"));
        var notification = (NotificationContext)Program.Contexts["Notification"];
        Assert.Equal("FreeChestReadyKey", notification.TextKey);
        Assert.Equal("chest", notification.Icon.name);
        // The notification's action opens the shop on the Best page.
        Run("call Notification ButtonActionCmd");
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/Shop").alpha);
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/Shop/BestPage").alpha);
    }

    [Fact]
    public void ClaimedRewardIsTakenFromTheInboxIntoTheInventory()
    {
        // The daily reward is up after 2.1 s. Claiming it sends 50 wood to the inbox, and a short
        // tick lets the row appear.
        Host.Run(2.1f);
        Run("call DailyReward ClaimCmd");
        Host.Run(0.1f);
        Assert.False(Program.Find("Canvas/Shop/InboxPage/EmptyLabel").activeSelf);
        Assert.Equal("wood", Get<UnityEngine.UI.Image>(Inbox + "/Icon").sprite.name);
        Assert.Equal("50", Text(Inbox + "/Count"));
        Assert.Equal("Logs for building and fire.", Text(Inbox + "/Description"));
        Assert.Equal("Take", Text(Inbox + "/Take/Label"));

        // The row's texts follow the current language as soon as it changes. English is restored
        // in finally so other tests keep it.
        LocalizationManager.CurrentLanguage = "Russian";
        try
        {
            Assert.Equal("Брёвна для стройки и костра.", Text(Inbox + "/Description"));
            Assert.Equal("Взять", Text(Inbox + "/Take/Label"));
        }
        finally
        {
            LocalizationManager.CurrentLanguage = "English";
        }

        Run("click " + Inbox + "/Take");
        Assert.Equal(50, MonoSingleton<InventoryController>.Instance.Items.Where(x => x.Name == "Wood").Sum(x => x.Count));
        // Taking everything removes the row and brings back the empty label.
        Assert.Empty(Program.Find("Canvas/Shop/InboxPage/List").transform);
        Assert.True(Program.Find("Canvas/Shop/InboxPage/EmptyLabel").activeSelf);
    }

    [Fact]
    public void FullInventoryKeepsTheRestInTheInbox()
    {
        Host.Run(0.1f);
        // 100 wood arrives through the gift event. The first take leaves 20 behind, so the
        // inventory took 80. A second take moves nothing, and over both takes the InventoryFull
        // Show trigger is recorded only once.
        RandomGiftContext.OnGetReward("Wood", 100);
        Host.Run(0.1f);
        Run("click " + Inbox + "/Take");
        Assert.Equal("20", Text(Inbox + "/Count"));
        Run("click " + Inbox + "/Take");
        Assert.Equal("20", Text(Inbox + "/Count"));
        Assert.Equal(new[] { "Show" }, Get<Animator>(Inbox + "/InventoryFull").Triggers);
    }

    [Fact]
    public void PackIsShownWithItsTitleAndOpen()
    {
        Host.Run(0.1f);
        RandomGiftContext.OnGetReward("StarterPack", 1);
        Host.Run(0.1f);
        Assert.Equal("Starter pack", Text(Inbox + "/Description"));
        Assert.Equal("Open", Text(Inbox + "/Take/Label"));
    }

    [Fact]
    public void TakingAnUnknownEntryIsLogged()
    {
        Host.Run(0.1f);
        Assert.Contains("unknown id 99", Output(() => ShopController.I.Take(new InboxItemDto { Id = 99, ItemName = "Rope", ItemCount = 1 })));
    }

    [Fact]
    public void ResourceManagerLoadsCachesAndLogsMissingPaths()
    {
        var resources = new ResourceManager();
        // LoadTextAsset takes the path as given, while LoadPrefab puts "Prefabs/" in front of the
        // name, as its missing-path message shows.
        Assert.True(resources.LoadScriptableObject<PackConfig>("PackConfig").IsPack("StarterPack"));
        Assert.Contains("StarterPack", resources.LoadTextAsset("Scriptables/PackConfig"));
        Assert.NotNull(resources.LoadPrefab<GameObject>("InboxItem").GetComponent<InboxItemView>());
        // With the second argument true, the same TextAsset comes back twice; without it, each
        // call gives a new one.
        Assert.Same(resources.Load<TextAsset>("ItemDatabase", true), resources.Load<TextAsset>("ItemDatabase", true));
        Assert.NotSame(resources.Load<TextAsset>("ItemDatabase"), resources.Load<TextAsset>("ItemDatabase"));

        var log = Output(() =>
        {
            // Each missing path gives null and writes its own log line instead of throwing.
            Assert.Null(resources.LoadScriptableObject<PackConfig>("Missing"));
            Assert.Null(resources.LoadTextAsset("Missing"));
            Assert.Null(resources.LoadPrefab<GameObject>("Missing"));
        });
        Assert.Contains("Scriptable object not found: Missing", log);
        Assert.Contains("Text asset not found: Missing", log);
        Assert.Contains("Failed to load resousrce Prefabs/Missing", log);
    }
}
