/*
 * Holds one saved score entry: points, player tag and date.
 */
using System;
using QuareMex.Config;

namespace Atom.Config
{
    public class InfoScore
    {
        public int Score;
        public string GameTag;
        public DateTime Date;
    }
}
