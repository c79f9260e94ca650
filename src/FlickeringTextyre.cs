using System.Collections;

using UnityEngine;

// Changes the material texture of the object this
// script is attached to. Cycles through all Textures 
// in the code array with a time delay
// between each

public class FlickeringTextyre : MonoBehaviour
{
    public Texture[] code;
    bool cycling;
	void Start()
	{
	}
    void Update()
    {
        // Update starts the next cycle once the last one has ended
        if (!cycling)
            StartCoroutine("MyCoroutine", 0.05f);
    }
    IEnumerator MyCoroutine(float delay)
    {
        cycling = true;
        // An empty or unassigned array sets no texture; each element waits the delay first, then
        // is applied.
        foreach (Texture tex in code)
        {
            yield return new WaitForSeconds(delay);
            renderer.material.SetTexture("_MainTex", tex);
            // tile the texture
            renderer.material.mainTextureScale = new Vector2(20, 20);
        }
        cycling = false;
        StopCoroutine("MyCoroutine");
    }
}
