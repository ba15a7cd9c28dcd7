/// <summary>
/// Called by a page cell once all its cards are made and bound; cellIndex is the page's index.
/// </summary>
public delegate void OnPageRenderFinished(MarqueeCellBase page, int cellIndex);
