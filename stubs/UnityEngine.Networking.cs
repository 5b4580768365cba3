// Stand-in for Unity's web requests (UnityEngine.Networking): no server is reachable here, so every request ends in a connection error.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        public int timeout;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        // The address is not kept: no server can be reached from here.
        public static UnityWebRequest Get(string uri) => new UnityWebRequest();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            error = "Cannot connect to destination host";
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}
