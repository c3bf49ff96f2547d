/*
 * One row of the recharge shop. Awake caches its child widgets, initData fills them from a server
 * ShopItem, and the click handler sends the stored amount and product id to the SDK order form.
 * The first-recharge badge reflects whether the item's ratio equals the server-wide first-recharge
 * ratio.
 */
using UnityEngine;

public class RechargeItem : KUIContent {

    private UILabel Name;
    private UILabel Price;
    private UISprite FirstCharge;
    private UISprite Icon;
    private UIButton IconB;
    public UILabel discount;
    private int amount = 0;
    private string productId;

    private void Awake()
    {
        // base.Awake runs before the child lookups; all five are found by fixed child names, so a
        // renamed child makes GetComponent fail.
        base.Awake();
        Name = transform.Find("Name").GetComponent<UILabel>();
        Price = transform.Find("Price").GetComponent<UILabel>();
        FirstCharge = transform.Find("ShouChong").GetComponent<UISprite>();
        Icon = transform.Find("Icon").GetComponent<UISprite>();
        IconB = transform.Find("Icon").GetComponent<UIButton>();
    }

    /// <summary>
    /// firstRechargeRatio is the first-recharge ratio from the server; an item shows the
    /// active first-recharge sprite only when its own ratio matches it.
    /// </summary>
    public void initData(Recharge.ShopItem itemInfo, int firstRechargeRatio)
    {
        discount.text = string.Empty;
        // productType 0 is a gold item showing its gold count and ratio; any other type is shown
        // as a month card with no ratio text.
        if (itemInfo.productType == 0) {
            Name.text = itemInfo.gold.ToString();
            Icon.spriteName = "icon_23";
            discount.text = string.Empty;
            IconB.normalSprite = "icon_23";
            var ratio = itemInfo.ratio;
            discount.text = ratio.ToString();
            // Ratio 0 hides the badge, a positive ratio picks one of two sprites, and a negative
            // ratio leaves the badge as it was.
            if (ratio == 0)
            {
                FirstCharge.gameObject.SetActive(false);
            }
            else if (ratio > 0)
            {
                if (firstRechargeRatio == ratio)
                {
                    FirstCharge.spriteName = "img_175";
                }
                else
                {
                    FirstCharge.spriteName = "img_175a";
                }
            }
        } else {
            Name.text = DataManager.Instance.parseLanSymbol("@MonthCard");
            FirstCharge.spriteName = string.Empty;
            Icon.spriteName = "icon_01a";
            IconB.normalSprite = "icon_01a";
        }
        // Every order is placed for a quantity of 1.
        amount = 1;
        // Only the text before the first dot is kept: "gold60.1" gives "gold60", and an id with no
        // dot is used whole.
        string[] productIdAndNum = itemInfo.productId.Split('.');
        productId = productIdAndNum[0];
        // The price shows the localized currency symbol before the server's price value.
        Price.text = DataManager.Instance.parseLanSymbol("@RMB") + itemInfo.productPrice.ToString();
 
    }

    public void on_RechargeClick()
    {
        // 这里比较特殊,点击后发送sdk消息,不需务请求预订单
        SDKUtility.Instance.orderForm(amount, productId);
    }
}
