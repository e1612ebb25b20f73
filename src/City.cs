/*
 * Groups a named, numbered city with its list of mission groups.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class City
{
    public string Name;
    public int Id;
    public List<MissionGroup> MissionGroups;
}
