/*
 * Tracks the players of a game, one InfoPlayer per pad, each with a lives count and access to the
 * gamer signed in on that pad. A single shared PlayerManager holds the list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace QuareMex.PlayerManager
{
    #region InfoPlayer
    public class InfoPlayer
    {
        public InfoPlayer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public int Live { get; set; }

        /// <summary>
        /// Il gamer entrato con questo pad, o null.
        /// </summary>
        public SignedInGamer GetSignedInGamer()
        {
            return Gamer.SignedInGamers[PlayerIndex];
        }
    }
    #endregion

    #region PlayerManager
    /// <summary>
    /// I giocatori della partita, uno per pad.
    /// </summary>
    public class PlayerManager
    {
        /// <summary>
        /// The constructor is private, so this instance is the only one.
        /// </summary>
        static readonly PlayerManager instance = new PlayerManager();

        PlayerManager()
        {
            InfoPlayers = new List<InfoPlayer>(4);
        }

        public static PlayerManager Instance
        {
            get { return instance; }
        }

        public List<InfoPlayer> InfoPlayers { get; private set; }

        public void ResetInfoPlayers()
        {
            InfoPlayers.Clear();
        }

        public int PlayerActiveLive()
        {
            // Counts players with more than zero lives; zero or negative counts as out.
            return InfoPlayers.FindAll(p => p.Live > 0).Count;
        }

        public void SetInfoPlayerLive(PlayerIndex playerIndex, int live)
        {
            // Looks up the pad and adds it if missing, so there is at most one entry per
            // PlayerIndex. List order follows the first time each pad was set.
            InfoPlayer infoPlayer = InfoPlayers.Find(p => p.PlayerIndex == playerIndex);
            if (infoPlayer == null)
            {
                infoPlayer = new InfoPlayer(playerIndex);
                InfoPlayers.Add(infoPlayer);
            }
            infoPlayer.Live = live;
        }

        public InfoPlayer GetFirstInfoPlayer()
        {
            // Returns the earliest-added player with lives left, or null if none have any.
            return InfoPlayers.Find(p => p.Live > 0);
        }
    }
    #endregion
}
