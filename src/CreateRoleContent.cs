/*
 * A role-creation panel. Start finds six toggle children under Container, caches the name and
 * description labels, decodes four name-part lists from nameLibData records 1 to 4, and pops a
 * public notice window. The chosen role is whichever toggle is on, read by GetRoleItem each time
 * it is needed rather than stored. ChangeDescribe fills the job labels from the roleData row for
 * that role and then calls RandomName to put a generated name in the name label. OnCreateRole
 * reads the role and the label text back and sends them as opcode 6002.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CreateRoleContent : KUIContent
{
    private List<Transform> roleGroup;
    private UILabel DesLabel;
    private UILabel WordLabel;
    private GameObject nameLabel;
    private System.Collections.ArrayList first_name_arr;
    private System.Collections.ArrayList middle_name_arr;
    private System.Collections.ArrayList second_name_arr1;
    private System.Collections.ArrayList second_name_arr2;

    void Start()
    {
        roleGroup = new List<Transform>();


        // Children must be named "1" to "6", since GetRoleItem turns the child's name into the
        // role id with int.Parse.
        for (int i = 1; i <= 6; i++)
        {
            roleGroup.Add(transform.Find("Container/" + i));
        }
        nameLabel = transform.Find("NameLabel").gameObject;
        DesLabel = transform.Find("Container/DesLabel/Describe").GetComponent<UILabel>();
        WordLabel = transform.Find("Container/DesLabel/Word").GetComponent<UILabel>();


        // Each nameLibData value is JSON text that must decode to an array; any other JSON makes
        // the cast throw.
        first_name_arr = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(1).value);
        middle_name_arr = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(2).value);
        second_name_arr1 = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(3).value);
        second_name_arr2 = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(4).value);

        // The notice is popped with TYPE set to FromCreateRole each time this panel starts.
        GameObject obj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice]);
        Params preParam = new Params();
        preParam.Set("TYPE", "FromCreateRole");
        UIManager.Instance.PopUI(obj, preParam);
    }

    public void RandomName()
    {
        int roleId = GetRoleItem();
        if (roleId == 0)
        {
            this.GetComponentInChildrenByName<UILabel>(nameLabel,"Label").text = "请选择职业";
            return;
        }
        string name = "";


        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Count - 1; with an empty list Range(0, 0) returns 0 and the lookup throws.
        int index = first_name_arr.Count;
        // Parts are joined with dots, so picks "A", "B" and "C" give "A.B.C".
        name = name + first_name_arr[UnityEngine.Random.Range(0, index)] + ".";

        index = middle_name_arr.Count;
        name = name + middle_name_arr[UnityEngine.Random.Range(0, index)] + ".";


        // Roles 1 to 3 take the last part from the third list; every other id uses the fourth.
        if (roleId == 1 || roleId == 2 || roleId == 3)
        {
            index = second_name_arr1.Count;
            name += second_name_arr1[UnityEngine.Random.Range(0, index)];
        }
        else
        {
            index = second_name_arr2.Count;
            name += second_name_arr2[UnityEngine.Random.Range(0, index)];
        }
        this.GetComponentInChildrenByName<UILabel>(nameLabel,"Label").text = name;
    }

    public void OnCreateRole()
    {
        int roleId = GetRoleItem();
        string name = this.GetComponentInChildrenByName<UILabel>(nameLabel,"Label").text;
        // Without a role or a name nothing is sent.
        if (roleId == 0)
        {
            Debug.LogError("请选择职业");
            return;
        }
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("姓名不能为空");
            return;
        }
        Player.HPRoleCreate req = new Player.HPRoleCreate();
        req.roleItemId = roleId;

        req.roleName = name;
        PacketManager.getInstance().sendProto(6002, req);
    }


    /// <summary>
    /// Checks all six toggles without stopping early, so if several are on the last one wins; with
    /// none on it returns 0, which callers treat as "no role chosen".
    /// </summary>
    int GetRoleItem()
    {

        int id = 0;
        for (int i = 0; i < 6; i++)
        {
            Transform child = roleGroup[i];
            UIToggle toggle = child.GetComponent<UIToggle>();
            if (toggle.value)
            {
                id = int.Parse(child.name);
                UnityEngine.Debug.Log(id);
            }
        }
        return id;
    }


    public void ChangeDescribe()
    {
        int id = GetRoleItem();
        if (id == 0)
        {
            return;
        }
        int profid = DataManager.Instance.GetData<roleData>(id).prof;
        DesLabel.text = DataManager.Instance.parseLanSymbol("@DescriptionJob" + profid);
        WordLabel.text = DataManager.Instance.parseLanSymbol("@JobKey" + profid);
        RandomName();
    }
}
