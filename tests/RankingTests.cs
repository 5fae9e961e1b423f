/*
 * Points NewEvent's URL at an HttpListener on a free loopback port, counts the requests it gets,
 * and checks panel, status line and shown objects for a known player, an unknown one, no network
 * and a closed server.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class RankingTests : SceneTest
{
    int requests = 0;

    // Answers the ranking for uid 7 and result "0" for any other, on a loopback port of its own.
    HttpListener Serve()
    {
        // Port 0 lets the system pick a free port; the listener is stopped at once so the
        // HttpListener can take that port in its prefix.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        NewEvent.GetInstance().URL = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(NewEvent.GetInstance().URL);
        server.Start();
        // A background thread answers until Close makes GetContext throw, which the empty catch
        // ends; being background, it cannot keep the test process alive.
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    Interlocked.Increment(ref requests);
                    string reply = context.Request.QueryString["uid"] == "7"
                        ? "{\"result\":\"1\",\"data\":[{\"rank\":1,\"name\":\"Ann\",\"score\":90},{\"rank\":2,\"name\":\"Bo\",\"score\":40}]}"
                        : "{\"result\":\"0\",\"data\":\"no player\"}";
                    context.Response.KeepAlive = false;
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
                    context.Response.Close();
                }
            }
            catch (System.Exception) { }
        }) { IsBackground = true }.Start();
        return server;
    }

    [Fact]
    public void RankingShowsTheReplyOrTheStatusLine()
    {
        HttpListener server = Serve();
        wrPanelConnectManager ranking = scene.ranking;

        scene.Rank("7");
        Assert.Equal("ranking-panel", MenuScene.Shown(ranking.connectErr, ranking.wrPanel, ranking.netLoadingPanel));
        Assert.Equal("1. Ann  90\n2. Bo  40\n", ranking.wrPanel.GetComponent<UILabel>().text);

        scene.Rank("8");
        Assert.Equal("服务器大叔正在睡觉,\n请重试...", ranking.errText.text);
        Assert.Equal("connect-error", MenuScene.Shown(ranking.connectErr, ranking.wrPanel, ranking.netLoadingPanel));

        // Offline, no request is sent, so the server has still seen only the two above.
        Application.internetReachability = NetworkReachability.NotReachable;
        scene.Rank("7");
        Assert.Equal("请连接网络，参与全球排名！", ranking.errText.text);
        Assert.Equal(2, requests);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        server.Close();
        // With the server closed the request fails with its own status line, unlike the result "0"
        // case, and IsReques must be cleared.
        scene.Rank("7");
        Assert.Equal("服务器大叔正在睡觉,请重试", ranking.errText.text);
        Assert.False(NewEvent.IsReques);
    }
}
