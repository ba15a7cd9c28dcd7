/*
 * Drives a store entry from pointer events: hovering starts the panda's Animator, leaving rewinds
 * it to the first frame of storeAnimation and stops it, and releasing the pointer launches the app
 * whose package name comes from the settings environment, through LocalDataBusiness.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxvoRa.Class;

public class AppMarket:UnityEngine.MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler,IPointerUpHandler
{
    public UnityEngine.GameObject panda;
    public void Start()
    {

    }
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        panda.GetComponent<UnityEngine.Animator>().enabled = true;
    }

   public void OnPointerExit(PointerEventData eventData)
    {
        // Playing layer 0 from normalized time 0 and then forcing a zero-length Update applies the
        // first frame before the Animator is disabled, so the panda rests in its starting pose.
        panda.GetComponent<UnityEngine.Animator>().Play("storeAnimation", 0, 0);
        panda.GetComponent<UnityEngine.Animator>().Update(0f);
        panda.GetComponent<UnityEngine.Animator>().enabled = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        string packageName = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetAppStoreName();
        LocalDataBusiness localDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);

        if (!string.IsNullOrEmpty(packageName))
        {
            localDataBusiness.StartApp(packageName);
        }
    }
}
