/*
 * Popup converting diamonds to coins at 20 coins each: DiamondChanged keeps the coin preview in
 * step with the typed amount, and Exchange applies both changes and closes.
 */
#pragma warning disable 
using UnityEngine;
using UnityEngine.UI;

public class ExchangePopup : MonoBehaviour
{
    public Text DiamondText;
    public Text CoinText;
    public InputField DiamondIF;

    private DiamondManager DiamondMngr;
    private CoinManager CoinMngr;

    void Start()
    {
        DiamondMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<DiamondManager>();
        CoinMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<CoinManager>();
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }

    public void Exchange()
    {
        // Empty fields count as zero, and the coin gain is read back from the preview text
        // DiamondChanged wrote.
        DiamondMngr.Diamond -= int.Parse(DiamondIF.text == string.Empty ? "0" : DiamondIF.text);
        CoinMngr.Coin += int.Parse(CoinText.text == string.Empty? "0" : CoinText.text);
        DisposePopup();
    }

    public void DiamondChanged()
    {
        if (DiamondIF.text.StartsWith("-"))
        {
            DiamondIF.text = "0";
        }
        // Amounts at or above the balance are clamped to it, e.g. typing 50 with 30 diamonds sets
        // the field to 30 and the preview to 600.
        if (int.Parse(DiamondIF.text == string.Empty ? "0" : DiamondIF.text) < DiamondMngr.Diamond)
        {
            CoinText.text = (int.Parse(DiamondIF.text == string.Empty ? "0" : DiamondIF.text) * 20).ToString();
        }
        else
        {
            DiamondIF.text = DiamondMngr.Diamond.ToString();
            CoinText.text = (int.Parse(DiamondIF.text == string.Empty ? "0" : DiamondIF.text) * 20).ToString();
        }
    }
}
