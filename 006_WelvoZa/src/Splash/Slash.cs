/*
 * Splash singleton that sets skybox exposure to 0 on Start. DestroySelf notifies OnDostroy,
 * restores exposure to 1 and destroys the whole root object.
 */
using System;
using UnityEngine;

namespace Splash
{
    public class Slash : SingletonMono<Slash>
    {
        public Action OnDostroy;
        // Start is called before the first frame update
        void Start()
        {
            RenderSettings.skybox.SetFloat("_Exposure", 0);
        }

        public void DestroySelf()
        {
            if (OnDostroy != null)
            {
                OnDostroy();
            }
            RenderSettings.skybox.SetFloat("_Exposure", 1);
            Destroy(transform.root.gameObject);
        }
    }
}
