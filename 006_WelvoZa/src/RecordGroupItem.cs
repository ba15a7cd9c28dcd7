/*
 * Group button carrying a RecordType, using only the base highlight behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordGroupItem : UI_GroupButtonItem<RecordType>
{
    
}
