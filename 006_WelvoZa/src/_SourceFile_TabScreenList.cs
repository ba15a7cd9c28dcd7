/*
 * Serializable data shapes for a category tab and its list of key-value screen entries.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class TabScreenList
{
    public string categoryValue;
    public string categoryKey;

    public List<ScreenListContent> content;
}

public class ScreenListContent
{
    public string value;

    public string key;
}
