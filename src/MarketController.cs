using System.Collections.Generic;
using Billing;
using UnityEngine;

public class MarketController : MonoBehaviour
{
    /// <summary>
    /// Product id to price text, as the store gives them; a product it doesn't price is missing.
    /// </summary>
    public Dictionary<string, string> product_prices = new Dictionary<string, string>();

    void Awake()
    {
        product_prices = Store.Prices();
    }

    /// <summary>
    /// Only a paid purchase gives the player the reward of the market button with that id.
    /// </summary>
    public void BuyProductID(string id)
    {
        if (!Store.Purchase(id))
        {
            Debug.Log("Purchase not paid: " + id);
            return;
        }

        PlayerData player = GameController.instance.player;
        foreach (MarketButton button in GetComponentsInChildren<MarketButton>())
        {
            if (button.id == id)
                player.gold.Value += button.reward;
        }
        GameController.instance.menuController.MoneyCounter.number = player.gold.Value;
        GameController.instance.AudioControl.PlayCoin();
    }
}
