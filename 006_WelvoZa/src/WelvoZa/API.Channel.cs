/*
 * Data shapes for TV-station channel and programme-guide exchanges: a request that renders itself
 * as a path segment, response entities for channel lists and now/next listings, and models for
 * grouped programme lists. Apart from the path formatting and one copying constructor, the types
 * only carry fields that a JSON reader or writer fills or reads.
 */
using System.Collections.Generic;
using LitJson;
using ZalteRia;
using Newtonsoft.Json;
using UnityEngine.Networking;

namespace WelvoZa
{
    public class TVStationChannelRequest
    {
        public string vomsId;
        /// <summary>
        /// Builds the path suffix by putting a slash in front of vomsId, so "abc" yields "/abc"; a
        /// null vomsId formats as empty and yields "/" alone.
        /// </summary>
        public override string ToString()
        {
            return string.Format("/{0}", vomsId);
        }
    }

    [System.Serializable]
    public class TVStationChannelModel : BaseResponseEntity<CreateOrderModel>
    {
        public string nowVomsId;
        public List<TVStationLiveDataModel> liveList;
        public List<TVStationChannelDataModel> dataList;
    }

    [System.Serializable]
    public class TVStationLiveDataModel
    {
        public string name;
        public string vomsID;
    }

    [System.Serializable]
    public class TVStationChannelDataModel : ItemBean
    {
        public string pID;
        public string nowPlaying;
        public PicsModel h5pics;
        public string startTime;
        public string endTime;

        public TVStationChannelDataModel() : base()
        {

        }

        /// <summary>
        /// Copies the fields a channel entry needs from a component model, moving its pics into
        /// h5pics; action and name are not declared here, so they are inherited from ItemBean.
        /// </summary>
        public TVStationChannelDataModel(ComponentDataModel data) : base()
        {
            // A null source does not throw; the instance keeps whatever the base constructor set
            // up.
            if (data == null)
            {
                return;
            }
            action = data.action;
            h5pics = data.pics;
            pID = data.pID;
            name = data.name;
        }

    }

    public class PlayingBillModel
    {
        public string contId;
        public string contName;
        public string endHours;
        public long endTime;
        public string isLookBack;
        public string isShield;
        public string pID;
        public string sequence;
        public string startHours;
        public long startTime;
        public int status;
    }

    public class PlayingBillTvDataModel
    {
        public string name;
        public string pID;
        public PicsModel pics;
    }

    public class NowNextPlayingBillModel : BaseResponseEntity<CreateOrderModel>
    {
        public PlayingBillModel now;
        public PlayingBillModel next;
        public PlayingBillTvDataModel tvData;
    }

    public class TVStationProgramData : Exposable
    {
        public string contName;
        public string pID;
        public string contId;
        public long startTime;
        public string startHours;
        public long endTime;
        public string endHours;
        public bool selected;
    }

    public class TvProgrammeListBody
    {
        public List<TvProgrammeListInnerBody> program;
    }

    public class TvProgrammeListInnerBody
    {
        public string programName;
        public List<TVStationProgramData> content;
    }
}
