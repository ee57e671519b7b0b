using UnityEngine;

/// <summary>
/// Only empty Unity hooks for now.
/// </summary>
public class CpUI_Arena : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
