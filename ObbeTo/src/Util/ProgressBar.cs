/*
 * Prints an animated console progress indicator on a System.Timers timer until Stop is called. The
 * constructor starts a stopwatch and the timer, then picks one of five endless frame generators
 * and its tick interval. Each tick advances the chosen generator by one frame and writes it.
 * Frames show elapsed wall time from the stopwatch, the fraction done from SimulationTime's start,
 * end and current time, or both. Four styles end frames with a carriage return to redraw one line;
 * Percents clears the console instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace ObbeTo.Util {
	public class ProgressBar {
		public enum Type : int { KuruKuru, Percents, Bar, Simple, KuruPer }

		private System.Timers.Timer timer;
		private Stopwatch sw;
		private IEnumerator<string> ani;

		public ProgressBar() : this(Type.KuruKuru) { }
		public ProgressBar(Type type) {
			sw = new Stopwatch();
			sw.Start();

			// Elapsed handlers run on thread-pool threads, so print can run while the simulation
			// thread is changing SimulationTime.
			timer = new Timer();
			timer.Elapsed += print;
			timer.Start();

			// Each style pairs with its own interval in milliseconds. For example, Bar redraws
			// every 50 ms and Simple once a second.
			switch (type) {
				case Type.KuruKuru:
					ani = KuruKuru();
					this.Interval = 200;
					break;

				case Type.KuruPer:
					ani = KuruPer();
					this.Interval = 100;
					break;

				case Type.Percents:
					ani = Percents();
					this.Interval = 500;
					break;

				case Type.Bar:
					ani = Bar();
					this.Interval = 50;
					break;

				case Type.Simple:
					ani = Simple();
					this.Interval = 1000;
					break;
			}
		}

		public double Interval {
			get { return timer.Interval; }
			set { timer.Interval = value; }
		}

		public void Stop() {
			timer.Stop();
			// One final frame after stopping shows the last percentage, and the blank lines move
			// later output below the indicator.
			print(null, null);
			Console.WriteLine();
			Console.WriteLine();
		}

		private void print(object sender, System.Timers.ElapsedEventArgs e) {
			// Every animation loops forever, so MoveNext always yields a new frame and Current is
			// never stale.
			// The lock keeps Stop's last print and a tick still running from advancing it together.
			lock (timer) {
				ani.MoveNext();
				Console.Write(ani.Current);
			}
		}

		private IEnumerator<string> KuruKuru() {
			while (true) {
				yield return timeString + " (・∀・)＜実行中！\r"; ;
				yield return timeString + " (\u3000・∀)＜実行中！\r";
				yield return timeString + " (\u3000\u3000・)＜実行中！\r";
				yield return timeString + " (\u3000\u3000\u3000)＜実行中！\r";
				yield return timeString + " (・\u3000\u3000)＜実行中！\r";
				yield return timeString + " (∀・\u3000)＜実行中！\r";
			}
		}
		private IEnumerator<string> KuruPer() {
			while (true) {
				yield return " (・∀・)＜" + percentString + " 完了！\r";
				yield return " (\u3000・∀)＜" + percentString + " 完了！\r";
				yield return " (\u3000\u3000・)＜" + percentString + " 完了！\r";
				yield return " (\u3000\u3000\u3000)＜" + percentString + " 完了！\r";
				yield return " (・\u3000\u3000)＜" + percentString + " 完了！\r";
				yield return " (∀・\u3000)＜" + percentString + " 完了！\r";
			}
		}
		private IEnumerator<string> Percents() {
			while (true) {
                Console.Clear();
                var s = new StringBuilder();
                s.Append(timeString);
                s.AppendLine(" 経過     0----------------------50----------------------100");
                s.Append(percentString);
                s.Append(" 終了   ");
                // The star count is percent times 49, truncated; at 0.5 that gives 24 stars.
                s.Append("".PadRight((int)(percent * 49), '*'));
                yield return s.ToString();
			}
		}
		private IEnumerator<string> Bar() {
			// Fifty dashes and one star make the bar. Moving the front character to the back on
			// each frame shifts the star one place, and the pattern repeats every 51 frames.
			var queue = new Queue<char>();
            for (int i = 0; i < 50; ++i) {
                queue.Enqueue('-');
            }
            queue.Enqueue('*');

			while (true) {
                var c = queue.Dequeue();
                queue.Enqueue(c);

                var s = new StringBuilder();
                s.Append(percentString);
                s.Append("  ");
                s.Append(queue.ToArray());
                s.Append("\r");

                yield return s.ToString(); ;
			}
		}
		private IEnumerator<string> Simple() {
			while (true) {
                var s = new StringBuilder();
				s.Append(timeString);
                s.Append("経過\t");
				s.Append(percentString);
                s.Append("終了\r");

				yield return s.ToString();
			}
		}

		/// <summary>
		/// Minutes are the truncated total, while seconds are the 0-59 component, so 125.4 s shows
		/// 02:05.
		/// </summary>
		private string timeString { get { return string.Format("{0:00}:{1:00}", (int)sw.Elapsed.TotalMinutes, sw.Elapsed.Seconds); } }
		private string seconds { get { return sw.Elapsed.TotalSeconds.ToString(); } }
		/// <summary>
		/// Fraction of simulated time done. With start 0, end 1000 and time 250 it gives 0.25.
		/// </summary>
		private double percent { get { return (SimulationTime.Time - SimulationTime.StartTime) / (SimulationTime.EndTime - SimulationTime.StartTime); } }
		/// <summary>
		/// The % in the format multiplies by 100, so percent stays a fraction everywhere else.
		/// </summary>
		private string percentString { get { return percent.ToString("0##.00%"); } }
	}
}
