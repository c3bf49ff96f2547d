using UnityEngine;

/// <summary>
/// A first-use hint shows until its key is stored in PlayerPrefs.
/// </summary>
public class HintUtility
{
    public static void InitializeHint(GameObject go, string key)
    {
        GameUtil.UpdateActive2Object(go, !PlayerPrefs.HasKey(key));
    }

    /// <summary>
    /// With showIntro, the first hide opens a tip panel with title and content.
    /// </summary>
    public static void HideHint(GameObject go, string key, bool showIntro, string title, string content)
    {
        bool first = !PlayerPrefs.HasKey(key);
        GameUtil.UpdateActive2Object(go, false);
        PlayerPrefs.SetInt(key, 1);
        if (showIntro && first)
        {
            Params param = new Params();
            param.Set("title", title);
            param.Set("text", content);
            ApplicationFacade.GetInstance().SendNotification(ShowTipPanel.NAME, param);
        }
    }
}
