/*
 * Maps four play buttons, each to a controller button number and a keyboard key, and lists each
 * one's binding and how many ticks in a row it has been held. Ticker polls input once, then
 * updates every row, and selecting a row rebinds it to the next button or key pressed.
 */
using System;
using System.Windows.Forms;

using Microsoft.DirectX.DirectInput;

namespace EneCon
{
	public partial class Form1 : Form
	{
		public int r_Interval = 16;
		DirectXUtl.DirectInput input = new DirectXUtl.DirectInput();
		PlayButtonData[] playButtons = new PlayButtonData[4];

		public Form1()
		{
			InitializeComponent();
			input.initializeJoystick(this);
			input.initializeKeyboard(this);
			for (int i = 0; i < playButtons.Length; i++) {
				playButtons[i].ButtonNum = i;
				listView1.Items.Add(new ListViewItem(new string[] { (i + 1).ToString(), "", "", "" }));
			}
		}

		private void Form1_KeyDown(object sender, KeyEventArgs e)
		{
			// 打ったキーで一覧の選択行が動かないようにする
			e.SuppressKeyPress = true;
		}

		public void Ticker()
		{
			input.poll();
			for (int i = 0; i < playButtons.Length; i++) {
				ListViewItem item = listView1.Items[i];
				if (item.Selected) {
					// 選択中の行には最初に押されたボタンかキーを割り当てる
					int jsnum, btnum;
					Key key;
					// Controller buttons are checked before keys, so a button wins if both are
					// down in one tick; the controller number is dropped.
					if (input.getAllJoystickPressButton(out jsnum, out btnum)) {
						playButtons[i].ButtonNum = btnum;
						item.Selected = false;
					} else if (input.getAllKeys(out key)) {
						playButtons[i].key = key;
						item.Selected = false;
					}
				}
				bool pressed = input.keyState[playButtons[i].key];
				foreach (DirectXUtl.DirectInput.JoystickData js in input.joystickData) {
					pressed |= js.getPressButton(playButtons[i].ButtonNum);
				}
				// Counts consecutive held ticks: held for three ticks gives 1, 2, 3, and a release
				// gives 0.
				playButtons[i].state = pressed ? playButtons[i].state + 1 : 0;
				item.SubItems[1].Text = playButtons[i].ButtonNum.ToString();
				item.SubItems[2].Text = playButtons[i].key.ToString();
				item.SubItems[3].Text = playButtons[i].state.ToString();
			}
		}
	}
}
