using UnityEngine;
using UnityEngine.UI;

public class ChangeDownMenuRoation : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Runs once at Start. A name containing "KeyboardOther" gets a 15-degree X tilt; every
        // other object is reset to zero rotation.
        if (!this.gameObject.name.Contains("KeyboardOther"))
        {
            this.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            this.GetComponent<RectTransform>().localEulerAngles = new Vector3(15, 0, 0);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
