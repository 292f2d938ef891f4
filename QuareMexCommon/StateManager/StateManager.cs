using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using QuareMex.Support;

namespace QuareMex.StateManager
{
    #region StateGameTypeAction
    /// <summary>
    /// Push and ChangeGameState act the same, and so do Pop, Back and PreviousGameState.
    /// </summary>
    public enum StateGameTypeAction
    {
        Pop,
        Push,
        ChangeGameState,
        PreviousGameState,
        Back,
        FirstGameState
    }
    #endregion

    #region StateGame
    /// <summary>
    /// Un nodo dell'albero delle schermate: crea la sua schermata ogni volta che vi si entra.
    /// </summary>
    public class StateGame
    {
        /// <summary>
        /// The order of children is the order that IndexNextStateGame indexes.
        /// </summary>
        public StateGame(bool keepInHistory, Func<GameComponentBaseNew> createComponent, params StateGame[] children)
        {
            KeepInHistory = keepInHistory;
            CreateComponent = createComponent;
            Children = children;
        }

        /// <summary>
        /// Resta nella storia quando si passa ad una schermata figlia, così vi si può tornare.
        /// </summary>
        public bool KeepInHistory { get; private set; }
        public Func<GameComponentBaseNew> CreateComponent { get; private set; }
        public StateGame[] Children { get; private set; }
    }
    #endregion

    #region StateManager
    /// <summary>
    /// Esegue l'albero delle schermate: tiene in Game.Components solo la schermata in cima alla storia.
    /// </summary>
    public class StateManager : GameComponent
    {
        readonly List<StateGame> history = new List<StateGame>();
        GameComponentBaseNew current;
        EventArgsStateGame pending;

        public StateManager(Game game)
            : base(game)
        {
            // cambia schermata dopo che tutte le altre hanno finito il loro Update
            UpdateOrder = int.MaxValue;
            game.Components.Add(this);
        }

        /// <summary>
        /// Gli stati iniziali, in ordine: il primo parte subito, Pop passa al successivo.
        /// </summary>
        public void SetInitialState(params StateGame[] states)
        {
            // Stored in reverse so states[0] sits on top and Pop reveals states[1].
            for (int i = states.Length - 1; i >= 0; i--)
                history.Add(states[i]);
            Enter(null);
        }

        public override void Update(GameTime gameTime)
        {
            // Only the last request raised before this Update survives. It is cleared before Apply
            // so Apply can queue a new one.
            if (pending != null)
            {
                EventArgsStateGame action = pending;
                pending = null;
                Apply(action);
            }
            base.Update(gameTime);
        }

        void Apply(EventArgsStateGame action)
        {
            // The top of history is its last element. Popping needs at least two entries, or Enter
            // finds the list empty.
            StateGame top = history[history.Count - 1];
            switch (action.TypeAction)
            {
                case StateGameTypeAction.Push:
                case StateGameTypeAction.ChangeGameState:
                    // A state without KeepInHistory is replaced, so Back skips over it.
                    if (!top.KeepInHistory)
                        history.RemoveAt(history.Count - 1);
                    history.Add(top.Children[action.IndexNextStateGame]);
                    break;
                case StateGameTypeAction.Pop:
                case StateGameTypeAction.Back:
                case StateGameTypeAction.PreviousGameState:
                    history.RemoveAt(history.Count - 1);
                    break;
                case StateGameTypeAction.FirstGameState:
                    // Keeps only history[0]. After SetInitialState(A, B) that entry is B, not A.
                    history.RemoveRange(1, history.Count - 1);
                    break;
            }
            Enter(action.Tag);
        }

        void Enter(object tag)
        {
            // The old screen is unhooked, removed and disposed before the new one is built. Every
            // entry creates a fresh component, so no screen keeps its state.
            if (current != null)
            {
                current.StateGameAction -= Component_StateGameAction;
                current.Enabled = false;
                current.Visible = false;
                Game.Components.Remove(current);
                current.Dispose();
            }
            current = history[history.Count - 1].CreateComponent();
            current.Tag = tag;
            current.StateGameAction += Component_StateGameAction;
            Game.Components.Add(current);
        }

        void Component_StateGameAction(object sender, EventArgsStateGame e)
        {
            pending = e;
        }
    }
    #endregion
}
