namespace QuareMex.Model
{
    /// <summary>
    /// Classe base per sistema di gioco statico o dinamico.
    /// </summary>
    public class ModelBaseCommon
    {       
        /// <summary>
        /// Proprietà che indica se è richiesto un nuovo Begin dello SpriteBatch.
        /// </summary>
        public bool RequiredNewSpriteBatchBegin { get; protected set; }

        /// <summary>
        /// Oggetto alla fine della vita 
        /// o levata condizione di sistema per 
        /// essere rimosso dal game-object da rimuovere .
        /// </summary>
        public bool IsDisposed { get; protected set; }
		
	}
}
