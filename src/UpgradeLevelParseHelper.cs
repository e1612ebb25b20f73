using static Enums;
using System;
using UnityEngine;

/// <summary>
/// Used to save the user upgradelevel of this object for parsing
/// </summary>
[Serializable]
public class UpgradeLevelParseHelper
{
    public int Ammo;

    public int Muzzle;

    public int Body;

    public int Grip;

    public int Scope;

    public int Clip;

    public string Name;

    public bool Purchased;
}
