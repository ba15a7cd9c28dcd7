/*
 * A response listing show posts, which use the notice post type through an alias.
 */
using LivingShowPostData = LivingNoticePostData;
using System.Collections.Generic;

public class LivingShowResponse
{
    public List<LivingShowPostData> livingShowDataList;
}
