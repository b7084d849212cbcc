/*
 * Builds the calculator window in code: an Input tab of unit counters, options and retreat
 * choices, and a Results tab of read-only text boxes above a read-only grid. The constructor
 * creates each control through small helpers that add it to a group box or to the Results tab and
 * derive its y position from a row index, so the rows in a box stay evenly spaced. Unit counts are
 * held only as the text of the counter buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calculator
{
	public class Form1 : Form
	{
		// Berechnung reads and fills these controls through its parent
		public TabControl tabControl1 = new TabControl();
		public TabPage tabPage1 = new TabPage("Input"), tabPage2 = new TabPage("Results");
		/// <summary>
		/// Each counter button shows its count as its text, starting at "0"; the tests write these
		/// texts directly.
		/// </summary>
		public Button button1, button2, button3, button4, button5, button6, button7, button8, button9, button10, button11, button12, button13, button14, button15;
		public Button button18, button19, button20, button21, button22, button23, button24, button25, button27, button28;
		public CheckBox checkBox1, checkBox2, checkBox3, checkBox4, checkBox5, checkBox6, checkBox8, checkBox10;
		public RadioButton radioButton1, radioButton2, radioButton3, radioButton4, radioButton5, radioButton6, radioButton7, radioButton8, radioButton9;
		/// <summary>
		/// No limits are set, so each NumericUpDown keeps its default range of 0 to 100 with no
		/// decimals.
		/// </summary>
		public NumericUpDown numericUpDown1, numericUpDown2, numericUpDown7, numericUpDown8, numericUpDown9, numericUpDown10;
		public GroupBox groupBox6, groupBox8;
		public TextBox textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7, textBox8, textBox9, textBox10, textBox11;
		public DataGrid dataGrid1 = new DataGrid();

		public Form1()
		{
			Text = "Battle calculator";
			ClientSize = new Size(700, 500);
			tabControl1.Dock = DockStyle.Fill;
			tabControl1.Controls.Add(tabPage1);
			tabControl1.Controls.Add(tabPage2);
			Controls.Add(tabControl1);

			// The four unit groups sit side by side, each 165 wide with a 5 pixel gap, at x 5,
			// 175, 345 and 515, so the last ends at 680 inside the 700 wide client area.
			GroupBox box = group_box(tabPage1, "Attacker", 5, 5, 165, 220);
			button2  = counter(box, "inf", 0);
			button3  = counter(box, "rtl", 1);
			button4  = counter(box, "arm", 2);
			button5  = counter(box, "ftr / jet", 3);
			button6  = counter(box, "bmb / hbmb", 4);
			button7  = counter(box, "DD", 5);
			button8  = counter(box, "BB", 6);
			box = group_box(tabPage1, "Defender", 175, 5, 165, 220);
			button9  = counter(box, "inf", 0);
			button10 = counter(box, "rtl", 1);
			button11 = counter(box, "arm", 2);
			button12 = counter(box, "ftr", 3);
			button13 = counter(box, "bmb", 4);
			button14 = counter(box, "jet", 5);
			button15 = counter(box, "hbmb", 6);
			box = group_box(tabPage1, "Fighters over more AA", 345, 5, 165, 220);
			button18 = counter(box, "1 gun", 0);
			button19 = counter(box, "2 guns", 1);
			button20 = counter(box, "3 guns", 2);
			button27 = counter(box, "4 guns", 3);
			box = group_box(tabPage1, "Bombers over more AA", 515, 5, 165, 220);
			button21 = counter(box, "1 gun", 0);
			button22 = counter(box, "2 guns", 1);
			button23 = counter(box, "3 guns", 2);
			button24 = counter(box, "4 guns", 3);
			button25 = counter(box, "5 guns", 4);
			button28 = counter(box, "6 guns", 5);

			box = group_box(tabPage1, "Options", 5, 230, 240, 235);
			checkBox1  = check_box(box, "AA gun in the territory", 0);
			checkBox2  = check_box(box, "Keep a ground unit", 1);
			checkBox3  = check_box(box, "Fighters are jets", 2);
			checkBox4  = check_box(box, "Heavy bombers", 3);
			checkBox5  = check_box(box, "Amphibious assault", 4);
			checkBox6  = check_box(box, "Complete results", 5);
			// The percent box shares row 6 with its check box and sits at the right edge of the
			// same group.
			checkBox8  = check_box(box, "Strafe above %", 6);
			numericUpDown7 = number(box, 6);
			checkBox10 = check_box(box, "Save air, risk %", 7);
			numericUpDown8 = number(box, 7);

			box = group_box(tabPage1, "Defender loses bombers", 250, 230, 200, 135);
			radioButton3 = radio_button(box, "first", 0);
			radioButton4 = radio_button(box, "after inf and rtl", 1);
			radioButton5 = radio_button(box, "after ground units", 2);
			radioButton6 = radio_button(box, "last", 3);
			// Radio buttons in one group box exclude each other, so this sets the default choice
			// and is cleared when the user picks another.
			radioButton5.Checked = true;

			groupBox6 = group_box(tabPage1, "Retreat", 455, 230, 225, 110);
			radioButton7 = radio_button(groupBox6, "No retreat", 0);
			radioButton8 = radio_button(groupBox6, "Absolute below %", 1);
			numericUpDown9 = number(groupBox6, 1);
			radioButton9 = radio_button(groupBox6, "Recursive below %", 2);
			numericUpDown10 = number(groupBox6, 2);
			radioButton7.Checked = true;

			// No radio button here starts checked, so neither condition is chosen until the user
			// picks one.
			groupBox8 = group_box(tabPage1, "Retreat condition", 455, 345, 225, 85);
			radioButton1 = radio_button(groupBox8, "Attackers left at least", 0);
			numericUpDown1 = number(groupBox8, 0);
			radioButton2 = radio_button(groupBox8, "Defenders left over", 1);
			numericUpDown2 = number(groupBox8, 1);

			button1 = new Button();
			button1.Text = "Calculate";
			button1.SetBounds(300, 390, 100, 30);
			// Each click builds a new Berechnung from this form and the value 1 and runs it at
			// once on the UI thread, so the window waits until it returns.
			button1.Click += delegate { new Berechnung(this, 1).start_calculation(); };
			tabPage1.Controls.Add(button1);

			textBox1  = result_box("Attacker", 0);
			textBox2  = result_box("Defender", 1);
			textBox3  = result_box("Attacker wins %", 2);
			textBox4  = result_box("Defender holds %", 3);
			textBox5  = result_box("Ends without retreat %", 4);
			textBox6  = result_box("Ends with retreat %", 5);
			textBox7  = result_box("Air leaves amph. assault %", 6);
			textBox8  = result_box("Avg IPC without retreat", 7);
			textBox9  = result_box("Avg IPC of retreats", 8);
			textBox10 = result_box("Avg IPC of amph. outcomes", 9);
			textBox11 = result_box("Overall avg IPC", 10);
			// The grid starts just below the eleventh result row: 5 + 11*25 = 280, while row 10
			// ends at 5 + 250 + 22 = 277.
			dataGrid1.SetBounds(5, 5 + 11*25, 680, 180);
			dataGrid1.ReadOnly = true;
			tabPage2.Controls.Add(dataGrid1);
		}

		/// <summary>
		/// Bounds are set before the box is returned, so number can already place its box from the
		/// group's final width.
		/// </summary>
		private GroupBox group_box(Control owner, string text, int x, int y, int width, int height)
		{	GroupBox box = new GroupBox();
			box.Text = text;
			box.SetBounds(x, y, width, height);
			owner.Controls.Add(box);
			return box;
		}

		// A unit counter: a left click adds one, a right click takes one away, never below 0
		private Button counter(Control box, string text, int row)
		{	Label label = new Label();
			label.Text = text;
			label.SetBounds(8, 22 + row*27, 85, 20);
			Button button = new Button();
			button.Text = "0";
			button.SetBounds(100, 18 + row*27, 50, 24);
			button.MouseUp += counter_MouseUp;
			box.Controls.Add(label);
			box.Controls.Add(button);
			return button;
		}

		private void counter_MouseUp(object sender, MouseEventArgs e)
		{	Button button = (Button)sender;
			// The count is parsed back from the button text on every click, so text set elsewhere
			// is picked up; text that is not an integer makes Convert throw a FormatException.
			int count = Convert.ToInt32(button.Text);
			// Middle and other buttons leave the count as it was.
			if (e.Button == MouseButtons.Left)
				count++;
			else if (e.Button == MouseButtons.Right && count > 0)
				count--;
			button.Text = Convert.ToString(count);
		}

		private CheckBox check_box(Control box, string text, int row)
		{	CheckBox check = new CheckBox();
			check.Text = text;
			check.SetBounds(8, 18 + row*26, 160, 22);
			box.Controls.Add(check);
			return check;
		}

		private RadioButton radio_button(Control box, string text, int row)
		{	RadioButton radio = new RadioButton();
			radio.Text = text;
			radio.SetBounds(8, 18 + row*26, 150, 22);
			box.Controls.Add(radio);
			return radio;
		}

		// A percent or count box beside the check box or radio button of the same row
		private NumericUpDown number(Control box, int row)
		{	NumericUpDown up_down = new NumericUpDown();
			// 62 from the right edge with a width of 55 leaves a 7 pixel margin; in the 240 wide
			// Options box that is x 178, clear of check boxes that end at 168.
			up_down.SetBounds(box.Width - 62, 18 + row*26, 55, 22);
			box.Controls.Add(up_down);
			return up_down;
		}

		/// <summary>
		/// Row 2, for example, puts the box at y 55 and its label 3 pixels lower at y 58, both on
		/// the Results tab.
		/// </summary>
		private TextBox result_box(string text, int row)
		{	Label label = new Label();
			label.Text = text;
			label.SetBounds(5, 8 + row*25, 170, 20);
			TextBox box = new TextBox();
			box.ReadOnly = true;
			box.SetBounds(180, 5 + row*25, 500, 22);
			tabPage2.Controls.Add(label);
			tabPage2.Controls.Add(box);
			return box;
		}
	}
}
