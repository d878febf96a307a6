using UnityEngine;

/// <summary>
/// Both Unity lifecycle methods are empty, so this component does nothing at runtime.
/// </summary>
public class RestartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
