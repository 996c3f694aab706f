/// <summary>
/// Phases of one leg during a walk cycle, in order.
/// </summary>
public enum LegCyclePhase
{
    /// <summary>
    /// 立足状態
    /// </summary>
    Stance,

    /// <summary>
    /// 立足から非立脚へ移る足を上げる瞬間の状態
    /// </summary>
    Lift,

    /// <summary>
    /// 非立足状態
    /// </summary>
    Flight,


    /// <summary>
    /// 非立脚から立脚へ踏み出す瞬間の状態
    /// </summary>
    Land
}
