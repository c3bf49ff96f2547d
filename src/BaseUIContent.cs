/*
 * Base MonoBehaviour for UI panels: registers itself with UIManager on Start, shows and hides its
 * GameObject, finds child panels by name, looks up localized text, and debounces clicks before
 * dispatching them as events. It also carries bootstrap helpers that create persistent manager
 * components on a GameObject named "Manager", plus helpers that open the help popup or send a
 * protocol message behind a loading indicator.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseUIContent : BaseBehaviour {

	public TextAsset HelpText;

    protected DataManager dataManager
    {
        get { return DataManager.Instance; }
    }
    protected PacketManager packetManager
    {
        get { return PacketManager.getInstance(); }
    }

    protected string GetLangValue(string key)
    {
        return dataManager.parseLanSymbol(key);
    }

    protected string GetLangValueByParams(string key, params string[] obj)
    {
        string result = GetLangValue(key);
        // The localized template is fetched first and HTMLTextParser.FillParams then inserts the
        // given values into it.
        return HTMLTextParser.FillParams(result, obj);
    }

    protected string GetLangVar(string key)
    {
        return dataManager.getVar(key);
    }

	// Use this for initialization
	void Start () {

        // Skipped when UIManager has not been created yet, so such a panel is not registered with
        // it.
        if (UIManager.Instance != null)
        {
            UIManager.Instance.addUICompoent(this.gameObject);
        }
	}
	
	void Update()
    {
	}

    public bool debug = false;

    public GameObject[] childObjs;

    public UIManager.UIType uiType;

    public UIManager.PopType popType;

    public List<GameObject> childList;

    virtual public void show()
    {
        if(!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
    }

    /// <summary>
    /// The base ignores param and only shows the object.
    /// </summary>
    virtual public void show(Params param)
    {
        this.show();
    }

    public void updateMoney(KBaseEvent<string, KEventArgs> args)
    {

    }

    virtual public void hide()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    protected GameObject findPanelChild(string childName)
    {
        // Looks for a child named after this object first, then one named "Panel", and searches
        // from this transform itself when neither exists.
        Transform pane = transform.Find(this.name);
        if(pane == null)
        {
            pane = transform.Find("Panel");
        }
        GameObject paneObject = null;
        if (pane != null)
        {
            paneObject = pane.gameObject;
        }
        GameObject childObject = null;
        if (paneObject == null)
        {
            childObject = transform.Find(childName)?.gameObject;
        }
        else
        {
            childObject = paneObject.transform.Find(childName)?.gameObject;
        }

        // A missing child is only logged through NGUIDebug; the caller receives null.
        if (childObject == null)
        {
            NGUIDebug.Log(childName + "对象不存在");
        }
        return childObject;
    }

    protected GameObject findPanel(string panelName)
    {
        // 直接取父面板
        Transform trans = transform.Find(panelName);
        if (null == trans)
        {
            Debug.LogError("Child panel " + panelName + " non-existent");
            return (null);
        }
        GameObject pObj = trans.gameObject;
        GameObject rtnObj = null;
        // 再取锚点
        trans = pObj.transform.FindChild("Anchor");
        if (null == trans)
        {
            // 若没有锚点就取中面板
            trans = pObj.transform.FindChild("Panel");
        }
        if (trans == null)
        {
            Debug.LogError(panelName + "Child panel or Anchor non-existent");
            return (null);
        }
        rtnObj = trans.gameObject;
        // The returned Anchor or Panel object is renamed to panelName, so it carries the panel's
        // name from then on.
        rtnObj.name = panelName;
        return (rtnObj);
    }
    
    //在2级的子节点中找
    //无论用Transform.FindChild还是用GameObject.GetComponentInChildren<>这两个函数，
    //默认都是只递归查找的一级子节点，对于更深一级的子节点是不查找的。
    public virtual T GetComponentInChildrenByName<T>(GameObject obj, string name) where T: Component
    {
        // Checks the direct child with that name first, then that child's descendants.
        T Content = obj.transform.Find(name).GetComponent<T>();
        if (Content == null)
        {
            Content = obj.transform.Find(name).GetComponentInChildren<T>();
        }
        return Content;
    }

    virtual public void ClosePop()
    {
        UIManager.Instance.HidePop(this.gameObject,true);
    }

    virtual public void ClosePopAndClear()
    {
        // Event listeners registered on this content are removed before UIManager hides it.
        RemoveAllKEventListener();
        ClosePop();
    }

    protected void InitializeApp()
    {
        ApplicationFacade.GetInstance();
    }

    protected void Initialize3DRoles()
    {

    }

    protected void InitializeManagers()
    {
        // Requires a scene object named "Manager"; each manager component is added only while its
        // Instance is still null, so repeated calls do not duplicate them.
        GameObject managerGameObject = GameObject.Find("Manager");
        if (CoolTimeManager.Instance == null)
        {
            CoolTimeManager.Instance = managerGameObject.AddComponent<CoolTimeManager>();
            DontDestroyOnLoad(CoolTimeManager.Instance);
        }

        if (NetEventsDelegate.Instance == null)
        {
            NetEventsDelegate.Instance = managerGameObject.AddComponent<NetEventsDelegate>();
            DontDestroyOnLoad(NetEventsDelegate.Instance);
        }

        if (UIManager.Instance == null)
        {
            UIManager.Instance = managerGameObject.AddComponent<UIManager>();
            DontDestroyOnLoad(UIManager.Instance);
        }

        if (NoticeManager.Instance == null)
        {
            NoticeManager.Instance = managerGameObject.AddComponent<NoticeManager>();
            // NoticeManager is initialised right after being added, before it is marked to survive
            // scene loads.
            NoticeManager.Instance.Init();
            DontDestroyOnLoad(NoticeManager.Instance);
        }

        if (PlatformSDKManager.Instance == null)
        {
            PlatformSDKManager.Instance = managerGameObject.AddComponent<PlatformSDKManager>();
            DontDestroyOnLoad(PlatformSDKManager.Instance);
        }
    }

    protected void LoginForDebug()
    {
        Params param = new Params();
        param.Set("puid", "test1");
        param.Set("deviceId", "xxx");
        param.Set("platform", "x360");
        param.Set("version", "1.0");
        param.Set("token", "sdasdasd");
        SendNotification("LoginCommand",param);
    }

    public T GetModel<T>() where T:BaseModel
    {
        return ModelManager.Instance.GetModel<T>();
    }

    private long lastClickTime = 0;

    //关联发送NGUI单击事件给预制，触发预制对于事件的响应
    public void OnClick()
    {
        // Clicks less than 250 ms after the last accepted click are ignored; e.g. with a click
        // accepted at 1000 ms, one at 1200 ms is dropped and one at 1260 ms passes. Ignored clicks
        // do not move lastClickTime.
        long currentClickTime = DateUtil.NowMllSec;
        if (lastClickTime != 0 && currentClickTime - lastClickTime < 250) {
            return;
        }
        lastClickTime = currentClickTime;
    	KEventArgs args = new KEventArgs ();
		// The event carries this component under "TARGET" so listeners can tell which content was
		// clicked.
		args.Set ("TARGET", this);
		Dispach ("KUIEvent.CLICK_EVENT", args);
    }

    public virtual void OnClickHelpBtn()
    {
        // Panels without a HelpText asset show nothing.
        if (HelpText == null) return;
        GameObject commonNotice = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice], false);
        Params _params = new Params();
        _params.Set("text", HelpText.text);
        _params.Set("title", GetLangValue("@HelpTitle"));
        _params.Set("TYPE", "1");
        UIManager.Instance.PopUI(commonNotice, _params);
    }
    public void NotOpening()
    {
        NoticeManager.Instance.pushNotice(GetLangValue("@CommingSoon"));
    }

    /*调协议统一的方法
     * @opcode协议号
     * @proto协议中的数据体
     */
    public void SendProto(HP.code opcode, object proto)
    {
        // The loading indicator is keyed by the opcode's name and started before the packet is
        // sent.
        LoadingMCManager.Instance.StartLoading(opcode.ToString());
        packetManager.sendProto((int)opcode, proto);
    } 
}
