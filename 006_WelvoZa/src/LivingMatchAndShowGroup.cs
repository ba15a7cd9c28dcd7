/*
 * Fixed-button group whose buttons each carry a plain string as data.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingMatchAndShowGroup : UI_GroupBtnControl<LivingMatchAndShowItem, string> {

}
