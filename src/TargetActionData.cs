/*
 * Per-step data: a time, an action type and a CanDie flag defaulting to true.
 */
#pragma warning disable 

using System;
using UnityEngine;

public class TargetActionData : MonoBehaviour
{
    public float Time;
    public Enums.Action Type;
    public bool CanDie = true;
}
