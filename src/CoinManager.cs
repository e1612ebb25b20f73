/*
 * Holds the player's coin balance, loading it from PlayerPrefs and, on every set, saving it and
 * raising CoinChanged.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    private int _coin;

    public int Coin
    {
        get { return _coin; }
        set
        {
            _coin = value;
            PlayerPrefs.SetInt("UserCoin", _coin);
            this.OnCoinChanged();
        }
    }

    public delegate void CoinDelegate(int coin);

    public event CoinDelegate CoinChanged;

    void Awake()
    {
        // New players start with 1000 coins; loading skips the setter, so no event is raised.
        _coin = PlayerPrefs.GetInt("UserCoin", 1000);
    }

    private void OnCoinChanged()
    {
        if (this.CoinChanged != null)
        {
            this.CoinChanged(_coin);
        }
    }
}
