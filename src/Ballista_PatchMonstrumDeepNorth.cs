/*
 * Two Harmony postfixes on ZNetScene.Awake change prefab components after the game has registered
 * its prefabs. The first adds trophy-to-creature targets to the base turret, so a turret loaded
 * with a given trophy aims at the matching creature. The second reads key/value item pairs from
 * static collections on MonstrumDeepNorthPlugin and adds them as conversions to the iron and wood
 * cooking stations, the oven and the fermenter. Both skip an entry that is already present, so
 * they can run more than once without adding duplicates.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace MonstrumDeepNorth
{
    /// <summary>
    /// Only a container for the nested turret patch; it has no members of its own.
    /// </summary>
    public class Ballista_PatchMonstrumDeepNorth
    {
        #region Turret_Patch

        [HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
        internal static class Turret_PatchMonstrumDeepNorth
        {
            /// <summary>
            /// Runs after Awake has finished, when GetPrefab can resolve the mod's trophies and
            /// creatures by name.
            /// </summary>
            private static void Postfix(ZNetScene __instance)
            {
                #region Trophie_Targets

                // Nothing here checks for null, so a missing "piece_turret" prefab throws before
                // any target is added.
                GameObject turretPrefab = __instance.GetPrefab("piece_turret");
                var turretComponent = turretPrefab.GetComponent<Turret>();

                // Each call pairs a trophy prefab name with a creature prefab name, so
                // TrophyArcticWolf_TW aims the turret at ArcticWolf_TW.
                AddTrophyTarget(turretComponent, "TrophyArcticWolf_TW", "ArcticWolf_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticBear_TW", "ArcticBear_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticSerpent_TW", "ArcticSerpent_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticMammoth_TW", "ArcticMammoth_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticDrake_TW", "ArcticDrake_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticFenring_TW", "ArcticFenring_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticCultist_TW", "ArcticCultist_TW");
                AddTrophyTarget(turretComponent, "TrophyArcticGolem_TW", "ArcticGolem_TW");
                AddTrophyTarget(turretComponent, "TrophyJotunnBrute_TW", "JotunnBrute_TW");

                #endregion
            }

            /// <summary>
            /// The trophy and the creature must both be registered in ZNetScene before this runs; a
            /// missing one throws at GetComponent. Each call adds at most one entry that maps one trophy
            /// to one target.
            /// </summary>
            private static void AddTrophyTarget(Turret turretComponent, string trophyPrefabName, string enemyPrefabName)
            {
                GameObject trophyPrefab = ZNetScene.instance.GetPrefab(trophyPrefabName);
                GameObject enemyPrefab = ZNetScene.instance.GetPrefab(enemyPrefabName);
                // The creature is read as a Humanoid but stored in a List<Character>, so its
                // prefab must carry a Humanoid component.
                var enemyHumanoid = enemyPrefab.GetComponent<Humanoid>();
                Turret.TrophyTarget target = new Turret.TrophyTarget
                {
                    m_item = trophyPrefab.GetComponent<ItemDrop>(),
                    m_targets = new List<Character>()
                };
                // The target list holds exactly one creature, so each trophy selects a single
                // creature type.
                target.m_targets.Add(enemyHumanoid);

                // A trophy already targeted is not added again, so a later Awake on the same prefab
                // adds nothing.
                if (!turretComponent.m_configTargets.Exists(t => t.m_item == target.m_item))
                    turretComponent.m_configTargets.Add(target);

            }
        }

        #endregion
    }


    [HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
    static class CookingFermentindMonstrumDeepNorthZNetScene_AwakePost_Patch
    {
        /// <summary>
        /// This edits prefab components, so every station built afterwards gets these recipes.
        /// A conversion already on the station is skipped, so a later run of Awake adds nothing.
        /// </summary>
        static void Postfix(ZNetScene __instance)
        {
            // Returns early when the scene has no prefabs yet; every GetPrefab lookup below
            // depends on that list.
            if (__instance == null || __instance.m_prefabs == null || __instance.m_prefabs.Count <= 0)
                return;
            // The iron station gets both the 60 s and the 30 s recipes; the wood station does too.
            CookingStation Iron = __instance.GetPrefab("piece_cookingstation_iron").GetComponent<CookingStation>();
            // As with Iron, these lookups have no null checks, so a missing station prefab throws
            // here.
            CookingStation Wood = __instance.GetPrefab("piece_cookingstation").GetComponent<CookingStation>();
            CookingStation Oven = __instance.GetPrefab("piece_oven").GetComponent<CookingStation>();
            Fermenter fermenter = __instance.GetPrefab("fermenter").GetComponent<Fermenter>();

            // Only each pair's names are used; the stored ItemDrops come from the scene's own
            // registered prefabs of the same names, not from the key and value objects.
            foreach (var rack in MonstrumDeepNorthPlugin.racks)
            {
                // Duplicates are matched on the names of both items, so the same input can still
                // gain a second conversion that has a different output.
                if (Iron.m_conversion.Exists(c => c.m_from.name == rack.Key.name && c.m_to.name == rack.Value.name))
                    continue;
                Iron.m_conversion.Add(new CookingStation.ItemConversion
                {
                    m_cookTime = 60f,
                    m_from = __instance.GetPrefab(rack.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(rack.Value.name).GetComponent<ItemDrop>()
                });
            }
            // The wood-station lists work the same way as the iron ones and differ only in cook
            // time.
            foreach (var smallrack in MonstrumDeepNorthPlugin.smallracks)
            {
                if (Wood.m_conversion.Exists(c => c.m_from.name == smallrack.Key.name && c.m_to.name == smallrack.Value.name))
                    continue;
                Wood.m_conversion.Add(new CookingStation.ItemConversion
                {
                    m_cookTime = 60f,
                    m_from = __instance.GetPrefab(smallrack.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(smallrack.Value.name).GetComponent<ItemDrop>()
                });
            }
            // Fast lists use a cook time of 30 instead of 60, so they finish in half the time of
            // the standard lists.
            foreach (var smallfastrack in MonstrumDeepNorthPlugin.smallfastracks)
            {
                if (Wood.m_conversion.Exists(c => c.m_from.name == smallfastrack.Key.name && c.m_to.name == smallfastrack.Value.name))
                    continue;
                Wood.m_conversion.Add(new CookingStation.ItemConversion
                {
                    m_cookTime = 30f,
                    m_from = __instance.GetPrefab(smallfastrack.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(smallfastrack.Value.name).GetComponent<ItemDrop>()
                });
            }
            foreach (var fastrack in MonstrumDeepNorthPlugin.fastracks)
            {
                // The duplicate check also looks at conversions added by the rack loop above, so a
                // pair in both racks and fastracks keeps its 60 s entry.
                if (Iron.m_conversion.Exists(c => c.m_from.name == fastrack.Key.name && c.m_to.name == fastrack.Value.name))
                    continue;
                Iron.m_conversion.Add(new CookingStation.ItemConversion
                {
                    m_cookTime = 30f,
                    m_from = __instance.GetPrefab(fastrack.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(fastrack.Value.name).GetComponent<ItemDrop>()
                });
            }
            // Oven recipes reuse the 60 s cook time of the standard racks.
            foreach (var ovencoking in MonstrumDeepNorthPlugin.ovens)
            {
                if (Oven.m_conversion.Exists(c => c.m_from.name == ovencoking.Key.name && c.m_to.name == ovencoking.Value.name))
                    continue;
                Oven.m_conversion.Add(new CookingStation.ItemConversion
                {
                    m_cookTime = 60f,
                    m_from = __instance.GetPrefab(ovencoking.Key.name).GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(ovencoking.Value.name).GetComponent<ItemDrop>()
                });
            }
            // Fermenter conversions follow the same name-based duplicate rule as the cooking
            // stations.
            foreach (var fermentinginprogress in MonstrumDeepNorthPlugin.fermenters)
            {
                if (fermenter.m_conversion.Exists(c => c.m_from.name == fermentinginprogress.Key.name && c.m_to.name == fermentinginprogress.Value.name))
                    continue;
                // No cook time is set for these entries, and each conversion produces 10 output
                // items.
                fermenter.m_conversion.Add(new Fermenter.ItemConversion
                {
                    m_from = __instance.GetPrefab(fermentinginprogress.Key.name)
                        .GetComponent<ItemDrop>(),
                    m_to = __instance.GetPrefab(fermentinginprogress.Value.name)
                        .GetComponent<ItemDrop>(),
                    m_producedItems = 10
                });
            }
        }
    }
}
