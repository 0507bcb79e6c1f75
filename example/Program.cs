// The host's part: the mod loader creates the plugin, the asset bundle fills its items and the game wakes its scene.
using System;
using System.Collections.Generic;
using System.Linq;
using MonstrumDeepNorth;
using UnityEngine;

// AddComponent runs the plugin's private Awake right away, so the patches are in place before the
// scene wakes below.
new GameObject("BepInEx_Manager").AddComponent<MonstrumDeepNorthPlugin>();

var prefabs = new List<GameObject>();
// Registers a named prefab carrying one new T and returns the GameObject, unlike the tests'
// helper, which returns the component.
GameObject Prefab<T>(string name) where T : Component, new()
{
    var prefab = new GameObject(name);
    prefab.AddComponent<T>();
    prefabs.Add(prefab);
    return prefab;
}

// Each creature gets a Humanoid prefab and an ItemDrop trophy, both suffixed _TW, e.g.
// ArcticWolf_TW and TrophyArcticWolf_TW.
foreach (string creature in new[] { "ArcticWolf", "ArcticBear", "ArcticSerpent", "ArcticMammoth", "ArcticDrake", "ArcticFenring", "ArcticCultist", "ArcticGolem", "JotunnBrute" })
{
    Prefab<Humanoid>(creature + "_TW");
    Prefab<ItemDrop>("Trophy" + creature + "_TW");
}
Turret turret = Prefab<Turret>("piece_turret").GetComponent<Turret>();
GameObject[] stations = { Prefab<CookingStation>("piece_cookingstation_iron"), Prefab<CookingStation>("piece_cookingstation"), Prefab<CookingStation>("piece_oven") };
Fermenter fermenter = Prefab<Fermenter>("fermenter").GetComponent<Fermenter>();

// Unlike the tests, each key and value added here is the registered prefab itself.
var dictionaries = new Dictionary<string, Dictionary<GameObject, GameObject>>
{
    ["racks"] = MonstrumDeepNorthPlugin.racks,
    ["smallracks"] = MonstrumDeepNorthPlugin.smallracks,
    ["smallfastracks"] = MonstrumDeepNorthPlugin.smallfastracks,
    ["fastracks"] = MonstrumDeepNorthPlugin.fastracks,
    ["ovens"] = MonstrumDeepNorthPlugin.ovens,
    ["fermenters"] = MonstrumDeepNorthPlugin.fermenters,
};
// One raw-to-cooked pair per map, e.g. "racks" maps Raw_racks to Cooked_racks.
foreach (var (name, items) in dictionaries)
    items.Add(Prefab<ItemDrop>("Raw_" + name), Prefab<ItemDrop>("Cooked_" + name));

// The scene wakes only once here; every list printed below is read after it.
new ZNetScene { m_prefabs = prefabs }.Awake();

// The tests expect one Humanoid target per trophy; a null target would throw at t.name.
foreach (Turret.TrophyTarget target in turret.m_configTargets)
    Console.WriteLine($"piece_turret: {target.m_item.name} -> {string.Join(", ", target.m_targets.Select(t => t.name))}");
foreach (GameObject station in stations)
    foreach (CookingStation.ItemConversion conversion in station.GetComponent<CookingStation>().m_conversion)
        Console.WriteLine($"{station.name}: {conversion.m_from.name} -> {conversion.m_to.name}, {conversion.m_cookTime} s");
foreach (Fermenter.ItemConversion conversion in fermenter.m_conversion)
    Console.WriteLine($"fermenter: {conversion.m_from.name} -> {conversion.m_to.name}, {conversion.m_producedItems} items");
