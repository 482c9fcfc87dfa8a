// Replacement for UniWebView's UniWebViewEdgeInsets (absent plug-in): the distances, in screen points,
// from the screen's edges to the web view's frame.
[System.Serializable]
public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop; left = aLeft; bottom = aBottom; right = aRight;
    }
}
