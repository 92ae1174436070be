/// <summary>
/// One piece of a recorded run, read back when the run is replayed: the piece as it was dealt
/// (record, shape frs, start cell ࢍ/frt and its colour offset) and the play time (fru) at which
/// the recorded piece was set in place, 0 for none.
/// </summary>
public class VideoControler {
    public int record;
    public int ࢍ;
    public int frs;
    public int frt;
    public int offsetColorIndex;
    public float fru;
}
