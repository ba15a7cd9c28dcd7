/*
 * Marquee cell base that also requires subclasses to accept an integer state.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class StatefulMarqueeCellBase : MarqueeCellBase
{
    public abstract void SetState(int state); 
}
