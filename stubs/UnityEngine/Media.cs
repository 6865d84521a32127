// Stand-in for the Unity engine's assets, audio, physics and web types (Sprite, AudioClip, AudioSource,
// AudioListener, Collider, GUIText, WWW). Nothing is drawn or heard: a played sound is printed, and WWW
// makes a real HTTP POST.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool ignoreListenerVolume;

        /// <summary>
        /// Nothing is heard: Play only prints a line, and prints nothing when the listener volume
        /// is zero unless ignoreListenerVolume is set, whereas Unity plays the clip at that volume.
        /// </summary>
        public void Play()
        {
            if (AudioListener.volume > 0 || ignoreListenerVolume)
                Debug.Log("[audio] " + gameObject.name + " plays " + (clip != null ? clip.name : "its sound"));
        }
    }

    public class Collider : Component
    {
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;
        string text_, error_;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var content = new ByteArrayContent(postData);
            foreach (var header in headers)
                content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            request = client.PostAsync(url, content);
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { Finish(); return text_; } }
        public string error { get { Finish(); return error_; } }

        void Finish()
        {
            if (text_ != null || error_ != null) return;
            try
            {
                var response = request.Result;
                text_ = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error_ = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (System.AggregateException e)
            {
                text_ = "";
                error_ = e.InnerException.Message;
            }
        }
    }
}
