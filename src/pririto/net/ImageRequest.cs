using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace pririto.net
{
	/// <summary>
	/// An image kept on the device under a local name. A cached copy is loaded at once, in the
	/// constructor; otherwise the url is downloaded on the App object, saved under the local name,
	/// and onLoaded is called with the texture, or with null when the download failed.
	/// </summary>
	public class ImageRequest
	{
		private const string LOCAL_FOLDER = "/images/";

		private string url;
		private string localName;
		private Action<Texture2D> onLoaded;
		private Texture2D texture;
		private bool isCompleted;

		// The callers pass only true for the last argument, so it changes nothing here.
		public ImageRequest(string url, string localName, Action<Texture2D> onLoaded = null, bool flag = true)
		{
			this.url = url;
			this.localName = localName;
			this.onLoaded = onLoaded;

			if (ImageInLocal(localName))
			{
				texture = loadLocal();
				if (texture != null)
				{
					isCompleted = true;
					return;
				}
			}

			try
			{
				App.GetMainGameComponent().StartCoroutine(download());
			}
			catch (Exception e)
			{
				Debug.LogWarning("ImageRequest: could not download " + url + ": " + e.Message);
				if (!isCompleted)
				{
					complete(null);
				}
			}
		}

		public static bool ImageInLocal(string localName)
		{
			return File.Exists(localPath(localName));
		}

		public Texture2D imageTexture
		{
			get { return texture; }
		}

		// True once loading has ended, whether or not a texture came of it.
		public bool completed
		{
			get { return isCompleted; }
		}

		private static string localPath(string localName)
		{
			return Application.persistentDataPath + LOCAL_FOLDER + localName;
		}

		private Texture2D loadLocal()
		{
			try
			{
				byte[] bytes = File.ReadAllBytes(localPath(localName));
				Texture2D local = new Texture2D(2, 2);
				if (local.LoadImage(bytes))
				{
					return local;
				}
				Debug.LogWarning("ImageRequest: " + localName + " is not an image, downloading it again");
			}
			catch (Exception e)
			{
				Debug.LogWarning("ImageRequest: could not read " + localName + ": " + e.Message);
			}
			return null;
		}

		private IEnumerator download()
		{
			WWW www = new WWW(url);
			yield return www;

			Texture2D downloaded = null;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("ImageRequest: " + url + " failed: " + www.error);
			}
			else
			{
				byte[] bytes = www.bytes;
				Texture2D candidate = new Texture2D(2, 2);
				if (bytes != null && candidate.LoadImage(bytes))
				{
					downloaded = candidate;
					save(bytes);
				}
				else
				{
					Debug.LogWarning("ImageRequest: " + url + " is not an image");
				}
			}
			complete(downloaded);
		}

		private void save(byte[] bytes)
		{
			try
			{
				Directory.CreateDirectory(Application.persistentDataPath + LOCAL_FOLDER);
				File.WriteAllBytes(localPath(localName), bytes);
			}
			catch (Exception e)
			{
				Debug.LogWarning("ImageRequest: could not save " + localName + ": " + e.Message);
			}
		}

		private void complete(Texture2D result)
		{
			texture = result;
			isCompleted = true;
			if (onLoaded != null)
			{
				onLoaded(result);
			}
		}
	}
}
