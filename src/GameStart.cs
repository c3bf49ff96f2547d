using UnityEngine;

/// <summary>
/// The start component on "UI Root/Manager": it starts the facade and the managers and shows the login panel.
/// </summary>
public class GameStart : BaseUIContent
{
    void Awake()
    {
        InitializeApp();
        InitializeManagers();
        // The Login prefab's widget is LoginUIContent; SDKUtility finds it as "Login(Clone)".
        ((GameObject)Resources.Load(UIManager.Panel_Path[UIManager.UIType.Login])).AddComponent<LoginUIContent>();
        UIManager.Instance.ShowPanel(UIManager.UIType.Login);
    }
}
