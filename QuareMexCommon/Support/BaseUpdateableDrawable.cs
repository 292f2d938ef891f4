using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuareMex.Support
{
	/// <summary>
	/// Implementazione prototipo di IUpdateable e IDrawable.
	/// </summary>
	public class BaseUpdateableDrawable : IUpdateable, IDrawable
	{        
        /// <summary>
        /// Variabile del campo ModelStart.
        /// </summary>
        private EventHandler<EventArgs> myModelStart;
        /// <summary>
        /// Variabile del campo ModelBase.
        /// </summary>
        private EventHandler<EventArgs> myModelBase;
        /// <summary>
        /// Variabile del campo AreaSpace.
        /// </summary>
        private EventHandler<EventArgs> myAreaSpace;
        /// <summary>
        /// Variabile del campo AreaSpaceBase.
        /// </summary>
        private EventHandler<EventArgs> myAreaSpaceBase;

		#region Aggiornamento

        /// <summary>
        /// Proprietà che imposta lo stato abilitato dello Updateable.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Evento che si innesca quando il nome Enabled viene modificato.
        /// </summary>
        public event EventHandler<EventArgs> EnabledChanged;

        /// <summary>
        /// Metodo di aggiornamento in base al param gameTime in param del mondo di gioco 
        /// e metodi di aggiornamento e input.
        /// </summary>
        /// <param name="gameTime">Tempo di gioco.</param>
        public virtual void Update(GameTime gameTime)
        {
        }
		#endregion

		#region Disegno

		/// <summary>
        /// Proprietà per gestire l'ordine di aggiornamento dei nostri gamecomponent. 
        /// Il valore sarà tanto più piccolo quanto prioritaria sarà la chiamata a questa funzione di aggiornamento.
        /// </summary>
        public int UpdateOrder { get; set; }

		#endregion

		#region Disegno

        /// <summary>
        /// Evento che si innesca quando il nome UpdateOrder viene modificato.
        /// </summary>
        public event EventHandler<EventArgs> UpdateOrderChanged;

        /// <summary>
        /// Metodo d'ingresso per il disegno.
        /// </summary>
        /// <param name="gameTime">Tempo di gioco.</param>
        public virtual void Draw(GameTime gameTime)
        {
        }

		#endregion

		#region Visibilita'

        /// <summary>
        /// Proprietà per gestire l'ordine del rendering dei sui oggetti disegnabili.
        /// </summary>
        public int DrawOrder { get; set; }

        /// <summary>
        /// Evento che si innesca quando il nome DrawOrder viene modificato.
        /// </summary>
        public event EventHandler<EventArgs> DrawOrderChanged;

        /// <summary>
        /// Proprietà per gestire la visibilità dei nostri gamecomponent.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Evento che si innesca quando il nome Visible viene modificato.
        /// </summary>
        public event EventHandler<EventArgs> VisibleChanged;

		#endregion
	}
}
