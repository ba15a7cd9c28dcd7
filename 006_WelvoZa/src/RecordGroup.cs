/*
 * Fixed-button group whose buttons each carry a RecordType value.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordGroup:UI_GroupBtnControl<RecordGroupItem,RecordType>
{
}
