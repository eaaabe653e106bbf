/*
 * Runs Form1 both through the program's entry point and directly, reading the rows of its list,
 * the form's first control, to check bindings and held counts. Controllers come from
 * DirectInputTests.Controllers.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EneCon.Tests
{
	public class Form1Tests
	{
		static ListView Rows(Form form)
		{
			return (ListView)form.Controls[0];
		}

		[Fact]
		public void TheProgramCountsAHeldButtonUntilItsWindowCloses()
		{
			DirectInputTests.Controllers("0");
			string state = null;
			int timerTicks = 0;
			// The timer ticks on the message loop the entry point runs; after five ticks it reads
			// row 1's state and closes the form, so the entry point returns.
			using (Timer timer = new Timer { Interval = 100 }) {
				timer.Tick += (sender, e) => {
					// The first tick can come before the program's first tick, while it starts.
					if (++timerTicks < 5) return;
					Form form = Application.OpenForms[0];
					state = Rows(form).Items[0].SubItems[3].Text;
					form.Close();
				};
				timer.Start();
				typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
			}
			// Row 1 starts bound to button 0, which controller 0 holds, so a count above 1 shows
			// the program ticked repeatedly.
			Assert.True(int.Parse(state) > 1, state);
		}

		[Fact]
		public void ASelectedRowTakesTheKeyOrButtonPressedAndCountsItsState()
		{
			string folder = DirectInputTests.Controllers("");
			using (Form1 form = new Form1()) {
				ListView rows = Rows(form);
				rows.Items[1].Selected = true;
				DirectInputTests.Type(form, Keys.Z, true);
				form.Ticker();
				Assert.Equal("Z", rows.Items[1].SubItems[2].Text);
				Assert.False(rows.Items[1].Selected);
				form.Ticker();
				// The tick that bound Z already counted it once, so the second tick gives 2.
				Assert.Equal("2", rows.Items[1].SubItems[3].Text);
				DirectInputTests.Type(form, Keys.Z, false);
				form.Ticker();
				Assert.Equal("0", rows.Items[1].SubItems[3].Text);

				rows.Items[2].Selected = true;
				File.WriteAllText(Path.Combine(folder, "0"), "7");
				form.Ticker();
				// Controller 0 pressing button 7 binds row 3 to button 7.
				Assert.Equal("7", rows.Items[2].SubItems[1].Text);
			}
		}

		[Fact]
		public void WithNoControllerAndNoKeyEveryStateStaysZero()
		{
			// Clearing the variable leaves no controllers.
			Environment.SetEnvironmentVariable("DIRECTINPUT_JOYSTICKS", null);
			using (Form1 form = new Form1()) {
				form.Ticker();
				form.Ticker();
				foreach (ListViewItem row in Rows(form).Items) {
					Assert.Equal("0", row.SubItems[3].Text);
				}
			}
		}
	}
}
