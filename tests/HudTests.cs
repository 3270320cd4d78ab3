/*
 * Drives the HUD in a fresh scene. It covers the window buttons, tracked by each window's
 * CanvasGroup alpha, where opening one window hides the previous one. It also covers the health,
 * hunger and thirst warnings around their thresholds, and a required-item slot that shows the held
 * count and opens the item inspector while pressed.
 */
using System.IO;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia.UI;
using Xunit;

public class HudTests : SceneTest
{
    /// <summary>
    /// A window counts as open at alpha 1 and as closed at 0.
    /// </summary>
    static float Alpha(string window)
    {
        return Get<CanvasGroup>("Canvas/" + window).alpha;
    }

    [Fact]
    public void HudButtonsOpenTheirWindowsOneAtATime()
    {
        // The rope added here must already be in Inventory.json once the settings window is open.
        MonoSingleton<InventoryController>.Instance.AddItem("Rope", 4);
        Run("click Canvas/HUD/SettingsButton");
        Assert.Equal(1f, Alpha("SettingsWindow"));
        Assert.Contains("\"Rope\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Inventory.json")));

        Run("click Canvas/HUD/InventoryButton");
        Assert.Equal(1f, Alpha("InventoryWindow"));
        Run("click Canvas/HUD/CraftingButton");
        Assert.Equal(new[] { 0f, 1f }, new[] { Alpha("InventoryWindow"), Alpha("CraftingWindow") });
        Run("click Canvas/HUD/ShopButton");
        Assert.Equal(new[] { 0f, 1f }, new[] { Alpha("CraftingWindow"), Alpha("Shop") });
        Run("click Canvas/HUD/BuildableButton");
        Assert.Equal(new[] { 0f, 1f }, new[] { Alpha("Shop"), Alpha("BuildableWindow") });
    }

    [Fact]
    public void VitalWarningsShowBelowTheirThresholds()
    {
        Host.Run(0.1f);
        // Hunger and thirst at 9.9 raise their warnings and at 10 they don't, so the threshold is
        // strict. Health moves 91 down and then 1 back up, and its warning turns on and then off.
        Run("call Player Health.Change -91");
        Run("call Player Hunger.Set 9.9");
        Run("call Player Thirst.Set 9.9");
        Assert.True(Program.Find("HealthWarning").activeSelf && Program.Find("HungerWarning").activeSelf && Program.Find("ThirstWarning").activeSelf);

        Run("call Player Health.Change 1");
        Run("call Player Hunger.Set 10");
        Run("call Player Thirst.Set 10");
        Assert.False(Program.Find("HealthWarning").activeSelf || Program.Find("HungerWarning").activeSelf || Program.Find("ThirstWarning").activeSelf);
    }

    [Fact]
    public void RequiredItemSlotShowsTheCountAndInspectsTheItem()
    {
        // Wires the slot's private _text and _image by hand. The calls nest because Program.Set
        // returns the object it was given.
        var slot = Program.Make("Slot", null, typeof(RequiredItemSlot)).GetComponent<RequiredItemSlot>();
        var text = Program.Make("Text", slot.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        Program.Set(Program.Set(slot, "_text", text), "_image", Program.Make("Icon", slot.transform, typeof(Image)).GetComponent<Image>());
        slot.transform.position = new Vector3(3f, 4f, 0f);
        slot.gameObject.SetActive(true);
        ItemData wood;
        MonoSingleton<InventoryController>.Instance.Database.FindItemByName("Wood", out wood);
        var required = new RequiredItem { Name = "Wood", Amount = 5 };

        // Holding 2 of the 5 required shows the held count in red, while 5 of 5 shows as plain
        // text.
        slot.Init(required, wood, 2);
        Assert.Equal("<color=\"red\">2</color>/5", text.text);
        Assert.Equal("wood", slot.GetComponentInChildren<Image>().sprite.name);
        slot.Init(required, wood, 5);
        Assert.Equal("5/5", text.text);

        // While the pointer is down, the inspector shows the item's title and description at the
        // slot's position; releasing the pointer hides it.
        slot.OnPointerDown(new PointerEventData());
        Assert.Equal(1f, Alpha("ItemInspector"));
        Assert.Equal("Wood", Get<TextMeshProUGUI>("Canvas/ItemInspector/Title").text);
        Assert.Equal("Logs for building and fire.", Get<TextMeshProUGUI>("Canvas/ItemInspector/Description").text);
        Assert.Equal(slot.transform.position, Program.Find("Canvas/ItemInspector").transform.position);
        slot.OnPointerUp(new PointerEventData());
        Assert.Equal(0f, Alpha("ItemInspector"));
    }
}
