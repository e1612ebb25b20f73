/*
 * Keeps the player's energy in PlayerPrefs, capped at MaxEnergy, and refills one point every
 * EnergyAddInterval minutes, counting time while the app is closed. PrevDatee holds when the
 * current refill interval began, or "nope" when none is running. CheckEnergyAddByTime turns the
 * time since then into whole points and schedules AddEnergyByTime for the rest. The static
 * RemainingTime holds the seconds to the next point, which EnergyTimerController counts down.
 */
using UnityEngine;
using System;
using System.Globalization;

public class EnergyManager : MonoBehaviour
{
    public static int RemainingTime;

    private int _energy;

    private int TimeDifInvoke;

    private float EnergyAddInterval = 10f;

    public int MaxEnergy = 5;

    public int Energy
    {
        get { return _energy; }
        set
        {
            _energy = value;
            // Reaching the cap stops all pending refills and clears the interval start, so the
            // clamped value is the one saved and reported.
            if (_energy >= MaxEnergy)
            {
                this.CancelInvoke();
                RemainingTime = 0;
                PlayerPrefs.SetString("PrevDatee", "nope");
                _energy = MaxEnergy;
            }
            PlayerPrefs.SetInt("UserEnergy", _energy);
            this.OnEnergyChanged();
        }
    }

    void Awake()
    {
        this.Energy = PlayerPrefs.GetInt("UserEnergy", MaxEnergy);
        this.CheckEnergyAddByTime();
    }

    void CheckEnergyAddByTime()
    {
        if (Energy >= MaxEnergy)
        {
            PlayerPrefs.DeleteKey("PrevDatee");
            return;
        }
        if (PlayerPrefs.GetString("PrevDatee", "nope") == "nope")
        {
            PlayerPrefs.SetString("PrevDatee", DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }
        string dateStr = PlayerPrefs.GetString("PrevDatee", DateTime.Now.ToString(CultureInfo.InvariantCulture));

        DateTime prevDate;
        if (!DateTime.TryParse(dateStr, CultureInfo.InvariantCulture, DateTimeStyles.None, out prevDate))
        {
            // A date saved by an earlier version is in the device's culture.
            prevDate = DateTime.Parse(dateStr);
        }
        TimeSpan diffDate = DateTime.Now - prevDate;
        double totalMinutesPast = Math.Max(0, diffDate.TotalMinutes);

        // With 25 minutes elapsed, 2 whole intervals add 2 points, the leftover 5 minutes go into
        // remainMinutes, and PrevDatee moves to 5 minutes before now so that partial interval is
        // kept.
        double fullIntervals = Math.Floor(totalMinutesPast / EnergyAddInterval);
        Energy += Convert.ToInt32(fullIntervals);
        double remainMinutes = totalMinutesPast - fullIntervals * EnergyAddInterval;
        if (fullIntervals > 0 && Energy < MaxEnergy)
        {
            DateTime nextDate = DateTime.Now.AddMinutes(remainMinutes * -1);
            PlayerPrefs.SetString("PrevDatee", nextDate.ToString(CultureInfo.InvariantCulture));
        }

        if (Energy < MaxEnergy)//Next timer for energy
        {
            this.CancelInvoke();
            // In the same example, (10 - 5) * 60 gives 300 seconds until the next point.
            float nextEnergyAdd = Convert.ToSingle((EnergyAddInterval - remainMinutes) * 60);
            RemainingTime = Convert.ToInt32(nextEnergyAdd);
            Invoke("AddEnergyByTime", nextEnergyAdd);
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)//Game in
        {
            this.CheckEnergyAddByTime();
        }
    }

    void AddEnergyByTime()
    {
        this.Energy++;
        Debug.Log("added on: " + DateTime.Now.ToString());
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.ToString(CultureInfo.InvariantCulture));
        if (Energy < MaxEnergy)
        {
            RemainingTime = Convert.ToInt32(60 * EnergyAddInterval);
            Invoke("AddEnergyByTime", 60 * EnergyAddInterval);
        }
        else
        {
            PlayerPrefs.DeleteKey("PrevDatee");
        }
    }

    public delegate void EnergyDelegate(int energy);

    public event EnergyDelegate EnergyChanged;

    private void OnEnergyChanged()
    {
        if (this.EnergyChanged != null)
        {
            this.EnergyChanged(_energy);
        }
    }

    public void PlayGame()
    {
        this.Energy--;
        // Running the check after spending starts the refill clock when energy drops below the cap
        // from full.
        this.CheckEnergyAddByTime();
    }
}
