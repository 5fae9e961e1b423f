/// <summary>
/// The game's network state: the ranking server's address, the player's id and the request in flight.
/// </summary>
public class NewEvent
{
    public static bool IsReques = false;
    public static int RequesType = 0;

    private static NewEvent instance = null;

    // Base address of the ranking server, ending in "/"; by default the stand-in on this machine.
    public string URL = "http://127.0.0.1:8090/";
    public string uid = string.Empty;

    public static NewEvent GetInstance()
    {
        if (instance == null)
        {
            instance = new NewEvent();
        }
        return instance;
    }

    // Ends the request that IsReques and RequesType mark, whether it succeeded or failed.
    public void ShopReques()
    {
        IsReques = false;
        RequesType = 0;
    }
}
