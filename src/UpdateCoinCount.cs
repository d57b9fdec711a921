/*
 * Copies StaticVariables.iTotalCoins into a UI Text label, checking every frame and rewriting the
 * text only when the cached count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour {

    public Text _CoinText;
    /// <summary>
    /// Starting at -1 means a count of zero or more differs on the first Update.
    /// </summary>
    private int currentCoinVal = -1;


    void OnAwake ()
    {
        currentCoinVal = StaticVariables.iTotalCoins;
        _CoinText.text = string.Empty + currentCoinVal;
    }


    void Update ()
    {
        if(currentCoinVal != StaticVariables.iTotalCoins)
        {
            currentCoinVal = StaticVariables.iTotalCoins;
            _CoinText.text =string.Empty+ currentCoinVal;
        }
    }
}
