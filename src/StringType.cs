/// <summary>
/// Indices into GameRunControler.effectNames of the animations that start the two counted modes:
/// the timed challenge (挑战, "StartTime") and the step-limited magic mode (魔法, "StartStep").
/// </summary>
public enum StringType
{
    St_TiaoZhan = 16,
    St_MoFa = 17,
}
