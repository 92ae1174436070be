// Stand-in for the Spine skeletal-animation runtime: a SkeletonAnimation keeps its animation and
// skin; its AnimationState raises Complete and End when the host's frames pass the animation's
// length (one second: the skeleton data is art, which is not here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration = 1f;
        public string Name { get { return name; } }
        public float Duration { get { return duration; } }
    }

    public class TrackEntry
    {
        public Animation animation;
        public Animation Animation { get { return animation; } }
        public bool loop;
        public float time;
        public float Time { get { return time; } }
        public bool IsComplete() { return time >= animation.duration; }
    }

    public class Event
    {
        public string name;
        public override string ToString() { return name; }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event StartEndDelegate Start, End;
#pragma warning disable 67 // the skeleton's own events are art, which is not here
        public event EventDelegate Event;
#pragma warning restore 67
        public event CompleteDelegate Complete;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            if (tracks.ContainsKey(track) && End != null) End(this, track);
            TrackEntry e = new TrackEntry { animation = new Animation { name = name }, loop = loop };
            tracks[track] = e;
            if (Start != null) Start(this, track);
            return e;
        }
        public TrackEntry GetCurrent(int track) { TrackEntry e; return tracks.TryGetValue(track, out e) ? e : null; }

        /// <summary>The events each clip raises when it has played through once (from the skeleton data).</summary>
        internal Func<string, IEnumerable<string>> clipEvents = clip => new string[0];

        internal void Update(float dt)
        {
            foreach (var p in new List<KeyValuePair<int, TrackEntry>>(tracks))
            {
                TrackEntry e = p.Value;
                float before = e.time;
                e.time += dt;
                int loopsBefore = (int)(before / e.animation.duration), loopsNow = (int)(e.time / e.animation.duration);
                if (loopsNow > loopsBefore && loopsBefore == 0 && Event != null)
                    foreach (string name in clipEvents(e.animation.name)) Event(this, p.Key, new Event { name = name });
                if (loopsNow > loopsBefore && (e.loop || loopsBefore == 0))
                {
                    if (Complete != null) Complete(this, p.Key, loopsNow);
                    if (!e.loop && End != null && tracks.ContainsKey(p.Key) && tracks[p.Key] == e) End(this, p.Key);
                }
            }
        }
    }

    /// <summary>A bone at rest: no rotation, unit scale, at the skeleton's origin.</summary>
    public class Bone
    {
        public string name;
        public float worldX, worldY, m00 = 1f, m01, m10, m11 = 1f, _worldScaleX = 1f;
    }
    public class RegionAttachment { public float[] offset = new float[8]; }
    public class Slot { public object Attachment; }
    public class Skin { public string name; }
    /// <summary>The skeleton's data is art, which is not here: it has each skin the code asks for.</summary>
    public class SkeletonData
    {
        public Skin FindSkin(string name) { return new Skin { name = name }; }
    }
    public class Skeleton
    {
        public string skinName;
        public float r = 1f, g = 1f, b = 1f, a = 1f;
        readonly SkeletonData skeletonData = new SkeletonData();
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();
        public SkeletonData Data { get { return skeletonData; } }
        public SkeletonData data { get { return skeletonData; } }
        public void SetSkin(string name) { skinName = name; }
        public Bone FindBone(string name) { Bone b; if (!bones.TryGetValue(name, out b)) bones[name] = b = new Bone { name = name }; return b; }
        public Slot FindSlot(string name) { Slot s; if (!slots.TryGetValue(name, out s)) slots[name] = s = new Slot(); return s; }
        public void SetToSetupPose() { }
        public void SetSlotsToSetupPose() { }
    }
}

/// <summary>An event of a clip, from the skeleton data (art): a view names them.</summary>
[Serializable]
public class SpineClipEvent
{
    public string clip = "";
    public string name = "";
}

public class SkeletonAnimation : MonoBehaviour
{
    /// <summary>The animation it starts with on track 0, as the skeleton's setting gives it.</summary>
    public string AnimationName = "";
    public SpineClipEvent[] events = new SpineClipEvent[0];
    [NonSerialized] public Spine.AnimationState state = new Spine.AnimationState();
    [NonSerialized] public Spine.Skeleton skeleton = new Spine.Skeleton();
    /// <summary>The animation advances unless update (the game's hold flag: set, the clip stays
    /// where it is) or freeze is set.</summary>
    public bool update, freeze, loop, autoReset;
    void Awake()
    {
        state.clipEvents = clip => events.Where(e => e.clip == clip).Select(e => e.name);
        if (AnimationName.Length > 0) state.SetAnimation(0, AnimationName, loop);
    }
    void Update() { if (!update && !freeze) state.Update(Time.deltaTime); }
}
