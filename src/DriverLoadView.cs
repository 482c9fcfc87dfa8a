using UnityEngine;

/// <summary>
/// The start's loading view (UDriverRoot/LoadView in the start scene), shown until the game has
/// started.
/// </summary>
public class DriverLoadView
{
    private static DriverLoadView _instance;

    public static DriverLoadView instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DriverLoadView();
            }
            return _instance;
        }
    }

    private GameObject _view = GameObject.Find("UDriverRoot/LoadView");

    public void Dispose()
    {
        if (_view != null)
        {
            Object.Destroy(_view);
        }
        _instance = null;
    }
}
