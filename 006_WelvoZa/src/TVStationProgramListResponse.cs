/*
 * A response that carries the program entries in its content list.
 */
using System.Collections.Generic;

public class TVStationProgramListResponse
{
    public List<TVStationProgramData> content;
}
