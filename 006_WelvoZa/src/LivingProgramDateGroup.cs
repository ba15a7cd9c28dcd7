/*
 * Fixed-button group whose buttons each carry a TVStationProgramDateData entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingProgramDateGroup : UI_GroupBtnControl<LivingProgramDateItem, TVStationProgramDateData>
{
    
}
