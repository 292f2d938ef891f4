using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.DebugViews;

namespace QuareMex.Support
{
    public partial class GameManager2D
    {
        #region Membri
        public Game Game;
        object lockTimer=new object();
        bool _pausa;
        bool _gameOver;
        #endregion

        #region Costruttori
        public GameManager2D(Game game, GraphicsDeviceManager gdm, Microsoft.Xna.Framework.Content.ContentManager cm, StateGame stateGame, Vector2 gravityWorld, TypeSprite typeSprite, bool gamepadComponent, params string[] rootsContents)
            : this(game, gdm, cm, stateGame, gravityWorld, typeSprite, gamepadComponent, false, true, false, false, rootsContents)
        {
        }
        #endregion

        #region Proprietà
        public TypeSprite TypeSprite { get; private set; }
        public bool RequestRestart { get; set; }
        public bool RequestExit { get; set; }
        public bool RequestGameOver { get; set; }
        public bool RequestCustom1 { get; set; }
        public bool RequestPausa { get; set; }
        public bool Pausa
        {
            get { return _pausa; }
        }
        public bool GameOver
        {
            get { return _gameOver; }
        }
        public string PathDefaultSoundButton
        {
            get;
            set;
        }

        public bool IsTrial
        {
            get 
            {
                if (StateGame == StateGame.Trial)
                    return true;

                return false;
            }           
        }
        #endregion

        #region Variabili
        public readonly float BaseScreenHeightInWorldCoordinates;
        

        #region EventHandler
        EventHandler<StateGameEventArg> v_EventAboutToBePaused;       
        EventHandler<StateGameEventArg> v_EventAboutToBeGameOver;
        #endregion
        #endregion

        #region Metodi
        public bool RequestActive()
        {           
            if (RequestRestart || RequestExit || RequestCustom1)
            {
                return true;
            }

            return false;
        }
        public void ResetRequest()
        {            
            RequestRestart = false;
            RequestExit = false;
            RequestGameOver = false;
            RequestCustom1 = false;
            RequestPausa = false;
        }
        public void RefreshPropertyIsTrial()
        {
            RefreshPropertyIsTrial(this.StateGame);
        }        
        public void EndSpriteBatch()
        {
            SpriteBatch.End();
        }
        public string GetTypeSprite()
        {
            return TypeSprite.ToString();
        }
        #endregion
            
            #region Statistics
                
        private int countInfoDebugRead;

        private StateGame _stateGame;
        public StateGame StateGame
        {
            get { return _stateGame; }
            set { _stateGame = value; }
        }
        public SpriteBatch SpriteBatch { get; private set; }
        public DebugViewXNA DebugView
        {
            get { return _debugView; }
            private set { _debugView = value; }
        }

        public bool InfoDebugPhysics { get; set; }
        public bool InfoDebug { get; set; }
        [Obsolete]
        public bool ShowFPS
        {
            get;
            set;
        }
        #endregion

        private object _lockListInfoDebug=new object();
    }

}
