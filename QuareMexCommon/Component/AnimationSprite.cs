using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Model;

namespace QuareMex.Component
{
    public partial class AnimationSprite : ModelBaseCommon, IModelBaseCommon, IDisposable
    {
        /// <summary>
        /// Proprietà relativa alla variabile di eventuali frame mancanti.
        /// </summary>
        int[] MissingFrame;
        /// <summary>
        /// Proprietà relativa alla variabile di caricamento dell'oggetto AnimationSprite.
        /// </summary>
        protected bool _loaded;

        /// <summary>
        /// Proprietà relativa alla variabile per un riferimento al nome base della texture.
        /// </summary>
        private string _basenameTexture;
        /// <summary>
        /// These are the first and last frame numbers of the range passed to the constructors.
        /// </summary>
        private int _start;
        private int _end;
        /// <summary>
        /// Overloads without a loop argument pass false, and those without onRestartStartFromEnd
        /// pass false as well. Overloads without zeroFormatNumber pass 3.
        /// </summary>
        private bool _loop;

        /// <summary>
        /// Proprietà relativa alla variabile delle ms dei frame.
        /// </summary>
        private double _frameEachMillisecond;
        /// <summary>
        /// Proprietà relativa alla variabile di ripartenza di default.
        /// </summary>
        private bool _onRestartStartFromEnd;
        /// <summary>
        /// Proprietà relativa alla variabile di continuare.
        /// </summary>
        private bool _continue;
        /// <summary>
        /// Proprietà relativa alla variabile di riproduzione in modalità inversa.
        /// </summary>
        private bool _reverse;
        /// <summary>
        /// Proprietà relativa alla variabile di animazione completa eseguita.
        /// </summary>
        private bool _completeAllAnimation;

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// specificando un indice base dei vari frame incrementabile 
        /// e un numero di formattazione per l'aggiunta di eventuali zero davanti al parametro di limite superiore.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="zeroFormatNumber">Zero precedenti con numero di bit da formattare secondo come da formato in C++.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, 
            double frameEachMillisecond, int zeroFormatNumber)
            : this(basenameTexture, startFrame, endFrame, frameEachMillisecond, 
            zeroFormatNumber, false, false, null, new int[] { })
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// senza un indice base dei vari frame incrementabile.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, double frameEachMillisecond)
            : this(basenameTexture, startFrame, endFrame, frameEachMillisecond, false, false, null)
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// specificando un indice base dei vari frame incrementabile 
        /// e un numero di formattazione per l'aggiunta di eventuali zero davanti al parametro di limite superiore
        /// e se la si sta animando in loop.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="zeroFormatNumber">Zero precedenti con numero di bit da formattare secondo come da formato in C++.</param>
        /// <param name="loop">Eseguirla in loop.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, 
            double frameEachMillisecond, int zeroFormatNumber, bool loop)
            : this(basenameTexture, startFrame, endFrame, frameEachMillisecond, 
            zeroFormatNumber, loop, false, null, new int[] { })
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// senza un indice base dei vari frame incrementabile 
        /// e se la si sta animando in loop.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="loop">Eseguirla in loop.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, double frameEachMillisecond, bool loop)
            : this(basenameTexture, startFrame, endFrame, frameEachMillisecond, loop, false, null)
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// specificando un indice base dei vari frame incrementabile 
        /// e un numero di formattazione per l'aggiunta di eventuali zero davanti al parametro di limite superiore,
        /// se la si sta animando in loop 
        /// e se inizia a ripartire dal frame end o dal frame iniziale.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="zeroFormatNumber">Zero precedenti con numero di bit da formattare secondo come da formato in C++.</param>
        /// <param name="loop">Eseguirla in loop.</param>
        /// <param name="onRestartStartFromEnd">Nel rifaccio dell'animazione riiniziare dal frame end o dal frame iniziale.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, 
            double frameEachMillisecond, int zeroFormatNumber, bool loop, bool onRestartStartFromEnd)
            : this(basenameTexture, startFrame, endFrame, frameEachMillisecond, zeroFormatNumber, loop, 
            onRestartStartFromEnd, null, new int[] { })
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// senza un indice base dei vari frame incrementabile 
        /// e se la si sta animando in loop 
        /// e se inizia a ripartire dal frame end o dal frame iniziale.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="loop">Eseguirla in loop.</param>
        /// <param name="onRestartStartFromEnd">Nel rifaccio dell'animazione riiniziare dal frame end o dal frame iniziale.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, 
            double frameEachMillisecond, bool loop, bool onRestartStartFromEnd)
            : this(basenameTexture, startFrame,
            endFrame, frameEachMillisecond, loop, onRestartStartFromEnd, null)
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// senza un indice base dei vari frame incrementabile 
        /// e se la si sta animando in loop,
        /// se inizia a ripartire dal frame end o dal frame iniziale 
        /// ed un oggetto di dissolvenza in input.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="loop">Eseguirla in loop.</param>
        /// <param name="onRestartStartFromEnd">Nel rifaccio dell'animazione riiniziare dal frame end o dal frame iniziale.</param>
        /// <param name="dissolvenza">Oggetto dissolvenza.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, 
            double frameEachMillisecond, bool loop, bool onRestartStartFromEnd, Dissolvenza dissolvenza)
            : this(basenameTexture, startFrame, endFrame, frameEachMillisecond, 3, 
            loop, onRestartStartFromEnd, dissolvenza, new int[] { })
        {
        }

        /// <summary>
        /// Costruttore del controllo per una animazione 
        /// specificando un indice base dei vari frame incrementabile 
        /// e un numero di formattazione per l'aggiunta di eventuali zero davanti al parametro di limite superiore,
        /// se la si sta animando in loop,
        /// se inizia a ripartire dal frame end o dal frame iniziale,
        /// un oggetto di dissolvenza in input ed eventuali frame mancanti.
        /// </summary>
        /// <param name="basenameTexture">Nome base della texture.</param>
        /// <param name="startFrame">Frame di inizio.</param>
        /// <param name="endFrame">Frame di fine.</param>
        /// <param name="frameEachMillisecond">Ogni quanto passa al prossimo frame.</param>
        /// <param name="zeroFormatNumber">Zero precedenti con numero di bit da formattare secondo come da formato in C++.</param>
        /// <param name="loop">Eseguirla in loop.</param>
        /// <param name="onRestartStartFromEnd">Nel rifaccio dell'animazione riiniziare dal frame end o dal frame iniziale.</param>
        /// <param name="dissolvenza">Oggetto dissolvenza.</param>
        /// <param name="missingframe">Eventuali frame mancanti.</param>
        public AnimationSprite(string basenameTexture, int startFrame, int endFrame, 
            double frameEachMillisecond, int zeroFormatNumber, bool loop, bool onRestartStartFromEnd, 
            Dissolvenza dissolvenza, params int[] missingframe)
            : this(false, basenameTexture, startFrame, endFrame, frameEachMillisecond, zeroFormatNumber, 
            loop, onRestartStartFromEnd, dissolvenza, missingframe)
        {
        }

        /// <summary>
        /// Proprietà relativa al nome della animazione sprite.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Proprietà relativa all'oggetto dissolvenza.
        /// </summary>
        private Dissolvenza Dissolvenza { get; set; }

        /// <summary>
        /// This is the interval in milliseconds between frame changes. The setter stores the value
        /// as given, with no range check.
        /// </summary>
        public double FrameEachMillisecond
        {
            get
            {
                return _frameEachMillisecond;
            }
            set
            {
                _frameEachMillisecond = value;
            }
        }

        /// <summary>
        /// An index of -1 means no frame has been reached yet, and 0 is the first frame. Subclasses
        /// can move it directly.
        /// </summary>
        protected int IndexCurrentFrame { get; set; }

        /// <summary>
        /// Reports the _loaded flag as it stands. This class only reads it and never sets it.
        /// </summary>
        public bool IsLoaded()
        {
            return _loaded;
        }

        public int GetCurrentIndexFrame()
        {
            return IndexCurrentFrame;
        }

        /// <summary>
        /// Metodo per avviare l'animazione.
        /// </summary>
        public void Start()
        {
            // -1 places the index before frame 0, the first index, so a freshly started animation
            // has not reached any frame yet.
            IndexCurrentFrame = -1;
            _timeSpan = TimeSpan.Zero;
            // Start sets the run flag on its own; Reset leaves it alone, which is the real
            // difference between the two.
            _continue = true;
            // Playback direction always goes back to forward on a fresh start, whatever it was
            // when it was stopped.
            _reverse = false;
            // A new run begins as not complete, so IsComplete reports false until the flag is set
            // again.
            _completeAllAnimation = false;
        }

        /// <summary>
        /// Metodo per stoppare l'animazione.
        /// </summary>
        public void Stop()
        {
            // Only the run flag is cleared. The index, elapsed time and direction are kept, so
            // Continue resumes from the same point.
            _continue = false;
        }

        /// <summary>
        /// Metodo per riiniziare l'animazione da zero.
        /// </summary>
        public void Reset()
        {
            // Reset does not touch the run flag. A stopped animation stays stopped after Reset,
            // and a running one keeps running from the start.
            IndexCurrentFrame = -1;
            // Clearing the elapsed time makes the next frame wait a full interval from now.
            _timeSpan = TimeSpan.Zero;
            _reverse = false;
            _completeAllAnimation = false;
        }

        /// <summary>
        /// Metodo per continuare l'animazione.
        /// </summary>
        public void Continue()
        {
            // Nothing else is restored here. The position and direction kept by Stop are used as
            // they are.
            _continue = true;
        }

        /// <summary>
        /// IsExecute and IsStopped read the same flag, so exactly one of them is true at any time.
        /// </summary>
        public bool IsExecute()
        {
            return _continue;
        }

        public bool IsStopped()
        {
            return !_continue;
        }

        /// <summary>
        /// Start, Reset and SetStepZero all set this flag back to false.
        /// </summary>
        public bool IsComplete()
        {
            return _completeAllAnimation;
        }

        /// <summary>
        /// Moves playback to frame index 0 without changing the run flag.
        /// </summary>
        public void SetStepZero()
        {
            // Reset must run first because it writes -1 to the index, which would overwrite the 0
            // if the order were swapped.
            Reset();
            IndexCurrentFrame = 0;
        }
        
        /// <summary>
        /// Disegna la sprite.
        /// </summary>
        /// <param name="gameTime">Game time.</param>
        public virtual void Draw(GameTime gameTime)
        {
        }
    }
}
