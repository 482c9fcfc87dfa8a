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

    public bool isShowNotice()
    {
        return Zero.UI.FirstLoadView.instance != null && Zero.UI.FirstLoadView.instance.ViewGO != null;
    }

    public void SetNotice(string notice)
    {
        GameObject view = Zero.UI.FirstLoadView.instance.ViewGO;
        view.transform.Find("Tips").GetComponent<Text>().text = notice;
    }
}
