// Stands in for the RichUnity plugin's save system: JSON files under Application.persistentDataPath.
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace Assets.Plugins.RichUnity.Save
{
    public class DataSaveManager : MonoBehaviour
    {
        public static DataSaveManager Instance { get; private set; }

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public T GetData<T>() where T : class
        {
            return GetComponentsInChildren<DataLoader>(true).Select(l => l.LoadedData).OfType<T>().FirstOrDefault();
        }

        public T GetDataLoader<T>() where T : DataLoader
        {
            return GetComponentInChildren<T>(true);
        }
    }

    public abstract class DataLoader : MonoBehaviour
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        public abstract object LoadedData { get; }
    }

    // Loads its data (fresh when no file) on Awake or first use; saves it on Save() and on application quit.
    public abstract class DataLoader<T> : DataLoader where T : class, new()
    {
        private T data;

        public T Data => data ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<T>(File.ReadAllText(FilePath), Options) : new T();

        public override object LoadedData => Data;

        public string FilePath => Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");

        protected virtual void Awake()
        {
            _ = Data;
        }

        public void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, Options));
        }

        protected virtual void OnApplicationQuit()
        {
            Save();
        }
    }
}

namespace Assets.Plugins.RichUnity.Save.Data
{
    [System.Serializable]
    public class SerializableVector3
    {
        public float X, Y, Z;

        public static implicit operator SerializableVector3(Vector3 v)
        {
            return new SerializableVector3 { X = v.x, Y = v.y, Z = v.z };
        }

        public static implicit operator Vector3(SerializableVector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
