/*
 * Lets code without its own MonoBehaviour start and stop coroutines by routing them through one
 * hidden host component. The host is created on a new GameObject the first time it is needed. Null
 * arguments are ignored, and StartCoroutine returns null for them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxvoRa.Class
{
    public static class StaticCoroutine
    {
        private class CoroutineHolder : MonoBehaviour { }

        private static CoroutineHolder runner;
        private static CoroutineHolder Runner {
            get {
                // Unity's null check also covers a host that has been destroyed, such as on a
                // scene change. In that case a new host is made, and coroutines on the old one are
                // gone.
                if (runner == null) {
                    runner = new GameObject("Client StaticCoroutine").AddComponent<CoroutineHolder>();
                }
                return runner;
            }
        }
        public static Coroutine StartCoroutine ( IEnumerator corotuine )
        {
            if(corotuine != null) {
                return Runner.StartCoroutine(corotuine);
            }
           
            return null;
        }

        public static void StopCoroutine(Coroutine corotuine) {
            if (corotuine != null) {
                Runner.StopCoroutine(corotuine);
            }
        }

        public static void StopCoroutine(IEnumerator corotuine)
        {
            if (corotuine != null)
            {
                Runner.StopCoroutine(corotuine);
            }
        }
    }
}
