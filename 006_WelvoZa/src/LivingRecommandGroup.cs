/*
 * Dynamic group creating one LivingRecommandItem per LivingRecommendTabData entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingRecommandGroup : DynamicGroup<LivingRecommandItem, LivingRecommendTabData>
{
    
}
