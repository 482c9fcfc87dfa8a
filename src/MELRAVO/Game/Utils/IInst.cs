/*
 * Interface with two hooks an instance receives before and after being used.
 */
namespace MELRAVO.Game.Utils
{
    public interface IInst
    {
        void OnBeforeBeingUsed();
        void OnAfterBeingUsed();
    }
}
