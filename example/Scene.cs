// The scene that Unity would load, built in code: its objects and components with their serialized
// fields, the prefabs, and the contexts that DataBind's holders would create.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.MVVM.Contexts;
using Assets.Scripts.Notifications;
using Assets.Scripts.RandomGift;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia;
using UltimateSurvival;
using UltimateSurvival.Building;
using Velnotia.SaveStateSystem;
using Velnotia.Shop;
using Velnotia.UI;
using Velnotia.UI.Shop;
using Velnotia.UI.Shop.Offers;

public static partial class Program
{
    /// <summary>A new object; a root stays inactive until the scene is loaded, so Awake sees its fields set.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // A root is made inactive before its components are added, so their Awake waits until
        // BuildScene activates the roots after Set has filled their fields; a child sits under its
        // parent and waits with it.
        var go = new GameObject(name);
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>A serialized field, as the scene file holds it.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        // Walks up the base classes until one declares the field, since a base's private field is
        // not found from a derived type; a name that no class declares ends in an exception. The
        // target is returned so that calls chain.
        var type = target.GetType();
        while (type.GetField(field, Members | BindingFlags.DeclaredOnly) == null) type = type.BaseType;
        type.GetField(field, Members | BindingFlags.DeclaredOnly).SetValue(target, value);
        return target;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        // A named child of parent with one component T, returned for chaining into Set.
        return Make(name, parent.transform, typeof(T)).GetComponent<T>();
    }

    /// <summary>A window or page that the scene holds closed: hidden by its CanvasGroup.</summary>
    static GameObject Hidden(GameObject go)
    {
        // Needs a CanvasGroup on the object: alpha 0 hides it, and with interaction and raycasts
        // off it takes no clicks.
        var canvasGroup = go.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
        canvasGroup.interactable = canvasGroup.blocksRaycasts = false;
        return go;
    }

    static GameObject InboxItemPrefab()
    {
        // Registered as the asset Prefabs/InboxItem; its view's fields point at the children made
        // below.
        var item = new GameObject("InboxItem");
        Host.AddAsset("Prefabs/InboxItem", item);
        var view = item.AddComponent<InboxItemView>();
        Set(view, "_icon", Add<Image>("Icon", item));
        Set(view, "_count", Add<TextMeshProUGUI>("Count", item));
        Set(view, "_description", Add<TextMeshProUGUI>("Description", item));
        Set(view, "_inventoryFull", Make("InventoryFull", item.transform, typeof(Animator)));
        var take = Add<Button>("Take", item);
        Set(view, "_button", take);
        Set(view, "_buttonLocalize", Make("Label", take.transform, typeof(TextMeshProUGUI), typeof(Localize)).GetComponent<Localize>());
        return item;
    }

    static void BuildShop(GameObject canvas)
    {
        Make("ShopController", null, typeof(ShopController));
        var shop = Hidden(Make("Shop", canvas.transform, typeof(ShopUIController), typeof(CanvasGroup)));
        var tabs = Make("Tabs", shop.transform);
        // Tab and page names come from the enum, Best and Inbox, so the Finds below rely on
        // BestPage and InboxPage; each tab's listener captures its own category.
        foreach (var category in new[] { ShopCategory.Best, ShopCategory.Inbox })
        {
            var tab = Make(category.ToString(), tabs.transform, typeof(Button), typeof(NavigationCategoryItem));
            tab.GetComponent<Button>().onClick.AddListener(() => ShopUIController.I.Open(category));
            var badge = Add<TextMeshProUGUI>("Badge", tab);
            badge.gameObject.SetActive(false);
            Set(Set(tab.GetComponent<NavigationCategoryItem>(), "_badge", badge.gameObject), "_badgeCount", badge);
            var page = Make(category + "Page", shop.transform, typeof(CategoryContent), typeof(CanvasGroup));
            Set(page.GetComponent<CategoryContent>(), "_category", category);
            // Best is the page shown first, and the others start hidden.
            if (category != ShopCategory.Best) Hidden(page);
        }
        Set(tabs.transform.Find("Best").gameObject.AddComponent<BestItemCategoryItemViewDecorator>(), "m_ChestIcon", (Sprite)"chest");
        // The free offer lives on the Best page with a 30 second cooldown.
        Set(Add<TimedVideoOffer>("FreeOffer", shop.transform.Find("BestPage").gameObject), "_cooldownSeconds", 30f);
        var inboxPage = shop.transform.Find("InboxPage").gameObject;
        var emptyLabel = Add<TextMeshProUGUI>("EmptyLabel", inboxPage);
        emptyLabel.text = "Inbox is empty";
        // The list gets the prefab for its entries and the label it shows when the inbox holds
        // none.
        Set(Set(Add<InboxItemUIController>("List", inboxPage), "_inboxItemPrefab", InboxItemPrefab()), "_inboxEmptyLabel", emptyLabel);
    }

    static void BuildHud(GameObject canvas, GameObject hud)
    {
        var input = hud.AddComponent<PlayerInputUIController>();
        var buttons = new Dictionary<string, UnityEngine.Events.UnityAction>
        {
            { "Settings", input.OnSettings }, { "Inventory", input.OnOpenInventory }, { "Crafting", input.OnOpenCrafting },
            { "Shop", input.OnOpenShop }, { "Buildable", input.OnOpenBuildable }
        };
        // Each HUD button is named after its key plus Button and calls its method on the HUD's
        // PlayerInputUIController.
        foreach (var button in buttons) Add<Button>(button.Key + "Button", hud).onClick.AddListener(button.Value);

        Hidden(Make("SettingsWindow", canvas.transform, typeof(SettingsUIController), typeof(CanvasGroup)));
        var windows = Add<WindowsUIConroller>("Windows", canvas);
        // The window fields are the lowercased names after an underscore, _inventory, _crafting
        // and _buildable, and each window starts hidden.
        foreach (var window in new[] { "Inventory", "Crafting", "Buildable" })
            Set(windows, "_" + window.ToLower(), Hidden(Make(window + "Window", canvas.transform, typeof(AbstractUIController), typeof(CanvasGroup))).GetComponent<AbstractUIController>());
        // includeInactive is needed, since the Canvas root is still inactive here.
        Set(windows, "_shop", canvas.GetComponentInChildren<ShopUIController>(true));

        var vitals = Add<PlayerVitalSigns>("Vitals", canvas);
        // The warnings start inactive and fill _health, _hunger and _thirst.
        foreach (var warning in new[] { "Health", "Hunger", "Thirst" })
        {
            var go = Make(warning + "Warning", vitals.transform);
            go.SetActive(false);
            Set(vitals, "_" + warning.ToLower(), go);
        }

        var inspector = Hidden(Make("ItemInspector", canvas.transform, typeof(ItemInspectorUIController), typeof(CanvasGroup)));
        Set(Set(inspector.GetComponent<ItemInspectorUIController>(), "_title", Add<TextMeshProUGUI>("Title", inspector)), "_description", Add<TextMeshProUGUI>("Description", inspector));
        Make("Player", null, typeof(PlayerEventHandler));
    }

    static void BuildBuildings()
    {
        // Each key is both the prefab path under Prefabs/ and the piece's m_Name; Foundation gets
        // no extra component.
        var kinds = new Dictionary<string, Type>
        {
            { "Foundation", null }, { "StorageBox", typeof(LootObject) }, { "Campfire", typeof(OneItemInteractable) },
            { "Furnace", typeof(BurnableItemInteractable) }, { "Workbench", typeof(ConstructableItem) }
        };
        foreach (var kind in kinds)
        {
            var prefab = new GameObject(kind.Key);
            Host.AddAsset("Prefabs/" + kind.Key, prefab);
            Set(prefab.AddComponent<BuildingPiece>(), "m_Name", kind.Key);
            if (kind.Value != null) prefab.AddComponent(kind.Value);
        }
        // One holder; the save controller pairs holders with the saved state by index, so the
        // order of this list is the order of the save file.
        var holders = new List<BuildingHolder> { Make("Buildings", null, typeof(BuildingHolder)).GetComponent<BuildingHolder>() };
        Set(Make("SaveSystem", null, typeof(BuildableSaveController)).GetComponent<BuildableSaveController>(), "_holders", holders);
    }

    public static void BuildScene()
    {
        // Cleared so that building again does not keep old contexts.
        Contexts.Clear();
        var canvas = Make("Canvas", null);
        var hud = Make("HUD", canvas.transform);
        Make("Toggle", hud.transform, typeof(ToggleButtonUIBehavior));
        BuildShop(canvas);
        // The HUD gets its CanvasGroup before BuildHud adds its buttons and controller.
        BuildHud(canvas, hud.AddComponent<CanvasGroup>().gameObject);
        BuildBuildings();

        var tester = Make("NotificationTester", null, typeof(NotificationTester)).GetComponent<NotificationTester>();
        tester.TextKey = "TestNotificationKey";
        tester.ActionKey = "OpenInteractKey";
        tester.Icon = "chest";

        // All roots are activated at once, now that every serialized field is set, and this is
        // when Awake runs.
        foreach (var root in Host.Roots.ToList()) root.gameObject.SetActive(true);

        // Contexts come after activation; each is watched under its key, so changes print as
        // Notification.IsVisible and the like.
        Contexts["Notification"] = new NotificationContext();
        Contexts["DailyReward"] = new DailyRewardContext();
        Contexts["RandomGift"] = new RandomGiftContext();
        foreach (var context in Contexts) Watch(context.Value, context.Key);
    }

    /// <summary>The views' animations: their end handlers are called a short time after they start.</summary>
    static void PlayAnimation(object context, string property)
    {
        var notification = context as NotificationContext;
        // The hide end handler follows only a change to hidden; a change to shown needs none.
        if (notification != null && property == "IsVisible" && !notification.IsVisible)
            After(AnimationTime, notification.OnHideAnimOver);
        var dailyReward = context as DailyRewardContext;
        // Both opening and closing of the daily reward and of the gift end with their handler.
        if (dailyReward != null && property == "IsOpened")
            After(AnimationTime, dailyReward.OnAnimOver);
        var gift = context as RandomGiftContext;
        if (gift != null && property == "IsOpened")
            After(AnimationTime, gift.AnimOverCmd);
        // The fall ends by itself after GiftFallTime only if the gift is still falling then; if
        // IsGiftFalling was cleared before, nothing is called.
        if (gift != null && property == "IsGiftFalling" && gift.IsGiftFalling)
            After(GiftFallTime, () =>
            {
                if (gift.IsGiftFalling) gift.OnGiftOverCmd();
            });
    }
}
