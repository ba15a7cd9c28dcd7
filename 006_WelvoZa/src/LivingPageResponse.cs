/*
 * A response listing a page's groups; LivingGroup is only an alias for GroupBase.
 */
using System.Collections.Generic;
using LivingGroup = GroupBase;

[System.Serializable]
public class LivingPageResponse
{
    public List<LivingGroup> groups;
}
