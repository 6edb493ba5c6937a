using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgrade slot of the vehicle panel: the feature's name, its level, and the upgrade button.
/// </summary>
public class FeaturePanel : MonoBehaviour
{
    public Text nameText;
    public Text levelText;
    private string id;
    private VehiclePanel panel;

    public void Init(string id, VehiclePanel panel)
    {
        this.id = id;
        this.panel = panel;
        nameText.text = Localizator.s(id);
    }

    /// <summary>
    /// Levels count from 0; the text counts from 1 up to the table's entry count.
    /// </summary>
    public void SetLevel(int level)
    {
        levelText.text = (level + 1) + "/" + GameController.instance.gameStatic.GetMaxFeatureLevel(id);
    }

    public void Upgrade()
    {
        int num = System.Array.IndexOf(panel.features, this);
        PlayerData player = GameController.instance.player;
        int level = player.GetMaxOwnedLevel(num) + 1;

        if (level >= GameController.instance.gameStatic.GetMaxFeatureLevel(id)
            || !player.UpgradeCurrentOwnedVehicle(num, level))
            return;

        SetLevel(level);
        panel.ReinitVehicle();
    }
}
