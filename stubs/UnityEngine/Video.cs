// Stand-in for UnityEngine.Video's VideoPlayer. There is no decoder or screen: a URL source is prepared when the
// URL leads to a file (as WWW resolves it: a local path, or the game's server mapped onto WWW.serverRoot), and
// then gives a blank texture; playing prints a line. A URL that can't be opened never gets prepared.
namespace UnityEngine.Video
{
    public enum VideoSource { Url = 1 }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoSource source;
        public string url;
        public bool isLooping;

        public bool isPrepared { get; private set; }
        public Texture texture { get; private set; }

        public void Prepare()
        {
            if (isPrepared || source != VideoSource.Url) return;
            string path = WWW.LocalPath(url, out string error);
            if (path == null)
            {
                Debug.Log("[VideoPlayer] can't open " + url + ": " + error);
                return;
            }
            texture = new Texture2D(1, 1) { name = System.IO.Path.GetFileNameWithoutExtension(path) };
            isPrepared = true;
        }

        public void Play()
        {
            Prepare();
            if (isPrepared) Debug.Log("[VideoPlayer] playing " + url + (isLooping ? " (looping)" : ""));
        }

        public void Stop()
        {
            if (!isPrepared) return;
            isPrepared = false;
            Debug.Log("[VideoPlayer] stopped " + url);
        }
    }
}
