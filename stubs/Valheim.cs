// Stand-in for the game Valheim's classes: only the members that this mod and its host's part call.
using System.Collections.Generic;
using UnityEngine;

public class ZNetScene
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();
    private readonly Dictionary<string, GameObject> namedPrefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Unlike Valheim's ZNetScene, this stub's Awake only sets instance and indexes m_prefabs by
    /// name, and a repeated name overwrites the earlier prefab.
    /// </summary>
    public void Awake()
    {
        instance = this;
        foreach (GameObject prefab in m_prefabs)
            namedPrefabs[prefab.name] = prefab;
    }

    public GameObject GetPrefab(string name) => namedPrefabs.TryGetValue(name, out GameObject prefab) ? prefab : null;
}

public class ItemDrop : MonoBehaviour
{
}

public class Character : MonoBehaviour
{
}

public class Humanoid : Character
{
}

public class Turret : MonoBehaviour
{
    public List<TrophyTarget> m_configTargets = new List<TrophyTarget>();

    public class TrophyTarget
    {
        public ItemDrop m_item;
        public List<Character> m_targets;
    }
}

public class CookingStation : MonoBehaviour
{
    public List<ItemConversion> m_conversion = new List<ItemConversion>();

    public class ItemConversion
    {
        public ItemDrop m_from;
        public ItemDrop m_to;
        public float m_cookTime;
    }
}

public class Fermenter : MonoBehaviour
{
    public List<ItemConversion> m_conversion = new List<ItemConversion>();

    public class ItemConversion
    {
        public ItemDrop m_from;
        public ItemDrop m_to;
        public int m_producedItems;
    }
}
