/// <summary>
/// One piece of a recorded run, read back when the run is replayed: the piece as it was dealt
/// (record, shape, start cell offsetX/offsetY and its colour offset) and the play time (downTime) at which
/// the recorded piece was set in place, 0 for none.
/// </summary>
public class VideoControler {
    public int record;
    public int offsetX;
    public int shape;
    public int offsetY;
    public int offsetColorIndex;
    public float downTime;
}
