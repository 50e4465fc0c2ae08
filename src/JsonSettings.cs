/*
 * Loads and saves a settings object of any type as JSON with Newtonsoft.Json. The default path,
 * Settings.json, is relative to the working directory. Both methods create the file's folder
 * first. When ThrowErrors is false, a failure gives a new default instance or a false return
 * instead of an exception.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace SelloutBits
{
    public class JsonSettings
    {
        /// <summary>
        /// A missing file gives a new T from its parameterless constructor. A file that fails to
        /// load gives the same when ThrowErrors is false.
        /// </summary>
        public static T Load<T>(string SavePath = "Settings.json", bool ThrowErrors = true)
        {
            string directoryName = Path.GetDirectoryName(SavePath);
            if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            T result;
            if (!File.Exists(SavePath))
            {
                result = Activator.CreateInstance<T>();
            }
            else
            {
                try
                {
                    var jsonSerializer = new JsonSerializer();
                    using (var text = File.OpenText(SavePath))
                    {
                        // Returning inside the using block closes the file before the result
                        // reaches the caller.
                        return jsonSerializer.Deserialize<T>(new JsonTextReader(text));
                    }
                }
                catch (Exception ex)
                {
                    if (ThrowErrors)
                    {
                        throw ex;
                    }
                }
                // Reached only after a swallowed error.
                result = Activator.CreateInstance<T>();
            }
            return result;
        }

        /// <summary>
        /// Returns true on success. It returns false only when ThrowErrors is false and a step
        /// failed.
        /// </summary>
        public static bool Save<T>(T s, string SavePath = "Settings.json", bool ThrowErrors = true)
        {
            string directoryName = Path.GetDirectoryName(SavePath);
            if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            try
            {
                // The settings are written to a file beside the old one, which is replaced only
                // once the new one is whole, so a failed write keeps the previous settings.
                string tempPath = SavePath + ".tmp";
                var jsonSerializer = new JsonSerializer();
                // Any .tmp file left by an earlier failed save is overwritten.
                using (var streamWriter = new StreamWriter(tempPath))
                {
                    jsonSerializer.Serialize(streamWriter, s);
                }
                if (File.Exists(SavePath))
                {
                    // File.Move fails when the target exists, so the old file is deleted first.
                    File.Delete(SavePath);
                }
                File.Move(tempPath, SavePath);
            }
            catch (Exception ex)
            {
                if (ThrowErrors)
                {
                    throw ex;
                }
                return false;
            }
            return true;
        }
    }
}
