// Stand-in for the game engine's video player: keeps clip, time, frame and playing state; no decoding.
namespace UnityEngine.Video
{
    /// <summary>
    /// Tracks play state: Tick adds the frame's delta to time, derives the frame, and loops or
    /// stops at the clip's end.
    /// </summary>
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public sealed class VideoClip : Object
    {
        public double length { get { return frameCount / frameRate; } }
        /// <summary>
        /// Every clip here is 30 frames at 30 fps (one second); Unity takes both from the imported
        /// video.
        /// </summary>
        public ulong frameCount { get; internal set; } = 30;
        public double frameRate { get; internal set; } = 30.0;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public VideoAspectRatio aspectRatio { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public float targetCameraAlpha { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public double time { get; set; }
        public long frame { get; set; } = -1;
        public ulong frameCount { get { return clip == null ? 0UL : clip.frameCount; } }
        internal AudioSource target;

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { target = source; }

        public void Play()
        {
            if (clip == null) return;
            if (frame < 0 || frame >= (long)frameCount)
            {
                time = 0;
                frame = 0;
            }
            isPlaying = true;
        }

        public void Pause() { isPlaying = false; }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
            frame = -1;
        }

        internal override void Tick(float dt)
        {
            if (!isPlaying || clip == null) return;
            time += dt;
            frame = (long)(time * clip.frameRate);
            if (frame < (long)frameCount) return;
            if (isLooping)
            {
                time = 0;
                frame = 0;
            }
            else
            {
                frame = (long)frameCount;
                isPlaying = false;
            }
            if (loopPointReached != null) loopPointReached(this);
        }
    }
}
