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

        public static ConfigManager Istance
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
    }
}
