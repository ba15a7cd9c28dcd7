/*
 * Builds the path "/pID/yyyyMMdd", with the date written as eight digits and no separators.
 */
using System;
public class TVStationProgramListRequest
{
    public string pID;
    public DateTime date;

    public override string ToString()
    {
        return string.Format(
   "/{0}/{1}",
   pID, date.ToString("yyyyMMdd"));
    }

}
