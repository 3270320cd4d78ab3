/*
 * Checks that buildings survive a quit: Program.Quit writes Buildings.json with one holder per
 * building kind, an edited position in that file shows up after a rebuild, and with the file
 * deleted the starting layout comes back.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests : SceneTest
{
    /// <summary>
    /// Rebuilds the scene the way the SceneTest constructor does, so the buildings come from
    /// whatever Buildings.json holds at that moment.
    /// </summary>
    static void Restart()
    {
        Host.Clear();
        Program.BuildScene();
    }

    static string[] Pieces()
    {
        return Program.Find("Buildings").transform.Cast<Transform>().Select(t => t.gameObject.name + " " + t.position).ToArray();
    }

    [Fact]
    public void BuildingsAreSavedByKindAtQuitAndRestoredAtStart()
    {
        var initial = Pieces();
        Assert.Equal("Foundation(Clone) (0, 0, 4)", initial[0]);
        Assert.Equal(5, initial.Length);

        Program.Quit();
        var file = Path.Combine(Application.persistentDataPath, "Buildings.json");
        var save = JObject.Parse(File.ReadAllText(file));
        var holder = save["Items"][0];
        Assert.Equal(new[] { "Foundation", "StorageBox", "Campfire", "Furnace", "Workbench" }, new[]
        {
            "BuildingsHolder", "StorageBoxesHolder", "OneItemInteractableHolder", "BurnableItemInteractableHolder", "ConstructableItemInteractableHolder"
        }.Select(kind => (string)holder[kind]["Items"].Single()["objName"]));

        // Only the first foundation's x changes, from 0 to 7.5, so a matching position after the
        // restart must have been read from the file.
        holder["BuildingsHolder"]["Items"][0]["position"]["x"] = 7.5f;
        File.WriteAllText(file, save.ToString());
        Restart();
        Assert.Equal("Foundation(Clone) (7.5, 0, 4)", Pieces()[0]);

        File.Delete(file);
        Restart();
        Assert.Equal(initial, Pieces());
    }
}
