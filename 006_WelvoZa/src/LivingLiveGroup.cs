/*
 * Dynamic group creating one LivingLiveItem per TVStationLiveData entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingLiveGroup : DynamicGroup<LivingLiveItem, TVStationLiveData>
{
}
