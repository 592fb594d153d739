// Stand-in for Unity's Timeline (UnityEngine.Playables): a director keeps the timeline and speed it is given; nothing plays.
namespace UnityEngine.Playables
{
    public enum DirectorWrapMode
    {
        Hold,
        Loop,
        None,
    }

    public class PlayableAsset : ScriptableObject
    {
    }

    public struct Playable
    {
        internal PlayableDirector director;
    }

    public struct PlayableOutput
    {
        internal PlayableDirector director;
    }

    public struct PlayableGraph
    {
        internal PlayableDirector director;
        /// <summary>
        /// Gives 1 whenever the director has an asset and 0 otherwise, whereas Unity counts the
        /// outputs the built graph really has.
        /// </summary>
        public int GetOutputCount() { return director.playableAsset == null ? 0 : 1; }
        public PlayableOutput GetOutput(int index) { return new PlayableOutput { director = director }; }
    }

    public static class PlayableExtensions
    {
        public static void SetSpeed<U>(this U playable, double value) where U : struct
        {
            if (playable is Playable p) p.director.speed = value;
        }
    }

    public static class PlayableOutputExtensions
    {
        public static Playable GetSourcePlayable<U>(this U output) where U : struct
        {
            return new Playable { director = output is PlayableOutput o ? o.director : null };
        }
    }

    public class PlayableDirector : Component
    {
        public DirectorWrapMode extrapolationMode;
        public double initialTime;
        public PlayableAsset playableAsset;
        public double speed = 1;
        public bool playing;

        public PlayableGraph playableGraph { get { return new PlayableGraph { director = this }; } }

        /// <summary>
        /// Only sets the flag and RebuildGraph does nothing, whereas Unity starts evaluating the
        /// timeline.
        /// </summary>
        public void Play() { playing = true; }
        public void RebuildGraph() { }
    }
}
