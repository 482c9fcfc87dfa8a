/// <summary>
/// Device events the game's parts listen for through EventDispatcher.
/// </summary>
public enum GlobalEvents
{
    BATTERY_STATE_CHANGE,
}
