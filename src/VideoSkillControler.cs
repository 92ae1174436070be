/// <summary>
/// One skill use recorded for a replay: which skill (skillType) and the play time it was used at (ࠒ).
/// GameRunControler fills these while it records a run.
/// </summary>
public class VideoSkillControler {
    public int skillType;
    public float ࠒ;
}
