/*
 * The static constructor builds the prefab paths for the popup and panel enum values once. One
 * GameObject is cached per panel type. ShowPanel loads and parents a panel on first use or after
 * it was destroyed, and HidePanel acts only on cached panels. addUICompoent registers panels
 * already in the scene under their own uiType. Popups are not cached: callers pass the object
 * itself to PopUI and HidePop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On "UI Root/Manager": popups and full-screen panels are made and shown under this object.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; set; }

    /// <summary>
    /// None is what a panel that no one typed carries; such panels are not registered.
    /// </summary>
    public enum UIType { None, NewCreateRoleContent, Loading, Login, MainPage }

    public enum PopType { Normal }

    public enum PopName
    {
        PublicNotice, SystemNotice, MailView, DailyGiftUI, SmeltView, AccountView, RechargeView, ActivityMain,
        LoginReward, popVIPwindows, ChatContent, ConfirmPanel, HookSetting, SpecialBuilding, TipPanel,
        VersionUpdatePanel, ChangeSkill, VIPContent
    }

    public static Dictionary<PopName, string> POP_Path = new Dictionary<PopName, string>();

    public static Dictionary<UIType, string> Panel_Path = new Dictionary<UIType, string>();

    static UIManager()
    {
        foreach (PopName name in Enum.GetValues(typeof(PopName)))
        {
            POP_Path[name] = "Prefabs/" + name;
        }
        // By default a path uses the enum name; these three prefabs have different names, so their
        // entries are overwritten after the loop.
        POP_Path[PopName.RechargeView] = "Prefabs/RechargeUIContent";
        POP_Path[PopName.SmeltView] = "Prefabs/AutoChoose";
        POP_Path[PopName.ChangeSkill] = "Prefabs/ChangeSkillUIContent";
        foreach (UIType type in Enum.GetValues(typeof(UIType)))
        {
            if (type != UIType.None)
            {
                Panel_Path[type] = "Prefabs/" + type;
            }
        }
    }

    /// <summary>
    /// A cached entry may be a destroyed object. Unity's bool test on a GameObject is false then,
    /// so ShowPanel reloads it and HidePanel skips it.
    /// </summary>
    private Dictionary<UIType, GameObject> panels = new Dictionary<UIType, GameObject>();

    public void PopUI(GameObject obj, Params param = null)
    {
        obj.transform.parent = transform;
        obj.SetActive(true);
        obj.GetComponent<BaseUIContent>().show(param);
    }

    public void HidePop(GameObject obj, bool destroy = false)
    {
        obj.GetComponent<BaseUIContent>().hide();
        // With destroy set, the object is gone and must not be passed again. Otherwise it stays
        // parented and inactive, ready for the next PopUI.
        if (destroy)
        {
            Destroy(obj);
        }
        else
        {
            obj.SetActive(false);
        }
    }

    public void ShowPanel(UIType type)
    {
        GameObject go;
        if (!panels.TryGetValue(type, out go) || !go)
        {
            // Panel_Path has no UIType.None key, so showing None throws here.
            go = AssetManager.GetInstances().GetGameObject(Panel_Path[type]);
            go.transform.parent = transform;
            go.GetComponent<BaseUIContent>().uiType = type;
            panels[type] = go;
        }
        go.SetActive(true);
        go.GetComponent<BaseUIContent>().show();
    }

    public void HidePanel(UIType type)
    {
        GameObject go;
        if (panels.TryGetValue(type, out go) && go)
        {
            go.GetComponent<BaseUIContent>().hide();
            go.SetActive(false);
        }
    }

    public void addUICompoent(GameObject go)
    {
        UIType type = go.GetComponent<BaseUIContent>().uiType;
        if (type != UIType.None)
        {
            panels[type] = go;
        }
    }
}
