// Stand-in for the Google Play Games sign-in and saved-games service (not its code). Sign-in
// succeeds; a saved game is a file under the data folder's cloud/.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public bool IsAuthenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			IsAuthenticated = true;
			Console.WriteLine("[play games] signed in");
			callback(true);
		}

		static string SavePath(string name)
		{
			return Path.Combine(Application.persistentDataPath, "cloud", name);
		}

		/// <summary>
		/// Hands the saved game's data to the callback, or null where there is none.
		/// </summary>
		public void OpenAndRead(string name, Action<byte[]> callback)
		{
			callback(File.Exists(SavePath(name)) ? File.ReadAllBytes(SavePath(name)) : null);
		}

		public void Write(string name, byte[] data)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(SavePath(name)));
			File.WriteAllBytes(SavePath(name), data);
			Console.WriteLine("[play games] saved " + name);
		}
	}
}
