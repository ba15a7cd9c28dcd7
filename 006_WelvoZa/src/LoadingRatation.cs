/*
 * Spins a loading image in 45-degree steps while enabled; OnEnable starts the frame loop and
 * OnDisable stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingRatation : MonoBehaviour
{
    public GameObject loadingImage;

    void OnEnable()
    {
        StartCoroutine(StartRotate());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator StartRotate()
    {
        int time = 0;
        while (true)
        {
            time++;
            // One step every eighth frame, so a full turn takes 64 frames.
            if (time % 8 == 0)
            {
                loadingImage.transform.Rotate(Vector3.forward, 45);
            }

            yield return null;
        }
    }
}
