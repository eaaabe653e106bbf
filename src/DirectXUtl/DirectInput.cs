/*
 * Wraps DirectInput joysticks and the keyboard so a game loop can read held buttons and keys and
 * detect presses that have just begun. Callers create the object, call initializeJoystick and/or
 * initializeKeyboard with a form, then call poll once per frame before any query. Each joystick
 * keeps the previous poll's button array to compare against. The keyboard side instead keeps a
 * list of keys already reported, which poll prunes as they are released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;


namespace DirectXUtl
{
    public class DirectInput
    {
        public class JoystickData
        {
            public Device joystick;
            public JoystickState state;
            public Byte[] buttons;
            public Byte[] trigButtons;
            public int[] pov;
            public JoystickData() { }
            public JoystickData(Device js)
            {
                joystick = js;
            }
            public void poll()
            {
                if (joystick != null)
                {
                    // Saves the previous poll's array before it is replaced, so getTrigButton can
                    // compare the two.
                    trigButtons = buttons;
                    try
                    {
                        joystick.Poll();
                        state = joystick.CurrentJoystickState;
                        buttons = state.GetButtons();
                        pov = state.GetPointOfView();
                    }
                    catch (DirectXException)
                    {
                        // If reading fails, the device is acquired again and read once more; if
                        // that also fails, state, buttons and pov keep their earlier values.
                        try
                        {
                            joystick.Acquire();
                            joystick.Poll();
                            state = joystick.CurrentJoystickState;
                            buttons = state.GetButtons();
                            pov = state.GetPointOfView();
                        }
                        catch (DirectXException) { }
                    }
                }
            }
            /// <summary>
            /// buttons is null until a poll succeeds, and n must be within its length.
            /// </summary>
            public bool getPressButton(int n)
            {
                if (buttons[n] > 0) return true;
                else return false;
            }
            /// <summary>
            /// Gives the lowest pressed index: buttons {0,0,128,128} yields n = 2; with nothing
            /// pressed n is -1.
            /// </summary>
            public bool getAllPressButton(out int n)
            {
                int i = 0;
                foreach(int but in buttons)
                {
                    if (but > 0)
                    {
                        n = i;
                        return true;
                    }
                    i++;
                }
                n = -1;
                return false;
            }
            public bool getTrigButton(int n)
            {
                // True only on the poll where the button went from 0 to pressed; on the first poll
                // there is no last state yet, so a held button counts as just pressed.
                if (buttons[n] > 0 && (trigButtons == null || trigButtons[n] == 0)) return true;
                else return false;
            }
        }
        public List<JoystickData> joystickData;
        Device keyboard;
        public Key[] keys;
        public KeyboardState keyState;
        /// <summary>
        /// Keys already reported by getTrigKeys that were still held at the last poll.
        /// </summary>
        public List<Key> trigKeys;
        
        public DirectInput()
        {
            trigKeys = new List<Key>();
            joystickData = new List<JoystickData>();
        }
        public void initializeJoystick(Form form)
        {
            foreach (DeviceInstance dev in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
            {
                // One entry per attached game controller, in enumeration order; that order defines
                // the jsnum indices used below.
                joystickData.Add(new JoystickData(new Device(dev.InstanceGuid)));
            }
            foreach (JoystickData js in joystickData)
            {
                js.joystick.SetCooperativeLevel(form, CooperativeLevelFlags.Background | CooperativeLevelFlags.NonExclusive);
                js.joystick.Acquire();
            }
        }
        public void initializeKeyboard(Form form)
        {
            // Unlike the joysticks, the keyboard is not acquired here; Acquire is only called in
            // poll's failure path.
            keyboard = new Device(SystemGuid.Keyboard);
            keyboard.SetCooperativeLevel(form, CooperativeLevelFlags.Background | CooperativeLevelFlags.NonExclusive);
        }
        public void poll()
        {
            foreach (JoystickData js in joystickData)
            {
                js.poll();
            }
            if (keyboard != null)
            {
                try
                {
                    keys = keyboard.GetPressedKeys();
                    keyState = keyboard.GetCurrentKeyboardState();
                }
                catch (DirectXException)
                {
                    try
                    {
                        keyboard.Acquire();
                        keys = keyboard.GetPressedKeys();
                        keyState = keyboard.GetCurrentKeyboardState();
                    }
                    catch (DirectXException) { }
                }
                // Keeps only reported keys that are still held, so a released key drops out and
                // getTrigKeys can report its next press.
                List<Key> tk = new List<Key>();
                foreach (Key k in trigKeys)
                {
                    if (keyState[k]) tk.Add(k);
                }
                trigKeys = tk;
            }
        }
        public bool getTrigButton(int jsnum, int btnum)
        {
            // An index past the end of the list returns false rather than throwing.
            if (joystickData.Count > jsnum && joystickData[jsnum].getTrigButton(btnum)) return true;
            else return false;
        }
        public bool getAllJoystickPressButton(out int jsnum, out int btnum)
        {
            int n = 0;
            foreach (JoystickData js in joystickData)
            {
                // Polling here also overwrites trigButtons, so calling this in the same frame
                // changes what getTrigButton compares against.
                js.poll();
                if (js.getAllPressButton(out btnum))
                {
                    jsnum = n;
                    return true;
                }
                n++;
            }
            jsnum = -1;
            btnum = -1;
            return false;
        }
        /// <summary>
        /// The first call after a press adds the key and returns true; later calls return false
        /// until poll sees the key released. keyState must already be set by a poll.
        /// </summary>
        public bool getTrigKeys(Key k)
        {
            if (keyState[k] && !trigKeys.Contains(k))
            {
                trigKeys.Add(k);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the first key from the last poll whose value is above zero; with none, key stays
        /// Escape and the result is false.
        /// </summary>
        public bool getAllKeys(out Key key)
        {
            key = Key.Escape;
            foreach (Key k in keys)
            {
                if (k > 0)
                {
                    key = k;
                    return true;
                }
            }
            return false;
        }
    }
}
