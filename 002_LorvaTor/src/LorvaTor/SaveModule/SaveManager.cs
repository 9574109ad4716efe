using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.SaveModule
{
	/// <summary>
	/// Writes and reads saves as JSON files under Application.persistentDataPath, one folder per
	/// save type, one file per SaveFileName. Type names are written, so a save reads back as its
	/// own class and lists of interfaces (game events) keep their classes.
	/// </summary>
	public class SaveManager : MonoSingleton<SaveManager>
	{
		#region Attributes

		/// <summary>The extension of every save file.</summary>
		private const string FILE_EXTENSION = ".json";

		/// <summary>The settings every save is written and read with.</summary>
		private JsonSerializerSettings m_Settings;

		#endregion

		#region Public Methods

		/// <summary>Prepares the serializer settings; the save module calls it once at start.</summary>
		public void Initialize()
		{
			m_Settings = new JsonSerializerSettings
			{
				TypeNameHandling = TypeNameHandling.Objects,
				Formatting = Formatting.Indented
			};
		}

		/// <summary>
		/// Saves are always written as plain JSON: no encryption key ships with the game, so
		/// asking for encryption is reported and has no effect.
		/// </summary>
		public void SetEncryptionUse(bool aUseEncryption)
		{
			if (aUseEncryption)
			{
				Debug.LogWarning("SaveManager: no encryption key, saves stay plain JSON.");
			}
		}

		/// <summary>Writes aSave to its type's folder under its SaveFileName.</summary>
		public void Save(BaseSave aSave)
		{
			aSave.LastSaveTime = Time.realtimeSinceStartup;
			string path = GetPath(aSave.GetType().Name, aSave.SaveFileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, aSave.Serialize(GetSettings()));
		}

		/// <summary>
		/// Reads the save aName of type T; null when there is no such file. Malformed JSON throws
		/// Newtonsoft's exception.
		/// </summary>
		public T Load<T>(string aName) where T : BaseSave, new()
		{
			string path = GetPath(typeof(T).Name, aName);
			if (!File.Exists(path))
			{
				return null;
			}
			return LoadFromJson<T>(File.ReadAllText(path));
		}

		/// <summary>Reads every save of type T, keyed by file name (without extension).</summary>
		public Dictionary<string, T> LoadAll<T>() where T : BaseSave, new()
		{
			Dictionary<string, T> saves = new Dictionary<string, T>();
			string folder = GetFolder(typeof(T).Name);
			if (!Directory.Exists(folder))
			{
				return saves;
			}
			foreach (string path in Directory.GetFiles(folder, "*" + FILE_EXTENSION))
			{
				saves.Add(Path.GetFileNameWithoutExtension(path), LoadFromJson<T>(File.ReadAllText(path)));
			}
			return saves;
		}

		/// <summary>Deletes the save aName of type T if it exists.</summary>
		public void Delete<T>(string aName) where T : BaseSave
		{
			string path = GetPath(typeof(T).Name, aName);
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}

		/// <summary>Reads a save of type T from JSON text, through the type's own Deserialize.</summary>
		public T LoadFromJson<T>(string aJson) where T : BaseSave, new()
		{
			return new T().Deserialize<T>(aJson, GetSettings());
		}

		#endregion

		#region Private Methods

		private JsonSerializerSettings GetSettings()
		{
			if (m_Settings == null)
			{
				Initialize();
			}
			return m_Settings;
		}

		private static string GetFolder(string aTypeName)
		{
			return Path.Combine(Application.persistentDataPath, aTypeName);
		}

		private static string GetPath(string aTypeName, string aName)
		{
			return Path.Combine(GetFolder(aTypeName), aName + FILE_EXTENSION);
		}

		#endregion
	}
}
