/*
 * Holds the coin and energy amounts that a mission pays as a reward.
 */
using UnityEngine;

[System.Serializable]
public class RewardVO
{
    public int Coin;
    public int Energy;
}
