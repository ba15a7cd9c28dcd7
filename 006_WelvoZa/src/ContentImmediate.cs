/*
 * Measures a layout element on demand: GetPreferredSize forces an immediate layout rebuild, then
 * reads the minimum or preferred size on each axis according to the mode of the required
 * ContentSizeFitter.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(ContentSizeFitter))]
public class ContentImmediate : MonoBehaviour
{
    /// <summary>
    /// Both components are looked up once on first access and cached.
    /// </summary>
    private RectTransform m_RectTransform;
    RectTransform rectTransform
    {
        get
        {
            if (m_RectTransform == null)
            {
                m_RectTransform = GetComponent<RectTransform> ();
            }
            return m_RectTransform;
        }
    }
    private ContentSizeFitter m_ContentSizeFitter;
    private ContentSizeFitter contentSizeFitter
    {
        get
        {
            if (m_ContentSizeFitter == null)
            {
                m_ContentSizeFitter = GetComponent<ContentSizeFitter> ();
            }
            return m_ContentSizeFitter;
        }
    }
  
    public Vector2 GetPreferredSize()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        return new Vector2(HandleSelfFittingAlongAxis(0), HandleSelfFittingAlongAxis(1));
    }

    private float HandleSelfFittingAlongAxis(int axis)
    {
        // Axis 0 is horizontal and 1 is vertical; every mode except MinSize, Unconstrained
        // included, reads the preferred size.
        var fitting = (axis == 0 ? contentSizeFitter.horizontalFit : contentSizeFitter.verticalFit);
        if (fitting == ContentSizeFitter.FitMode.MinSize)
            return LayoutUtility.GetMinSize(rectTransform, axis);
        else
            return LayoutUtility.GetPreferredSize(rectTransform, axis);
    }


}
