/*
 * Drives the whole form as a user would: each test sets counters and options on the public
 * controls, presses Calculate and checks the percentages and averages written to the Results tab.
 * The calculate helper runs the click with a timer that closes any other window, so rejected input
 * can be checked by the dialog caption without blocking the run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Calculator
{
	public class CalculatorTests
	{
		// Shows the window, lets the test set the inputs, presses Calculate; an error dialog is closed
		// and its caption kept.
		private static Form1 calculate(Action<Form1> set, out string dialog)
		{	Form1 form = new Form1();
			string caption = null;
			form.Show();
			set(form);
			// A Windows Forms timer ticks through the message loop, which keeps running while a
			// modal dialog is open, so the tick can close a dialog that PerformClick is still
			// waiting on.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{	foreach (Form open in Application.OpenForms)
					if (!(open is Form1))
					{	caption = open.Text;
						open.Close();
						return;
					}
			};
			timer.Start();
			// PerformClick runs the Click handler synchronously, so the timer is stopped and the
			// caption read only after the calculation and any dialog are done; with no dialog the
			// caption stays null.
			form.button1.PerformClick();
			timer.Stop();
			dialog = caption;
			return form;
		}

		private static Form1 calculate(Action<Form1> set)
		{	string dialog;
			Form1 form = calculate(set, out dialog);
			Assert.Null(dialog);
			Assert.Same(form.tabPage2, form.tabControl1.SelectedTab);
			return form;
		}

		/// <summary>
		/// Compares textBox3 and textBox4, the win and hold percentages, with both sides rounded to
		/// two decimals, so 77.77 matches 77.774 but not 77.78.
		/// </summary>
		private static void odds(Form1 form, double attacker, double defender)
		{	Assert.Equal(attacker, Convert.ToDouble(form.textBox3.Text), 2);
			Assert.Equal(defender, Convert.ToDouble(form.textBox4.Text), 2);
		}

		[Fact]
		public void land_battle()
		{	Form1 form = calculate(f => { f.button2.Text = "1"; f.button9.Text = "1"; });
			odds(form, 25.00, 62.50);
			Assert.Equal("-1.125", form.textBox11.Text);
			Assert.Equal("1 inf", form.textBox1.Text);
			DataTable table = (DataTable)form.dataGrid1.DataSource;
			Assert.Equal(3, table.Rows.Count);
			Assert.Equal("100.00", table.Rows[2]["cumulated %"]);
		}

		[Fact]
		public void counter_clicks()
		{	Form1 form = new Form1();
			// OnMouseUp is protected on Control, so it is called through reflection; it raises
			// MouseUp and so reaches counter_MouseUp.
			System.Reflection.MethodInfo mouse_up = typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// Two left clicks give 2, two right clicks bring it back to 0, and the fifth, a right
			// click at 0, must leave it at 0.
			foreach (MouseButtons button in new MouseButtons[] { MouseButtons.Left, MouseButtons.Left, MouseButtons.Right, MouseButtons.Right, MouseButtons.Right })
				mouse_up.Invoke(form.button2, new object[] { new MouseEventArgs(button, 1, 5, 5, 0) });
			Assert.Equal("0", form.button2.Text);
			mouse_up.Invoke(form.button2, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
			Assert.Equal("1", form.button2.Text);
		}

		[Fact]
		public void artillery_supports_infantry()
		{	odds(calculate(f => { f.button2.Text = "2"; f.button3.Text = "1"; f.button9.Text = "2"; }), 77.77, 18.00);
		}

		[Fact]
		public void defender_order_of_loss_for_bombers()
		{	Action<Form1> battle = f => { f.button2.Text = "1"; f.button5.Text = "1"; f.button9.Text = "1"; f.button13.Text = "1"; };
			odds(calculate(f => { battle(f); f.radioButton3.Checked = true; }), 59.62, 29.69);
			odds(calculate(f => { battle(f); f.radioButton6.Checked = true; }), 69.15, 24.92);
		}

		[Fact]
		public void attacker_keeps_a_ground_unit()
		{	Action<Form1> battle = f => { f.button2.Text = "1"; f.button5.Text = "1"; f.button9.Text = "2"; };
			odds(calculate(battle), 50.62, 38.49);
			odds(calculate(f => { battle(f); f.checkBox2.Checked = true; }), 39.92, 54.55);
		}

		[Fact]
		public void aa_guns_fire_at_planes()
		{	Action<Form1> battle = f => { f.button5.Text = "1"; f.button9.Text = "1"; f.checkBox1.Checked = true; };
			Form1 form = calculate(battle);
			odds(form, 41.67, 37.50);
			Assert.Equal("-3.958", form.textBox11.Text);
			odds(calculate(f => { battle(f); f.button18.Text = "1"; }), 34.72, 47.92);
		}

		/// <summary>
		/// In the heavy bomber case only the attacking bomber hits in 8/9*25/36 = 200/324 of rounds
		/// and only the defender in 1/9*11/36 = 11/324; dropping the 25/324 with no hit leaves
		/// 200/299 and 11/299.
		/// </summary>
		[Fact]
		public void jets_and_heavy_bombers()
		{	// jets are not shot at: 3/6 against a defending jet's 5/6
			// Traced with those odds: only the attacking jet hits in 3/36 of rounds, only the
			// defender in 15/36, both in 15/36, neither in 3/36; dropping the rounds with no hit
			// gives 3/33 = 100/11 % and 15/33 = 500/11 %.
			odds(calculate(f => { f.checkBox3.Checked = true; f.button5.Text = "1"; f.checkBox1.Checked = true; f.button14.Text = "1"; }), 100.0/11, 500.0/11);
			// a heavy bomber hits with 8/9, a defending one with 11/36
			odds(calculate(f => { f.checkBox4.Checked = true; f.button6.Text = "1"; f.button15.Text = "1"; }), 20000.0/299, 1100.0/299);
		}

		[Fact]
		public void shore_bombardment()
		{	Form1 form = calculate(f => { f.button2.Text = "1"; f.button8.Text = "1"; f.button9.Text = "1"; });
			odds(form, 75.00, 20.83);
			Assert.Equal("1.625", form.textBox11.Text);
		}

		[Fact]
		public void absolute_and_recursive_retreat()
		{	Action<Form1> battle = f => { f.button2.Text = "3"; f.button9.Text = "2"; };
			foreach (Form1 form in new Form1[] {
				calculate(f => { battle(f); f.radioButton8.Checked = true; f.numericUpDown9.Value = 50; }),
				calculate(f => { battle(f); f.radioButton9.Checked = true; f.numericUpDown10.Value = 50; }) })
			{	odds(form, 39.76, 60.24);
				Assert.Equal("60.24", form.textBox6.Text);
			}
		}

		[Fact]
		public void retreat_conditions()
		{	Action<Form1> battle = f => { f.button2.Text = "3"; f.button9.Text = "2"; f.radioButton8.Checked = true; f.numericUpDown9.Value = 50; };
			// Below 50 % the attacker retreats from (2,2), (1,2) and (1,1). With at least 2 attackers
			// left only (2,2) retreats; with more than 1 defender left, (2,2) and (1,2) do. Each is
			// reached from (3,2) only when the attacker scores no hit.
			Form1 form = calculate(f => { battle(f); f.radioButton1.Checked = true; f.numericUpDown1.Value = 2; });
			Assert.Equal((50000.0/1444).ToString("0.00"), form.textBox6.Text);
			form = calculate(f => { battle(f); f.radioButton2.Checked = true; f.numericUpDown2.Value = 1; });
			Assert.Equal((62500.0/1444).ToString("0.00"), form.textBox6.Text);
		}

		[Fact]
		public void complete_results()
		{	Action<Form1> battle = f => { f.button2.Text = "3"; f.button9.Text = "2"; f.radioButton8.Checked = true; f.numericUpDown9.Value = 50; };
			// Without Complete results the last summed row has an empty unit count cell; the full
			// table must have more rows yet reach the same final cumulated %.
			DataTable summed = (DataTable)calculate(battle).dataGrid1.DataSource;
			DataTable complete = (DataTable)calculate(f => { battle(f); f.checkBox6.Checked = true; }).dataGrid1.DataSource;
			Assert.True(complete.Rows.Count > summed.Rows.Count);
			Assert.Equal("", summed.Rows[summed.Rows.Count-1]["attackers left"]);
			Assert.Equal(summed.Rows[summed.Rows.Count-1]["cumulated %"], complete.Rows[complete.Rows.Count-1]["cumulated %"]);
		}

		[Fact]
		public void strafe()
		{	Form1 form = calculate(f => { f.button4.Text = "3"; f.button9.Text = "2"; f.checkBox8.Checked = true; f.numericUpDown7.Value = 50; });
			odds(form, 57.67, 40.52);
			Assert.Equal("36.76", form.textBox6.Text);
		}

		[Fact]
		public void save_air()
		{	Action<Form1> battle = f => { f.button2.Text = "2"; f.button5.Text = "1"; f.button9.Text = "2"; f.checkBox10.Checked = true; f.numericUpDown8.Value = 30; };
			Form1 form = calculate(battle);
			odds(form, 65.15, 34.85);
			Assert.Equal("34.85", form.textBox6.Text);
			form = calculate(f => { battle(f); f.checkBox5.Checked = true; });
			odds(form, 65.69, 34.04);
			Assert.Equal("18.25", form.textBox7.Text);
			Assert.Equal("-4.985", form.textBox10.Text);
		}

		[Fact]
		public void bad_input_shows_an_error()
		{	foreach (Action<Form1> set in new Action<Form1>[] {
				f => f.button9.Text = "1",
				f => { f.button2.Text = "1"; f.button9.Text = "1"; f.checkBox5.Checked = true; f.checkBox8.Checked = true; },
				f => { f.button5.Text = "1"; f.button9.Text = "1"; f.button19.Text = "2"; } })
			{	string dialog;
				Form1 form = calculate(set, out dialog);
				Assert.Equal("Error", dialog);
				Assert.Same(form.tabPage1, form.tabControl1.SelectedTab);
			}
		}
	}
}
