/*
 * Drives the title menu: LoadConnect attaches the button click handlers and, based on the string
 * stored under the PlayerPrefs key "whoareyou", either shows a menu layout or skips the menu and
 * starts loading at once. Starting, through GameStart or the start button, hides the buttons,
 * shows the progress widgets and begins loading "scene_play" in a coroutine. That coroutine stores
 * its AsyncOperation in async, and FixedUpdate reads it while bGameStart is true to fill the bar
 * and percent label. The more-games, exit and Escape paths either send a message through
 * AndroidManager or open a popup, depending on the same stored string.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
    public UISlider loadingProgress;
    public UILabel loadingProgressText;

    /// <summary>
    /// Opened by the exit button and the Escape key unless the stored identifier routes exit to
    /// AndroidManager instead.
    /// </summary>
    public UIPopupGameExit popupGameExit;

    public UIButton btnMoreGame;
    public UIButton btnSetup;
    public UIButton btnAboutGame;
    public UIButton btnExitGame;
    public UIButton btnStartGame;
    public UIPopupCredit popupAbout;
    public UIPopupSetup popupSetup;

    /// <summary>
    /// Set true when loading starts; FixedUpdate touches the progress widgets only while it is
    /// true.
    /// </summary>
    private bool bGameStart = false;

    AsyncOperation async = null;
    private int progress = 0;

    /// <summary>
    /// Must run before the menu is used, since the buttons do nothing until their handlers are
    /// attached here; it also picks the menu layout from the stored identifier.
    /// </summary>
    public void LoadConnect()
    {
        bGameStart = false;
        // Event
        UIEventListener.Get(btnMoreGame.gameObject).onClick -= OnClickMoreGame;
        // Removing each handler right before adding it lets LoadConnect be called again without a
        // single click then running the handler twice.
        UIEventListener.Get(btnMoreGame.gameObject).onClick += OnClickMoreGame;

        UIEventListener.Get(btnSetup.gameObject).onClick -= OnClickSetUp;
        UIEventListener.Get(btnSetup.gameObject).onClick += OnClickSetUp;

        UIEventListener.Get(btnAboutGame.gameObject).onClick -= OnClickAboutGame;
        UIEventListener.Get(btnAboutGame.gameObject).onClick += OnClickAboutGame;

        UIEventListener.Get(btnExitGame.gameObject).onClick -= OnClickExitGame;
        UIEventListener.Get(btnExitGame.gameObject).onClick += OnClickExitGame;

        UIEventListener.Get(btnStartGame.gameObject).onClick -= OnClickStartGame;
        UIEventListener.Get(btnStartGame.gameObject).onClick += OnClickStartGame;

        bGameStart = false;

        // The stored identifier is compared against a fixed list; any match skips the menu and
        // goes straight to loading, while other values fall through to the two menu layouts below.
        if (PlayerPrefs.GetString("whoareyou") == "Rennetix_yxfy" || 
            PlayerPrefs.GetString("whoareyou") == "Rennetix_yx" || 
            PlayerPrefs.GetString("whoareyou") == "Rennetix_wjw" || 
            PlayerPrefs.GetString("whoareyou") == "Rennetix_sm" || 
            PlayerPrefs.GetString("whoareyou") == "Rennetix_rrw" ||
			PlayerPrefs.GetString("whoareyou") == "Rennetix_7k7k" ||
			PlayerPrefs.GetString("whoareyou") == "Rennetix_sytx" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_kysm" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_zm" ||    
			PlayerPrefs.GetString("whoareyou") == "Rennetix_UC" ||
			PlayerPrefs.GetString("whoareyou") == "Rennetix_yxb" ||      
			PlayerPrefs.GetString("whoareyou") == "Rennetix_tudou" ||      
			PlayerPrefs.GetString("whoareyou") == "Rennetix_tencent" ||    
			PlayerPrefs.GetString("whoareyou") == "Rennetix_uucun" ||  
			PlayerPrefs.GetString("whoareyou") == "Rennetix_dov" ||     
			PlayerPrefs.GetString("whoareyou") == "Rennetix_huaqin" ||    
			PlayerPrefs.GetString("whoareyou") == "Rennetix_HUAWEI" ||    
			PlayerPrefs.GetString("whoareyou") == "Rennetix_dangle" ||      
			PlayerPrefs.GetString("whoareyou") == "Rennetix_neizhi1" ||    
			PlayerPrefs.GetString("whoareyou") == "Rennetix_liulanqi" ||  
			PlayerPrefs.GetString("whoareyou") == "Rennetix_tianyu" ||   
			PlayerPrefs.GetString("whoareyou") == "Rennetix_sxhy" ||   
            PlayerPrefs.GetString("whoareyou") == "Rennetix_aliyun" ||   
            PlayerPrefs.GetString("whoareyou") == "Rennetix_VIVO" ||   
            PlayerPrefs.GetString("whoareyou") == "Rennetix_baidu2" ||   
            PlayerPrefs.GetString("whoareyou") == "Rennetix_yyh" ||   
            PlayerPrefs.GetString("whoareyou") == "Rennetix_youyi" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_xiaomi" ||
            PlayerPrefs.GetString("whoareyou") == "wdj" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_wdj" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_samsung" ||
            PlayerPrefs.GetString("whoareyou") == "qianchi" ||
            PlayerPrefs.GetString("whoareyou") == "nearme" ||
            PlayerPrefs.GetString("whoareyou") == "lenovo" ||
            PlayerPrefs.GetString("whoareyou") == "jinshan" ||
            PlayerPrefs.GetString("whoareyou") == "gionee" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_feiliu" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_aiqiyi" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_91" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_4399" ||
            PlayerPrefs.GetString("whoareyou") == "gomarket" ||
            PlayerPrefs.GetString("whoareyou") == "Xiaomi" ||
            PlayerPrefs.GetString("whoareyou") == "Baidu" ||
            PlayerPrefs.GetString("whoareyou") == "360" ||
            PlayerPrefs.GetString("whoareyou") == "Rennetix_coolpad")
        {
            // 经典版
            btnMoreGame.gameObject.SetActive(false);
            btnAboutGame.gameObject.SetActive(false);
            btnExitGame.gameObject.SetActive(false);
            btnStartGame.gameObject.SetActive(false);
            loadingProgress.gameObject.SetActive(false);
            loadingProgressText.gameObject.SetActive(false);

            // GameStart hides the buttons again, including btnSetup, which this branch leaves as
            // is, and turns the progress widgets back on.
            GameStart();
        }
        else if (PlayerPrefs.GetString("whoareyou") == "YidongMM" || 
                 PlayerPrefs.GetString("whoareyou") == "Liantong")
        {
            // 显示关于游戏和退出游戏
            btnAboutGame.gameObject.SetActive(true);
            // For these two identifiers the menu is shown without the more-games button.
            btnExitGame.gameObject.SetActive(true);
            btnStartGame.gameObject.SetActive(true);
            loadingProgress.gameObject.SetActive(false);
            loadingProgressText.gameObject.SetActive(false);

            // 隐藏更多游戏
            btnMoreGame.gameObject.SetActive(false);
        }
        else
        {
            // 显示关于游戏和退出游戏
            btnAboutGame.gameObject.SetActive(true);
            // Any other identifier gets the full menu, more-games button included.
            btnExitGame.gameObject.SetActive(true);
            btnStartGame.gameObject.SetActive(true);
            loadingProgress.gameObject.SetActive(false);
            loadingProgressText.gameObject.SetActive(false);

            // 显示更多游戏
            btnMoreGame.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the asynchronous load of "scene_play"; Unity switches to that scene once the
    /// operation finishes.
    /// </summary>
    IEnumerator myLoadScene()
    {
        // StartCoroutine runs this body up to the first yield immediately, so async is already set
        // when GameStart returns and FixedUpdate can read it on the next physics step.
        async = Application.LoadLevelAsync("scene_play"); //异步读取场景
        yield return async;
    }

    void FixedUpdate()
    {
        if (bGameStart == true)
        {
            if (async != null && !async.isDone)
            {
                // async.progress is a 0 to 1 fraction fed straight to the slider; the label scales
                // and truncates it, e.g. 0.457 becomes (int)45.7 = 45 and shows "45%".
                loadingProgress.sliderValue = async.progress;
                progress = (int)(async.progress * 100);
                loadingProgressText.text = progress.ToString() + "%";
            }
        }
    }

    /// <summary>
    /// Only three stored identifiers forward this click to Android; for any other value the click
    /// just logs.
    /// </summary>
    void OnClickMoreGame(GameObject go)
    {
        Debug.Log("ClickMoreGame");

        if (PlayerPrefs.GetString("whoareyou") == "360GWB" || PlayerPrefs.GetString("whoareyou") == "YidongGD" || PlayerPrefs.GetString("whoareyou") == "Dianxin")
        {
            Debug.Log("--sendandroid");

            AndroidManager.Instance.sendToAndroid(AndroidManager.PURCHASE_OPEN_MOREGAME);
        }
    }

    void OnClickSetUp(GameObject go)
    {
        Debug.Log("ClickSetup");
        popupSetup.Open();
    }

    void OnClickAboutGame(GameObject go)
    {
        Debug.Log("AboutGame");
        popupAbout.Open();
    }

    /// <summary>
    /// Two identifiers hand exit over to Android; everyone else gets the in-game exit popup.
    /// </summary>
    void OnClickExitGame(GameObject go)
    {
        Debug.Log("ExitGame");
        if (PlayerPrefs.GetString("whoareyou") == "YidongGD" || PlayerPrefs.GetString("whoareyou") == "360GWB")
        {
            Debug.Log("--sendandroid");

            AndroidManager.Instance.sendToAndroid(AndroidManager.ANDROID_YIDONG_GD_EXIT);
        }
        else 
        {
            popupGameExit.Open();
        }
    }

    /// <summary>
    /// Public entry for starting without a click, called by LoadConnect for the listed identifiers;
    /// it runs the same steps as OnClickStartGame.
    /// </summary>
    public void GameStart()
    {
        PlayerPrefs.SetInt("GDSOUND", 0);

        bGameStart = true;

        // Hiding every button, btnSetup included, keeps a second start click from launching
        // another load coroutine.
        btnStartGame.gameObject.SetActive(false);
        btnMoreGame.gameObject.SetActive(false);
        btnAboutGame.gameObject.SetActive(false);
        btnExitGame.gameObject.SetActive(false);
        btnSetup.gameObject.SetActive(false);

        Debug.Log("StartGame");
        // Cleared so the label stays blank until FixedUpdate writes the first percentage.
        loadingProgressText.text = string.Empty;
        loadingProgress.gameObject.SetActive(true);
        loadingProgressText.gameObject.SetActive(true);
        StartCoroutine(myLoadScene());
    }

    /// <summary>
    /// Click handler for the start button; it mirrors GameStart step for step, so a change to one
    /// start path needs the same change in the other.
    /// </summary>
    void OnClickStartGame(GameObject go)
    {
        PlayerPrefs.SetInt("GDSOUND", 0);

        bGameStart = true;

        btnStartGame.gameObject.SetActive(false);
        btnMoreGame.gameObject.SetActive(false);
        btnAboutGame.gameObject.SetActive(false);
        btnExitGame.gameObject.SetActive(false);
        btnSetup.gameObject.SetActive(false);

        Debug.Log("StartGame");
        loadingProgressText.text = string.Empty;
        loadingProgress.gameObject.SetActive(true);
        loadingProgressText.gameObject.SetActive (true);
        StartCoroutine(myLoadScene());
    }

    /// <summary>
    /// Polls for the Escape key each frame and routes it by the same rule as the exit button.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetString("whoareyou") == "360GWB" || PlayerPrefs.GetString("whoareyou") == "YidongGD")
            {
                AndroidManager.Instance.sendToAndroid(AndroidManager.ANDROID_YIDONG_GD_EXIT);
            }
            else
            {
                popupGameExit.Open();
            }
        }
    }
}
