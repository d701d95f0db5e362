/*
 * These tests exercise the Root armour rebalance through the stubbed host. The static constructor
 * loads the plug-in once and captures its log. Item builds armour prefabs with Resistant modifiers
 * and an optional set effect. Db places them in an ObjectDB whose Awake runs only when asked. Each
 * test then reads the modifiers back as "Type Modifier" text. Localization.instance is static and
 * shared, so each test that checks a set name sets it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HarmonyLib;
using RootHarneskNerf;
using UnityEngine;
using Xunit;
using static HitData;

public class RootHarneskNerfTests
{
    private static readonly StringWriter LoadLog = new();

    /// <summary>
    /// This runs once before the first test. Console output is redirected so that the logger, which
    /// writes to Console, records into LoadLog; the console is then restored.
    /// </summary>
    static RootHarneskNerfTests()
    {
        TextWriter console = Console.Out;
        Console.SetOut(LoadLog);
        new GameObject("BepInEx").AddComponent<RootHarneskNerfPlugin>();
        Console.SetOut(console);
    }

    /// <summary>
    /// Each listed type is added as Resistant, and set may be null.
    /// </summary>
    private static GameObject Item(string name, StatusEffect set, params DamageType[] types)
    {
        GameObject item = new GameObject(name);
        var shared = item.AddComponent<ItemDrop>().m_itemData.m_shared;
        foreach (DamageType type in types)
            shared.m_damageModifiers.Add(new DamageModPair { m_type = type, m_modifier = DamageModifier.Resistant });
        shared.m_setStatusEffect = set;
        return item;
    }

    /// <summary>
    /// The holder is inactive while items are added, so with wake true Awake sees all of them; with
    /// wake false Awake never runs.
    /// </summary>
    private static ObjectDB Db(bool wake, params GameObject[] items)
    {
        GameObject holder = new GameObject("ObjectDB");
        holder.SetActive(false);
        ObjectDB db = holder.AddComponent<ObjectDB>();
        db.m_items.AddRange(items);
        holder.SetActive(wake);
        return db;
    }

    private static string Mods(GameObject item) => Mods(item.GetComponent<ItemDrop>().m_itemData.m_shared.m_damageModifiers);

    private static string Mods(List<DamageModPair> mods) => string.Join(", ", mods.Select(mod => $"{mod.m_type} {mod.m_modifier}"));

    [Fact]
    public void Load_AppliesPatchesAndLogs()
    {
        Assert.Contains("RootHarneskNerf loaded successfully.", LoadLog.ToString());
        Assert.True(Harmony.HasAnyPatches("modauthor.rootharnesknerf"));
    }

    [Fact]
    public void Awake_RebalancesRootArmor_SharedSetGainsPierceOnce()
    {
        Localization.instance = new Localization("English");
        SE_Stats set = new SE_Stats();
        GameObject helmet = Item("HelmetRoot", set, DamageType.Fire, DamageType.Pierce);
        GameObject chest = Item("ArmorRootChest", set, DamageType.Fire, DamageType.Pierce);

        Db(true, helmet, chest, Item("ArmorRootLegs", set));

        Assert.Equal("Fire SlightlyWeak, Pierce Resistant", Mods(helmet));
        Assert.Equal("Fire SlightlyWeak", Mods(chest));
        Assert.Equal("Root Might", set.m_name);
        Assert.Equal("Pierce Resistant", Mods(set.m_mods));
    }

    [Fact]
    public void CopyOtherDB_RebalancesAgain()
    {
        GameObject chest = Item("ArmorRootChest", null, DamageType.Fire);

        // The target wakes while it is still empty, and the source never wakes, so the
        // SlightlyWeak Fire can only come from CopyOtherDB.
        Db(true).CopyOtherDB(Db(false, chest));

        Assert.Equal("Fire SlightlyWeak", Mods(chest));
    }

    [Fact]
    public void OtherItemsAndModifiersStay()
    {
        // Blunt is kept, Pierce is dropped and Fire is weakened, with the order preserved. The
        // Bronze item is left unchanged.
        GameObject chest = Item("ArmorRootChest", null, DamageType.Blunt, DamageType.Pierce, DamageType.Fire);
        GameObject other = Item("ArmorBronzeChest", null, DamageType.Fire, DamageType.Pierce);

        Db(true, chest, other);

        Assert.Equal("Blunt Resistant, Fire SlightlyWeak", Mods(chest));
        Assert.Equal("Fire Resistant, Pierce Resistant", Mods(other));
    }

    [Fact]
    public void SetEffect_RenamedOnlyInEnglish_PierceAddedOnlyToSEStats()
    {
        // Under Swedish the name stays "Root", but the SE_Stats still gains Pierce; a plain
        // StatusEffect has no mods and is only renamed.
        SE_Stats stats = new SE_Stats { m_name = "Root" };
        Localization.instance = new Localization("Swedish");
        Db(true, Item("HelmetRoot", stats));
        Assert.Equal("Root", stats.m_name);
        Assert.Equal("Pierce Resistant", Mods(stats.m_mods));

        StatusEffect plain = new StatusEffect();
        Localization.instance = new Localization("English");
        Db(true, Item("ArmorRootLegs", plain));
        Assert.Equal("Root Might", plain.m_name);
    }
}
