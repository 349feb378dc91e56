// Stand-in for UnityWebRequest: Post really sends the body with System.Net.Http (which honours the
// machine's HTTP proxy setting); the request runs in the background.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		static readonly HttpClient client = new HttpClient();
		string url, body;
		Dictionary<string, string> headers = new Dictionary<string, string>();

		public static UnityWebRequest Post(string uri, string postData) { return new UnityWebRequest { url = uri, body = postData }; }

		public void SetRequestHeader(string name, string value) { headers[name] = value; }

		public Task SendWebRequest()
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			headers.TryGetValue("Content-Type", out string type);
			request.Content = new StringContent(body, Encoding.UTF8, type ?? "application/x-www-form-urlencoded");
			return client.SendAsync(request).ContinueWith(t => Debug.Log(t.IsFaulted ? "Web request failed: " + t.Exception.GetBaseException().Message
				: "Web request: " + (int)t.Result.StatusCode));
		}
	}
}
