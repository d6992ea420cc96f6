// Stand-in for Unity's UnityWebRequest. The game's server is not rebuilt and there is no network
// here: a request prints the address it would call and ends at once.
using System;
using System.Collections;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        readonly string url;
        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);

        public IEnumerator SendWebRequest()
        {
            Console.WriteLine("server request: " + url);
            yield break;
        }
    }
}
