/*
 * Holds the player's diamond balance, loading it from PlayerPrefs and, on every set, saving it and
 * raising DiamondChanged.
 */
using UnityEngine;

public class DiamondManager : MonoBehaviour
{
    private int _diamond;

    public int Diamond
    {
        get { return _diamond; }
        set
        {
            _diamond = value;
            PlayerPrefs.SetInt("UserDiamond", _diamond);
            this.OnDiamondChanged();
        }
    }

    public delegate void DiamondDelegate(int diamond);

    public event DiamondDelegate DiamondChanged;

    void Awake()
    {
        // New players start with 10 diamonds; loading skips the setter, so no event is raised.
        _diamond = PlayerPrefs.GetInt("UserDiamond", 10);
    }

    private void OnDiamondChanged()
    {
        if (this.DiamondChanged != null)
        {
            this.DiamondChanged(_diamond);
        }
    }
}
