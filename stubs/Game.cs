// Stand-in for the game's item database and the types that the plug-in reads from it.
using System.Collections.Generic;
using UnityEngine;

public class ObjectDB : MonoBehaviour
{
    public List<GameObject> m_items = new();

    /// <summary>
    /// In this stub Awake has an empty body, unlike the game's ObjectDB, which sets up its
    /// registers here.
    /// </summary>
    private void Awake() { }

    public void CopyOtherDB(ObjectDB other) => m_items = new(other.m_items);

    public GameObject GetItemPrefab(string name) => m_items.Find(item => item.name == name);
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new();

    public class ItemData
    {
        public SharedData m_shared = new();

        public class SharedData
        {
            public List<HitData.DamageModPair> m_damageModifiers = new();
            public StatusEffect m_setStatusEffect;
        }
    }
}

public class HitData
{
    public enum DamageType { Blunt, Pierce, Fire }

    public enum DamageModifier { Resistant, SlightlyWeak }

    public struct DamageModPair
    {
        public DamageType m_type;
        public DamageModifier m_modifier;
    }
}

public class StatusEffect
{
    public string m_name;
    public string m_tooltip;
}

public class SE_Stats : StatusEffect
{
    public List<HitData.DamageModPair> m_mods = new();
}

public class Localization(string language)
{
    public static Localization instance;

    public string GetSelectedLanguage() => language;
}
