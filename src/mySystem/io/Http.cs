using System;
using System.IO;
using System.Net.Http;

namespace mySystem.io
{
	/// <summary>
	/// Blocking HTTP access. The default handler is kept, so the HTTP_PROXY setting applies.
	/// A failed call throws and leaves its code, URL and text for getErrorCode, getErrorUrl and
	/// getErrorText until the next call.
	/// </summary>
	public class Http
	{
		private static readonly HttpClient client_ = new HttpClient();
		private static int errorCode_;
		private static string errorUrl_;
		private static string errorText_;

		private Http()
		{
		}

		/// <summary>
		/// POSTs data (empty when null) if post is true, otherwise GETs, and returns the body.
		/// A status other than 2xx throws with the status as the error code; no answer at all
		/// gives -1.
		/// </summary>
		public static byte[] connect(string url, byte[] data, bool post)
		{
			errorCode_ = 0;
			errorUrl_ = null;
			errorText_ = null;
			HttpResponseMessage res;
			byte[] body;
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(post ? HttpMethod.Post : HttpMethod.Get, url);
				if (post)
				{
					req.Content = new ByteArrayContent(data != null ? data : new byte[0]);
				}
				res = client_.Send(req);
				MemoryStream ms = new MemoryStream();
				res.Content.ReadAsStream().CopyTo(ms);
				body = ms.ToArray();
			}
			catch (Exception e)
			{
				errorCode_ = -1;
				errorUrl_ = url;
				errorText_ = e.Message;
				throw new IOException(e.Message, e);
			}
			if (!res.IsSuccessStatusCode)
			{
				errorCode_ = (int)res.StatusCode;
				errorUrl_ = url;
				errorText_ = errorCode_ + " " + res.ReasonPhrase;
				throw new IOException("HTTP " + errorText_ + " " + url);
			}
			return body;
		}

		public static int getErrorCode()
		{
			return errorCode_;
		}

		public static string getErrorUrl()
		{
			return errorUrl_;
		}

		public static string getErrorText()
		{
			return errorText_;
		}
	}
}
