using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Answer of the category search (search/vr/category): one page of contents and the page total.
    /// </summary>
    public class MoreFilterSearchModel
    {
        public int totalPage;
        /// <summary>
        /// Contents of the page; the card is in shortMediaAsset.
        /// </summary>
        public List<PortalContentInfoModel> contentInfoList;
        /// <summary>
        /// Contents of a channel search, as plain cards.
        /// </summary>
        public List<PortalContentVOModel> data;
    }
}
