/*
 * Polls all four gamepads once per Update and keeps each pad's current and previous state.
 * AnyOneButton compares the two states to detect the frame in which a button changes. ResetState
 * makes already-seen presses count as old.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace QuareMex.Input.GamePad
{
    #region GamePadHelper
    /// <summary>
    /// Lo stato attuale e precedente dei quattro pad, aggiornato una volta per frame dal GamePadComponent.
    /// </summary>
    public class GamePadHelper
    {
        static readonly GamePadHelper gamePadManager = new GamePadHelper();
        /// <summary>
        /// There is one slot per PlayerIndex value, from One = 0 to Four = 3.
        /// </summary>
        readonly GamePadStateHelper[] pads = { new GamePadStateHelper(), new GamePadStateHelper(), new GamePadStateHelper(), new GamePadStateHelper() };

        public static GamePadHelper GamePadManager
        {
            get { return gamePadManager; }
        }

        public void Update(GameTime gameTime)
        {
            // Casting i to PlayerIndex works because the enum values are 0 to 3, matching the
            // array slots.
            for (int i = 0; i < pads.Length; i++)
                pads[i].Update(Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)i));
        }

        public GamePadStateHelper GetPad(PlayerIndex playerIndex)
        {
            return pads[(int)playerIndex];
        }

        /// <summary>
        /// Un pad qualsiasi ha appena portato il pulsante allo stato dato (non lo era nel frame precedente).
        /// </summary>
        public bool AnyOneButton(ListButtons button, ButtonState state)
        {
            for (int i = 0; i < pads.Length; i++)
            {
                // This is edge detection: a held button returns true only in the frame it became
                // pressed. Passing Released instead detects the frame of release.
                if (GetButton(pads[i].CurrentState, button) == state && GetButton(pads[i].PreviousState, button) != state)
                    return true;
            }
            return false;
        }

        public void ResetState()
        {
            // Copying current into previous makes AnyOneButton false for every pad until the next
            // Update, so a press already in progress is not reported again.
            for (int i = 0; i < pads.Length; i++)
                pads[i].ResetState();
        }

        static ButtonState GetButton(GamePadState state, ListButtons button)
        {
            switch (button)
            {
                case ListButtons.A: return state.Buttons.A;
                case ListButtons.B: return state.Buttons.B;
                case ListButtons.X: return state.Buttons.X;
                case ListButtons.Y: return state.Buttons.Y;
                case ListButtons.Start: return state.Buttons.Start;
                case ListButtons.Back: return state.Buttons.Back;
                case ListButtons.LB: return state.Buttons.LeftShoulder;
                // The default branch covers RB and any other value.
                default: return state.Buttons.RightShoulder;
            }
        }
    }
    #endregion

    #region GamePadStateHelper
    public class GamePadStateHelper
    {
        public GamePadState CurrentState { get; private set; }
        public GamePadState PreviousState { get; private set; }

        public bool IsConnected
        {
            get { return CurrentState.IsConnected; }
        }

        internal void Update(GamePadState state)
        {
            // Previous must be saved before current is overwritten, or both would hold the new
            // state.
            PreviousState = CurrentState;
            CurrentState = state;
        }

        internal void ResetState()
        {
            PreviousState = CurrentState;
        }
    }
    #endregion
}
