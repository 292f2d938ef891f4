using Microsoft.Xna.Framework;
using QuareMex.Support;
using QuareMex.Component;

namespace QuareMex.Common
{
    public partial class ColorExtension : BaseUpdateable
    {
        Color Color;
        Color ColorBuffer;        
        bool MakeStep;
        float TotalMillisecond;
        TypeIncrement TypeIncrement;
        TypeDissolvenza TypeChannel;
        float[] Channels;
        TypeLoop TypeLoop;

        public ColorExtension(Color color, int millisecond, TypeIncrement typeIncrement, TypeDissolvenza typeChannel, TypeLoop typeLoop)
        {
            this.Color = color;            
            this.Channels = new float[4];
            this.MakeStep = false;
            this.TotalMillisecond = millisecond;
            this.TypeChannel = typeChannel;
            this.TypeLoop = typeLoop;

            this.InizializeStep(typeIncrement);
        }

        public bool IsCompleted { get; private set; }

        #region Private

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
