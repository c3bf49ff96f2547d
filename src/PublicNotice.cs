/*
 * Shows a notice panel with a title and body. When show gets a TYPE other than FromCreateRole, the
 * text comes straight from the params; with no TYPE, or with FromCreateRole, the panel fetches the
 * notice list from the main server. The fetch is a coroutine that encodes the SDK version fields
 * as JSON, appends a signature, URL-escapes the result into the code parameter, and fills the
 * labels from the reply. The stored noticeParams decides whether the body is the server's maintips
 * typed out with the typewriter effect or the first notice's content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PublicNotice : KUIContent
{
    public UILabel content;

    public UILabel title;

    private Params noticeParams;

    private void Awake()
    {
        base.Awake();
    }

    public void formWeb()
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary["version"] = EldaRaSDK.Version;
        dictionary["sdkversion"] = EldaRaSDK.SdkVersion;
        dictionary["partner_id"] = EldaRaSDK.PartnerId;
        base.StartCoroutine(_http_request(EldaRaSDK.MainServerURL + "public/init/?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(dictionary) + main_server_sign_step_1(dictionary))));
    }

    private IEnumerator _http_request(string _URL_LINK)
    {
        WWW www = new WWW(_URL_LINK);
        yield return www;
        // A network error or a body that is not JSON shows a notice, and the labels keep their old text.
        if (SDKUtility.isBadReply(www)) yield break;
        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
        if ("0" == data["code"].ToString())
        {
            Hashtable con = (Hashtable)data["content"];
            ArrayList list = (ArrayList)con["noticelist"];
            // Only the first notice in the list is shown; with none, the title and notice text stay as they were.
            Hashtable item = list.Count > 0 ? (Hashtable)list[0] : null;
            if (item != null)
            {
                title.text = item["title"].ToString();
            }
            // Through show, only FromCreateRole reaches this point with TYPE set, so that case
            // gets maintips with the typewriter, while a missing TYPE gets the first notice's
            // content.
            if (noticeParams.Get("TYPE") != null)
            {
                showText(con["maintips"].ToString());
            }
            else if (item != null)
            {
                content.text = item["content"].ToString();
            }
        }
    }

    public void showText(string _CreateRoleTip)
    {        
        content.text = _CreateRoleTip;
        content.gameObject.GetComponent<TypewriterEffect>().enabled = true;
    }

    private string main_server_sign_step_1(Dictionary<string, string> data)
    {
        // The signature is an MD5 of the security code, the same JSON and the security code again,
        // uppercased before hashing; formWeb appends it directly after the JSON.
        return MD5.create((EldaRaSDK.SCURITYCODE + MiniJSON.MiniJSON.jsonEncode(data) + EldaRaSDK.SCURITYCODE).ToUpper());
    }

    public override void show(Params param)
    {
        // Stored before any fetch starts, because the coroutine reads it only after the reply
        // arrives.
        noticeParams = param;
        base.show(param);
        if (param.Get("TYPE") != null && param.Get("TYPE").ToString() != "FromCreateRole")
        {
            title.text = param.Get("title").ToString();
            content.text = param.Get("text").ToString();
        }
        else
        {
            formWeb();
        }
    }
    
    public override void hide()
    {
    }

    public void OnClickClose()
    {
        UIManager.Instance.HidePop(this.gameObject,true);
    }
}
