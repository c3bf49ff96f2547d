/*
 * Base for client data models: holds an event dispatcher and a value object, and forwards
 * notifications and mediator lookups to the application facade. InitModel must supply the
 * dispatcher before either Dispach overload is used. ParseExtensible resets state through Clear
 * before subclasses parse a protocol message, and getMultiItems turns packed "key_value|key_value"
 * strings into dictionaries.
 */
using System;
using System.Collections.Generic;

using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;

public class BaseModel {

	protected KEventDispatcher<string> kDispatcher;
    protected DataManager dataManager
    {
        get { return DataManager.Instance; }
    }
    
    protected FreeTypeFontParser freeTypeFontParser
    {
        get { return FreeTypeFontParser.GetInstance(); }
    }
	protected void Dispach(string eventName,KEventArgs args)
	{
		kDispatcher.Dispach (eventName, args);
	}
	
	protected void Dispach(string eventName)
	{
	  	kDispatcher.Dispach (eventName);
	}
	
	//从Application中获取Facade
	protected ApplicationFacade facade
	{
		get { return ApplicationFacade.GetInstance(); }
	}
	protected IMediator RetrieveMediator(string mediatorName)
	{
		return facade.RetrieveMediator(mediatorName);
	}
	public void SendNotification(string notificationName)
	{
	     facade.SendNotification(notificationName);
	}

	public void SendNotification(string notificationName, object body)
	{
         facade.SendNotification(notificationName, body);
	}

    protected object vo;
	//初始化值对象
	public virtual void InitModel(KEventDispatcher<string> kDispatcher)
	{
		this.kDispatcher = kDispatcher;
	}

    public virtual void InitVO(BaseVO vo)
    {
        this.vo = vo;
    }

    public virtual void ParseExtensible(ProtoBuf.IExtensible extensible)
    {
        // Overrides that call the base get a Clear before parsing, so data from a previous message
        // is dropped first.
        Clear();
    }

    public virtual void Clear()
    {
    }

    public object getVO()
    {
        return vo;
    }

    /**
     * 解析类似1_2|2_3|3_5解析成对应字典
     * 
     */
    public static Dictionary<int, int> getMultiItems(string str)
    {
        // Example: "1_2|2_3|3_5" yields {1:2, 2:3, 3:5}; null or empty input yields an empty
        // dictionary.
        Dictionary<int, int> ret = new Dictionary<int, int>();
        if (str == null || String.Empty == str)
        {
            return ret;
        }
        // Empty segments are dropped, so "1_2||3_4" still parses as two pairs.
        string[] temp = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        if (temp.Length > 0)
        {
            string[] tmp;
            foreach (string item in temp)
            {
                tmp = item.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                if (tmp.Length == 2)
                {
                    // A repeated key makes Dictionary.Add throw, and a non-numeric part makes
                    // int.Parse throw.
                    ret.Add(int.Parse(tmp[0]), int.Parse(tmp[1]));
                }
                else
                {
                    Debug.LogError("str格式错误! "+str);
                }
            }
        }
        return ret;
    }
}
