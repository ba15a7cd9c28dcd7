/*
 * Every frame keeps item at distance in front of the main camera, facing the camera's forward
 * direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HomeWindowMask : MonoBehaviour {

    public float distance = 5;
    public Transform item;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing while item is unassigned.
        if (item)
        {
            item.transform.position = Camera.main.transform.position + (Camera.main.transform.forward * distance);
            item.transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward);
        }
    }
  
}
