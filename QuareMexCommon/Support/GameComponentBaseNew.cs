/*
 * Base for screens: a DrawableGameComponent that owns a list of models and asks for screen changes
 * through an event. StateManager subscribes to StateGameAction, stores the request and applies it
 * in its own Update. On dispose the component disposes its models once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using QuareMex.Model;
using QuareMex.StateManager;

namespace QuareMex.Support
{
    #region GameComponentBaseNew
    /// <summary>
    /// La base di ogni schermata e componente di gioco: chiede al gestore degli stati il passaggio ad un'altra schermata.
    /// </summary>
    public class GameComponentBaseNew : DrawableGameComponent
    {
        #region Costruttori
        public GameComponentBaseNew(Game game)
            : base(game)
        {
            ListModels = new List<ModelBaseNew>();
        }
        #endregion

        #region Proprietà
        /// <summary>
        /// StateManager subscribes when it creates the screen. With no subscriber, a raised action
        /// does nothing.
        /// </summary>
        public event EventHandler<EventArgsStateGame> StateGameAction;
        public object Tag { get; set; }
        public bool Loaded { get; private set; }
        public bool IsDisposed { get; private set; }
        public List<ModelBaseNew> ListModels { get; private set; }
        #endregion

        #region Metodi
        protected void RaiseStateGameAction(StateGameTypeAction typeAction)
        {
            // Uses child index 0 and a null tag.
            RaiseStateGameAction(typeAction, 0, null);
        }
        protected void RaiseStateGameAction(StateGameTypeAction typeAction, int indexNextStateGame)
        {
            RaiseStateGameAction(typeAction, indexNextStateGame, null);
        }
        protected void RaiseStateGameAction(StateGameTypeAction typeAction, int indexNextStateGame, object tag)
        {
            // The event is raised synchronously. StateManager only stores it and switches screen
            // at its own Update, which runs last.
            if (StateGameAction != null)
                StateGameAction(this, new EventArgsStateGame { TypeAction = typeAction, IndexNextStateGame = indexNextStateGame, Tag = tag });
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // Loaded becomes true only after the base LoadContent has run.
            Loaded = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The guard stops a second Dispose from disposing the models again. The base Dispose
            // still runs on every call.
            if (!IsDisposed)
            {
                for (int i = 0; i < ListModels.Count; i++)
                    ListModels[i].Dispose();
                ListModels.Clear();
                IsDisposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
    #endregion

    #region StateGameEventArg
    public class StateGameEventArg : EventArgs
    {
    }
    #endregion

    #region BaseDrawable
    public class BaseDrawable
    {
        public virtual void Draw(GameTime gameTime)
        {
        }
    }
    #endregion
}
