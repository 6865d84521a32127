// Stand-in for the BestHTTP plug-in (HTTPRequest, HTTPResponse) over HttpClient. Send waits for the answer
// and calls the callback with it, or with a null response when the server can't be reached.
using System;
using System.Net.Http;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage message;
        readonly OnRequestFinishedDelegate callback;
        string contentType;
        public byte[] RawData;

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            // The method argument is ignored and every request goes out as POST, whereas BestHTTP
            // sends with the method given.
            message = new HttpRequestMessage(HttpMethod.Post, uri);
            this.callback = callback;
        }

        public void SetHeader(string name, string value)
        {
            if (name == "Content-Type") contentType = value;
            else message.Headers.TryAddWithoutValidation(name, value);
        }

        public void Send()
        {
            HTTPResponse response = null;
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            try
            {
                // Blocks until the answer arrives; BestHTTP sends in the background.
                var answer = client.SendAsync(message).Result;
                response = new HTTPResponse { IsSuccess = answer.IsSuccessStatusCode, DataAsText = answer.Content.ReadAsStringAsync().Result };
            }
            catch (AggregateException)
            {
            }
            callback(this, response);
        }
    }

    public class HTTPResponse
    {
        public bool IsSuccess { get; internal set; }
        public string DataAsText { get; internal set; }
    }
}
