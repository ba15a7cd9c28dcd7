/*
 * Exposes the input module's protected last-pointer-event lookup to other code by pointer id.
 */
using UnityEngine.EventSystems;

public class LormeRoInputModule : StandaloneInputModule
{

    public PointerEventData LastPointerEventData(int id)
    {
        return GetLastPointerEventData(id);
    }


}
