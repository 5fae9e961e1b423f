using UnityEngine;
using LitJson;

/// <summary>
/// World ranking panel: lists the server's ranking, one entry a line, in the panel's label.
/// </summary>
public class WorldRankingPanel : MonoBehaviour
{
    public GameObject netLoadingPanel;

    public void SetInfo(string info)
    {
        JsonData data = JsonMapper.ToObject(info)["data"];
        string lines = string.Empty;
        for (int i = 0; i < data.Count; i++)
        {
            lines += data[i]["rank"] + ". " + data[i]["name"] + "  " + data[i]["score"] + "\n";
        }
        gameObject.GetComponent<UILabel>().text = lines;
        netLoadingPanel.SetActive(false);
    }
}
