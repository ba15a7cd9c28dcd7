/*
 * Shows the names of the first two entries of a component model on two text labels. Clicking a
 * button opens the web view page with that entry's name as title and its default action's URL.
 * setProtocolComp must be called to fill the entries; until then, or if the model has too few
 * entries, the matching button does nothing. Listeners are added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;
using UnityEngine.Events;
	  
public class MemberShipProtocol : MonoBehaviour {
	public Button leftButton;
	public Button rightButton;	
	public Text leftTextName;
	public Text rightTextName;
	
	
    private ComponentModel protocolComp;
    private WelvoZa.ComponentDataModel comp0;
    private WelvoZa.ComponentDataModel comp1;
    
    private void Start () {
		leftButton.onClick.AddListener (OnLeftProtocolDIdPressed);
		rightButton.onClick.AddListener (OnRightProtocolDIdPressed);
		
	}
    private void OnDestroy () {
        leftButton.onClick.RemoveListener (OnLeftProtocolDIdPressed);
        rightButton.onClick.RemoveListener (OnRightProtocolDIdPressed);
	}
    /// <summary>
    /// Entries past index 1 are ignored. A later call with a shorter list leaves the earlier entry
    /// and label in place on the side it does not reach.
    /// </summary>
    public void setProtocolComp(ComponentModel comp) {
        protocolComp = comp;
        if (protocolComp.data.Count > 0) {
            comp0 = protocolComp.data[0];
            leftTextName.text = comp0.name;
        }
        if (protocolComp.data.Count > 1) {
            comp1 = protocolComp.data[1];
            rightTextName.text = comp1.name;
        }
    }
    private void OnLeftProtocolDIdPressed () {
        if (comp0 != null) {
            Bundle bundle = new Bundle ();
            bundle.PutString ("title", comp0.name);
            // actions, defaultAction and @params must all be non-null, or the click throws before
            // any page opens.
            bundle.PutString ("url", comp0.actions.defaultAction.@params.url);
            IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage (PageID.WebViewWindow, bundle, (IAnimation)null, (IAnimation)null);
        }
    }
    private void OnRightProtocolDIdPressed () {
        if (comp1 != null) {
            Bundle bundle = new Bundle ();
            bundle.PutString ("title", comp1.name);
            bundle.PutString ("url", comp1.actions.defaultAction.@params.url);
            IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage (PageID.WebViewWindow, bundle, (IAnimation)null, (IAnimation)null);
        }
    }
}
