/*
 * Adds no members, so it behaves exactly as BaseVideoPlayTitle.
 */
using UnityEngine;
using UnityEngine.UI; 

public class SplashVideoTitle : BaseVideoPlayTitle
{
}
