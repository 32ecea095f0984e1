// Stand-in for the Spine runtime (Spine, Spine.Unity), a skeleton animation renderer: it keeps
// animation names and durations, and which animation plays when, and draws nothing. The host fills
// each skeleton's animations.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        internal float start;
    }

    public class SkeletonData
    {
        readonly List<Animation> animations = new List<Animation>();
        /// <summary>The animation that plays before any is set.</summary>
        public string startAnimation = "idle";

        public void AddAnimation(string name, float duration) { animations.Add(new Animation(name, duration)); }
        public Animation FindAnimation(string name) { return animations.Find(a => a.Name == name); }
    }

    public class AnimationState
    {
        readonly SkeletonData data;
        readonly List<TrackEntry> queue = new List<TrackEntry>();
        TrackEntry current;

        public AnimationState(SkeletonData data) { this.data = data; }

        /// <summary>
        /// An animation name that is not found gives a zero-length animation in this stub, unlike
        /// Spine, which throws.
        /// </summary>
        Animation Find(string name) { return data.FindAnimation(name) ?? new Animation(name, 0); }

        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            queue.Clear();
            current = new TrackEntry { Animation = Find(name), start = Time.time };
            return current;
        }

        /// <summary>Queues an animation to start delay seconds after the one before it started.</summary>
        public TrackEntry AddAnimation(int track, string name, bool loop, float delay)
        {
            TrackEntry last = queue.Count > 0 ? queue[queue.Count - 1] : current;
            TrackEntry e = new TrackEntry { Animation = Find(name), start = (last == null ? Time.time : last.start) + delay };
            queue.Add(e);
            return e;
        }

        public TrackEntry GetCurrent(int track)
        {
            while (queue.Count > 0 && queue[0].start <= Time.time)
            {
                current = queue[0];
                queue.RemoveAt(0);
            }
            // This never returns null; with nothing set it gives the start animation. Spine
            // returns null for an empty track.
            return current ?? new TrackEntry { Animation = Find(data.startAnimation) };
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
        public readonly SkeletonData data = new SkeletonData();
        public SkeletonData GetSkeletonData(bool quiet) { return data; }
    }

    public class SkeletonAnimation : Behaviour
    {
        AnimationState animationState;
        public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();

        public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
        public AnimationState state
        {
            get { return animationState ?? (animationState = new AnimationState(skeletonDataAsset.GetSkeletonData(true))); }
        }

        internal override Component Clone()
        {
            SkeletonAnimation copy = (SkeletonAnimation)base.Clone();
            copy.animationState = null;
            return copy;
        }
    }

    public class SkeletonGraphic : UnityEngine.UI.Graphic { }
}
