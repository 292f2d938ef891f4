using System;
using QuareMex.Config;
using QuareMex.TextSystem;

namespace Atom.Config
{
    public class InfoScore
    {
        public int Score;
        public string GameTag;
        public DateTime Date;
    }
}
