/*
 * Rebalances three root armor items in the game's item database once that database is built. Awake
 * applies every Harmony patch in the assembly, which hooks postfixes onto ObjectDB.Awake and
 * ObjectDB.CopyOtherDB, and both postfixes hand the database to RebalanceRootArmor. That method
 * looks up each item by prefab name, turns its fire modifiers into a slight weakness, strips
 * pierce modifiers from the chest, and gives the set's stat effect a pierce resistance. The same
 * data can be edited more than once, so the resistance is added only when no pierce entry exists
 * yet.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace RootHarneskNerf
{
    [BepInPlugin("modauthor.rootharnesknerf", "Root Harnesk Nerf", "1.0.0")]
    public class RootHarneskNerfPlugin : BaseUnityPlugin
    {
        private void Awake()
        {
            // Initialize Harmony and apply patches
            Harmony harmony = new Harmony("modauthor.rootharnesknerf");
            // PatchAll finds the nested classes by their HarmonyPatch attributes, so removing an
            // attribute drops that hook without any error.
            harmony.PatchAll();
            
            Logger.LogInfo("RootHarneskNerf loaded successfully.");
        }

        private static void RebalanceRootArmor(ObjectDB db)
        {
            // An empty item list means the database is not filled yet, so returning here leaves
            // the work to a later call.
            if (db == null || db.m_items.Count == 0) return;

            string[] itemNames = { "HelmetRoot", "ArmorRootChest", "ArmorRootLegs" };
            foreach (string itemName in itemNames)
            {
                GameObject itemPrefab = db.GetItemPrefab(itemName);
                // Prefabs that are missing or lack an ItemDrop are skipped, so the other pieces
                // are still changed.
                if (itemPrefab == null) continue;

                ItemDrop itemDrop = itemPrefab.GetComponent<ItemDrop>();
                if (itemDrop == null) continue;

                var shared = itemDrop.m_itemData.m_shared;

                // Turn any Fire modifier into a slight weakness.
                for (int i = 0; i < shared.m_damageModifiers.Count; i++)
                {
                    var mod = shared.m_damageModifiers[i];
                    if (mod.m_type == HitData.DamageType.Fire)
                    {
                        mod.m_modifier = HitData.DamageModifier.SlightlyWeak;
                        // The changed entry is stored back at index i, so the edit reaches the
                        // list even if the element type is copied by value.
                        shared.m_damageModifiers[i] = mod;
                    }
                }

                // Remove the Pierce modifier from the chest piece
                if (itemName == "ArmorRootChest")
                {
                    shared.m_damageModifiers.RemoveAll(mod => mod.m_type == HitData.DamageType.Pierce);
                }

                // Update Set Bonus Description and add flat Pierce Resistance to SE_Stats
                if (shared.m_setStatusEffect != null)
                {
                    // Update status effect text to English if language is English
                    if (Localization.instance != null && Localization.instance.GetSelectedLanguage() == "English")
                    {
                        // Other languages keep their existing name and tooltip.
                        shared.m_setStatusEffect.m_name = "Root Might";
                        shared.m_setStatusEffect.m_tooltip = "Ancient roots are sealed around you, granting high resistance to piercing attacks while steadying your bow arm.";
                    }

                    SE_Stats seStats = shared.m_setStatusEffect as SE_Stats;
                    if (seStats != null)
                    {
                        // Check if Piercing resistance is already in mods
                        bool pierceFound = false;
                        foreach (var mod in seStats.m_mods)
                        {
                            if (mod.m_type == HitData.DamageType.Pierce)
                            {
                                pierceFound = true;
                                break;
                            }
                        }

                        if (!pierceFound)
                        {
                            // Add flat Pierce resistance (Resistant = 50%)
                            seStats.m_mods.Add(new HitData.DamageModPair
                            {
                                m_type = HitData.DamageType.Pierce,
                                m_modifier = HitData.DamageModifier.Resistant
                            });
                        }
                    }
                }
            }
        }

        [HarmonyPatch(typeof(ObjectDB), "Awake")]
        public static class ObjectDB_Awake_Patch
        {
            public static void Postfix(ObjectDB __instance)
            {
                RebalanceRootArmor(__instance);
            }
        }

        /// <summary>
        /// Running the same rebalance after CopyOtherDB applies the changes to a database copied
        /// from another one too.
        /// </summary>
        [HarmonyPatch(typeof(ObjectDB), "CopyOtherDB")]
        public static class ObjectDB_CopyOtherDB_Patch
        {
            public static void Postfix(ObjectDB __instance)
            {
                RebalanceRootArmor(__instance);
            }
        }
    }
}
