/*
 * Each button click puts the next cubemap on the material's _Tex slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyboxChangeTest : MonoBehaviour
{
    int index = 0;
    public Cubemap[] cubemaps;
    public Material mat;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);        
    }

    private void OnClick()
    {
        // The modulo wraps back to the first cubemap after the last one. An empty array makes it
        // throw.
        mat.SetTexture("_Tex", cubemaps[index % cubemaps.Length]);
        index++;
    }
}
