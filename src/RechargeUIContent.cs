/*
 * The recharge window. show subscribes to RECHARGE_INFO, fills the VIP progress area, and then
 * requests the shop list with opcode 16003. When RechargeCommand sends the reply, onRechargeInfo
 * fills the grid with RechargeItem rows. hide removes the listener, so replies after closing are
 * not handled here.
 */
using UnityEngine;
using System.Collections.Generic;

public class RechargeUIContent : KUIContent {

    /// <summary>
    /// Rows made so far; they are kept between openings and reused, so prefabs are only made for a
    /// longer list.
    /// </summary>
    private List<RechargeItem> itemList = null;
    public GameObject scrollGrid;
    public GameObject shopItem;
    private UIGrid grid;
    public UIPanel scrollPanel;
    public List<vipPrivilegeData> vipDataList;
    public UILabel VIPLevel;
    public UILabel VIPLabel1;
    public UILabel VIPLabel2;
    public UILabel VIPLabel3;
    public UILabel VIPLabel4;
    public Transform progress;


    private void Awake()
    {
        base.Awake();
        vipDataList = new List<vipPrivilegeData>();
        VIPLabel1 = transform.Find("Container/contents/VIPLabel1").GetComponent<UILabel>();
        VIPLabel2 = transform.Find("Container/contents/VIPLabel2").GetComponent<UILabel>();
        VIPLabel3 = transform.Find("Container/contents/VIPLabel3").GetComponent<UILabel>();
        progress = transform.Find("Container/contents/progressBar");
        grid = transform.Find("Container/ScrollView/Grid").GetComponent<UIGrid>();
    }



    public override void show()
    {
        if (itemList == null)
        {
            itemList = new List<RechargeItem>();
        }
        ModelManager.Instance.kDispatcher.AddEventListener(RechargeCommand.RECHARGE_INFO, this.onRechargeInfo);

        // The list is read by position, so vipDataList[vipLevel + 1] is the next level's row only
        // if the dictionary gives levels in order from level 0.
        Dictionary<int, BaseData> dic = DataManager.Instance.GetAllData<vipPrivilegeData>();
        foreach (KeyValuePair<int, BaseData> item in dic)
        {
            vipPrivilegeData data = item.Value as vipPrivilegeData;
            vipDataList.Add(data);
        }
        PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        int vipLevel = model.getVipLevel();
        // Level 15 is treated as the top level: both labels show it and the bar is full.
        if (vipLevel == 15)
        {
            VIPLabel1.text = "VIP等级已达到最大等级";
            VIPLabel2.text = "VIP" + vipLevel;
            VIPLabel3.text = "VIP" + vipLevel;
            progress.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            double nowRecharge = model.getRecharge();
            // Example: next level needs 500, player has recharged 200, so needRecharge is 300 and
            // the bar's x scale is 200 / (200 + 300) = 0.4.
            double needRecharge = vipDataList[vipLevel + 1].gold - nowRecharge;
            VIPLabel1.text = "再充值[ffab00]" + needRecharge + "元宝[ffffff]即可成为[ffab00]VIP" + (vipLevel + 1);
            VIPLabel2.text = "VIP" + vipLevel;
            VIPLabel3.text = "VIP" + (vipLevel + 1);
            progress.localScale = new Vector3((float)nowRecharge / (float)(nowRecharge + needRecharge), 1.0f, 1.0f);
        }

       
        // The request goes out after the listener is added, so the reply reaches onRechargeInfo.
        sendCodeInit();
    }

    public override void hide()
    {
        ModelManager.Instance.kDispatcher.RemoveEventListener(RechargeCommand.RECHARGE_INFO, this.onRechargeInfo);
    }

    /// <summary>
    /// Reuses the first originalCount rows and makes new ones for the rest; rows beyond the new
    /// count from an earlier, longer list are left as they are.
    /// </summary>
    private void onRechargeInfo(KBaseEvent<string, KEventArgs> args)
    {
        int firstRechargeRatio = int.Parse(args.data.Get("firstRechargeRatio").ToString());
        List<Recharge.ShopItem> shopItemList = args.data.Get("items") as List<Recharge.ShopItem>;
        int count = shopItemList.Count; // 通过服务器返回, 客户端只做显示
        int originalCount = itemList.Count;
        for (int i = 0; i < count; ++i)
        {
            RechargeItem item ;
            if (i < originalCount)
            {
                item = itemList[i];
            }
            else
            {
                GameObject obj = NGUITools.AddChild(scrollGrid.gameObject, shopItem);
                obj.transform.localScale = new Vector3(1, 1, 1);
                // New rows are named by index so the grid keeps them in list order.
                obj.name = i.ToString();
                item = obj.GetComponent<RechargeItem>();
                itemList.Add(item);
            }
            item.initData(shopItemList[i], firstRechargeRatio);
        }

        // The grid is laid out again and the scroll view's parent reset so the changed rows show
        // from the top.
        grid.repositionNow = true;
        grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        // 把scrollpanel的深度置为最上层
        UIPanel panel = this.transform.GetComponent<UIPanel>();
        // Keeps the scroll panel one depth above this window's panel so the rows draw on top.
        scrollPanel.depth = panel.depth + 1;
    }


    private void sendCodeInit()
    {
        // App Store payment sends the partner id as platform; otherwise the same opcode goes with
        // no body.
        if (EldaRaSDK.IsAppstorePayType)
        {
            Recharge.HPFetchShopList req = new Recharge.HPFetchShopList();
            req.platform = EldaRaSDK.PartnerId;
            PacketManager.getInstance().sendProto(16003, req);
        }
        else
        {
            PacketManager.getInstance().sendProto(16003);
        }
           
    }

    public void onVIPInstructionClick()
    {
        GameObject contenObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.VIPContent]);
        UIManager.Instance.PopUI(contenObj);
        // Closes this window after opening the VIP window.
        onClose();
    }

    public void onClose()
    {
        UIManager.Instance.HidePop(this.gameObject);
    }
}
