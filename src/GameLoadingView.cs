using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen's tip line: shown while the loading view is up, with a notice text.
/// </summary>
public class GameLoadingView
{
    private static GameLoadingView _instance;

    public static GameLoadingView instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameLoadingView();
            }
            return _instance;
        }
    }

    private string _notice = "";

    public bool isShowNotice()
    {
        return Zero.UI.FirstLoadView.instance != null && Zero.UI.FirstLoadView.instance.ViewGO != null;
    }

    public void SetNotice(string notice)
    {
        _notice = notice;
        GameObject view = Zero.UI.FirstLoadView.instance.ViewGO;
        Transform tip = view.transform.Find("Tips");
        if (tip != null)
        {
            tip.GetComponent<Text>().text = _notice;
        }
    }
}
