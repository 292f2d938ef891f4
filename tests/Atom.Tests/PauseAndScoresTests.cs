/*
 * Scripted game tests for the pause panel and for saving scores. The first test checks that Start
 * freezes the enemies and the music, that the focused button resumes both, and that the next entry
 * leaves to the main menu. The second test submits a score on game over, then a second Run in a
 * new process opens the high score screen. Because both child processes share the configuration
 * folder set by the parent, the second one can find the saved score there.
 */
using System.Linq;
using Atom.Components.ComponentGame;
using Atom.Components.ComponentMenu;
using Atom.Config;
using Atom.Models;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using QuareMex.Config;
using QuareMex.Controls;
using QuareMex.Support;
using Xunit;
using static Atom.Tests.GameRunner;
using static Atom.Tests.PlayTests;

namespace Atom.Tests
{
    public class PauseAndScoresTests
    {
        static Vector2[] EnemyPositions(Atom.Main.Game1 game)
        {
            return PlayTests.Enemies(game).ListEnemy.Select(e => e.GetPosition()).ToArray();
        }

        /// <summary>
        /// The Hub's layout field holds the panel shown for pause and game over.
        /// </summary>
        static Texture2dCompositeNew HubLayout(Atom.Main.Game1 game)
        {
            return Field<Texture2dCompositeNew>(Screen<Hub>(game), "layout");
        }

        [Fact]
        public void StartPausesTheWorldContinueResumesItExitGoesToTheMenu()
        {
            Vector2[] positions = null;
            Run(InGame(
                Until(g => Player(g).StatePlayer == StatePlayer.Live && PlayTests.Enemies(g).ListEnemy.Count > 0),
                Tap(Buttons.Start),
                Until(g => GameManager2D.Instance.Pausa && HubLayout(g).Visible),
                Do(g => positions = EnemyPositions(g)),
                Frames(20),
                Do(g =>
                {
                    // Positions that stay the same after 20 frames show the world is frozen.
                    Assert.Equal(positions, EnemyPositions(g));
                    Assert.Equal(MediaState.Paused, MediaPlayer.State);
                    Assert.Equal("Pause", HubLayout(g).ListFont[0].Text);
                    // The test expects focus on the second button, which A then uses to continue.
                    Assert.Same(HubLayout(g).ListButton[1], HubLayout(g).CurrentButton);
                }),
                Tap(Buttons.A),
                Until(g => !GameManager2D.Instance.Pausa),
                Frames(10),
                Do(g =>
                {
                    // After ten frames running, the enemies must have moved from the saved
                    // positions.
                    Assert.NotEqual(positions, EnemyPositions(g));
                    Assert.Equal(MediaState.Playing, MediaPlayer.State);
                }),
                Tap(Buttons.Start),
                Until(g => HubLayout(g).Visible),
                Tap(Buttons.DPadDown), Tap(Buttons.A),
                Until(g => Running<MenuStart>(g) && !Running<PlayerEnemy>(g))));
        }

        [Fact]
        public void SubmittedScoreIsSavedAndListedInItsPlaceAfterARestart()
        {
            Run(InGame(
                Do(g =>
                {
                    // Scores of 5000 and 10 bracket the expected 100, and one life means the first
                    // death ends the game.
                    Configuration config = new Configuration();
                    config.Scores.Add(new InfoScore { Score = 5000, GameTag = "ace" });
                    config.Scores.Add(new InfoScore { Score = 10, GameTag = "low" });
                    ConfigManager.Instance.SetConfig(config);
                    Player(g).NumberLife = 1;
                }),
                Until(g => GameManager2D.Instance.GameOver && HubLayout(g).Visible),
                Do(g => Assert.Equal("Submit score 100", HubLayout(g).ListButton[0].Font02.Text)),
                Tap(Buttons.A),
                Until(g => Running<MenuStart>(g))));

            // This Run starts a new process and a new game, so the list below can only come from
            // the saved file.
            Run(Until(g => Running<MenuStart>(g)),
                Tap(Buttons.DPadDown), Tap(Buttons.A),
                Until(g => Running<MenuHighScore>(g) && Screen<MenuHighScore>(g).Loaded),
                Do(g =>
                {
                    // Reads the screen's private conf field and sorts it descending, so 100 from
                    // "user" must fall between 5000 and 10.
                    InfoScore[] listed = Field<Configuration>(Screen<MenuHighScore>(g), "conf").Scores.OrderByDescending(s => s.Score).ToArray();
                    Assert.Equal(new[] { "ace", "user", "low" }, listed.Select(s => s.GameTag));
                    Assert.Equal(100, listed[1].Score);
                }));
        }
    }
}
