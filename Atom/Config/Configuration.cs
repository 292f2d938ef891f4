/*
 * Configuration holding the high-score list, which starts empty; capacity 20 is no limit.
 */
using System.Collections.Generic;
using QuareMex.Config;
using QuareMex;

namespace Atom.Config
{
    public class Configuration : ConfigurationBase
    {
        public List<InfoScore> Scores;

        public Configuration() : base()
        {
            Scores = new List<InfoScore>(20);
        }


    }
}
