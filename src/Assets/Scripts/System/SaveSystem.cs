/*
 * Stores and reads objects as JSON text files under Application.persistentDataPath, keyed by file
 * name. Saving and deleting swallow every exception. Loading throws FileNotFoundException with the
 * full path when the file is absent and returns default(T) on any other error, such as unparsable
 * text.
 */
using UnityEngine;
using System;
using System.IO;

namespace SystemControllerfile
{
    public static class SaveSystem
    {
        public static void SaveByJson(string filename,object data)
        {
            var json = JsonUtility.ToJson(data);
            var file = Path.Combine(Application.persistentDataPath, filename);
            try
            {
                File.WriteAllText(file, json);
            }
            catch (Exception ex)
            {
            }
        }

        public static T LoadFromJSON<T>(string filename)
        {
            var file = Path.Combine(Application.persistentDataPath, filename);
            try
            {
                return JsonUtility.FromJson<T>(File.ReadAllText(file));
            }
            catch (FileNotFoundException ex)
            {
                throw new FileNotFoundException("not find data save named:" + file+" ");
            }
            catch (Exception ex)
            {
                // For a class type this is null, so callers must check it before use.
                return default(T);
            }
        }

        public static void DeleteSaveFile(string filename)
        {
            var file = Path.Combine(Application.persistentDataPath,filename);
            try
            {
                // File.Delete does not throw for a missing file, and other failures are swallowed
                // here.
                File.Delete(file);
            }
            catch (Exception ex) { }
        }
    }
}
