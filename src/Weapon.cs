/*
 * Works out a weapon's current stats by adding, to each base stat, the gains of every upgrade step
 * the weapon has reached. UpgradeLevels holds the current level for each upgrade type, and
 * WeaponUpgrades holds each type's steps keyed by level. Each stat property walks both tables on
 * every read, so nothing is cached and a level change shows at once.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Weapon : BaseWeapon
{
    /// <summary>
    /// Every type key in WeaponUpgrades must also be present here, or the stat getters throw
    /// KeyNotFoundException at the indexer.
    /// </summary>
    public Dictionary<Enums.Upgrade, int> UpgradeLevels;
    public Dictionary<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> WeaponUpgrades;

    public int Damage
    {
        get
        {
            int baseValue = BaseDamage;

            foreach (var upType in WeaponUpgrades)
            {
                foreach (var upVo in upType.Value)
                {
                    // A step counts when the type's current level is at least its key, so gains
                    // add up: with Muzzle at level 2 and steps 1, 2 and 3 giving 5, 7 and 9
                    // damage, base 20 becomes 32.
                    baseValue += UpgradeLevels[upType.Key] >= upVo.Key ? upVo.Value.Damage : 0;
                }
            }

            return baseValue;
        }
    }

    public int Range
    {
        get
        {
            int baseValue = BaseRange;

            foreach (var upType in WeaponUpgrades)
            {
                foreach (var upVo in upType.Value)
                {
                    baseValue += UpgradeLevels[upType.Key] >= upVo.Key ? upVo.Value.Range : 0;
                }
            }

            return baseValue;
        }
    }

    public int Stability
    {
        get
        {
            int baseValue = BaseStability;

            foreach (var upType in WeaponUpgrades)
            {
                foreach (var upVo in upType.Value)
                {
                    baseValue += UpgradeLevels[upType.Key] >= upVo.Key ? upVo.Value.Stability : 0;
                }
            }

            return baseValue;
        }
    }

    public int MaxZoom
    {
        get
        {
            int baseValue = BaseMaxZoom;

            foreach (var upType in WeaponUpgrades)
            {
                foreach (var upVo in upType.Value)
                {
                    baseValue += UpgradeLevels[upType.Key] >= upVo.Key ? upVo.Value.MaxZoom : 0;
                }
            }

            return baseValue;
        }
    }

    public int ClipSize
    {
        get
        {
            int baseValue = BaseClipSize;

            foreach (var upType in WeaponUpgrades)
            {
                foreach (var upVo in upType.Value)
                {
                    baseValue += UpgradeLevels[upType.Key] >= upVo.Key ? upVo.Value.ClipSize : 0;
                }
            }

            return baseValue;
        }
    }

    public float ReloadTime
    {
        get
        {
            float baseValue = BaseReloadTime;

            foreach (var upType in WeaponUpgrades)
            {
                foreach (var upVo in upType.Value)
                {
                    baseValue += UpgradeLevels[upType.Key] >= upVo.Key ? upVo.Value.ReloadTime : 0;
                }
            }

            return baseValue;
        }
    }
}
