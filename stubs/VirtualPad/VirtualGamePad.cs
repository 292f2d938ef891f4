// Stand-in for the Xbox 360 gamepad (a device these machines lack), made for this project.
// It plugs a virtual game controller into the SDL2 library that MonoGame has already loaded,
// so that MonoGame's own GamePad.GetState(PlayerIndex.One) reads it as a connected pad.
// Used in-process by tests (this class) and from outside through a startup hook (StartupHook.cs).
//
// In a test (no hook):
//   using var game = new Game1();            // the constructor starts SDL
//   Assert.True(VirtualGamePad.Attach(), VirtualGamePad.LastError);
//   VirtualGamePad.SetButton(Buttons.Start, true);
//   VirtualGamePad.SetLeftStick(new Vector2(0f, 1f));   // stick up
//   ... run frames: the pad shows as connected from the first frame MonoGame pumps SDL events ...
//   VirtualGamePad.Release();

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace VirtualPad
{
    /// <summary>
    /// A virtual Xbox 360 pad that MonoGame's <c>GamePad.GetState</c> reports as connected
    /// (as PlayerIndex.One when no other pad is plugged in). Values use XNA conventions:
    /// sticks -1..1 with Y up positive, triggers 0..1; GamePad.GetState then applies its dead zone
    /// as for a real pad (GamePadDeadZone.None returns the values set). The setters take effect at
    /// once (they run SDL_JoystickUpdate), so the next GetState sees them, also under RunOneFrame;
    /// they throw InvalidOperationException when the pad is not attached. All members are thread-safe.
    /// Linux only: elsewhere <see cref="Attach"/> returns false.
    /// </summary>
    public static unsafe class VirtualGamePad
    {
        // SDL game-controller button order (SDL_GameControllerButton), which is also the order of
        // the virtual joystick's buttons unless SDL's mapping string says otherwise (see ReadMapping).
        internal const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Guide = 5, Start = 6, LeftStick = 7,
            RightStick = 8, LeftShoulder = 9, RightShoulder = 10, DPadUp = 11, DPadDown = 12,
            DPadLeft = 13, DPadRight = 14, ButtonCount = 15;
        // SDL_GameControllerAxis order. SDL's stick Y grows downwards; MonoGame flips it.
        internal const int LeftX = 0, LeftY = 1, RightX = 2, RightY = 3, TriggerLeft = 4, TriggerRight = 5, AxisCount = 6;

        static readonly string[] ButtonNames = { "a", "b", "x", "y", "back", "guide", "start", "leftstick",
            "rightstick", "leftshoulder", "rightshoulder", "dpup", "dpdown", "dpleft", "dpright" };
        static readonly string[] AxisNames = { "leftx", "lefty", "rightx", "righty", "lefttrigger", "righttrigger" };

        const uint SDL_INIT_GAMECONTROLLER = 0x2000;
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;

        static readonly object Gate = new object();
        static string _sdlPath;
        static IntPtr _sdl;
        static IntPtr _joystick;
        static int _instanceId = -1;
        // Where each controller button/axis sits on the virtual joystick, and the input range of each axis.
        static readonly int[] ButtonIndex = new int[ButtonCount];
        static readonly int[] AxisIndex = new int[AxisCount];
        static readonly int[] AxisInMin = new int[AxisCount], AxisInMax = new int[AxisCount];

        static delegate* unmanaged<uint, uint> SDL_WasInit;
        static delegate* unmanaged<byte*> SDL_GetError;
        static delegate* unmanaged<void*, void> SDL_free;
        static delegate* unmanaged<int, int, int, int, int> SDL_JoystickAttachVirtual;
        static delegate* unmanaged<int, int> SDL_JoystickDetachVirtual;
        static delegate* unmanaged<int> SDL_NumJoysticks;
        static delegate* unmanaged<int, int> SDL_JoystickGetDeviceInstanceID;
        static delegate* unmanaged<int, IntPtr> SDL_JoystickOpen;
        static delegate* unmanaged<IntPtr, void> SDL_JoystickClose;
        static delegate* unmanaged<IntPtr, int> SDL_JoystickInstanceID;
        static delegate* unmanaged<int, IntPtr> SDL_JoystickFromInstanceID;
        static delegate* unmanaged<IntPtr, int, short, int> SDL_JoystickSetVirtualAxis;
        static delegate* unmanaged<IntPtr, int, byte, int> SDL_JoystickSetVirtualButton;
        static delegate* unmanaged<void> SDL_JoystickUpdate;
        static delegate* unmanaged<int, byte*> SDL_GameControllerMappingForDeviceIndex;
        static delegate* unmanaged<int*, byte*> SDL_GetKeyboardState;

        /// <summary>Why the last <see cref="Attach"/> failed, or null.</summary>
        public static string LastError { get; private set; }

        /// <summary>True while the virtual controller exists in the running SDL.</summary>
        public static bool IsAttached { get { lock (Gate) return Alive(); } }

        /// <summary>
        /// Creates the virtual controller, once SDL's game-controller subsystem is running (that is,
        /// after the Game's constructor). Idempotent: true while the controller exists; false (see
        /// <see cref="LastError"/>) when SDL is not loaded or not initialised yet. It does not wait.
        /// MonoGame adds the pad when its event loop next runs: in Game.Run from the next frame on;
        /// with Game.RunOneFrame only if Attach came before the first RunOneFrame, the one call that
        /// pumps SDL events (so with RunOneFrame, a later Detach or re-Attach is never seen by MonoGame).
        /// After SDL_Quit (Game.Dispose) the controller is gone and Attach makes a new one for the next Game.
        /// </summary>
        public static bool Attach()
        {
            lock (Gate)
            {
                if (Alive())
                    return true;
                _joystick = IntPtr.Zero;
                _instanceId = -1;
                if (!BindSdl())
                    return false;
                if (SDL_WasInit(SDL_INIT_GAMECONTROLLER) == 0)
                    return Fail("SDL's game-controller subsystem is not initialised yet");
                // The last argument gives the joystick no hat, so the D-pad is four plain buttons
                // (11 to 14), whereas SDL maps a real Xbox 360 pad's D-pad to a hat.
                int device = SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, AxisCount, ButtonCount, 0);
                if (device < 0)
                    return Fail("SDL_JoystickAttachVirtual failed: " + SdlError());
                IntPtr joystick = SDL_JoystickOpen(device);
                if (joystick == IntPtr.Zero)
                {
                    string error = SdlError();
                    SDL_JoystickDetachVirtual(device);
                    return Fail("SDL_JoystickOpen failed: " + error);
                }
                ReadMapping(device);
                _joystick = joystick;
                _instanceId = SDL_JoystickInstanceID(joystick);
                LastError = null;
                RestUnlocked();
                return true;
            }
        }

        /// <summary>Unplugs the virtual controller (MonoGame sees it disconnect). No-op if absent.</summary>
        public static void Detach()
        {
            lock (Gate)
            {
                if (!Alive())
                    return;
                for (int i = 0, n = SDL_NumJoysticks(); i < n; i++)
                {
                    if (SDL_JoystickGetDeviceInstanceID(i) == _instanceId)
                    {
                        SDL_JoystickDetachVirtual(i);
                        break;
                    }
                }
                SDL_JoystickClose(_joystick);
                _joystick = IntPtr.Zero;
                _instanceId = -1;
            }
        }

        /// <summary>
        /// Presses or releases buttons (flags may be combined): A, B, X, Y, Back, Start, BigButton,
        /// LeftStick, RightStick, LeftShoulder, RightShoulder, DPad*; LeftTrigger/RightTrigger pull
        /// that trigger fully or release it. The thumbstick-direction flags are not buttons: use the sticks.
        /// </summary>
        public static void SetButton(Buttons buttons, bool pressed)
        {
            const Buttons stickDirections = Buttons.LeftThumbstickLeft | Buttons.LeftThumbstickRight |
                Buttons.LeftThumbstickUp | Buttons.LeftThumbstickDown | Buttons.RightThumbstickLeft |
                Buttons.RightThumbstickRight | Buttons.RightThumbstickUp | Buttons.RightThumbstickDown;
            if ((buttons & stickDirections) != 0)
                throw new ArgumentException("thumbstick directions are set with SetLeftStick/SetRightStick", nameof(buttons));
            lock (Gate)
            {
                RequireAttached();
                SetFlag(buttons, Buttons.A, A, pressed);
                SetFlag(buttons, Buttons.B, B, pressed);
                SetFlag(buttons, Buttons.X, X, pressed);
                SetFlag(buttons, Buttons.Y, Y, pressed);
                SetFlag(buttons, Buttons.Back, Back, pressed);
                SetFlag(buttons, Buttons.BigButton, Guide, pressed);
                SetFlag(buttons, Buttons.Start, Start, pressed);
                SetFlag(buttons, Buttons.LeftStick, LeftStick, pressed);
                SetFlag(buttons, Buttons.RightStick, RightStick, pressed);
                SetFlag(buttons, Buttons.LeftShoulder, LeftShoulder, pressed);
                SetFlag(buttons, Buttons.RightShoulder, RightShoulder, pressed);
                SetFlag(buttons, Buttons.DPadUp, DPadUp, pressed);
                SetFlag(buttons, Buttons.DPadDown, DPadDown, pressed);
                SetFlag(buttons, Buttons.DPadLeft, DPadLeft, pressed);
                SetFlag(buttons, Buttons.DPadRight, DPadRight, pressed);
                if ((buttons & Buttons.LeftTrigger) != 0)
                    SetAxisUnlocked(TriggerLeft, pressed ? 1f : 0f);
                if ((buttons & Buttons.RightTrigger) != 0)
                    SetAxisUnlocked(TriggerRight, pressed ? 1f : 0f);
                SDL_JoystickUpdate();
            }
        }

        /// <summary>Left stick position, each axis -1..1, Y up positive (as GamePadDeadZone.None reads it).</summary>
        public static void SetLeftStick(Vector2 position) => SetStick(LeftX, LeftY, position);

        /// <summary>Right stick position, each axis -1..1, Y up positive (as GamePadDeadZone.None reads it).</summary>
        public static void SetRightStick(Vector2 position) => SetStick(RightX, RightY, position);

        /// <summary>Trigger pulls, 0 (rest) .. 1 (fully pulled).</summary>
        public static void SetTriggers(float left, float right)
        {
            lock (Gate)
            {
                RequireAttached();
                SetAxisUnlocked(TriggerLeft, left);
                SetAxisUnlocked(TriggerRight, right);
                SDL_JoystickUpdate();
            }
        }

        /// <summary>Everything back to rest: buttons up, sticks centred, triggers released. No-op if absent.</summary>
        public static void Release()
        {
            lock (Gate)
            {
                if (Alive())
                    RestUnlocked();
            }
        }

        static void SetStick(int xAxis, int yAxis, Vector2 position)
        {
            lock (Gate)
            {
                RequireAttached();
                SetAxisUnlocked(xAxis, position.X);
                SetAxisUnlocked(yAxis, -position.Y);
                SDL_JoystickUpdate();
            }
        }

        static void SetFlag(Buttons buttons, Buttons flag, int button, bool pressed)
        {
            if ((buttons & flag) != 0)
                SetButtonUnlocked(button, pressed);
        }

        static void RestUnlocked()
        {
            for (int i = 0; i < ButtonCount; i++)
                SetButtonUnlocked(i, false);
            for (int i = 0; i < AxisCount; i++)
                SetAxisUnlocked(i, 0f);
            SDL_JoystickUpdate();
        }

        static void RequireAttached()
        {
            if (!Alive())
                throw new InvalidOperationException("the virtual gamepad is not attached: call VirtualGamePad.Attach() after the Game's constructor");
        }

        // ---- shared with the startup hook (no MonoGame types below this line) ----

        /// <summary>True if the controller we made still exists (SDL may have been shut down since).</summary>
        static bool Alive()
        {
            return _joystick != IntPtr.Zero && SDL_WasInit(SDL_INIT_GAMECONTROLLER) != 0
                && SDL_JoystickFromInstanceID(_instanceId) == _joystick;
        }

        /// <summary>Sets controller button <paramref name="button"/> (SDL order); takes effect at SDL's next event pump.</summary>
        internal static void SetButtonRaw(int button, bool pressed)
        {
            lock (Gate)
                if (Alive())
                    SetButtonUnlocked(button, pressed);
        }

        /// <summary>Sets controller axis <paramref name="axis"/> in SDL's sense (sticks -1..1 with Y down, triggers 0..1).</summary>
        internal static void SetAxisRaw(int axis, float value)
        {
            lock (Gate)
                if (Alive())
                    SetAxisUnlocked(axis, value);
        }

        /// <summary>SDL's keyboard state (1 = down), indexed by SDL scancode; null before SDL is bound.</summary>
        internal static byte* KeyboardState(out int count)
        {
            count = 0;
            lock (Gate)
            {
                if (_sdl == IntPtr.Zero)
                    return null;
                int n;
                byte* keys = SDL_GetKeyboardState(&n);
                count = n;
                return keys;
            }
        }

        internal static string SdlPath => _sdlPath;

        static void SetButtonUnlocked(int button, bool pressed)
        {
            SDL_JoystickSetVirtualButton(_joystick, ButtonIndex[button], pressed ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// Writes the raw joystick value that SDL's game-controller layer turns into the wanted value,
        /// which MonoGame then divides by 32768 (negative) or 32767 (positive).
        /// </summary>
        static void SetAxisUnlocked(int axis, float value)
        {
            bool trigger = axis == TriggerLeft || axis == TriggerRight;
            if (float.IsNaN(value))
                value = 0f;
            value = Math.Clamp(value, trigger ? 0f : -1f, 1f);
            double wanted = value < 0 ? value * 32768.0 : value * 32767.0;
            double outMin = trigger ? 0 : -32768, outMax = 32767;
            double t = (wanted - outMin) / (outMax - outMin);
            double raw = AxisInMin[axis] + t * (AxisInMax[axis] - AxisInMin[axis]);
            short v = (short)Math.Clamp(Math.Round(raw, MidpointRounding.AwayFromZero), short.MinValue, short.MaxValue);
            SDL_JoystickSetVirtualAxis(_joystick, AxisIndex[axis], v);
        }

        /// <summary>
        /// Reads SDL's mapping of the virtual controller (e.g. "a:b0,...,lefttrigger:a4") to learn which
        /// joystick button/axis each controller element uses and the input range of each axis
        /// ("aN" full range, "+aN"/"-aN" half, "~" inverted). Falls back to SDL's documented order.
        /// </summary>
        static void ReadMapping(int device)
        {
            for (int i = 0; i < ButtonCount; i++)
                ButtonIndex[i] = i;
            for (int i = 0; i < AxisCount; i++)
            {
                AxisIndex[i] = i;
                AxisInMin[i] = -32768;
                AxisInMax[i] = 32767;
            }
            if (SDL_GameControllerMappingForDeviceIndex == null)
                return;
            byte* text = SDL_GameControllerMappingForDeviceIndex(device);
            if (text == null)
                return;
            string mapping = Marshal.PtrToStringUTF8((IntPtr)text);
            SDL_free(text);
            var bindings = new Dictionary<string, string>();
            foreach (string part in mapping.Split(','))
            {
                int colon = part.IndexOf(':');
                if (colon > 0)
                    bindings[part.Substring(0, colon)] = part.Substring(colon + 1);
            }
            for (int i = 0; i < ButtonCount; i++)
            {
                if (bindings.TryGetValue(ButtonNames[i], out string b) && b.Length > 1 && b[0] == 'b'
                    && int.TryParse(b.Substring(1), out int index))
                    ButtonIndex[i] = index;
            }
            for (int i = 0; i < AxisCount; i++)
            {
                if (!bindings.TryGetValue(AxisNames[i], out string a))
                    continue;
                int min = -32768, max = 32767;
                if (a.StartsWith("+")) { min = 0; a = a.Substring(1); }
                else if (a.StartsWith("-")) { min = 0; max = -32768; a = a.Substring(1); }
                bool inverted = a.EndsWith("~");
                if (inverted)
                    a = a.Substring(0, a.Length - 1);
                if (a.Length < 2 || a[0] != 'a' || !int.TryParse(a.Substring(1), out int index))
                    continue;
                AxisIndex[i] = index;
                AxisInMin[i] = inverted ? max : min;
                AxisInMax[i] = inverted ? min : max;
            }
        }

        /// <summary>
        /// Binds to the libSDL2 that is already mapped into this process (the copy MonoGame loaded),
        /// never loading one of our own: dlopen of a file that is already loaded returns that copy.
        /// </summary>
        static bool BindSdl()
        {
            if (_sdl != IntPtr.Zero)
                return true;
            if (!OperatingSystem.IsLinux())
                return Fail("only Linux is supported");
            string path = FindMappedSdl();
            if (path == null)
                return Fail("no libSDL2 is loaded in this process yet");
            IntPtr lib = NativeLibrary.Load(path);
            IntPtr Get(string name) => NativeLibrary.GetExport(lib, name);
            SDL_WasInit = (delegate* unmanaged<uint, uint>)Get("SDL_WasInit");
            SDL_GetError = (delegate* unmanaged<byte*>)Get("SDL_GetError");
            SDL_free = (delegate* unmanaged<void*, void>)Get("SDL_free");
            SDL_JoystickAttachVirtual = (delegate* unmanaged<int, int, int, int, int>)Get("SDL_JoystickAttachVirtual");
            SDL_JoystickDetachVirtual = (delegate* unmanaged<int, int>)Get("SDL_JoystickDetachVirtual");
            SDL_NumJoysticks = (delegate* unmanaged<int>)Get("SDL_NumJoysticks");
            SDL_JoystickGetDeviceInstanceID = (delegate* unmanaged<int, int>)Get("SDL_JoystickGetDeviceInstanceID");
            SDL_JoystickOpen = (delegate* unmanaged<int, IntPtr>)Get("SDL_JoystickOpen");
            SDL_JoystickClose = (delegate* unmanaged<IntPtr, void>)Get("SDL_JoystickClose");
            SDL_JoystickInstanceID = (delegate* unmanaged<IntPtr, int>)Get("SDL_JoystickInstanceID");
            SDL_JoystickFromInstanceID = (delegate* unmanaged<int, IntPtr>)Get("SDL_JoystickFromInstanceID");
            SDL_JoystickSetVirtualAxis = (delegate* unmanaged<IntPtr, int, short, int>)Get("SDL_JoystickSetVirtualAxis");
            SDL_JoystickSetVirtualButton = (delegate* unmanaged<IntPtr, int, byte, int>)Get("SDL_JoystickSetVirtualButton");
            SDL_JoystickUpdate = (delegate* unmanaged<void>)Get("SDL_JoystickUpdate");
            SDL_GetKeyboardState = (delegate* unmanaged<int*, byte*>)Get("SDL_GetKeyboardState");
            SDL_GameControllerMappingForDeviceIndex = NativeLibrary.TryGetExport(lib, "SDL_GameControllerMappingForDeviceIndex", out IntPtr m)
                ? (delegate* unmanaged<int, byte*>)m : null;
            _sdlPath = path;
            _sdl = lib;
            return true;
        }

        /// <summary>Path of the libSDL2 mapped into this process (from /proc/self/maps), or null.</summary>
        static string FindMappedSdl()
        {
            string[] lines;
            try { lines = File.ReadAllLines("/proc/self/maps"); }
            catch (IOException) { return null; }
            foreach (string line in lines)
            {
                int slash = line.IndexOf('/');
                if (slash < 0 || line.EndsWith(" (deleted)"))
                    continue;
                string path = line.Substring(slash);
                string name = Path.GetFileName(path);
                if (name.StartsWith("libSDL2-2.0.so", StringComparison.Ordinal) || name.StartsWith("libSDL2.so", StringComparison.Ordinal))
                    return path;
            }
            return null;
        }

        static string SdlError()
        {
            byte* e = SDL_GetError();
            return e == null ? "" : Marshal.PtrToStringUTF8((IntPtr)e);
        }

        static bool Fail(string why)
        {
            LastError = why;
            return false;
        }
    }
}
