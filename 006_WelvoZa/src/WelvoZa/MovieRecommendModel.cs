using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Answer of the related-movie recommendation: the recommended contents.
    /// </summary>
    public class MovieRecommendModel
    {
        public List<PortalContentVOModel> data;
    }
}
