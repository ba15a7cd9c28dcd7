/*
 * Serializable search suggestion result: suggested words and the words to highlight.
 */
using System;
using System.Collections.Generic;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    [Serializable]
    public class SuggestResponse
    {
        public List<string> suggestList;

        public List<string> highLightList;
    }
}
