using UnityEngine;

/// <summary>
/// The start's loading background (UDriverRoot/LoadingBG in the start scene), shown until the game
/// has started; it covers the screen at the game's design aspect, including notched screens.
/// </summary>
public class DriverLoadingBG
{
    private static DriverLoadingBG _instance;

    public static DriverLoadingBG instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DriverLoadingBG();
            }
            return _instance;
        }
    }

    private RectTransform _bg;

    private DriverLoadingBG()
    {
        GameObject bg = GameObject.Find("UDriverRoot/LoadingBG");
        if (bg != null)
        {
            _bg = bg.transform as RectTransform;
        }
    }

    public void UpdateBGSize()
    {
        if (_bg == null)
        {
            return;
        }
        float scale = Mathf.Max((float)Screen.width / Global.GameResolutionWidth, (float)Screen.height / Global.GameResolutionHeight);
        _bg.sizeDelta = new Vector2(Global.GameResolutionWidth * scale, Global.GameResolutionHeight * scale);
    }

    public void Dispose()
    {
        if (_bg != null)
        {
            Object.Destroy(_bg.gameObject);
        }
        _instance = null;
    }
}
