// Stand-in for Unity's video player (UnityEngine.Video). Nothing is decoded: a clip is a blank
// placeholder of a few frames. A playing VideoPlayer spends its first frame of the player loop
// preparing the clip, with a frame count of 0 until then, and then advances one frame per frame of
// the loop, on unscaled time.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public ulong frameCount { get; } = 10;
    }

    public class VideoPlayer : Behaviour
    {
        VideoClip source;
        bool prepared;

        public VideoClip clip
        {
            get => source;
            set
            {
                source = value;
                isPlaying = prepared = false;
                frame = 0;
            }
        }

        public long frame { get; private set; }
        public ulong frameCount => prepared ? source.frameCount : 0;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = source != null;
        }

        internal void Advance()
        {
            if (isPlaying && !prepared)
            {
                prepared = true;
            }
            else if (isPlaying)
            {
                frame++;
                isPlaying = frame < (long)frameCount - 1;
            }
        }
    }
}
