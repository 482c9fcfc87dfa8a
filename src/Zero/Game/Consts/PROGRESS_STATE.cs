/*
 * Four progress stages: idle, waiting, executed, then finished.
 */
namespace Zero.Game.Consts
{
    public enum PROGRESS_STATE
    {
        ES_IDLE,
        ES_WAITING,
        ES_EXECUTED,
        ES_FINISHED,
    }
}
