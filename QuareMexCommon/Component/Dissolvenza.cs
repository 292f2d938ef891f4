using System;
using QuareMex.Common;

namespace QuareMex.Component
{
    #region Dissolvenza
    /// <summary>
    /// Settings and state flags for a fade. Only storage and the manual start, stop and restart
    /// flags are handled here.
    /// </summary>
    public class Dissolvenza
    {
        #region Membri
        int _loopCount;//il conteggio del ciclo
        bool _startmanual; //indica se possiamo avviarlo manualmente
        Microsoft.Xna.Framework.Color _color; //colore della dissolvenza
        bool _loop; //attiva/disattiva il loop
        int _percdiss; // percentuale di incremento delle dissolvenza
        QuareMex.Common.TypeDissolvenza _typediss; //tipo per la dissolvenza in base al canale
        Double _milliseconds; //velocità della dissolvenza in millisecondi
        Double _staticMilliseconds; //indica quanti millisecondi attendere prima di iniziare la dissolvenza
        bool _inversa; //indica se invertire o meno la dissolvenza.
        Microsoft.Xna.Framework.Color _dissolvenza;
        bool _validParams; //indica se i parametri sono validi
        Double _startTime; //il tempo della sessione attuale
        int _max; //il valore max per il canale
        bool _cancontinue = true; //indica se possiamo continuare o meno l'elaborazione della dissolvenza
        byte _speedDissolvenza; //la velocità della dissolvenza
        byte _speedDissolvenzaTemp; //la velocità della dissolvenza temporanea
        bool _firstTime = true; //il primo avvio dell'istanza
        bool _completed; //la dissolvenza ha completato il suo ciclo        
        int _margine = 1; //margine di sicurezza per farlo rientrare
        byte _canale;
        int _progressiveLoop;
        #endregion
        #region Costruttori
        /// <summary>
        /// Same as the full constructor, with a loop count of zero.
        /// </summary>
        public Dissolvenza
            (
            Microsoft.Xna.Framework.Color startColor,
            QuareMex.Common.TypeDissolvenza typeDissolvenza,
            double staticMilliseconds,
            bool startManual,
            double milliseconds, 
            byte speedDissolvenza,
            int percentualeDissolvenza,
            bool inversa, 
            bool loop
            )
            : this(startColor, typeDissolvenza, staticMilliseconds, startManual, milliseconds, speedDissolvenza, percentualeDissolvenza, inversa, loop,0)
        {
            
        }

        public Dissolvenza
           (
           Microsoft.Xna.Framework.Color startColor,
           QuareMex.Common.TypeDissolvenza typeDissolvenza,
           double staticMilliseconds,
           bool startManual,
           double milliseconds, 
           byte speedDissolvenza,
           int percentualeDissolvenza,
           bool inversa,
           bool loop,
           int countloop
           )
        {
            this.TypeDissolvenza = typeDissolvenza;
            this.Milliseconds = milliseconds;
            // The speed is kept only in the field; no property exposes it.
            _speedDissolvenza = speedDissolvenza;
            this.PercentualeDissolvenza = percentualeDissolvenza;
            this.Inversa = inversa;
            this.Loop = loop;
            this.StaticMilliseconds = staticMilliseconds;
            this.Color = startColor;
            _startmanual = startManual;
            _loopCount = countloop;

            // A manual fade cannot continue until Start is called.
            if (_startmanual) { _cancontinue = false; }
            // Valid only when both durations are zero or more and the percentage is 1 to 100. For
            // example, 0 or 101 leaves _validParams false.
            if (milliseconds >= 0 && percentualeDissolvenza > 0 && percentualeDissolvenza <= 100 && this.StaticMilliseconds >= 0)
            {
                _validParams = true;                
            }
        }
        #endregion
        #region Proprietà
        public Microsoft.Xna.Framework.Color Color
        {
            get { return _color; }
            private set { _color = value; }
        }
        public bool Loop
        {
            get { return _loop; }
            set { _loop = value; }
        }
        public int PercentualeDissolvenza
        {
            get { return _percdiss; }
            private set { _percdiss = value; }
        }
        public QuareMex.Common.TypeDissolvenza TypeDissolvenza
        {
            get { return _typediss; }
            private set { _typediss = value; }
        }
        public double Milliseconds
        {
            get { return _milliseconds; }
            private set { _milliseconds = value; }
        }
        public double StaticMilliseconds
        {
            get { return _staticMilliseconds; }
            private set { _staticMilliseconds = value; }
        }
        public bool Inversa
        {
            get { return _inversa; }
            private set { _inversa = value; }
        }  
        #endregion
        #region Metodi
       /// <summary>
       /// Start and Stop act only on manual fades; for other fades they do nothing.
       /// </summary>
       public void Start()
        {
            if (_startmanual){            
                    _cancontinue = true;                
            }
        }
       public void Stop()
       {
           // Stopping also clears the completed flag, so IsCompleted returns false after Stop.
           if (_startmanual) { _cancontinue = false; _completed = false; }
       }
        /// <summary>
        /// Resets the cycle state but not _cancontinue, so a stopped manual fade still needs Start.
        /// </summary>
        public void Restart()
        {
            _firstTime = true;            
            _completed = false;
            _progressiveLoop = 0;
        }
        public bool IsCompleted()
        {
            return _completed;
        }
        #endregion
    }
    #endregion
}
