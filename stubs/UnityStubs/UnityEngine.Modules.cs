// Stands in for the Unity engine's UI, scene, event-system and networking modules, which can't run
// here: only the members that src/ calls, plus what the host (example/) sets in a scene's place.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class AsyncOperation { }
}

namespace UnityEngine.UI
{
    public class Image : Object
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Object
    {
        public string text = "";
    }

    public class Button : Object
    {
        public bool interactable = true;
        public bool enabled = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Records the scene loaded; the host builds that scene's objects.</summary>
    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult { }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public class EventSystem
    {
        public static EventSystem current;

        /// <summary>The screen rectangles of the UI elements, registered by the host.</summary>
        public readonly List<Rect> uiRects = new List<Rect>();

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Rect rect in uiRects)
            {
                if (rect.Contains(eventData.position))
                {
                    raycastResults.Add(new RaycastResult());
                }
            }
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Real HTTP: the request completes inside SendWebRequest.</summary>
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage request;

        public DownloadHandler downloadHandler { get; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        internal UnityWebRequest(HttpRequestMessage request, DownloadHandler downloadHandler)
        {
            this.request = request;
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formData.fields) }, new DownloadHandler());

        internal static UnityWebRequest Get(string uri, DownloadHandler downloadHandler) =>
            new UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, uri), downloadHandler);

        /// <summary>A request that got no answer sets isNetworkError; an answer with an error status sets isHttpError.</summary>
        public AsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = client.Send(request);
                var body = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(body);
                downloadHandler.data = body.ToArray();
                downloadHandler.fileName = Path.GetFileNameWithoutExtension(request.RequestUri.AbsolutePath);
                isHttpError = (int)response.StatusCode >= 400;
                error = isHttpError ? $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}" : null;
            }
            catch (HttpRequestException e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new AsyncOperation();
        }

        /// <summary>A request is over once SendWebRequest returns, so there is nothing left to abort.</summary>
        public void Abort() { }
    }

    public class DownloadHandler
    {
        internal string fileName;
        public byte[] data { get; internal set; }
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>The width and height from the PNG header; null when the answer is no PNG.</summary>
        public Texture2D texture => data.Length >= 24 && Encoding.ASCII.GetString(data, 1, 3) == "PNG"
            ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20))) { name = fileName }
            : null;
    }

    public class DownloadHandlerAudioClip : DownloadHandler
    {
        public AudioClip audioClip => new AudioClip { name = fileName };
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => UnityWebRequest.Get(uri, new DownloadHandlerTexture());
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => UnityWebRequest.Get(uri, new DownloadHandlerAudioClip());
    }
}
