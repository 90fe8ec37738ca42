// Stand-in for Unity's video player (UnityEngine.Video). Nothing is decoded: a clip is a blank
// placeholder of a few frames, and a playing VideoPlayer advances one frame per frame of the player
// loop, on unscaled time.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public ulong frameCount { get; } = 10;
    }

    public class VideoPlayer : Behaviour
    {
        VideoClip source;

        public VideoClip clip
        {
            get => source;
            set
            {
                source = value;
                isPlaying = false;
                frame = 0;
            }
        }

        public long frame { get; private set; }
        public ulong frameCount => source?.frameCount ?? 0;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = source != null;
        }

        internal void Advance()
        {
            if (isPlaying)
            {
                frame++;
                isPlaying = frame < (long)frameCount - 1;
            }
        }
    }
}
