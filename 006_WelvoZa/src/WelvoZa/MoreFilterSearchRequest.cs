using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Query of the filter page's category search (search/vr/category).
    /// </summary>
    public class MoreFilterSearchRequest
    {
        /// <summary>
        /// contDisplayType of the channel
        /// </summary>
        public string channel;
        public string packId;
        public string mediaShape;
        public string mediaChu;
        /// <summary>
        /// pageStart counts from 1, and pageCount is the page size.
        /// </summary>
        public int pageStart = 1;
        public int pageCount = 8;
        /// <summary>
        /// Extra filters, each sent as "&amp;key=value".
        /// </summary>
        public Dictionary<string, string> categories;
        /// <summary>
        /// "VR" or "3D" sends the form and the order; any other value sends neither.
        /// </summary>
        public string mediaMovieForm = "";
        public string order;
    }
}
