/*
 * Names attachment points on a model such as head, feet, weapon and shoulders; Zero is value 0.
 */
namespace Zero.Game.Consts
{
    /// <summary>
    /// 挂点类型
    /// </summary>
    public enum Mount_Type
    {
        Zero,
        Head,
        Body,
        Lpoint,
        Rpoint,
        LFoot,
        RFoot,
        Weapon,
        Lshoulder,
        Rshoulder,
        Breast,
        Back,
        Waist,
    }
}
