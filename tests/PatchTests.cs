using System.Collections.Generic;
using System.Linq;
using MonstrumDeepNorth;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so prefabs and stations are fresh each time, while
/// the plugin and its static maps last for the whole run.
/// </summary>
public class PatchTests
{
    // The loader creates the plugin once a run: patching again would run each postfix twice.
    static PatchTests() => new GameObject("BepInEx_Manager").AddComponent<MonstrumDeepNorthPlugin>();

    /// <summary>
    /// The turret assertion expects the targets in this order.
    /// </summary>
    private static readonly string[] Creatures = { "ArcticWolf", "ArcticBear", "ArcticSerpent", "ArcticMammoth", "ArcticDrake", "ArcticFenring", "ArcticCultist", "ArcticGolem", "JotunnBrute" };
    /// <summary>
    /// These are the plugin's own static maps, not copies, so entries left by one test reach the
    /// next unless cleared.
    /// </summary>
    private static readonly Dictionary<GameObject, GameObject>[] Items = { MonstrumDeepNorthPlugin.racks, MonstrumDeepNorthPlugin.smallracks, MonstrumDeepNorthPlugin.smallfastracks, MonstrumDeepNorthPlugin.fastracks, MonstrumDeepNorthPlugin.ovens, MonstrumDeepNorthPlugin.fermenters };

    private readonly List<GameObject> prefabs = new List<GameObject>();
    private readonly Turret turret;
    private readonly CookingStation iron, wood, oven;
    private readonly Fermenter fermenter;

    /// <summary>
    /// Clearing comes first, because a leftover entry would add an extra conversion and break the
    /// exact list comparisons below.
    /// </summary>
    public PatchTests()
    {
        foreach (var items in Items)
            items.Clear();
        turret = Prefab<Turret>("piece_turret");
        iron = Prefab<CookingStation>("piece_cookingstation_iron");
        wood = Prefab<CookingStation>("piece_cookingstation");
        oven = Prefab<CookingStation>("piece_oven");
        fermenter = Prefab<Fermenter>("fermenter");
    }

    /// <summary>
    /// Returns the component, which takes the GameObject's name from the stub's AddComponent.
    /// </summary>
    private T Prefab<T>(string name) where T : Component, new()
    {
        var prefab = new GameObject(name);
        prefabs.Add(prefab);
        return prefab.AddComponent<T>();
    }

    // Registers the trophies and creatures, the one named by bareCreature as a prefab with no component, and wakes the scene.
    private void Wake(string bareCreature = null)
    {
        foreach (string creature in Creatures)
        {
            Prefab<ItemDrop>("Trophy" + creature + "_TW");
            // The bare prefab has no components, so no Humanoid can be found under that name.
            if (creature == bareCreature)
                prefabs.Add(new GameObject(creature + "_TW"));
            else
                Prefab<Humanoid>(creature + "_TW");
        }
        WakeScene();
    }

    // A new scene wakes on the prefabs registered so far; a second call is the player loading another world.
    private void WakeScene() => new ZNetScene { m_prefabs = prefabs }.Awake();

    // The dictionary holds objects of its own; the scene registers other prefabs under the same names.
    private (ItemDrop, ItemDrop) Entry(Dictionary<GameObject, GameObject> items, string name)
    {
        // The keys are unregistered objects that match scene prefabs only by name. For example,
        // Entry(racks, "Rack") maps RawRack to CookedRack and returns the ItemDrops of the
        // separately registered RawRack and CookedRack.
        items.Add(new GameObject("Raw" + name), new GameObject("Cooked" + name));
        return (Prefab<ItemDrop>("Raw" + name), Prefab<ItemDrop>("Cooked" + name));
    }

    [Fact]
    public void TurretTargetsEachTrophysCreature()
    {
        Wake();
        // A second wake must still leave exactly one entry per trophy, since the assertion
        // compares the whole list.
        WakeScene();

        Assert.Equal(Creatures.Select(creature => ("Trophy" + creature + "_TW", creature + "_TW")),
            turret.m_configTargets.Select(target => (target.m_item.name, Assert.IsType<Humanoid>(Assert.Single(target.m_targets)).name)));
    }

    [Fact]
    public void CreatureWithoutHumanoidGivesNullTarget()
    {
        // ArcticGolem_TW is registered bare, so only its trophy should get a null target.
        Wake("ArcticGolem");

        // Single also checks that the golem trophy appears exactly once.
        Assert.Null(Assert.Single(turret.m_configTargets.Single(target => target.m_item.name == "TrophyArcticGolem_TW").m_targets));
    }

    [Fact]
    public void StationsConvertTheScenesRegisteredItems()
    {
        var rack = Entry(MonstrumDeepNorthPlugin.racks, "Rack");
        var small = Entry(MonstrumDeepNorthPlugin.smallracks, "Small");
        var smallFast = Entry(MonstrumDeepNorthPlugin.smallfastracks, "SmallFast");
        var fast = Entry(MonstrumDeepNorthPlugin.fastracks, "Fast");
        var baked = Entry(MonstrumDeepNorthPlugin.ovens, "Baked");
        var fermented = Entry(MonstrumDeepNorthPlugin.fermenters, "Fermented");

        Wake();
        WakeScene();

        // Tuples compare components by reference, so each conversion must use the scene's
        // ItemDrops and not the map's keys. Iron takes racks at 60 s then fastracks at 30 s, wood
        // takes smallracks at 60 s then smallfastracks at 30 s, the oven takes ovens at 60 s, and
        // the fermenter yields 10 items.
        Assert.Equal(new[] { (rack, 60f), (fast, 30f) }, iron.m_conversion.Select(c => ((c.m_from, c.m_to), c.m_cookTime)));
        Assert.Equal(new[] { (small, 60f), (smallFast, 30f) }, wood.m_conversion.Select(c => ((c.m_from, c.m_to), c.m_cookTime)));
        Assert.Equal(new[] { (baked, 60f) }, oven.m_conversion.Select(c => ((c.m_from, c.m_to), c.m_cookTime)));
        Assert.Equal(new[] { (fermented, 10) }, fermenter.m_conversion.Select(c => ((c.m_from, c.m_to), c.m_producedItems)));
    }
}
