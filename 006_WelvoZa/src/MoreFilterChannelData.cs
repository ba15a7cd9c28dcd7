/*
 * Holds a display name and its matching id.
 */
using UnityEngine;
public class MoreFilterChannelData
{
    public string leftName; //名字 
    public string Id;//对应id
}
