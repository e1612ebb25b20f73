/*
 * Holds the stat amounts that one upgrade step adds to a weapon.
 */
using UnityEngine;

[System.Serializable]
public class BaseWaponUpgrade
{
	public int Damage;
	public int Range;
	public int Stability;
	public int MaxZoom;
	public int ClipSize;
	public float ReloadTime;
}
