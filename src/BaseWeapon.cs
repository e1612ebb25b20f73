/*
 * Holds a weapon's name, its price and coin type, a purchase flag and its base stats, which Weapon
 * raises by upgrade level.
 */
using UnityEngine;

[System.Serializable]
public class BaseWeapon
{
    public string Name;

    public int Price;
    public Enums.CoinType PriceType;

    public int BaseDamage;
    public int BaseRange;
    public int BaseStability;
    public int BaseMaxZoom;
    public int BaseClipSize;
    public float BaseReloadTime;
    public bool Purchased;
}
