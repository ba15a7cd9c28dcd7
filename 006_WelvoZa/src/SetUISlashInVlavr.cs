/*
 * On start, moves this UI object to world position (0, 0, 5).
 */
using UnityEngine;

public class SetUISlashInVlavr : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().transform.position = new Vector3(0, 0, 5);
    }

}
