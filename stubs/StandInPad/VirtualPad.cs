// The stand-in pad: an SDL virtual game controller that stands in for an Xbox 360 pad, which these machines lack.
// SDL maps it as a game controller by itself, so MonoGame's GamePad reads it as player one's pad.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace StandInPad
{
    public class VirtualPad : IDisposable
    {
        const string SDL = "libSDL2-2.0.so.0";
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern void SDL_JoystickUpdate();

        //SDL's game controller buttons and axes, in SDL's order
        public static readonly List<string> Buttons = new List<string> { "A", "B", "X", "Y", "Back", "Guide", "Start", "LeftStick", "RightStick", "LeftShoulder", "RightShoulder", "DPadUp", "DPadDown", "DPadLeft", "DPadRight" };
        public static readonly List<string> Axes = new List<string> { "LeftX", "LeftY", "RightX", "RightY", "LeftTrigger", "RightTrigger" };

        int Index;
        IntPtr Joystick;

        //call after the Game is constructed: SDL is initialised then
        public VirtualPad()
        {
            Index = SDL_JoystickAttachVirtual(1, Axes.Count, Buttons.Count, 0);
            if (Index < 0)
                throw new InvalidOperationException("SDL could not attach a virtual game controller");
            Joystick = SDL_JoystickOpen(Index);
        }

        //holds these buttons down, and the others up; axes as the pad reads them (y up, triggers 0..1)
        public void Set(ICollection<string> buttons, IDictionary<string, float> axes)
        {
            for (int b = 0; b < Buttons.Count; b++)
                SDL_JoystickSetVirtualButton(Joystick, b, (byte)(buttons.Contains(Buttons[b]) ? 1 : 0));
            for (int a = 0; a < Axes.Count; a++)
            {
                float value;
                axes.TryGetValue(Axes[a], out value);
                value = MathF.Max(-1, MathF.Min(1, value));
                if (Axes[a].EndsWith("Y"))
                    value = -value;//SDL's y points down
                if (Axes[a].EndsWith("Trigger"))
                    value = value * 2 - 1;//SDL maps a trigger from the axis' whole range
                SDL_JoystickSetVirtualAxis(Joystick, a, (short)MathF.Round(value * 32767.5f - 0.5f));
            }
            SDL_JoystickUpdate();
        }

        public void Dispose()
        {
            SDL_JoystickClose(Joystick);
            SDL_JoystickDetachVirtual(Index);
        }
    }
}
