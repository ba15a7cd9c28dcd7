using UnityEngine;

public class LocalTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        BusinessManager.Instance.Init();

        LocalDataBusiness business = BusinessManager.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        // No callback is given; this only starts loading the local app list.
        business.GetLocalAppList(null);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
