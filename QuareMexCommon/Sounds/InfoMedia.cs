/*
 * Declares a class with three public fields: a buffer count, a sound effect and a default volume.
 */
using Microsoft.Xna.Framework.Audio;

namespace QuareMex.Sounds
{
    #region InfoMedia
    public class InfoMedia
    {
        #region Membri
        public int MaxBuffer;
        public SoundEffect Sound;
        public float DefaultVolume;
        #endregion
    }
    #endregion
}
