using UnityEngine;
using LANMETO.Engine;
using UnityEngine.SceneManagement;
using LorroLin;


public class MGCardBoardActive: MonoBehaviour
{
    void Start()
    {
        // Keeps this object across scene loads.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
