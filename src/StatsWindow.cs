using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end screen's stats of the run.
/// </summary>
public class StatsWindow : MonoBehaviour
{
    public Text text;

    void Update()
    {
        GameStats stats = GameController.instance.player.gameStats;
        text.text = "Distance " + stats.distance.Value + " m, air time " + stats.airTime.Value.ToString("0.00")
            + " s, frontflips " + stats.frontflips.Value + ", backflips " + stats.backflips.Value;
    }
}
