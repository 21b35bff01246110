/*
 * Static helpers save and load files in one per-platform folder chosen by pathForDocumentsFile.
 * The helpers cover raw bytes, BinaryFormatter object graphs, a single-line string, deletion, an
 * existence check, and directory creation. A file saved with one helper must be read back with its
 * matching reader. Object reads pass through a binder that accepts only types from the requested
 * type's assembly or the core library.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class MobileSaveLoad : MonoBehaviour
{
    // Only lets the stored object graph resolve types from the requested type's assembly or mscorlib.
    private sealed class RestrictedBinder : SerializationBinder
    {
        private readonly Type rootType;

        public RestrictedBinder(Type rootType)
        {
            this.rootType = rootType;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Types are resolved from their assembly-qualified name; a name that cannot be
            // resolved also counts as not allowed.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || (type.Assembly != rootType.Assembly && type.Assembly != typeof(object).Assembly))
                throw new SerializationException("Type not allowed: " + typeName);
            return type;
        }
    }

    /* public function */
    public static void deletBinaryToFile(string filename)
    {
        string path = pathForDocumentsFile(filename);

        // File.Delete does not throw when the file is missing.
        File.Delete(path);
    }
    
    public static void writeBinaryToFile(string filename, byte[] data)
    {
        string path = pathForDocumentsFile(filename);

        // FileMode.Create truncates any existing file. BinaryWriter.Write(byte[]) writes the bytes
        // raw, with no length prefix, and closing the writer also closes the file.
        FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write);
        BinaryWriter bw = new BinaryWriter(file);
        
        bw.Write(data);

        bw.Close();
    }
    
    public static void writeBinaryToFile<T>(string filename, T data)
    {
        string path = pathForDocumentsFile(filename);

        Stream file = File.Open(path, FileMode.Create, FileAccess.Write);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, data);
        file.Close();
    }

    public static T readBinaryFromFile<T>(string filename )
    {
        string path = pathForDocumentsFile(filename);

        if (File.Exists(path))
        {
            using Stream file = File.Open(path, FileMode.Open, FileAccess.Read);
            BinaryFormatter bf = new BinaryFormatter();
            // Deserialization throws SerializationException as soon as the stream names a type
            // outside the allowed assemblies.
            bf.Binder = new RestrictedBinder(typeof(T));
            T data = (T)bf.Deserialize(file);
            file.Close();

            return data;
        }

        // A missing file yields default(T), which is null for reference types, rather than an
        // exception.
        return default(T);
    }
	
	public static FileStream readBinaryFromFilestream( string filename )
	{
		string path = pathForDocumentsFile(filename);
		
		if (File.Exists(path))
		{
            // The caller owns the returned stream and must close it; a missing file returns null.
            FileStream file = File.Open(path, FileMode.Open, FileAccess.Read );
			return file;
		}
		
		return null;
	}

    public static void writeStringToFile(string str, string filename)
    {
        string path = pathForDocumentsFile(filename);

        FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new StreamWriter(file);
        // WriteLine adds a line break, and readStringFromFile returns only the first line, so
        // "a\nb" is read back as "a".
        sw.WriteLine(str);
        sw.Close();
        file.Close();
    }

    public static string readStringFromFile(string filename)
    {
        string path = pathForDocumentsFile(filename);

        if (File.Exists(path))
        {
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(file);

            string str = null;
            // An empty file makes ReadLine return null.
            str = sr.ReadLine(); 

            sr.Close();
            file.Close();

            return str;
        }

        return null;
    }

    #region DOWNLOAD_RES

    public static bool Exists(string filename)
    {
        string path = pathForDocumentsFile(filename);

        if (File.Exists(path))
            return true;

        return false;
    }

    public static void CreatePath(string lastpath)
    {
        string path;
        
        // The folder is chosen by the same rule as pathForDocumentsFile. CreateDirectory also
        // creates any missing parent folders.
        if (Application.platform == RuntimePlatform.Android)
        {
            path = string.Format("{0}/{1}", Application.persistentDataPath, lastpath);
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            string path_temp = Application.persistentDataPath;
            path_temp = path_temp.Substring(0, path_temp.LastIndexOf('/'));
            path = Path.Combine(path_temp, lastpath);
        }
        else
        {
            string path_temp = Application.dataPath;
            path_temp = path_temp.Substring(0, path_temp.LastIndexOf('/'));
            path = Path.Combine(path_temp, lastpath);            
        }

        if (Directory.Exists(path) == false)
        {
            Directory.CreateDirectory(path);
        }
    }

    #endregion

    #region HOME

    /// <summary>
    /// On Android, files live directly in persistentDataPath. On macOS they live one level above
    /// it, and elsewhere one level above dataPath, so a dataPath of "C:/Game/Game_Data" puts
    /// "save.dat" in "C:/Game".
    /// </summary>
    public static string pathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string path = string.Format("{0}/{1}", Application.persistentDataPath, filename);
            return path;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));

            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
    #endregion


}
