/*
 * Shows a store item's reward and the price the market controller holds for its id, and sends a
 * purchase of that id to the market controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketButton: MonoBehaviour {
    public string id;
    public int reward;
    public Text rewardText;
    public Text priceText;

    public void Awake(){
        rewardText = transform.FindChild ("Reward").GetComponent<Text>();
        priceText = transform.FindChild ("Button").FindChild ("Price").GetComponent<Text>();
    }

    public void Start(){
        rewardText.text = reward.ToString ();
        // Awake must already have found the Text children; a missing price for this id shows a
        // fixed text instead of a number.
        if (GameController.instance.marketController.product_prices.ContainsKey (id)) {
            priceText.text = GameController.instance.marketController.product_prices [id].ToString ();
        } else {
            priceText.text = "No connection";
        }
    }

    public void Buy(){
        GameController.instance.marketController.BuyProductID(id);
    }
}
