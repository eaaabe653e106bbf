// Stand-in for Managed DirectX's DirectInput, a Windows device API that can't run here, holding
// only what DirectXUtl and EneCon call. The keyboard is the keys typed into the form handed to
// SetCooperativeLevel; each file in the folder that the environment variable DIRECTINPUT_JOYSTICKS
// names is a game controller, and holds the numbers of its buttons held, separated by white space.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
	public class DirectXException : Exception
	{
	}
}

namespace Microsoft.DirectX.DirectInput
{
	public enum DeviceClass { GameControl }
	public enum EnumDevicesFlags { AttachedOnly }
	[Flags]
	public enum CooperativeLevelFlags { Background = 1, NonExclusive = 2 }

	// The values are those of System.Windows.Forms.Keys, so a typed key maps by a cast.
	public enum Key
	{
		Return = 13, Escape = 27, Space = 32, LeftArrow = 37, UpArrow, RightArrow, DownArrow,
		D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
		A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class SystemGuid
	{
		public static readonly Guid Keyboard = Guid.NewGuid();
	}

	public class DeviceInstance
	{
		public Guid InstanceGuid { get; internal set; }
	}

	public static class Manager
	{
		internal static Dictionary<Guid, string> joystickFiles = new Dictionary<Guid, string>();

		public static List<DeviceInstance> GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
		{
			List<DeviceInstance> devices = new List<DeviceInstance>();
			string folder = Environment.GetEnvironmentVariable("DIRECTINPUT_JOYSTICKS");
			if (string.IsNullOrEmpty(folder)) return devices;
			foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
			{
				DeviceInstance dev = new DeviceInstance { InstanceGuid = Guid.NewGuid() };
				joystickFiles[dev.InstanceGuid] = file;
				devices.Add(dev);
			}
			return devices;
		}
	}

	public class JoystickState
	{
		byte[] buttons = new byte[128];

		internal JoystickState(string held)
		{
			foreach (string n in held.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
			{
				buttons[int.Parse(n)] = 0x80;
			}
		}
		public byte[] GetButtons() { return buttons; }
		public int[] GetPointOfView() { return new int[] { -1, -1, -1, -1 }; }
	}

	public class KeyboardState
	{
		HashSet<Key> held;

		internal KeyboardState(IEnumerable<Key> keys) { held = new HashSet<Key>(keys); }
		public bool this[Key key] { get { return held.Contains(key); } }
	}

	public class Device
	{
		string file; // the controller's file; null for the keyboard
		bool acquired;
		HashSet<Key> held = new HashSet<Key>();

		public Device(Guid guid)
		{
			if (guid != SystemGuid.Keyboard) file = Manager.joystickFiles[guid];
		}
		public void SetCooperativeLevel(Form form, CooperativeLevelFlags flags)
		{
			if (file != null) return;
			form.KeyPreview = true;
			form.KeyDown += (sender, e) => held.Add((Key)e.KeyCode);
			form.KeyUp += (sender, e) => held.Remove((Key)e.KeyCode);
		}
		public void Acquire()
		{
			if (file != null && !File.Exists(file)) throw new DirectXException();
			acquired = true;
		}
		public void Poll()
		{
			// A controller whose file is gone is lost until it is acquired again.
			acquired = acquired && File.Exists(file);
			if (!acquired) throw new DirectXException();
			CurrentJoystickState = new JoystickState(File.ReadAllText(file));
		}
		public JoystickState CurrentJoystickState { get; private set; }
		public Key[] GetPressedKeys()
		{
			if (!acquired) throw new DirectXException();
			return held.ToArray();
		}
		public KeyboardState GetCurrentKeyboardState() { return new KeyboardState(held); }
	}
}
