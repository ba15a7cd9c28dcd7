/*
 * Group button carrying a LocalMovieType, using only the base highlight behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalMovieItem : UI_GroupButtonItem<LocalMovieType>
{

}
