/*
 * Holds one language's name, id, LevelJsonName and its table of translated words.
 */
using UnityEngine;
using System.Collections.Generic;

public class Language
{
    public string Name;
    public int Id;
    public string LevelJsonName;
    public Dictionary<string, string> Words;
}
