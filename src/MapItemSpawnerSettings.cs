/*
 * Asset that holds how many of each map item to place. GetMapItemCounts builds a fresh dictionary
 * of thirteen fixed names and their counts on every call. MapItemSpawner uses each name as the
 * item it spawns and each count as the number of spawn points assigned to that name, and also
 * draws random names from the same keys.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MapItemSpawnerConfig", menuName = "Battle Royale Settings/Map Item Spawner Config", order = 1)]
public class MapItemSpawnerSettings : ScriptableObject
{
    [SerializeField] private int MedkitCount;
    [SerializeField] private int JacketsCount;

    [SerializeField] private int AssaultRifle_ak47_Count;
    [SerializeField] private int AssaultRifle_m16_Count;
    [SerializeField] private int Rifle_awp_Count;
    [SerializeField] private int Rifle_SVD_Count;
    [SerializeField] private int Heavy_Minigun_Count;
    [SerializeField] private int Heavy_RPK_Count;
    [SerializeField] private int Shotgun_emington_Count;
    [SerializeField] private int Shotgun_Doublebarrel_Count;
    [SerializeField] private int Pistol_glock_Count;
    [SerializeField] private int Pistol_kolt_Count;
    [SerializeField] private int Melee_Machete_Count;
    

    /// <summary>
    /// These names go unchanged to the spawner's pool spawn, whose pools were filled by prefab name
    /// from Resources/MapItems.
    /// </summary>
    public Dictionary<string, int> GetMapItemCounts()
    {
        Dictionary<string, int> counts = new Dictionary<string, int>();

        // A count of 0 still adds the key, so the name stays among those
        // GetRandomMapItemPrefabName can return.
        counts.Add("Medkit", MedkitCount);
        counts.Add("Jacket", JacketsCount);

        counts.Add("AssaultRifle_ak47", AssaultRifle_ak47_Count);
        counts.Add("AssaultRifle_m16", AssaultRifle_m16_Count);
        counts.Add("Rifle_awp", Rifle_awp_Count);
        counts.Add("Rifle_SVD", Rifle_SVD_Count);
        counts.Add("Heavy_Minigun", Heavy_Minigun_Count);
        counts.Add("Heavy_RPK", Heavy_RPK_Count);
        counts.Add("Shotgun_emington", Shotgun_emington_Count);
        counts.Add("Shotgun_Doublebarrel", Shotgun_Doublebarrel_Count);
        counts.Add("Pistol_glock", Pistol_glock_Count);
        counts.Add("Pistol_kolt", Pistol_kolt_Count);
        counts.Add("Melee_Machete", Melee_Machete_Count);
        

        return counts;
    }
}
