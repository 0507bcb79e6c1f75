/*
 * Holds the mod's shared state and entry point: six static maps from raw item prefab to the prefab
 * it becomes, and an Awake that applies the assembly's Harmony patches. The maps live for the
 * whole process. Both the host's part and the tests fill them before the scene wakes, and the
 * tests clear them between cases.
 */
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace MonstrumDeepNorth
{
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    public class MonstrumDeepNorthPlugin : BaseUnityPlugin
    {
        internal const string ModName = "MonstrumDeepNorth";
        internal const string ModVersion = "1.0.0";
        /// <summary>
        /// The GUID equals the name and also identifies the Harmony instance below.
        /// </summary>
        internal const string ModGUID = "MonstrumDeepNorth";

        // Raw item prefab -> the prefab it becomes; the mod's asset bundle fills these.
        public static Dictionary<GameObject, GameObject> racks = new Dictionary<GameObject, GameObject>();
        /// <summary>
        /// Keys are GameObject references, so Add throws on a key object that is already present.
        /// </summary>
        public static Dictionary<GameObject, GameObject> smallracks = new Dictionary<GameObject, GameObject>();
        public static Dictionary<GameObject, GameObject> smallfastracks = new Dictionary<GameObject, GameObject>();
        public static Dictionary<GameObject, GameObject> fastracks = new Dictionary<GameObject, GameObject>();
        public static Dictionary<GameObject, GameObject> ovens = new Dictionary<GameObject, GameObject>();
        public static Dictionary<GameObject, GameObject> fermenters = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// Unity runs this once per added component. PatchAll with no argument patches the calling
        /// assembly, so a second plugin instance would apply every patch again.
        /// </summary>
        private void Awake()
        {
            new Harmony(ModGUID).PatchAll();
        }
    }
}
