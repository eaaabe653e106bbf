/*
 * Tests the DirectXUtl input wrapper with controllers given as files in a temporary folder, one
 * per controller, whose text lists the held button numbers, and with keys fed to a form through
 * its protected key handlers. Parallel runs are disabled because the folder is passed through a
 * process-wide environment variable, so concurrent tests would overwrite each other's.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EneCon.Tests
{
	public class DirectInputTests
	{
		// One controller file for each string, holding those buttons.
		internal static string Controllers(params string[] held)
		{
			// A fresh folder per call keeps files from an earlier test out of the controller list.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			for (int i = 0; i < held.Length; i++) {
				File.WriteAllText(Path.Combine(folder, i.ToString()), held[i]);
			}
			// Manager.GetDevices reads this variable, so it must be set before the controllers are
			// listed.
			Environment.SetEnvironmentVariable("DIRECTINPUT_JOYSTICKS", folder);
			return folder;
		}

		internal static void Type(Form form, Keys key, bool down)
		{
			// The handlers are protected, so reflection is used; raising them fires the KeyDown
			// and KeyUp handlers attached to the form.
			typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { new KeyEventArgs(key) });
		}

		[Fact]
		public void ControllersGiveTheirHeldAndJustPressedButtons()
		{
			// Controller 0 holds nothing and controller 1 holds buttons 3 and 1.
			string folder = Controllers("", "3 1");
			DirectXUtl.DirectInput input = new DirectXUtl.DirectInput();
			using (Form form = new Form()) {
				input.initializeJoystick(form);
				Assert.Equal(2, input.joystickData.Count);
				input.poll();
				// On the first poll, buttons already held count as just pressed.
				Assert.True(input.joystickData[1].getTrigButton(3));
				Assert.True(input.getTrigButton(1, 1));
				input.poll();
				DirectXUtl.DirectInput.JoystickData pad = input.joystickData[0];
				int n;
				Assert.True(input.joystickData[1].getPressButton(3));
				Assert.True(input.joystickData[1].getAllPressButton(out n));
				// The file lists 3 before 1, yet the lowest held number, 1, is expected.
				Assert.Equal(1, n);
				Assert.False(pad.getAllPressButton(out n));
				// With nothing held, -1 is expected.
				Assert.Equal(-1, n);

				File.WriteAllText(Path.Combine(folder, "0"), "2");
				input.poll();
				Assert.True(pad.getTrigButton(2));
				Assert.True(input.getTrigButton(0, 2));
				input.poll();
				Assert.True(pad.getPressButton(2));
				// A second poll with the same file keeps the button held but no longer just
				// pressed.
				Assert.False(pad.getTrigButton(2));
				Assert.False(input.getTrigButton(0, 2));

				File.WriteAllText(Path.Combine(folder, "0"), "");
				int jsnum, btnum;
				Assert.True(input.getAllJoystickPressButton(out jsnum, out btnum));
				// With controller 0 cleared, controller 1 and its lowest held button are expected.
				Assert.Equal(1, jsnum);
				Assert.Equal(1, btnum);
			}
		}

		[Fact]
		public void ALostControllerKeepsItsButtonsUntilItsFileIsBack()
		{
			string file = Path.Combine(Controllers("1"), "0");
			DirectXUtl.DirectInput input = new DirectXUtl.DirectInput();
			using (Form form = new Form()) {
				input.initializeJoystick(form);
				input.poll();
				File.Delete(file);
				// With the file gone the controller is lost, but its last buttons stay held and
				// nothing counts as newly pressed.
				input.poll();
				Assert.True(input.joystickData[0].getPressButton(1));
				Assert.False(input.getTrigButton(0, 1));

				File.WriteAllText(file, "2");
				// Once the file is back, the next poll reads it afresh: 1 released, 2 just
				// pressed.
				input.poll();
				Assert.False(input.joystickData[0].getPressButton(1));
				Assert.True(input.getTrigButton(0, 2));
			}
		}

		[Fact]
		public void KeysTypedIntoTheFormAreHeldUntilReleased()
		{
			DirectXUtl.DirectInput input = new DirectXUtl.DirectInput();
			using (Form form = new Form()) {
				input.initializeKeyboard(form);
				input.poll();
				Key key;
				Assert.False(input.getAllKeys(out key));

				Type(form, Keys.A, true);
				input.poll();
				Assert.Equal(new[] { Key.A }, input.keys);
				Assert.True(input.keyState[Key.A]);
				Assert.True(input.getAllKeys(out key));
				Assert.Equal(Key.A, key);
				Assert.True(input.getTrigKeys(Key.A));
				// Reading the trigger consumes it, so a second read within the same poll is false.
				Assert.False(input.getTrigKeys(Key.A));
				input.poll();
				// A key still held is not triggered again on the next poll.
				Assert.False(input.getTrigKeys(Key.A));

				Type(form, Keys.A, false);
				input.poll();
				Assert.False(input.keyState[Key.A]);
				Type(form, Keys.A, true);
				input.poll();
				// Releasing and pressing again triggers anew.
				Assert.True(input.getTrigKeys(Key.A));
			}
		}
	}
}
