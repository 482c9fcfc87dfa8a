// Stand-in for UnityEngine.UI.CanvasScaler (engine not available): the type that the Lua bindings
// register; nothing in the project adds or sets one.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : EventSystems.UIBehaviour
    {
    }
}
