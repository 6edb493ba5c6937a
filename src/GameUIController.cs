/*
 * Rewrites the HUD every frame with the run's distance in metres and the fuel value (1 is full)
 * scaled to percent through MathUtils.Round.
 */
using Dordevel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race HUD.
/// </summary>
public class GameUIController : MonoBehaviour
{
    public Text text;

    void Update()
    {
        PlayerData player = GameController.instance.player;
        text.text = "Distance " + player.gameStats.distance.Value + " m, fuel " + MathUtils.Round(player.fuel.Value * 100) + "%";
    }
}
