/*
 * Shows the main form and drives it with a polling loop that calls Ticker every r_Interval
 * milliseconds, pumping window messages until the form closes.
 */
using System;
using System.Windows.Forms;

using System.Diagnostics;
using System.Threading;

namespace EneCon
{
	static class Program
	{
		
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			
			using (Form1 form1 = new Form1()) {
				form1.Show();
				// Ticks per millisecond; a 10,000,000 Hz frequency gives 10,000.
				long milliFreq = Stopwatch.Frequency / 1000L;
				long nowtime = Stopwatch.GetTimestamp();
				long endtime = nowtime + milliFreq * form1.r_Interval;
				while (form1.Created) {
					nowtime = Stopwatch.GetTimestamp();
					if (nowtime >= endtime) {
						// Rescheduling from the current time means a late tick causes no burst of
						// catch-up calls.
						endtime = nowtime + milliFreq * form1.r_Interval;
						form1.Ticker();
					}
					Thread.Sleep(1);
					Application.DoEvents();
				}
			}
		}
	}

	public struct PlayButtonData{
		public int state;
		public int ButtonNum;
		public Microsoft.DirectX.DirectInput.Key key;
	}
}
