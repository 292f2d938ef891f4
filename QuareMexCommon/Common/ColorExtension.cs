/*
 * Animates the channels of a color over a set number of milliseconds; Update advances it each
 * frame and getColor reads the result. The channel mode fixes which channels move: one of them,
 * all of them, or none. InitializeStep sets the start values: a rising animated channel starts at
 * 0, and every other channel starts at the base color's value. Update moves each animated channel
 * toward 255 when rising or 0 when falling. Once all of them arrive, it turns an InOut rise into a
 * fall, restarts for the loop modes, or sets IsCompleted.
 */
using Microsoft.Xna.Framework;
using QuareMex.Support;
using QuareMex.Component;

namespace QuareMex.Common
{
    public partial class ColorExtension : BaseUpdateable
    {
        Color Color;
        Color ColorBuffer;        
        /// <summary>
        /// Set during Update when at least one animated channel has not yet reached its target.
        /// </summary>
        bool MakeStep;
        /// <summary>
        /// Duration of one full rise or fall; in InOut mode each of the two legs takes half of it.
        /// </summary>
        float TotalMillisecond;
        TypeIncrement TypeIncrement;
        TypeDissolvenza TypeChannel;
        /// <summary>
        /// Current R, G, B, A values at indexes 0 to 3. They are kept as floats so that small
        /// per-frame steps accumulate before getColor truncates them.
        /// </summary>
        float[] Channels;
        TypeLoop TypeLoop;
        bool InOut;

        /// <summary>
        /// Animates all channels without looping.
        /// </summary>
        public ColorExtension(Color color, int millisecond, TypeIncrement typeIncrement)
            : this(color, millisecond, typeIncrement, TypeDissolvenza.TuttiCanali, TypeLoop.No)
        {
        }

        public ColorExtension(Color color, int millisecond, TypeIncrement typeIncrement, TypeDissolvenza typeChannel, TypeLoop typeLoop)
        {
            this.Color = color;            
            this.Channels = new float[4];
            this.MakeStep = false;
            this.TotalMillisecond = millisecond;
            this.TypeChannel = typeChannel;
            this.TypeLoop = typeLoop;

            // InitializeStep reads TypeChannel, so it must run after that field is assigned.
            this.InitializeStep(typeIncrement);
        }

        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Il colore attuale: i canali animati salgono (Increment, Incremented, Asc), scendono (Decrement)
        /// o salgono e poi scendono (InOut); con Out il colore è il complemento, con No resta trasparente.
        /// </summary>
        public Color getColor()
        {
            // The casts truncate; for example, 127.9 becomes 127.
            Color color = new Color((int)Channels[0], (int)Channels[1], (int)Channels[2], (int)Channels[3]);
            if (this.TypeChannel == TypeDissolvenza.Out)
                return new Color(255 - color.R, 255 - color.G, 255 - color.B, 255 - color.A);
            return color;
        }

        public override void Update(GameTime gameTime)
        {
            if (IsCompleted || TypeChannel == TypeDissolvenza.No)
                return;

            // For example, with TotalMillisecond 1000 and a 16 ms frame the step is 255 / 1000 *
            // 16 = 4.08; in InOut mode the duration is halved, giving 8.16. A zero duration makes
            // every animated channel jump to its target on the first Update.
            float step = 255f / (InOut ? TotalMillisecond / 2 : TotalMillisecond) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            float target = this.TypeIncrement == TypeIncrement.Increment ? 255 : 0;
            MakeStep = false;
            for (int i = 0; i < 4; i++)
            {
                if (!IsChannelAnimated(i))
                    continue;
                ArrangeChannel(step, ref Channels[i]);
                // Exact comparison works because ArrangeChannel snaps a channel to exactly 255 or
                // 0 once it would pass the limit.
                if (Channels[i] != target)
                    MakeStep = true;
            }
            if (MakeStep)
                return;

            // The rise of an InOut animation becomes a fall without resetting the channels. The
            // InOut flag stays set, so the fall also uses the half duration.
            if (InOut && this.TypeIncrement == TypeIncrement.Increment)
                this.TypeIncrement = TypeIncrement.Decrement;
            else if (this.TypeLoop == TypeLoop.NormalLoop || this.TypeLoop == TypeLoop.ContinusLoop)
                InitializeStep(InOut ? TypeIncrement.InOut : this.TypeIncrement);
            else
                IsCompleted = true;
        }

        #region Private

        /// <summary>
        /// Single-channel modes animate only their index and No animates none; any other mode,
        /// including Out, animates all four channels.
        /// </summary>
        private bool IsChannelAnimated(int channel)
        {
            switch (this.TypeChannel)
            {
                case TypeDissolvenza.CanaleRed: return channel == 0;
                case TypeDissolvenza.CanaleGreen: return channel == 1;
                case TypeDissolvenza.CanaleBlue: return channel == 2;
                case TypeDissolvenza.CanaleAlpha: return channel == 3;
                case TypeDissolvenza.No: return false;
                default: return true;
            }
        }

        private void InitializeStep(TypeIncrement typeIncrement)
        {
            this.InOut = typeIncrement == TypeIncrement.InOut;
            // Any value other than Decrement, InOut included, is stored as Increment.
            this.TypeIncrement = typeIncrement == TypeIncrement.Decrement ? TypeIncrement.Decrement : TypeIncrement.Increment;
            float[] values = { Color.R, Color.G, Color.B, Color.A };
            for (int i = 0; i < 4; i++)
            {
                // With No, every channel is 0, so getColor returns transparent black.
                if (this.TypeChannel == TypeDissolvenza.No)
                    Channels[i] = 0;
                else if (IsChannelAnimated(i) && this.TypeIncrement == TypeIncrement.Increment)
                    Channels[i] = 0;
                else
                    Channels[i] = values[i];
            }
        }

        /// <summary>
        /// Snapping to 255 or 0 at the end lets Update compare channels against the target exactly.
        /// </summary>
        private void ArrangeChannel(float step, ref float channel)
        {
            if (this.TypeIncrement == TypeIncrement.Increment)
            {
                if (channel + step < 255)
                {
                    channel = channel + step;
                }
                else
                { 
                    channel = 255;
                }
            }
            else if(this.TypeIncrement == TypeIncrement.Decrement)
            {
                if (channel - step > 0)
                {
                    channel = channel - step;
                }
                else
                {
                    channel = 0;
                }
            }            
        }        

        #endregion Private
    }
}
