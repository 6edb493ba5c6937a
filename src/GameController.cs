using System.IO;
using System.Xml.Serialization;
using Dordevel;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    public PlayerData player = new PlayerData();
    public GameData gameStatic;
    public MenuController menuController;
    public AudioController AudioControl;
    public MarketController marketController;
    /// <summary>
    /// Where the car stands at a track's start; distance is counted along x from here.
    /// </summary>
    public Transform startPosition;
    private string track;

    void Awake()
    {
        instance = this;
        TextAsset data = Resources.Load("GameData") as TextAsset;
        gameStatic = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(new StringReader(data.text));
    }

    /// <summary>
    /// The track buttons' call: a new run with a full tank; once the track has loaded the car stands
    /// at its start with the game UI shown.
    /// </summary>
    public void StartGame(string track)
    {
        this.track = track;
        player.gameStats = new GameStats();
        FillTank();
        SceneController.instance.LoadLevel(track, () =>
        {
            menuController.carInitializer.StartLevel(startPosition.position);
            menuController.ShowGameUI();
            AudioControl.StartRace();
        });
    }

    public void SetDistance(Vector3 position)
    {
        player.distance.Value = position.x - startPosition.position.x;
        player.gameStats.distance.Value = MathUtils.Round(player.distance.Value);
    }

    /// <summary>
    /// 1 is a full tank; an empty one ends the run through the car's crash path.
    /// </summary>
    public void UseFuel(float amount)
    {
        player.fuel.Value -= amount;
        if (player.fuel.Value <= 0)
        {
            player.fuel.Value = 0;
            menuController.carInitializer.GetCarControl().isDead = true;
        }
    }

    public void FillTank()
    {
        player.fuel.Value = 1;
    }

    public void Finish()
    {
        player.races++;
        if (player.distance.Value > player.bestDistance.Value)
            player.bestDistance.Value = player.distance.Value;
        menuController.ShowEndGame();
    }

    /// <summary>
    /// The end screen's button: the track is unloaded and the car goes back to the garage.
    /// </summary>
    public void ToMenu()
    {
        SceneController.instance.UnloadLevel(track);
        menuController.carInitializer.MoveCarToMenu();
        menuController.ShowMenuUI();
    }
}
