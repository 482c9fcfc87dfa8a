/// <summary>
/// The start ("driver") state: whether this build is under app-store review, which skips the
/// resource update.
/// </summary>
public class Driver
{
    public static bool InReview = false;
}
