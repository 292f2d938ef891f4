/*
 * Lazily created singleton, guarded by a lock, that loads and saves one configuration object as
 * XML. Each configuration type has its own file, named after the type's full name, in a QuareMex
 * folder under local application data. GetConfig returns the cached object when it already has the
 * requested type and otherwise reads the file. SetConfig caches the object and writes it to disk.
 * Only the last object loaded or saved is cached.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace QuareMex.Config
{
    public class ConfigManager
    {
        // CAMPI //    
        static ConfigManager instance;
        static readonly object padlock = new object(); // lucchetto per lo SINGLETON dell'Oggetto

        // PROPRIETA' //
        public ConfigurationBase Config;

        public static ConfigManager Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new ConfigManager();
                    }
                    return instance;
                }
            }
        }

        // COSTRUTTORE //
        internal ConfigManager()
        { }

        // METODI //
        /// <summary>
        /// Il file XML della configuration, nella cartella dei dati dell'utente.
        /// </summary>
        static string GetPath(Type type)
        {
            // The Create option makes the base data folder exist, but not the QuareMex subfolder;
            // SetConfig creates that.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "QuareMex", type.FullName + ".xml");
        }

        /// <summary>
        /// La configuration salvata, o null se non è mai stata salvata.
        /// </summary>
        public T GetConfig<T>() where T : ConfigurationBase
        {
            lock (padlock)
            {
                // The is test also accepts a subclass of T held in the cache.
                if (Config is T)
                    return (T)Config;

                string path = GetPath(typeof(T));
                // A missing file returns null and leaves the cached object untouched.
                if (!File.Exists(path))
                    return null;

                using (FileStream stream = File.OpenRead(path))
                    Config = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                return (T)Config;
            }
        }

        public void SetConfig<T>(T config) where T : ConfigurationBase
        {
            lock (padlock)
            {
                // The cache is updated before the file is written, so it holds the new object even
                // if the write fails.
                Config = config;
                string path = GetPath(typeof(T));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // File.Create overwrites any earlier file for the same type.
                using (FileStream stream = File.Create(path))
                    new XmlSerializer(typeof(T)).Serialize(stream, config);
            }
        }
    }

    public class ConfigurationBase
    {
        public bool Effects;
        public bool Musics;
        public bool Vibrations;
    }
}
