/*
 * A result dialog that finds its title label, text list and buttons by child path when it wakes,
 * lets callers set a title, append lines or replace the body text, and destroys its own game
 * object when either button is clicked.
 */
using UnityEngine;

public class BattleResultPanel : KUIContent
{
    private UILabel titleLabel;
    private UITextList textList;
    private UILabel textLabel;

    private UIButton okButton;
    private UIButton closeButton;

    public BattleResultPanel()
    {
        
    }

    void Awake()
    {
        base.Awake();
        Transform t = transform;
        // Each path must match the panel's hierarchy; a missing child makes the lookup throw
        // before the click handlers are wired.
        titleLabel = t.FindChild("Title/Label").GetComponent<UILabel>();
        textList = t.FindChild("Text Background").GetComponent<UITextList>();

        okButton = t.FindChild("Grid/OK Button").GetComponent<UIButton>();
        closeButton = t.FindChild("Close Button").GetComponent<UIButton>();

        UIEventListener.Get(okButton.gameObject).onClick = OnOKButtnClick;
        UIEventListener.Get(closeButton.gameObject).onClick = OnCloseButtonClick;
    }

    public void SetTitle(string text)
    {
        titleLabel.text = text;
    }

    public void AddText(string text)
    {
        textList.Add(text);
    }

    public void SetContent(string text)
    {
        // Replaces the whole body text, unlike AddText, which appends one line to the list.
        textLabel = this.transform.Find("Scroll View/Label").GetComponent<UILabel>();
        textLabel.text = text;
    }

    void OnOKButtnClick(GameObject go)
    {
        GameObject.Destroy(this.gameObject);
    }

    void OnCloseButtonClick(GameObject go)
    {
        GameObject.Destroy(this.gameObject);
    }
}
