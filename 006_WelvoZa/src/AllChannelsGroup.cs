/*
 * Declares the dynamic button group that lists AllChannelsItem buttons built from
 * NavigationBarItem data.
 */
using WelvoZa;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class AllChannelsGroup : DynamicGroup<AllChannelsItem, NavigationBarItem>
{

}
