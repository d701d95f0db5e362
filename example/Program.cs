// Plays the host: loads the plug-in, then wakes and copies item databases as the game does.
using System;
using System.Collections.Generic;
using System.Linq;
using RootHarneskNerf;
using UnityEngine;
using static HitData;

// The tests show the set effect is renamed only when the selected language is English, so the
// language is set before any database wakes.
Localization.instance = new Localization("English");
// The holder is active, so adding the plug-in runs its Awake at once; the tests show that this
// logs a line and applies the Harmony patches.
new GameObject("BepInEx").AddComponent<RootHarneskNerfPlugin>();

// The holder stays inactive while Fill adds the ObjectDB and items, so ObjectDB.Awake runs only at
// SetActive(true), with all three items already listed.
GameObject holder = new GameObject("ObjectDB");
holder.SetActive(false);
ObjectDB woken = Fill(holder);
holder.SetActive(true);
Print("After ObjectDB.Awake:", woken);

// The source is never activated, so its Awake never runs; the copy's Awake runs on an empty list,
// and only CopyOtherDB brings the items in.
GameObject source = new GameObject("source");
source.SetActive(false);
ObjectDB copy = new GameObject("copy").AddComponent<ObjectDB>();
copy.CopyOtherDB(Fill(source));
Print("After ObjectDB.CopyOtherDB:", copy);

static ObjectDB Fill(GameObject holder)
{
    ObjectDB db = holder.AddComponent<ObjectDB>();
    SE_Stats set = new SE_Stats();
    // All three items share one SE_Stats, and each starts with Fire and Pierce set to Resistant.
    foreach (string name in new[] { "HelmetRoot", "ArmorRootChest", "ArmorRootLegs" })
    {
        GameObject item = new GameObject(name);
        var shared = item.AddComponent<ItemDrop>().m_itemData.m_shared;
        foreach (DamageType type in new[] { DamageType.Fire, DamageType.Pierce })
            shared.m_damageModifiers.Add(new DamageModPair { m_type = type, m_modifier = DamageModifier.Resistant });
        shared.m_setStatusEffect = set;
        db.m_items.Add(item);
    }
    return db;
}

// Gives, for example, "Fire Resistant, Pierce Resistant", or an empty string for an empty list.
static string Mods(List<DamageModPair> mods) => string.Join(", ", mods.Select(mod => $"{mod.m_type} {mod.m_modifier}"));

static void Print(string title, ObjectDB db)
{
    Console.WriteLine(title);
    foreach (GameObject item in db.m_items)
    {
        var shared = item.GetComponent<ItemDrop>().m_itemData.m_shared;
        // The cast holds because Fill gives every item an SE_Stats.
        SE_Stats set = (SE_Stats)shared.m_setStatusEffect;
        Console.WriteLine($"  {item.name}: {Mods(shared.m_damageModifiers)}; set {set.m_name}: {Mods(set.m_mods)}");
    }
}
