/*
 * Spins a loading icon about the z axis while mbLoading is set, and binds this object's canvas to
 * the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TheatreBackBehaviour :MonoBehaviour
{
    public Image LoadingIcon;
    private float rotateValue = 0f;
    public bool mbLoading;

   public void init() {
        // init needs a GameObject tagged MainCamera that has a Camera, and a Canvas on this
        // object.
        Camera mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        this.GetComponent<Canvas>().worldCamera = mainCamera;
    }


  public void startLoading() {
  
        mbLoading = true;
 
    }

  public void endLoading() {
   
        mbLoading = false;

        rotateValue = 0;

    }

    void Update() {
        if (mbLoading)
        {
            LoadingIcon.transform.localRotation = Quaternion.AngleAxis(rotateValue, new Vector3(0, 0, 1));

            // Turns the icon 100 degrees per second whatever the frame rate; endLoading resets the
            // angle so the next spin starts from zero degrees.
            rotateValue += Time.deltaTime * 100f;
        }
    
    }
}
