/*
 * Unit tests for engine parts that can run without a game window: a countdown timer, an alpha
 * fader, configuration that is saved to disk and read back, the state tree that builds and
 * disposes screen components, the loading thread manager, and gamepad press detection. Most tests
 * build the objects themselves and drive them with hand-made GameTime values, so the results do
 * not depend on real time. The last test instead plays the real game through GameRunner.Run with
 * the virtual pad. The configuration test changes a process-wide environment variable and a shared
 * singleton, so it depends on the assembly attribute in GameRunner that turns off parallel test
 * runs.
 */
using System;
using System.IO;
using Atom.Config;
using Atom.Main;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using QuareMex.Common;
using QuareMex.Config;
using QuareMex.Input.GamePad;
using QuareMex.StateManager;
using StateGame = QuareMex.StateManager.StateGame;
using QuareMex.Support;
using QuareMex.Threading;
using VirtualPad;
using Xunit;
using static Atom.Tests.GameRunner;

namespace Atom.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// The GameTime has a total of zero and an elapsed time of exactly the given milliseconds,
        /// so each Update call moves a component forward by a known amount.
        /// </summary>
        static GameTime Elapsed(int milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        [Fact]
        public void TimerCountsDownPausesWhenSuspendedAndRestartsOnReset()
        {
            Timer timer = new Timer(0, 0, 500);
            timer.Update(Elapsed(200));
            Assert.False(timer.IsZero());
            // 200 ms of a 500 ms timer gives 0.4, checked to three decimals.
            Assert.Equal(0.4f, timer.GetUnity(), 3);
            timer.Suspend();
            timer.Update(Elapsed(1000));
            // The 1000 ms passed while suspended must leave the timer running.
            Assert.False(timer.IsZero());
            timer.Continue();
            timer.Update(Elapsed(499));
            // After Continue, the test expects a full 500 ms of running updates (499 then 1)
            // before IsZero turns true.
            Assert.False(timer.IsZero());
            timer.Update(Elapsed(1));
            Assert.True(timer.IsZero());
            Assert.Equal(0f, timer.GetUnityReverse());
            timer.Reset();
            Assert.False(timer.IsZero());
            // A timer made with the default constructor starts suspended.
            Assert.True(new Timer().IsSuspend);
        }

        [Fact]
        public void ColorExtensionFadesTheMenuOverlayOutAndTheSplashInAndOut()
        {
            // Fades alpha from 255 to 0 over 2000 ms, once.
            ColorExtension overlay = new ColorExtension(Color.White, 2000, TypeIncrement.Incremented, TypeDissolvenza.Out, TypeLoop.Single);
            Assert.Equal(255, overlay.getColor().A);
            overlay.Update(Elapsed(1000));
            // Halfway, the alpha is about 127 or 128; the range allows for rounding.
            Assert.InRange(overlay.getColor().A, 120, 135);
            overlay.Update(Elapsed(1000));
            Assert.Equal(0, overlay.getColor().A);
            Assert.True(overlay.IsCompleted);

            // InOut over 3000 ms starts transparent, is fully opaque at 1500 ms, and is
            // transparent again and completed at 3000 ms.
            ColorExtension logo = new ColorExtension(Color.White, 3000, TypeIncrement.InOut);
            Assert.Equal(0, logo.getColor().A);
            logo.Update(Elapsed(1500));
            Assert.Equal(255, logo.getColor().A);
            Assert.False(logo.IsCompleted);
            logo.Update(Elapsed(1500));
            Assert.Equal(0, logo.getColor().A);
            Assert.True(logo.IsCompleted);

            // With no fade and no loop, the color is fully transparent from the start.
            Assert.Equal(Color.Transparent, new ColorExtension(Color.White, 2000, TypeIncrement.Asc, TypeDissolvenza.No, TypeLoop.No).getColor());
        }

        [Fact]
        public void ConfigurationIsSavedToAFileAndLoadedAgain()
        {
            // A unique folder, so runs never read each other's files; it is deleted in the finally
            // block.
            string folder = Path.Combine(Path.GetTempPath(), "atom-config-" + Guid.NewGuid());
            // The old value is kept so the finally block can put it back for later tests in this
            // process.
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                // Clearing the cached Config makes GetConfig read the store; with an empty folder
                // there is nothing to read and the result is null.
                ConfigManager.Instance.Config = null;
                Assert.Null(ConfigManager.Instance.GetConfig<Configuration>());

                Configuration config = new Configuration { Musics = true };
                config.Scores.Add(new InfoScore { Score = 1200, GameTag = "user" });
                ConfigManager.Instance.SetConfig(config);

                // Clearing the cache again makes the next GetConfig load from the file, which
                // NotSame confirms by returning a new object.
                ConfigManager.Instance.Config = null;
                Configuration loaded = ConfigManager.Instance.GetConfig<Configuration>();
                Assert.NotSame(config, loaded);
                Assert.True(loaded.Musics);
                Assert.Equal(1200, Assert.Single(loaded.Scores).Score);
            }
            finally
            {
                // Resets the singleton so no later test sees this configuration.
                ConfigManager.Instance.Config = null;
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Makes the protected RaiseStateGameAction public, so the test can start state changes
        /// without any input.
        /// </summary>
        class Screen : GameComponentBaseNew
        {
            public Screen(Game game) : base(game) { }

            public void Raise(StateGameTypeAction action, int index = 0, object tag = null)
            {
                RaiseStateGameAction(action, index, tag);
            }
        }

        [Fact]
        public void StateManagerMovesThroughTheTreeAndBuildsEachScreenAnew()
        {
            using (Game game = new Game())
            {
                Screen splash = null, menu = null, scores = null, select = null, play = null;
                int menus = 0;
                StateManager manager = new StateManager(game);
                // The tree has the splash, then the menu, whose children are select (with play
                // below it) and scores. Each StateGame holds a factory, so the test can see when a
                // screen is built again; menus counts the menu builds.
                manager.SetInitialState(new StateGame(false, () => splash = new Screen(game)),
                    new StateGame(true, () => { menus++; return menu = new Screen(game); },
                        new StateGame(true, () => select = new Screen(game), new StateGame(true, () => play = new Screen(game))),
                        new StateGame(true, () => scores = new Screen(game))));

                // Raising an action alone changes nothing; the next manager Update applies it, so
                // each step does both.
                Action<Screen, StateGameTypeAction, int, object> step = (screen, action, index, tag) =>
                {
                    screen.Raise(action, index, tag);
                    manager.Update(new GameTime());
                };
                Assert.Contains(splash, game.Components);
                // Pop from the splash moves to the menu, and the splash is removed from the
                // components and disposed.
                step(splash, StateGameTypeAction.Pop, 0, null);
                Assert.Contains(menu, game.Components);
                Assert.DoesNotContain(splash, game.Components);
                Assert.True(splash.IsDisposed);

                // ChangeGameState with index 1 picks the menu's second child (scores) and gives
                // the tag to the new screen.
                step(menu, StateGameTypeAction.ChangeGameState, 1, "tag");
                Assert.Equal("tag", scores.Tag);
                // Back from scores builds the menu again with a new instance, so menus becomes 2.
                step(scores, StateGameTypeAction.Back, 0, null);
                Assert.Equal(2, menus);

                step(menu, StateGameTypeAction.ChangeGameState, 0, PlayerIndex.Two);
                Assert.Equal(PlayerIndex.Two, select.Tag);
                // Push from select moves down to its child, play.
                step(select, StateGameTypeAction.Push, 0, null);
                step(play, StateGameTypeAction.FirstGameState, 0, null);
                Assert.Equal(3, menus);
                // FirstGameState from play goes back to the menu, the root left after the splash
                // was popped, and builds it a third time; only the manager and this menu remain.
                Assert.Equal(new IGameComponent[] { manager, menu }, game.Components);
            }
        }

        [Fact]
        public void LoaderStartsFinalThreadsAfterTheirCategoryAndWaitAllRunsTheUnstartedOnes()
        {
            using (Game game = new Game())
            {
                System.Threading.ManualResetEvent release = new System.Threading.ManualResetEvent(false);
                bool finalRun = false;
                ThreadManagerForLoading loader = new ThreadManagerForLoading(game);
                // This category A thread stays blocked until release is set.
                loader.AddThreadExtend(CategoryThread.A, () => release.WaitOne());
                // The Thread object is kept so its state can be checked.
                System.Threading.Thread final = loader.AddThreadExtend(CategoryThread.Afinal, () => finalRun = true);

                loader.Update(new GameTime());
                // While the category A thread is still blocked, the final thread of its category
                // has not started after an Update.
                Assert.True(final.ThreadState.HasFlag(System.Threading.ThreadState.Unstarted));
                release.Set();
                // After the release, WaitAllThread must start the final thread and wait for it, so
                // finalRun is true.
                loader.WaitAllThread();
                Assert.True(finalRun);
            }
        }

        [Fact]
        public void PadPressIsCountedOnceWhileTheButtonIsHeld()
        {
            int frames = 0, presses = 0;
            // The button is held for 10 frames in a row, yet AnyOneButton with Pressed may report
            // it only once, even though the current raw state still shows it down.
            Run(Do(g => VirtualGamePad.SetButton(Buttons.A, true)),
                Until(g =>
                {
                    if (GamePadHelper.GamePadManager.AnyOneButton(ListButtons.A, ButtonState.Pressed))
                        presses++;
                    return ++frames == 10;
                }),
                Do(g =>
                {
                    Assert.Equal(1, presses);
                    Assert.True(GamePadHelper.GamePadManager.GetPad(PlayerIndex.One).CurrentState.IsButtonDown(Buttons.A));
                    VirtualGamePad.SetButton(Buttons.A, false);
                }));
        }
    }
}
