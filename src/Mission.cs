/*
 * Holds one mission's display texts, energy cost, numeric settings, completion flags and two
 * rewards.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
    //Display
    public string Name;
    public string Description;
    public string Goal;
    public string FailMessage;
    public string SuccessMessage;
    public int EnergyConsume;

    public int Id;
    public int Health;
    public int car;
    public int truck;
    public int bus;
    public int destroy;
    public int airplane;
    public int time;
    public int Bullet;
    public bool Completed;
    public bool basladimi;
    /// <summary>
    /// SuccessHud pays FirstReward while Completed is false and ReplayReward after that.
    /// </summary>
    public RewardVO FirstReward;
    public RewardVO ReplayReward;
}
