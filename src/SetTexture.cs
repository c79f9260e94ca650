using UnityEngine;

public class SetTexture : MonoBehaviour {
    public Texture not_available_texture;
    public Texture texture_with_code;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so any other texture set on this material is replaced again next
        // frame.
        renderer.material.SetTexture("_MainTex", not_available_texture);
	}
}
