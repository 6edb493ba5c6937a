/*
 * Switches the main menu between its market, tracks and vehicles panels, and toggles the menu,
 * in-game, pause and finish UI groups. Each panel method hides all panels and button groups,
 * enables its own, records the screen it left so Back can return there, and logs an analytics
 * event. currentScreen is a reactive property, so other code can observe screen changes.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public enum Screens {
    market,
    tracks,
    vehicles
}

public class MenuController : MonoBehaviour {

    public MenuCarInitializer carInitializer;
    public GameObject menuUI;
    public GameObject pause;
    public GameUIController gameUI;
    public GameObject FinishScreen;
    public StatsWindow StatsWindow;
    public GameObject ButtonsPanel;
    public GameObject TopPanel;
    public GameObject Tracks;
    public GameObject Vehicles;
    public GameObject Market;
    public GameObject[] TrackButtons;
    public GameObject[] VehiclesButtons;
    public GameObject[] MarkeyButtons;
    public Counter MoneyCounter;
    /// <summary>
    /// Holds the visible menu panel. Start sets it to vehicles, and every panel switch writes it
    /// after saving the old value in prevScreen.
    /// </summary>
    public ReactiveProperty<Screens> currentScreen = new ReactiveProperty<Screens>();
    private Screens prevScreen;

    private void Awake() {

    }

    private void Start() {
        ShowScreen(Screens.vehicles);
    }

    /// <summary>
    /// Deactivates all three panels so that only the one enabled next is visible.
    /// </summary>
    private void HideScreenPart(){
        Tracks.SetActive (false);
        Vehicles.SetActive (false);
        Market.SetActive (false);
    }

    public void ShowScreen(Screens s){
        switch(s){
            case Screens.market:
                ShowMarket();
                break;
            case Screens.tracks:
                ShowTracks();
                break;
            case Screens.vehicles:
                ShowVehicles();
                break;
        }
    }

    /// <summary>
    /// Button groups are separate from the panels and must be hidden and re-shown along with them.
    /// </summary>
    private void HideButtons(){
        foreach (GameObject button in TrackButtons) {
            button.SetActive(false);
        }

        foreach (GameObject button in VehiclesButtons) {
            button.SetActive(false);
        }

        foreach (GameObject button in MarkeyButtons) {
            button.SetActive(false);
        }
    }

    public void ShowMarket(){
        HideScreenPart ();
        HideButtons ();

        Market.SetActive (true);

        foreach (GameObject button in MarkeyButtons) {
            button.SetActive(true);
        }

        // prevScreen is read from currentScreen before it is overwritten, so it remembers only one
        // step back.
        prevScreen = currentScreen.Value;
        currentScreen.Value = Screens.market;
        Amplitude.Instance.logEvent("Market menu");
    }

    public void ShowVehicles(){
        HideScreenPart ();

        Vehicles.SetActive (true);

        HideButtons ();

        foreach (GameObject button in VehiclesButtons) {
            button.SetActive(true);
        }

        prevScreen = currentScreen.Value;
        currentScreen.Value = Screens.vehicles;
        Amplitude.Instance.logEvent("Vehicles menu");
    }

    public void ShowTracks(){
        HideScreenPart ();

        Tracks.SetActive (true);

        HideButtons ();

        foreach (GameObject button in TrackButtons) {
            button.SetActive(true);
        }

        prevScreen = currentScreen.Value;
        currentScreen.Value = Screens.tracks;
        Amplitude.Instance.logEvent("Tracks menu");
    }

    /// <summary>
    /// Back goes through a panel method, which overwrites prevScreen with the screen being left.
    /// Pressing Back twice therefore toggles between the last two screens.
    /// </summary>
    public void Back(){
        ShowScreen (prevScreen);
        Amplitude.Instance.logEvent("Menu back");
    }

    public void ShowGameUI() {
        pause.SetActive(false);
        GameController.instance.AudioControl.PlayMusic(GameController.instance.AudioControl.game);
        menuUI.SetActive(false);
        gameUI.gameObject.SetActive(true);
        FinishScreen.SetActive(false);
        StatsWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each time the menu is shown, the money counter is refreshed from the player's gold and the
    /// music switches to the menu track.
    /// </summary>
    public void ShowMenuUI() {
        GameController.instance.AudioControl.PlayMusic(GameController.instance.AudioControl.menu);
        menuUI.SetActive(true);
        pause.SetActive(false);
        gameUI.gameObject.SetActive(false);
        MoneyCounter.number = GameController.instance.player.gold.Value;
    }

    /// <summary>
    /// The finish screen and stats window are shown over the game UI, which stays active here.
    /// </summary>
    public void ShowEndGame() {
        pause.SetActive(false);
        FinishScreen.SetActive(true);
        StatsWindow.gameObject.SetActive(true);
    }

    public void ShowPauseScreen() {
        pause.SetActive(true);
    }
}
