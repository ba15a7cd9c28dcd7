/*
 * A response holding the list of live notice post entries.
 */
using System.Collections.Generic;

public class LivingNoticeResponse
{
    public List<LivingNoticePostData> liveNoticePostDataList;
}
