/*
 * A three-slot carousel for choosing a role: one sprite sits in the centre and one on each side.
 * Side buttons and horizontal drags on the background rotate the sprites through
 * AnimateSelectProcess. That method starts three parallel HOTween tweens and sets selectRoleIndex
 * from the name of the sprite that moves to the centre. The back-moving tween's OnComplete calls
 * ChangeSeltctState, which clears isAnimating and refreshes the description and a random name.
 * Name generation and role creation use selectRoleIndex in place of toggles, and send opcode 6002.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
public class NewCreateRoleContent : KUIContent 
{
    /// <summary>
    /// leftRole, rightRole and selectedRole point at whichever sprite is in each slot and are
    /// swapped on every rotation. The *RoleTransform fields are fixed anchors whose positions the
    /// sprites move to.
    /// </summary>
    public Transform leftRole;
    public Transform rightRole;
    public GameObject leftSelectBtn;
    public GameObject rightSelectBtn;
    public GameObject bgObjBtn;
    //选中的人物位置默认在中间
    public Transform selectedRole;
    public Transform selectedRoleTransform;
    public Transform leftRoleTransform;
    public Transform rightRoleTransform;

    private System.Collections.ArrayList first_name_arr;
    private System.Collections.ArrayList middle_name_arr;
    private System.Collections.ArrayList second_name_arr1;
    private System.Collections.ArrayList second_name_arr2;
    
    /// <summary>
    /// Set when a rotation starts and cleared only by ChangeSeltctState, so clicks and drags during
    /// a tween are dropped.
    /// </summary>
    private bool isAnimating = false;

    public GameObject nameLabel;
    public UILabel DesLabel;
    public UILabel WordLabel;

    int selectRoleIndex = 0;
    void Start () 
    {
        // The starting id is set directly, not read from selectedRole.name the way
        // AnimateSelectProcess does later.
        selectRoleIndex = 2;
        Input.multiTouchEnabled = true;

        // Depth 6 puts the centre sprite in front; AnimateSelectProcess gives the side sprites
        // depths 4 and 5.
        selectedRole.GetComponent<UISprite>().depth = 6;
        selectedRole.GetComponent<TweenColor>().PlayForward();

        TweenParms roleScale = new TweenParms();
        roleScale.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.Linear);

        // Grows the centre sprite to full size over 0.8 seconds, the size AnimateSelectProcess
        // also gives the incoming centre sprite.
        HOTween.To(selectedRole, 0.8f, roleScale);

  
        first_name_arr = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(1).value);
        middle_name_arr = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(2).value);
        second_name_arr1 = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(3).value);
        second_name_arr2 = (System.Collections.ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(4).value);

        GameObject obj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice]);
        Params preParam = new Params();
        preParam.Set("TYPE", "FromCreateRole");
        UIManager.Instance.PopUI(obj, preParam);

        UIEventListener.Get(leftSelectBtn).onClick = OnLeftSelect;
        UIEventListener.Get(rightSelectBtn).onClick = OnRightSelect;
        UIEventListener.Get(bgObjBtn).onDrag = OnScrollSelect;
        // Runs once here so the labels and a name are filled before any rotation.
        ChangeDescribe();
    }

    /// <summary>
    /// The left sprite moves behind to the right anchor, the centre moves to the left anchor, and
    /// the right sprite comes to the centre. The slot fields are swapped only after
    /// AnimateSelectProcess, because that method reads selectedRole as the current centre.
    /// </summary>
    private void OnLeftSelect(GameObject obj)
    {
        if (isAnimating)
            return;
        isAnimating = true;
        AnimateSelectProcess(leftRole, rightRoleTransform, leftRoleTransform, rightRole);
        Transform tempTransform1 = rightRole;
        rightRole = leftRole;
        leftRole = selectedRole;
        selectedRole = tempTransform1;
        
    }

    /// <summary>
    /// Mirror of OnLeftSelect: the right sprite goes behind to the left anchor, the centre moves
    /// right, and the left sprite comes to the centre.
    /// </summary>
    private void OnRightSelect(GameObject obj)
    {
        if (isAnimating)
            return;
        isAnimating = true;
        AnimateSelectProcess(rightRole, leftRoleTransform, rightRoleTransform, leftRole);
        Transform tempTransform1 = rightRole;
        rightRole = selectedRole;
        selectedRole = leftRole;
        leftRole = tempTransform1;
    }

    public void OnScrollSelect(GameObject scrollObj,Vector2 _delta)
    {
        // A drag step of more than 1 unit either way starts a rotation; positive x rotates like
        // the right button. Further drag events while a tween runs are dropped by the isAnimating
        // check.
        if (_delta.x > 1)
        {
            OnRightSelect(rightSelectBtn);
        }else if(_delta.x < -1)
        {
            OnLeftSelect(leftSelectBtn);
        }
    }

    /// <summary>
    /// Only the back-moving tween has this as its OnComplete, so the lock clears when that
    /// 0.3-second tween ends.
    /// </summary>
    public void ChangeSeltctState()
    {
        isAnimating = false;
        ChangeDescribe();
    }

    public void RandomName()
    {
        int roleId = selectRoleIndex;
        if (roleId == 0)
        {
            this.GetComponentInChildrenByName<UILabel>(nameLabel,"Label").text = "请选择职业";
            return;
        }
        string name = "";


        int index = first_name_arr.Count;
        name = name + first_name_arr[UnityEngine.Random.Range(0, index)] + ".";

        index = middle_name_arr.Count;
        name = name + middle_name_arr[UnityEngine.Random.Range(0, index)] + ".";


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
        int roleId = selectRoleIndex;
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


    public void ChangeDescribe()
    {
        int identId = selectRoleIndex;
        if (identId == 0)
        {
            return;
        }
        int profid = DataManager.Instance.GetData<roleData>(identId).prof;
        DesLabel.text = DataManager.Instance.parseLanSymbol("@DescriptionJob" + profid);
        WordLabel.text = DataManager.Instance.parseLanSymbol("@JobKey" + profid);
        RandomName();
    }


    /// <summary>
    /// Runs three 0.3-second tweens at once: backMoveDes to backMoveToTraget, selectedRole to
    /// moveToTraget, and beenSelected to the centre anchor. Depths 4, 5 and 6 keep the sprite
    /// passing behind drawn under the other two.
    /// </summary>
    public void AnimateSelectProcess(Transform backMoveDes, Transform backMoveToTraget, Transform moveToTraget, Transform beenSelected)
    {
        backMoveDes.GetComponent<UISprite>().depth = 4;

        TweenParms transformToBack = new TweenParms();
        transformToBack.Prop("position", backMoveToTraget.position).OnComplete(ChangeSeltctState).Ease(EaseType.EaseInOutQuad);
        Vector3[] pathVec = new Vector3[2];
        // The back sprite's scale follows a curved path through these points and ends at 0.7, the
        // same size the outgoing centre shrinks to.
        pathVec[0] = new Vector3(0.5f, 0.5f, 1);
        pathVec[1] = new Vector3(0.7f, 0.7f, 1);
        transformToBack.Prop("localScale", new PlugVector3Path(pathVec, PathType.Curved));

        selectedRole.GetComponent<UISprite>().depth = 5;
        // The outgoing centre plays its colour tween backward while the incoming one plays it
        // forward.
        selectedRole.GetComponent<TweenColor>().PlayReverse();


        TweenParms seltotarTransform = new TweenParms();
        seltotarTransform.Prop("position", moveToTraget.position).Ease(EaseType.EaseInCubic);
        seltotarTransform.Prop("localScale", new Vector3(0.7f, 0.7f, 1)).Ease(EaseType.Linear);

        beenSelected.GetComponent<UISprite>().depth = 6;
        beenSelected.GetComponent<TweenColor>().PlayForward();

        TweenParms beenseledTravesform = new TweenParms();
        beenseledTravesform.Prop("position", selectedRoleTransform.position).Ease(EaseType.EaseInQuart);
        beenseledTravesform.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.Linear);

        HOTween.To(backMoveDes, 0.3f, transformToBack);
        HOTween.To(selectedRole, 0.3f, seltotarTransform);
        HOTween.To(beenSelected, 0.3f, beenseledTravesform);

        // The sprite's GameObject name must be a role id number or int.Parse throws. The id
        // changes at once, but the labels wait for the tween's OnComplete.
        selectRoleIndex = int.Parse(beenSelected.name);
        
    }
}
