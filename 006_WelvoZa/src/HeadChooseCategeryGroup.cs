/*
 * Dynamic group creating one HeadChooseCategeryItem per MoreFilterHeadPageData entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadChooseCategeryGroup : DynamicGroup<HeadChooseCategeryItem, MoreFilterHeadPageData> {
}
