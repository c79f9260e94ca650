using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it to an object adds no per-frame work or state.
/// </summary>
public class CameraMovement : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
