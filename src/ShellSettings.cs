/*
 * Holds a shell's tunable stats, such as mana cost, restore time, base and elemental damage, and
 * the freeze, damage-area, poison and light parameters. Each stat has a matching per-level
 * increment. Upgrade adds every increment once per level to the current values, so the stats grow
 * linearly with level.
 */
using UnityEngine;

public class ShellSettings : MonoBehaviour
{

    [Space(10)]
    [Header("Shell settings")]
    public float TimeForRestore = 5f;



    [Header("Mana for shell")]
    public int Mana = 5;

    [Space(10)]
    public float MoneyForUpgrade = 100;

    [Header("Shell basic parametrs")]
    public float Damage = 1f;
    public float FireDamage, FreezeDamage, PoisonDamage, LightDamage;


    [Space(10)]
    [Header("Upgrade damage")]
    public float UpgradeDamage = 1f;

    [Header("Freeze")]
    [Space(10)]
    [Range(0, 5)]
    public float FreezeAreaSize;
    public float FreezeAreaDuration;

    [Space(10)]
    [Range(0, 5)]
    [Header("Damage area")]
    public float DamageAreaSize;
    public float DamageAreaValue;

    [Header("Poison area")]
    [Space(10)]
    [Range(0, 5)]
    public float PoisonAreaSize;
    public float PoisonAreaDamage, PoisonAreaDuration, PoisonAreaSlowly;

    [Header("Light setting")]
    [Space(10)]
    public int LightMinionsDamageCount;
    public float LightMinionDamagePercent;

    [Space(10)]
    [Header("Upgrade settings")]
    [Space(20)]
    [Header("Upgrade time restoration")]
    public float UpgradeTimeForRestore;

    public float UpgradeFireDamage;
    public float UpgradeFreezeDamage, UpgradePoisonDamage, UpgradeLightDamage;

    [Header("Upgrade freeze")]
    [Space(10)]
    public float UpgradeFreezeAreaSize;
    public float UpgradeFreezeAreaDuration;

    [Space(10)]
    [Header("Upgrade damage area size")]
    public float UpgradeDamageAreaSize;
    public float UpgradeDamageAreaValue;

    [Header("Upgrade poison")]
    [Space(10)]
    public float UpgradePoisonAreaSize;
    public float UpgradePoisonAreaDamage, UpgradePoisonAreaDuration, UpgradePoisonAreaSlowly;

    [Header("Upgrade light setting")]
    [Space(10)]
    public int UpgradeLightMinionsDamageCount;
    public float UpgradeLightMinionDamagePercent;

    /// <summary>
    /// Adds the increments to the live values, so calls accumulate: Upgrade(2) followed by
    /// Upgrade(1) gives three steps over the inspector values. A level of zero or less changes
    /// nothing. For example, Damage 1 with UpgradeDamage 1 becomes 3 after Upgrade(2).
    /// </summary>
    public void Upgrade(int level)
    {
        for (int i = 0; i < level; i++)
        {
            TimeForRestore += UpgradeTimeForRestore;
            Damage += UpgradeDamage;
            FireDamage += UpgradeFireDamage;
            FreezeDamage += UpgradeFreezeDamage;
            PoisonDamage += UpgradePoisonDamage;
            LightDamage += UpgradeLightDamage;
            FreezeAreaSize += UpgradeFreezeAreaSize;
            FreezeAreaDuration += UpgradeFreezeAreaDuration;
            DamageAreaSize += UpgradeDamageAreaSize;
            DamageAreaValue += UpgradeDamageAreaValue;
            PoisonAreaSize += UpgradePoisonAreaSize;
            PoisonAreaDamage += UpgradePoisonAreaDamage;
            PoisonAreaDuration += UpgradePoisonAreaDuration;
            PoisonAreaSlowly += UpgradePoisonAreaSlowly;
            LightMinionsDamageCount += UpgradeLightMinionsDamageCount;
            LightMinionDamagePercent += UpgradeLightMinionDamagePercent;
        }
    }
}
