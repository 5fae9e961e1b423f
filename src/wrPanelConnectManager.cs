/*
 * Fetches the world ranking: StartConnect shows the status area and calls Begin, which checks
 * network reachability, shows a loading panel and requests a rank URL built from NewEvent's URL
 * and uid. The connectTest coroutine waits on that request, then either passes the response text
 * to the ranking panel or shows a status message, and on both finished paths it also calls
 * NewEvent's ShopReques. CreateFile and LoadFile are separate helpers that append a line to, or
 * read lines from, a text file.
 */
using UnityEngine;
using System.Collections;
using System.IO;

using LitJson;

public class wrPanelConnectManager : MonoBehaviour
{
	private const string NET_STATUS_NONE = "请连接网络，参与全球排名！";
	private const string NET_STATUS_LOADING = "正在加载中...";
	private const string NET_STATUS_BUSY = "服务器大叔正在睡觉,请重试";
	private const string NET_STATUS_ERROR = "服务器数据错误";

    public GameObject connectErr;
    public GameObject wrPanel;
    public WorldRankingPanel wrPnl;
	public GameObject netLoadingPanel;
	
	public UILabel errText;

	/**
	 *  子函数
	 *  开始连接网络
	 */
    public void StartConnect()
    {
        connectErr.SetActive(true);
        wrPanel.SetActive(false);
        errText.text = string.Empty;
        Begin();
    }

	/**
	 *  子函数
	 *  设置错误信息
	 */
	public void SeterrText (string text)
	{
		errText.text = text;
	}

	/**
	 *  子函数
	 *  
	 */
    public void Begin()
    {
        // Application.internetReachability
        // NotReachable        - 该设备没有网络接口
        // ReachableViaCarrier - 可通过移动数据网络访问互联网。Unity 不支持当前的 iOS 平台上执行该操作。
        // ReachableViaLocalAreaNetwork - 可通过 LAN（局域网）访问互联网

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
        	// With no network no request is made; only the message is shown.
        	errText.text = NET_STATUS_NONE;
			netLoadingPanel.SetActive(false);
        }
        else
        {
        	errText.text = NET_STATUS_LOADING;
			netLoadingPanel.SetActive(true);
			
            NewEvent newEvent = NewEvent.GetInstance();
			string url = newEvent.URL + "getwklrank?uid=" + newEvent.uid;
			
			WWW www = new WWW(url);

            // Static request flags on NewEvent are set before the coroutine starts.
            NewEvent.IsReques = true;
            NewEvent.RequesType = 2;
            
            // 连接服务器
            StartCoroutine(connectTest(www, 0.0f));
        }
    }

    // 创建文件
    void CreateFile(string path, string name, string info)
    {
        //文件流信息
        StreamWriter sw;
        // Creates the file when absent and otherwise appends, so each call adds one line.
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            //如果此文件不存在则创建
            sw = t.CreateText();
        }
        else
        {
            //如果此文件存在则打开
            sw = t.AppendText();
        }
        //以行的形式写入信息
        sw.WriteLine(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }

    // 加载文件
    ArrayList LoadFile(string path, string name)
    {
        //使用流的形式读取
        StreamReader sr = null;
        // Any failure to open the file returns null rather than an empty list.
        try { sr = File.OpenText(path + "//" + name); }
        catch (System.Exception)
        {
            //路径与名称未找到文件则直接返回空  
            return null;
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            //一行一行的读取
            //将每一行的内容存入数组链表容器中
            arrlist.Add(line);
        }
        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        //将数组链表容器返回
        return arrlist;
    }

    // 连接网络
    public IEnumerator connectTest(WWW www, float temTimer)
    {
        // temTimer grows by one frame's deltaTime per pass while each pass waits 0.3 s, so the 0.5
        // limit takes many passes: at 60 fps about 30 passes, roughly 9 s.
        while (!www.isDone && www.error == null && temTimer < 0.5f)
        {
			temTimer += Time.deltaTime;
            yield return new WaitForSeconds(0.3f);
        }
        // If the request is still unfinished, the busy message is shown and, unlike the finished
        // paths, ShopReques is not called.
        if (!www.isDone)
        {
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
			errText.text = NET_STATUS_BUSY;
			netLoadingPanel.SetActive(false);
        }
        else
        {
            if (www.error != null)
            {
                connectErr.SetActive(true);
                wrPanel.SetActive(false);
				Debug.Log (www.error);
				errText.text = NET_STATUS_BUSY;
				netLoadingPanel.SetActive(false);
				
				// 未请求到聚合商店数据
				NewEvent.GetInstance ().ShopReques ();
            }
            else
            {
                Debug.Log("www.text == " + www.text);

				// 请求到了聚合商店数据
				NewEvent.GetInstance ().ShopReques ();
				
				JsonData jd_fromWeb = JsonMapper.ToObject(www.text);
				string result = jd_fromWeb["result"].ToString();
				// Only result "1" opens the ranking panel, which is handed the whole raw response
				// text.
				if(result == "1"){
					wrPanel.SetActive(true);
		            connectErr.SetActive(false);
		            wrPnl.SetInfo(www.text);
				} else {
					string data = jd_fromWeb["data"].ToString();
					errText.text = "服务器大叔正在睡觉,\n请重试...";
					// connectErr and wrPanel are left as they were.
					netLoadingPanel.SetActive(false);
				}
            }
        }
    }
	
}
