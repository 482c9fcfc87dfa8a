// Replacement for UniWebView's UniWebViewTransitionEdge (absent plug-in): the screen edge a web view
// slides in from or out to when shown or hidden.
public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }
