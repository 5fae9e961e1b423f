using System;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The objects that the menu scene holds, wired as the scene wires them, and the host's frames.
/// </summary>
public class MenuScene
{
    public LoadScene menu = Add<LoadScene>("menu");
    public wrPanelConnectManager ranking = Add<wrPanelConnectManager>("ranking");
    public PlayController play = Add<PlayController>("play");
    // The five buttons first, then the loading bar and text, then the popups.
    public GameObject[] widgets;
    string loadingText = "";

    public MenuScene()
    {
        menu.btnStartGame = Add<UIButton>("start");
        menu.btnMoreGame = Add<UIButton>("more");
        menu.btnSetup = Add<UIButton>("setup");
        menu.btnAboutGame = Add<UIButton>("about");
        menu.btnExitGame = Add<UIButton>("exit");
        menu.loadingProgress = Add<UISlider>("loading-bar");
        menu.loadingProgressText = Add<UILabel>("loading-text");
        menu.popupGameExit = Add<UIPopupGameExit>("exit-popup", false);
        menu.popupAbout = Add<UIPopupCredit>("about-popup", false);
        menu.popupSetup = Add<UIPopupSetup>("setup-popup", false);
        widgets = new MonoBehaviour[] { menu.btnStartGame, menu.btnMoreGame, menu.btnSetup, menu.btnAboutGame, menu.btnExitGame,
            menu.loadingProgress, menu.loadingProgressText, menu.popupGameExit, menu.popupAbout, menu.popupSetup }.Select(w => w.gameObject).ToArray();

        ranking.connectErr = new GameObject("connect-error");
        ranking.wrPnl = Add<WorldRankingPanel>("ranking-panel", false);
        ranking.wrPanel = ranking.wrPnl.gameObject;
        ranking.wrPanel.AddComponent<UILabel>();
        ranking.wrPnl.netLoadingPanel = ranking.netLoadingPanel = new GameObject("net-loading");
        ranking.errText = Add<UILabel>("status");

        play.tracker = play.gameObject.AddComponent<MouseTracker>();
    }

    static T Add<T>(string name, bool shown = true) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(shown);
        return go.AddComponent<T>();
    }

    public static string Shown(params GameObject[] objects)
    {
        return string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));
    }

    // One frame, a tenth of a second after the last; prints the loading text when it changes.
    public void Frame()
    {
        Thread.Sleep(100);
        Engine.Frame();
        if (menu.loadingProgressText.text != loadingText)
        {
            loadingText = menu.loadingProgressText.text;
            Console.WriteLine("loading: " + loadingText);
        }
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Frame();
        }
        Console.WriteLine("shown: " + Shown(widgets));
    }

    // Asks for the ranking as uid and runs frames until the request has ended.
    public void Rank(string uid)
    {
        NewEvent.GetInstance().uid = uid;
        ranking.StartConnect();
        for (int i = 0; i < 100 && NewEvent.IsReques; i++)
        {
            Frame();
        }
        Console.WriteLine("status: " + ranking.errText.text);
        Console.WriteLine("ranking shown: " + Shown(ranking.connectErr, ranking.wrPanel, ranking.netLoadingPanel));
        if (ranking.wrPanel.activeSelf)
        {
            Console.Write(ranking.wrPanel.GetComponent<UILabel>().text);
        }
    }

    // Presses the mouse at (x0, y0), moves it to (x1, y1), and gives what the tracker reports.
    public string Swipe(float x0, float y0, float x1, float y1)
    {
        play.swipe = null;
        Input.mousePosition = new Vector3(x0, y0);
        Input.mouseButtonDown = 0;
        Frame();
        Input.mousePosition = new Vector3(x1, y1);
        for (int i = 0; i < 10 && play.swipe == null; i++)
        {
            Frame();
        }
        return play.swipe;
    }
}

/// <summary>
/// Stands for the play scene's controller, which is not part of this project: it tracks the
/// mouse every frame and keeps what the tracker reports.
/// </summary>
public class PlayController : MonoBehaviour
{
    public MouseTracker tracker;
    public string swipe;

    void Update()
    {
        tracker.TrackMouse();
        if (tracker.IsDirRight()) swipe = "right";
        if (tracker.IsDirLeft()) swipe = "left";
        if (tracker.IsDirUp()) swipe = "up";
        if (tracker.IsDirDown()) swipe = "down";
        if (tracker.IsJustPush()) swipe = "tap";
    }
}
