// Stand-in for the game's ranking server, not the real one. Usage: RankServer PORT SCORES
// Listens on 127.0.0.1:PORT and answers GET /getwklrank?uid=U from SCORES (one player a line:
// uid name score) with every player, highest score first, when U is one of them.
using System.Net;
using System.Text;
using System.Text.Json;

string[][] players = File.ReadAllLines(args[1])
    .Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    .Where(p => p.Length == 3)
    .OrderByDescending(p => int.Parse(p[2]))
    .ToArray();
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
listener.Start();
Console.WriteLine("ranking server stand-in on 127.0.0.1:" + args[0] + " with " + players.Length + " players");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string uid = context.Request.QueryString["uid"];
    Console.WriteLine(context.Request.Url.PathAndQuery);
    if (context.Request.Url.AbsolutePath == "/getwklrank")
    {
        object reply = players.Any(p => p[0] == uid)
            ? new { result = "1", data = players.Select((p, i) => new { rank = i + 1, name = p[1], score = int.Parse(p[2]) }) }
            : new { result = "0", data = "no player " + uid };
        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply)));
    }
    else
    {
        context.Response.StatusCode = 404;
    }
    context.Response.Close();
}
