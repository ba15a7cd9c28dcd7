/*
 * Starts the business layer and requests living page data. It then looks up one content ID and
 * logs its fields.
 */
using UnityEngine;

public class LivingTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        BusinessManager.Instance.Init();

        var business = BusinessManager.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        // The ID lookup sits inside the page-data callback, so it runs only after the page data
        // has arrived.
        business.GetLivingPageData(delegate ()
        {
            business.GetMgdbIdInfoData("900000334", delegate (MgdbIdInfo data)
            {
                Debug.Log(data);
                // This reads data.img.highResolutionH, so it needs img to be non-null.
                Debug.LogFormat("mgdbId:{0} pId:{1} title:{2} viceTitle:{3} img:{4} startTime:{5} endTime:{6}",data.mgdbId,data.pId,data.title,data.viceTitle,data.img.highResolutionH,data.startTime,data.endTime);
            });
        });



    }

}
