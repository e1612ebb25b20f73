/*
 * Groups missions under a named, numbered entry that carries completion and target display flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class MissionGroup
{
    public string Name;
    public int Id;
    public bool Completed;
    public bool basladimi;
    public bool ShowTarget;
    public List<Mission> Missions;
}
