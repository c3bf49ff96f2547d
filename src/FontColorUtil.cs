using UnityEngine;

/// <summary>
/// Component with no logic of its own. Attaching it adds no behaviour.
/// </summary>
public class FontColorUtil : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
