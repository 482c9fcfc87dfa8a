/*
 * Declares an empty Game.Utils class with no members.
 */
namespace Game.Utils
{
    public class FormulaUtils
    {
    }
}
