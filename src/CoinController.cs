/*
 * Keeps the coin total in PlayerPrefs under the key Coin; the first CoinController to wake becomes
 * the shared instance through which other scripts read and spend it.
 */
using UnityEngine;

/// <summary>
/// The coin count, kept in PlayerPrefs.
/// </summary>
public class CoinController : MonoBehaviour
{
    //make instance
    public static CoinController instance;
    public const string Coin = "Coin";

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Awake()
    {
        MakeInstance();
    }

    public int GetCoinFromDevice()
    {
        return PlayerPrefs.GetInt(Coin);
    }

    public void MinusCoinToDevice(int coin)
    {
        PlayerPrefs.SetInt(Coin, GetCoinFromDevice() - coin);
    }
}
