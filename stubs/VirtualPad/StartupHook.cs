// Stand-in for the Xbox 360 gamepad (a device these machines lack), made for this project.
// .NET startup hook: DOTNET_STARTUP_HOOKS=/path/VirtualPad.dll dotnet Atom.dll
// plugs the virtual pad into the unmodified game and drives it from the keyboard of the game window
// (SDL's keyboard state), so that a person, or xdotool under Xvfb, can play:
//
//   W A S D ............ left stick (move)          arrow keys ....... right stick (aim and fire)
//   Space .............. right trigger (bomb)       Left Shift ....... left trigger
//   Enter, keypad Enter  A                          Backspace ........ B
//   X .................. X                          Y ................ Y
//   P .................. Start                      Tab, Escape ...... Back
//   Q .................. left shoulder              E ................ right shoulder
//   I K J L ............ D-pad up, down, left, right
//
// Two keys of a stick held together give a diagonal of length 1, as a round stick gate would.
// Keys are read from SDL (scancodes, i.e. positions on a US layout), so only the focused game window counts.

using System;
using System.Diagnostics;
using System.Threading;
using VirtualPad;

/// <summary>Entry point that .NET calls before Main when named in DOTNET_STARTUP_HOOKS.</summary>
public static class StartupHook
{
    const int KeyW = 26, KeyA = 4, KeyS = 22, KeyD = 7, KeyUp = 82, KeyDown = 81, KeyLeft = 80, KeyRight = 79,
        KeySpace = 44, KeyLShift = 225, KeyReturn = 40, KeyKpEnter = 88, KeyBackspace = 42, KeyX = 27, KeyY = 28,
        KeyP = 19, KeyTab = 43, KeyEscape = 41, KeyQ = 20, KeyE = 8, KeyI = 12, KeyK = 14, KeyJ = 13, KeyL = 15;

    // (scancode, SDL controller button)
    static readonly int[,] ButtonKeys =
    {
        { KeyReturn, VirtualGamePad.A }, { KeyKpEnter, VirtualGamePad.A }, { KeyBackspace, VirtualGamePad.B },
        { KeyX, VirtualGamePad.X }, { KeyY, VirtualGamePad.Y }, { KeyP, VirtualGamePad.Start },
        { KeyTab, VirtualGamePad.Back }, { KeyEscape, VirtualGamePad.Back },
        { KeyQ, VirtualGamePad.LeftShoulder }, { KeyE, VirtualGamePad.RightShoulder },
        { KeyI, VirtualGamePad.DPadUp }, { KeyK, VirtualGamePad.DPadDown },
        { KeyJ, VirtualGamePad.DPadLeft }, { KeyL, VirtualGamePad.DPadRight },
    };

    /// <summary>Starts the background thread that waits for the game's SDL, attaches the pad and feeds it.</summary>
    public static void Initialize()
    {
        new Thread(Run) { IsBackground = true, Name = "VirtualPad" }.Start();
    }

    static void Run()
    {
        try
        {
            bool attached = false;
            int lastButtons = -1;
            var lastAxes = new float[VirtualGamePad.AxisCount];
            var waiting = Stopwatch.StartNew();
            while (true)
            {
                if (!VirtualGamePad.Attach())
                {
                    if (attached)
                    {
                        Console.Error.WriteLine("VirtualPad: SDL shut down, the virtual pad is gone");
                        waiting.Restart();
                    }
                    attached = false;
                    // SDL normally starts in the Game's constructor; poll slower if it is late (or absent).
                    Thread.Sleep(waiting.Elapsed.TotalSeconds < 30 ? 50 : 500);
                    continue;
                }
                if (!attached)
                {
                    attached = true;
                    lastButtons = -1; // push the whole state once
                    Console.Error.WriteLine("VirtualPad: virtual pad attached to " + VirtualGamePad.SdlPath + ", fed from the keyboard");
                }
                Feed(ref lastButtons, lastAxes);
                Thread.Sleep(10);
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("VirtualPad: keyboard feed stopped: " + e);
        }
    }

    /// <summary>Reads SDL's keyboard state and sends what changed to the pad (applied at SDL's next event pump).</summary>
    static unsafe void Feed(ref int lastButtons, float[] lastAxes)
    {
        byte* keys = VirtualGamePad.KeyboardState(out int count);
        if (keys == null)
            return;
        int buttons = 0;
        for (int i = 0; i < ButtonKeys.GetLength(0); i++)
        {
            if (Down(keys, count, ButtonKeys[i, 0]))
                buttons |= 1 << ButtonKeys[i, 1];
        }
        Span<float> axes = stackalloc float[VirtualGamePad.AxisCount];
        Stick(keys, count, KeyA, KeyD, KeyW, KeyS, out axes[VirtualGamePad.LeftX], out axes[VirtualGamePad.LeftY]);
        Stick(keys, count, KeyLeft, KeyRight, KeyUp, KeyDown, out axes[VirtualGamePad.RightX], out axes[VirtualGamePad.RightY]);
        axes[VirtualGamePad.TriggerLeft] = Down(keys, count, KeyLShift) ? 1f : 0f;
        axes[VirtualGamePad.TriggerRight] = Down(keys, count, KeySpace) ? 1f : 0f;

        bool all = lastButtons < 0;
        for (int b = 0; b < VirtualGamePad.ButtonCount; b++)
        {
            bool pressed = (buttons & (1 << b)) != 0;
            if (all || pressed != ((lastButtons & (1 << b)) != 0))
                VirtualGamePad.SetButtonRaw(b, pressed);
        }
        for (int a = 0; a < VirtualGamePad.AxisCount; a++)
        {
            if (all || axes[a] != lastAxes[a])
                VirtualGamePad.SetAxisRaw(a, axes[a]);
            lastAxes[a] = axes[a];
        }
        lastButtons = buttons;
    }

    /// <summary>Stick from four keys, in SDL's sense (Y grows downwards).</summary>
    static unsafe void Stick(byte* keys, int count, int left, int right, int up, int down, out float x, out float y)
    {
        x = (Down(keys, count, right) ? 1f : 0f) - (Down(keys, count, left) ? 1f : 0f);
        y = (Down(keys, count, down) ? 1f : 0f) - (Down(keys, count, up) ? 1f : 0f);
        if (x != 0f && y != 0f)
        {
            x *= 0.70710677f;
            y *= 0.70710677f;
        }
    }

    static unsafe bool Down(byte* keys, int count, int scancode) => scancode < count && keys[scancode] != 0;
}
