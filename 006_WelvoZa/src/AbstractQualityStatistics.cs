/*
 * Adds a start time to quality statistics: StartRecord stores the current local time and returns
 * this, so a call can be chained straight into Upload.
 */
using System;

public abstract class AbstractQualityStatistics<T> : AbstractNormalStatistics<T>  where T : AbstractQualityStatisticData
{
    protected DateTime startRecordTime;

    public virtual AbstractQualityStatistics<T> StartRecord()
    {
        startRecordTime = DateTime.Now;
        return this;
    }
}
