/*
 * On Awake, walks the panel's transform tree and rewrites each UILabel whose text contains "@",
 * replacing the "@"-prefixed key with the string DataManager.parseLanSymbol returns for it. The
 * replacement runs on descendants and finally on the root itself.
 */
using UnityEngine;

//单个UI面板预制类，不要再继承MonoBehaviour了，所有逻辑，控件，数据由BaseBehaviour统一控制
public class KUIContent :BaseUIContent
{

    public KUIContent()
    {

    }

    // Use this for initialization
    public virtual void Awake ()
    {
        IteraterUILabel(transform);
    }

    public void IteraterUILabel(Transform gameTransform)
    {
        // Recursion goes depth first, so a child's descendants are processed before the child's
        // own label.
        for (int i = 0; i < gameTransform.childCount; i++)
        {
            Transform targetTransform = gameTransform.GetChild(i);

            if (targetTransform.childCount > 0)
            {
                IteraterUILabel(targetTransform);
            }

            ReplaceUILabel(targetTransform);
        }
        ReplaceUILabel(gameTransform);
    }

    public void ReplaceUILabel(Transform replaceObject)
    {
        UILabel replaceLebel = replaceObject.GetComponent<UILabel>();
        string afterContent = null;
        if (replaceLebel != null && replaceLebel.text.Contains("@"))
        {
            // Multi-line text is handled line by line so a key on one line does not swallow the
            // following lines; lines without "@" are copied unchanged, and no newline is appended
            // after the last line.
            if (replaceLebel.text.Contains("\n"))
            {
                string[] langArry = replaceLebel.text.Split('\n');
                replaceLebel.text = string.Empty;
                for (int i = 0; i < langArry.Length; i++)
                {
                    if (!langArry[i].Contains("@"))
                    {
                        replaceLebel.text += langArry[i] + (i == langArry.Length - 1 ? string.Empty : "\n");
                        continue;
                    }
                    // The key is everything from the first "@" to the end of the line; e.g. "Lv:
                    // @Level" looks up "@Level" and keeps the "Lv: " prefix.
                    afterContent = DataManager.Instance.parseLanSymbol(langArry[i].Substring(langArry[i].IndexOf("@")));
                    if (i == langArry.Length - 1)
                    {
                        replaceLebel.text += langArry[i].Replace(langArry[i].Substring(langArry[i].IndexOf("@")), afterContent);
                    }
                    else
                    {
                        replaceLebel.text += langArry[i].Replace(langArry[i].Substring(langArry[i].IndexOf("@")), afterContent) + "\n";
                    }
                }
            }
            else
            {
                afterContent = DataManager.Instance.parseLanSymbol(replaceLebel.text.Substring(replaceLebel.text.IndexOf("@")));
                replaceLebel.text = replaceLebel.text.Replace(replaceLebel.text.Substring(replaceLebel.text.IndexOf("@")), afterContent);
            }
        }
    }

	private void Start () {
    }

    private void Update()
    {
    }
}
