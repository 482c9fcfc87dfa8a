using System.Collections;

public partial class UMain
{
    /// <summary>
    /// After the SDK's login answer has filled Global: the start's login task is done, which
    /// completes the start once the other start tasks are.
    /// </summary>
    IEnumerator HandleAfterSDKLogin()
    {
        yield return null;
        initApp();
    }
}
