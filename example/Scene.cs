// The scene that Unity would load, built in code: its objects and components with their serialized
// fields, the prefabs, and the contexts that DataBind's holders would create.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.MVVM.Contexts;
using Assets.Scripts.Notifications;
using Assets.Scripts.RandomGift;
using UnityEngine;
using Velnotia;

public static partial class Program
{
    /// <summary>A new object; a root stays inactive until the scene is loaded, so Awake sees its fields set.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>A serialized field, as the scene file holds it.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        var type = target.GetType();
        while (type.GetField(field, Members | BindingFlags.DeclaredOnly) == null) type = type.BaseType;
        type.GetField(field, Members | BindingFlags.DeclaredOnly).SetValue(target, value);
        return target;
    }

    public static void BuildScene()
    {
        Contexts.Clear();
        var canvas = Make("Canvas", null);
        var hud = Make("HUD", canvas.transform);
        Make("Toggle", hud.transform, typeof(ToggleButtonUIBehavior));

        var tester = Make("NotificationTester", null, typeof(NotificationTester)).GetComponent<NotificationTester>();
        tester.TextKey = "TestNotificationKey";
        tester.ActionKey = "OpenInteractKey";
        tester.Icon = "chest";

        foreach (var root in Host.Roots.ToList()) root.gameObject.SetActive(true);

        Contexts["Notification"] = new NotificationContext();
        Contexts["DailyReward"] = new DailyRewardContext();
        Contexts["RandomGift"] = new RandomGiftContext();
        foreach (var context in Contexts) Watch(context.Value, context.Key);
    }

    /// <summary>The views' animations: their end handlers are called a short time after they start.</summary>
    static void PlayAnimation(object context, string property)
    {
        var notification = context as NotificationContext;
        if (notification != null && property == "IsVisible" && !notification.IsVisible)
            After(AnimationTime, notification.OnHideAnimOver);
        var dailyReward = context as DailyRewardContext;
        if (dailyReward != null && property == "IsOpened")
            After(AnimationTime, dailyReward.OnAnimOver);
        var gift = context as RandomGiftContext;
        if (gift != null && property == "IsOpened")
            After(AnimationTime, gift.AnimOverCmd);
        if (gift != null && property == "IsGiftFalling" && gift.IsGiftFalling)
            After(GiftFallTime, () =>
            {
                if (gift.IsGiftFalling) gift.OnGiftOverCmd();
            });
    }

    static void DescribeGameComponent(Component component, List<string> parts)
    {
    }
}
