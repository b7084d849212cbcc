/*
 * Computes the odds and the average ipc balance of one battle from the unit counts and options
 * entered on the parent form, and shows them in its text boxes and a data grid. start_calculation
 * reads the input, builds hit-count tables for each side and checks the input. It then runs a
 * probability flow over states of attackers left and defenders left, once for each number of
 * fighters and bombers the aa-guns may shoot down; ship bombardment reshapes the start state, and
 * flag tables choose where the attacker retreats or pulls out its air. The slices for each aa
 * outcome are summed into output matrices. When air leaves an amphibious assault, the ground
 * units' continued fight is run as a second pass on the same fields, so the order of calls and the
 * shared loop counters matter.
 */
using System;
using System.Windows.Forms;
using System.Data;   //for Datatables

namespace Calculator
{
	public partial class Berechnung
	{
		// Global Variables
		////////////////////////////////////////////////
		private Form1 parent;

		//Variables
		private bool _debug = false;

		private int running_counter = 0;
		private int running_max;

		private DateTime  startTime;
		private DateTime  endTime;

		private DataTable output_dataTable;
		private DataGrid output_dataGrid;

		// air Variables
		private int aa_gun;
		/// <summary>
		/// 1 when the option to keep one ground unit is set: that unit takes position 1 of the
		/// attacker order and is lost last.
		/// </summary>
		private int ool_attacker;
		/// <summary>
		/// Selects where defending bombers and heavy bombers stand in the loss order: 3 puts them
		/// first (lost last), 2 after the fighters, 1 after the arm, 0 after the inf (lost first).
		/// Defaults to 2.
		/// </summary>
		private int ool_defender;

		// retreat Variables
		private bool Retreat_save_air = false;
		/// <summary>
		/// Win chance below which attacking air leaves; it is set to one minus the entered percent.
		/// </summary>
		private double Save_air_value;

		private bool Retreat_strafe = false;
		/// <summary>
		/// Fraction; a full retreat is flagged where the chance to kill all defenders in the next
		/// round is above it.
		/// </summary>
		private double Strafe_value;

		private bool Retreat_recursive = false;
		private bool Retreat_absolut = false;
		/// <summary>
		/// Only radioButton7 sets this, and Error_check rejects an amphibious assault without it.
		/// </summary>
		private bool Retreat_options = false;

		private bool amphibious_assault = false;

		private int ool_attacker_arm = 0;
		private int ool_attacker_rtl = 0;
		private int ool_attacker_inf = 0;

		/// <summary>
		/// The defaults -1 and 0 let every state pass the bounds check in _make_retreat_table; they
		/// change only when radioButton1 or radioButton2 is checked.
		/// </summary>
		private int  Retreat_min_attacker = -1;
		private int  Retreat_max_defender = 0;
		private double Retreat_value;
		/// <summary>
		/// Indexed [kind, attackers left, defenders left]; kind 0 is the plain chance for the
		/// attacker to win, kind 1 the same chance with states flagged for retreat counted as lost.
		/// </summary>
		private double[,,] retreat_table;
		/// <summary>
		/// flag_table[0] marks states where the attacker retreats, flag_table[1] states where only
		/// the air leaves and the ground units fight on.
		/// </summary>
		private bool[,,] flag_table;

		// battle Variables
		private int [,] additional_aa = new int [2,6];

		/// <summary>
		/// anzahl_attacker counts land and air attackers but not the ships; anzahl_defender counts
		/// every defender.
		/// </summary>
		private int anzahl_attacker = 0;
		private int anzahl_defender = 0;

		private int wave = 0;
		private int anzahl_waves;
		private int anzahl_fighter, anzahl_fighter_jet, anzahl_bomber;

		/// <summary>
		/// Row n of these aa tables holds, in column f, the chance that exactly f of n planes are
		/// shot down.
		/// </summary>
		private double [,] fighter_table, bomber_table;
		/// <summary>
		/// fighter_possibly_hit and bomber_possibly_hit bound the aa loops: all planes when the
		/// territory gun is set, else only those over additional guns.
		/// </summary>
		private int air_in_battle, fighter_in_battle, bomber_in_battle, anzahl_air, fighter_possibly_hit, bomber_possibly_hit;

		private int dead_fighter, dead_bomber, fighter_over_aa, bomber_over_aa;
		
		private int anzahl_amphibious;
		private double[,] amphibious_table;
		private double amph_overkill;

		/// <summary>
		/// Columns 0..table_size-1 of row i hold the hit-count distribution of the first i units;
		/// the last column holds each unit's own hit chance.
		/// </summary>
		private double[,] attacker_table;
		private double att_overkill;
		private int wave1_anzahl_attacker, wave2_anzahl_attacker, wave3_anzahl_attacker;

		private double[,] defender_table;
		private double def_overkill;
		private int wave1_anzahl_defender, wave2_anzahl_defender, wave3_anzahl_defender;

		private double amphibious_buffer, retreat_buffer, matrix_buffer;
		private double speed_buffer;

		//Zähler
		private int x_buffer;
		/// <summary>
		/// Indices 0-6 are attacking inf, rtl, arm, ftr, bmb, jet, hbmb; 7-8 the DD and BB; 9-15
		/// defending inf, rtl, arm, ftr, bmb, jet, hbmb.
		/// </summary>
		private int [] units = new int [16];
		private int fighter, bomber;
		/// <summary>
		/// Shared loop counters: _make_attacker_table and _add_attacker rely on advancing the same
		/// i, and a method looping on one of these must not call another that changes it inside
		/// that loop.
		/// </summary>
		private int i,j,k,x,y;
		private double ungenauigkeit =0;
		private static double genauigkeit =0;
		private bool complete_results=false;

		/// <summary>
		/// The larger side plus one, so indices 0..max cover every count of units left; e.g. 3
		/// attackers and 5 defenders give 6.
		/// </summary>
		private int table_size;
		private double zerohits, retreat_zerohits;

		// battle unit values
		private double[] unit_inf  = new double[3]{1.0/6,2.0/6,3};
		/// <summary>
		/// Each unit array holds the attack hit chance, the defense hit chance and the ipc value,
		/// at [0], [1] and [2].
		/// </summary>
		private double[] unit_rtl  = new double[3]{2.0/6,2.0/6,4};
		private double[] unit_arm  = new double[3]{3.0/6,3.0/6,5};
		private double[] unit_ftr  = new double[3]{3.0/6,4.0/6,10};
		private double[] unit_jet  = new double[3]{3.0/6,5.0/6,10};
		private double[] unit_bmb  = new double[3]{4.0/6,1.0/6,15};
		private double[] unit_hbmb = new double[3]{8.0/9,11.0/36,15};
		private double[] unit_dd   = new double[3]{3.0/6,3.0/6,12};
		private double[] unit_bb   = new double[3]{4.0/6,4.0/6,24};

		// attacker and defender tables
		private double[,] matrix, cumulated_matrix, output_matrix, output_retreat_matrix, output_amph_matrix;

		private TabPage tabPage_to_focus;

		private TextBox attacker_string_textBox, defender_string_textBox;
		private TextBox attacker_odds_textBox, defender_odds_textBox;
		private TextBox avg_ipc_textBox, avg_retreat_ipc_textBox, overall_ipc_textBox;
		private TextBox no_retreat_odds_textBox, retreat_odds_textBox, retreat_amph_odds_textBox, avg_retreat_amph_ipc_textBox;

		private double ipc_attacker_all, ipc_attacker_all_retreat, ipc_defender_all;

		/// <summary>
		/// ipc_attacker[n] and ipc_defender[n] are the summed ipc value of the first n units in
		/// each side's loss order, which is the value still alive when n remain.
		/// </summary>
		private double [] ipc_attacker, ipc_attacker_groundunit, ipc_defender;

		private double [,] output_ipc_matrix, output_ipc_retreat_matrix, output_ipc_amph_matrix, ipc_cumulated_matrix;
		/// <summary>
		/// Indexed [fighters shot, bombers shot, attackers left, defenders left], one slice per aa
		/// outcome.
		/// </summary>
		private double [,,,]result_matrix, ipc_matrix, retreat_matrix, amph_matrix, ipc_amph_matrix;
		private double [] cumulated_matrix_left_column, ipc_cumulated_matrix_left_column;	


		///////////////////////////////////////////////////////
		public Berechnung(Form1 form, int waves)
		{
			parent=form;
			anzahl_waves=waves;
		}
		///////////////////////////////////////////////////////
		public void start_calculation()
		{	double amph_odds=0, amph_air_ipc=0, amph_ipc=0;

			// _create_input_data must run before Error_check, which reads the counts and aa totals
			// it sets; the output controls are bound only after the input passes.
			_get_input_data_from_tabpage1();
			_create_input_data();
			// Every false result has already shown an error dialog.
			if (!Error_check())
				return;
			_initialize();
			_calculate();
			_merge_result_matrix();

			// Amphibious assault with save air: the ground units fight on alone, with no retreat,
			// from the states where the air left, and the air that left counts as kept.
			if (amphibious_assault && Retreat_save_air)
			{	for (i=0; i<table_size; i++)
					for (j=0; j<table_size; j++)
					{	amph_odds    += output_amph_matrix[i,j];
						// amph_odds becomes the total chance that the air left; amph_air_ipc the
						// chance-weighted value of that air.
						amph_air_ipc += output_ipc_amph_matrix[i,j];
					}
				// Clears air, ships, aa and retreat options so the rebuilt tables hold the ground
				// units only; subtracting the average value of the leaving air afterwards keeps it
				// from counting as lost.
				_create_input_data_amphibious();
				// the average value of the air that left is taken off the attacker's loss
				if (amph_odds>0)
					ipc_attacker_all -= amph_air_ipc/amph_odds;
				// With no air the continuation uses the single [0,0] slice; _merge_result_matrix
				// has left fighter and bomber past their bounds, so they must be reset here.
				fighter = bomber = fighter_possibly_hit = bomber_possibly_hit = 0;
				fighter_in_battle = bomber_in_battle = air_in_battle = 0;
				amph_matrix     = new double [1,1,table_size,table_size];
				retreat_matrix  = new double [1,1,table_size,table_size];
				ipc_matrix      = new double [1,1,table_size,table_size];
				ipc_amph_matrix = new double [1,1,table_size,table_size];
				result_matrix   = new double [1,1,table_size,table_size];
				// A fresh flag_table is all false and _make_retreat_table is not run, so the
				// continued battle has no retreats.
				flag_table      = new bool [2,table_size,table_size];
				// Each state where the air left becomes a starting state; _calculate_matrix moves
				// mass from every nonzero state, so several starts at once are handled.
				matrix = (double[,]) output_amph_matrix.Clone();

				_make_defender_table();
				_make_attacker_table();
				_calculate_matrix();
				// Adds the continuation on top of the first pass in the output matrices, so their
				// chances again cover every outcome.
				_merge_result_matrix();

				// amph_ipc is the chance-weighted ipc balance of the continued battles;
				// _show_results separates it from the no-retreat average.
				for (i=0; i<table_size; i++)
					for (j=0; j<table_size; j++)
						amph_ipc += result_matrix[0,0,i,j]*ipc_matrix[0,0,i,j];
			}
			_show_results(amph_odds, amph_ipc);
		}
		///////////////////////////////////////////////////////
		private void _initialize()
		{
			// Binds the output controls by their form field names; _show_results writes through
			// these.
			attacker_string_textBox      = parent.textBox1;
			defender_string_textBox      = parent.textBox2;
			attacker_odds_textBox        = parent.textBox3;
			defender_odds_textBox        = parent.textBox4;
			no_retreat_odds_textBox      = parent.textBox5;
			retreat_odds_textBox         = parent.textBox6;
			retreat_amph_odds_textBox    = parent.textBox7;
			avg_ipc_textBox              = parent.textBox8;
			avg_retreat_ipc_textBox      = parent.textBox9;
			avg_retreat_amph_ipc_textBox = parent.textBox10;
			overall_ipc_textBox          = parent.textBox11;
			output_dataGrid              = parent.dataGrid1;
			tabPage_to_focus             = parent.tabPage2;
			// A new table each run, since _show_results adds its columns every time.
			output_dataTable             = new DataTable("results");
		}
		///////////////////////////////////////////////////////
		private void _create_input_data()
		{
			// Attackers include the air, since planes fight in the ground battle; ships only
			// bombard and are counted apart.
			anzahl_attacker   = units[0]+units[1]+units[2]+units[3]+units[4]+units[5]+units[6];
			anzahl_defender   = units[9]+units[10]+units[11]+units[12]+units[13]+units[14]+units[15];
			anzahl_amphibious = units[7]+units[8];
			// jets are not shot at by aa-guns
			anzahl_fighter     = units[3];
			anzahl_fighter_jet = units[5];
			anzahl_bomber      = units[4]+units[6];
			anzahl_air         = anzahl_fighter+anzahl_fighter_jet+anzahl_bomber;

			fighter_over_aa = bomber_over_aa = 0;
			for (k=0; k<6; k++)
			{	fighter_over_aa += additional_aa[0,k];
				bomber_over_aa  += additional_aa[1,k];
			}

			table_size = Math.Max(anzahl_attacker, anzahl_defender)+1;
			// The extra column holds each unit's own chance for _make_overall_table.
			attacker_table   = new double [table_size, table_size+1];
			defender_table   = new double [table_size, table_size+1];
			// Sized by the ship count alone, with the same extra chance column.
			amphibious_table = new double [anzahl_amphibious+1, anzahl_amphibious+2];

			output_matrix             = new double [table_size,table_size];
			output_ipc_matrix         = new double [table_size,table_size];
			output_retreat_matrix     = new double [table_size,table_size];
			output_ipc_retreat_matrix = new double [table_size,table_size];
			output_amph_matrix        = new double [table_size,table_size];
			output_ipc_amph_matrix    = new double [table_size,table_size];

			// Counts every plane, so planes shot by aa show up as attacker loss when
			// _add_odds_to_result_matrix subtracts the value still alive.
			ipc_attacker_all = units[0]*unit_inf[2] + units[1]*unit_rtl[2] + units[2]*unit_arm[2] + units[3]*unit_ftr[2]
							 + units[4]*unit_bmb[2] + units[5]*unit_jet[2] + units[6]*unit_hbmb[2];

			// Built before Error_check checks the extra aa counts; _make_aa_table stops at the
			// plane count either way.
			fighter_table = _make_aa_table(anzahl_fighter, 0);
			bomber_table  = _make_aa_table(anzahl_bomber, 1);
			// Example: with the territory gun and 3 fighters, 0..3 may be shot; without it and 1
			// fighter over an extra gun, only 0 or 1.
			fighter_possibly_hit = aa_gun==1 ? anzahl_fighter : fighter_over_aa;
			bomber_possibly_hit  = aa_gun==1 ? anzahl_bomber  : bomber_over_aa;
		}
		///////////////////////////////////////////////////////
		private double[,] _make_aa_table(int anzahl, int air_type)
		{	double[,] table = new double [anzahl+1, anzahl+2];

			// a plane over k additional aa-guns faces k shots more than the territory's gun
			i=1;
			// Planes over extra guns take the first rows; each of the additional_aa[type,k] planes
			// faces aa_gun+k+1 shots.
			for (k=0; k<6; k++)
				for (x=additional_aa[air_type,k]; x>0 && i<=anzahl; x--, i++)
					table[i,anzahl+1] = 1-Math.Pow(5.0/6, aa_gun+k+1);
			// The rest face only the territory gun; with aa_gun 0 their chance is 0.
			for (; i<=anzahl; i++)
				table[i,anzahl+1] = 1-Math.Pow(5.0/6, aa_gun);

			// Turns the per-plane chances into the chance of each number of planes shot.
			_make_overall_table(table, anzahl, anzahl+1);
			return table;
		}
		///////////////////////////////////////////////////////
		private void _create_input_data_amphibious()
		{
			// Zeroes every air and ship count and the aa values so the next tables describe the
			// ground units alone; table_size keeps its first-pass value.
			ool_attacker = 0;
			units[3]=0;
			units[4]=0;
			units[5]=0;
			units[6]=0;
			units[7]=0;
			units[8]=0;
			additional_aa = new int [2,6];
			aa_gun = 0;
			fighter = 0;
			bomber = 0;

			// Only Retreat_options stays on, which adds no retreat flags.
			Retreat_options		= true;
			Retreat_absolut		= false;		
			Retreat_recursive	= false;
			Retreat_strafe		= false;
			Retreat_save_air	= false;			

			// The defender units are kept, so _make_defender_table rebuilds the same defender
			// table.
			anzahl_attacker = units[0] + units[1] + units[2];
			fighter_over_aa = bomber_over_aa = 0;
			anzahl_air = 0;
			anzahl_bomber = 0;
			anzahl_fighter = 0;
			// Fresh zeroed tables, since _make_overall_table adds into its cells.
			attacker_table	    = new double [table_size, table_size+1];
			defender_table      = new double [table_size, table_size+1];
		}
		///////////////////////////////////////////////////////
		private void _get_input_data_from_tabpage1()
		{
			parent.dataGrid1.DataMember = "";
			aa_gun = 0;
			ool_attacker = 0;
			ool_defender = 2;
	
			// When checked, _show_results lists every attackers-left row for each defender count
			// instead of one summed row.
			complete_results=parent.checkBox6.Checked;

			//Get Units from Tab1
			units[0] = Convert.ToInt32(parent.button2.Text);
			units[1] = Convert.ToInt32(parent.button3.Text);
			units[2] = Convert.ToInt32(parent.button4.Text);

			// The same button fills jets or fighters, and the bomber button below fills hbmb or
			// bmb, so only one kind of each is read per run.
			if (parent.checkBox3.Checked)
				units[5] = Convert.ToInt32(parent.button5.Text);
			else	
				units[3] = Convert.ToInt32(parent.button5.Text);

			if (parent.checkBox4.Checked)
				units[6] = Convert.ToInt32(parent.button6.Text);
			else	
				units[4] = Convert.ToInt32(parent.button6.Text);

			units[7] = Convert.ToInt32(parent.button7.Text);
			units[8] = Convert.ToInt32(parent.button8.Text);
			units[9] = Convert.ToInt32(parent.button9.Text);
			units[10] = Convert.ToInt32(parent.button10.Text);
			units[11] = Convert.ToInt32(parent.button11.Text);
			units[12] = Convert.ToInt32(parent.button12.Text);
			units[13] = Convert.ToInt32(parent.button13.Text);
			units[14] = Convert.ToInt32(parent.button14.Text);
			units[15] = Convert.ToInt32(parent.button15.Text);
			// Fighter slots 0-3 and bomber slots 0-5 of additional_aa; slot k means k+1 extra
			// shots in _make_aa_table.
			additional_aa[0,0] = Convert.ToInt32(parent.button18.Text);
			additional_aa[0,1] = Convert.ToInt32(parent.button19.Text);
			additional_aa[0,2] = Convert.ToInt32(parent.button20.Text);
			additional_aa[0,3] = Convert.ToInt32(parent.button27.Text);
			additional_aa[1,0] = Convert.ToInt32(parent.button21.Text);
			additional_aa[1,1] = Convert.ToInt32(parent.button22.Text);
			additional_aa[1,2] = Convert.ToInt32(parent.button23.Text);
			additional_aa[1,3] = Convert.ToInt32(parent.button24.Text);
			additional_aa[1,4] = Convert.ToInt32(parent.button25.Text);
			additional_aa[1,5] = Convert.ToInt32(parent.button28.Text);

			//Set Air Methods
			if (parent.checkBox5.Checked || units[7]>0 || units[8]>0)
				amphibious_assault=true;

			if (parent.checkBox2.Checked)
				ool_attacker = 1;

			if (parent.checkBox1.Checked)
				aa_gun = 1;

			// Later checks override earlier ones; with none checked ool_defender stays 2.
			if (parent.radioButton3.Checked)
				ool_defender = 0;

			if (parent.radioButton4.Checked)
				ool_defender = 1;

			if (parent.radioButton5.Checked)
				ool_defender = 2;

			if (parent.radioButton6.Checked)
				ool_defender = 3;
		
			if (parent.radioButton7.Checked)
				Retreat_options = true;

			if (parent.radioButton8.Checked)
			{	Retreat_absolut	= true;
				// The percent from the form becomes a fraction, e.g. 40 gives 0.4; Error_check
				// rejects values outside 0..1.
				Retreat_value= Convert.ToDouble(parent.numericUpDown9.Value)/100;

				if (parent.radioButton1.Checked)
					Retreat_min_attacker = Convert.ToInt32(parent.numericUpDown1.Value);

				if (parent.radioButton2.Checked)
					Retreat_max_defender = Convert.ToInt32(parent.numericUpDown2.Value);
			}

			if (parent.radioButton9.Checked)
			{	Retreat_recursive	= true;
				Retreat_value = Convert.ToDouble(parent.numericUpDown10.Value)/100;

				if (parent.radioButton1.Checked)
					Retreat_min_attacker = Convert.ToInt32(parent.numericUpDown1.Value);

				if (parent.radioButton2.Checked)
					Retreat_max_defender = Convert.ToInt32(parent.numericUpDown2.Value);
			}

			if (parent.checkBox8.Checked)
			{	Retreat_strafe		= true;
				Strafe_value= Convert.ToDouble(parent.numericUpDown7.Value)/100;
			}

			if (parent.checkBox10.Checked)
			{	Retreat_save_air	= true;
				// Example: 30 entered gives 0.7, so air leaves where the win chance is below 70%.
				Save_air_value = 1- Convert.ToDouble(parent.numericUpDown8.Value)/100;
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _make_defender_table()
		{   ipc_defender= new double [table_size];

			// Position 1 is lost last; row j of defender_table describes the first j units. One
			// pass of the while loop fills every position, since the unit counts sum to
			// anzahl_defender.
			i=1;

			// create a single row of possibilities for the defender
			while (i<=anzahl_defender)
			{	if (ool_defender==3)
				{	//heavy_bombers
					// Bombers stand first here, so they are the last defenders lost.
					for (k=units[15]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_hbmb[2];
						defender_table[i,table_size] = unit_hbmb[1];
					}
					//bombers = 13
					for (k=units[13]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_bmb[2];
						defender_table[i,table_size] = unit_bmb[1];
					}
				}
				//jets = 14
				for (k=units[14]; k>0; k--, i++)
				{	ipc_defender[i]       = ipc_defender[i-1]       + unit_jet[2];
					defender_table[i,table_size] = unit_jet[1];
				}
				//fighter = 12
				for (k=units[12]; k>0; k--, i++)
				{	ipc_defender[i]       = ipc_defender[i-1]       + unit_ftr[2];
					defender_table[i,table_size] = unit_ftr[1];
				}
				if(ool_defender==2)
				{	//heavy_bombers
					for (k=units[15]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_hbmb[2];	
						defender_table[i,table_size] = unit_hbmb[1];
					}
					//bombers = 13
					for (k=units[13]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_bmb[2];
						defender_table[i,table_size] = unit_bmb[1];
					}
				}
				//arm = 11
				for (k=units[11]; k>0; k--, i++)
				{	ipc_defender[i]       = ipc_defender[i-1]       + unit_arm[2];
					defender_table[i,table_size] = unit_arm[1];
				}
				if(ool_defender==1)
				{	//heavy_bombers
					for (k=units[15]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_hbmb[2];
						defender_table[i,table_size] = unit_hbmb[1];
					}
					//bombers = 13
					for (k=units[13]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_bmb[2];
						defender_table[i,table_size] = unit_bmb[1];
					}
				}
				//rtl = 10
				for (k=units[10]; k>0; k--, i++)
				{	ipc_defender[i]       = ipc_defender[i-1]       + unit_rtl[2];
					defender_table[i,table_size] = unit_rtl[1];
				}
				//inf = 9
				for (k=units[9]; k>0; k--, i++)
				{	ipc_defender[i]       = ipc_defender[i-1]       + unit_inf[2];
					defender_table[i,table_size] = unit_inf[1];
				}
				// Bombers stand last here, so they are lost first.
				if(ool_defender==0)
				{	//heavy_bombers
					for (k=units[15]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_hbmb[2];
						defender_table[i,table_size] = unit_hbmb[1];
					}
					//bombers = 13
					for (k=units[13]; k>0; k--, i++)
					{	ipc_defender[i]       = ipc_defender[i-1]       + unit_bmb[2];
						defender_table[i,table_size] = unit_bmb[1];
					}
				}
				// one blank entry for the initial 0,0 step
				i++;
			}

			// create overall defender_table
			_make_overall_table(defender_table, anzahl_defender, table_size);

			// ipc_defender_all-ipc_defender[j] is then the value destroyed when j defenders
			// remain.
			ipc_defender_all	 = ipc_defender[anzahl_defender];
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _make_amphibious_table()
		{   
			// Ships use their attack chance; only the full-row distribution is read later, by
			// _change_odds_amphibious.
			i=1;

			// create a single row of possibilities for the bombarding ships
			while (i<=anzahl_amphibious)
			{	//DD = 7
				for (k=units[7]; k>0; k--, i++)
						amphibious_table[i,anzahl_amphibious+1] = unit_dd[0];

				//BB = 8
				for (k=units[8]; k>0; k--, i++)
						amphibious_table[i,anzahl_amphibious+1] = unit_bb[0];

				// one blank entry for the initial 0,0 step
				i++;
			}

			// create overall matrix
			_make_overall_table(amphibious_table, anzahl_amphibious, anzahl_amphibious+1);
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		// Row x of a table holds the chances of 0..x hits by its first x units, from each unit's
		// own chance in the given column.
		private void _make_overall_table(double[,] table, int anzahl, int column)
		{
			// insert first respectively extra value for "no battle occured, no ipc gained"
			table[0,0]=1;

			// Row x comes from row x-1: each count y either stays (unit x misses) or moves to y+1
			// (unit x hits). Cells are added into, so the table must start at zero apart from the
			// chance column, and smaller rows stay valid for smaller groups.
			for	(x=1; x<=anzahl; x++)
			{	 for(y=0; y<anzahl; y++)
				{	table[x,y]   = table[x,y]   + table[x-1,y]* (1-table[x,column]);
					table[x,y+1] = table[x,y+1] + table[x-1,y]* table[x,column];
				}
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _make_attacker_table()
		{   ipc_attacker= new double [table_size];

			// The kept ground unit is an arm if there is one, else a rtl, else an inf.
			ool_attacker_arm = ool_attacker==1 && units[2]>0 ? 1 : 0;
			// Example: ool 1 with 0 arm and 2 rtl keeps one rtl and no inf; with no arm or rtl the
			// kept unit is an inf.
			ool_attacker_rtl = ool_attacker==1 && units[2]==0 && units[1]>0 ? 1 : 0;
			ool_attacker_inf = ool_attacker - ool_attacker_arm - ool_attacker_rtl;

			// position 1 is lost last
			i=1;
			// Order from position 1: kept unit, bombers, jets, fighters, arm, rtl, supported inf,
			// plain inf; the last positions are lost first.
			_add_attacker(ool_attacker_arm, unit_arm[0], unit_arm[2]);
			_add_attacker(ool_attacker_rtl, unit_rtl[0], unit_rtl[2]);
			_add_attacker(ool_attacker_inf, unit_inf[0], unit_inf[2]);
			// The input fills either units[6] or units[4] from one button, so all bombers use one
			// set of values.
			if (units[6]>0)
				_add_attacker(bomber_in_battle, unit_hbmb[0], unit_hbmb[2]);
			else
				_add_attacker(bomber_in_battle, unit_bmb[0], unit_bmb[2]);
			_add_attacker(units[5], unit_jet[0], unit_jet[2]);
			_add_attacker(fighter_in_battle, unit_ftr[0], unit_ftr[2]);
			_add_attacker(units[2]-ool_attacker_arm, unit_arm[0], unit_arm[2]);
			_add_attacker(units[1]-ool_attacker_rtl, unit_rtl[0], unit_rtl[2]);
			// each rtl supports one inf, which attacks like a rtl
			x_buffer = Math.Min(units[0]-ool_attacker_inf, units[1]);
			// Example: 3 inf and 1 rtl give 1 inf at the rtl chance and 2 plain inf, each valued
			// as inf.
			_add_attacker(x_buffer, unit_rtl[0], unit_inf[2]);
			_add_attacker(units[0]-ool_attacker_inf-x_buffer, unit_inf[0], unit_inf[2]);

			// Planes shot by aa (fighter, bomber) are left out of the unit count.
			_make_overall_table(attacker_table, anzahl_attacker-fighter-bomber, table_size);

			// every surviving unit retreats with the attacker
			ipc_attacker_groundunit = ipc_attacker;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _add_attacker(int anzahl, double chance, double ipc)
		{
			// Appends anzahl units from the current i onward, each adding ipc to the running
			// value; i ends one past the last filled position.
			for (k=anzahl; k>0; k--, i++)
			{	ipc_attacker[i]       = ipc_attacker[i-1]       + ipc;
				attacker_table[i,table_size] = chance;
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		// attacking air alive among the first n attackers: it stands right after the kept ground unit
		private int _air_alive(int n)
		{	return Math.Min(Math.Max(n-ool_attacker, 0), air_in_battle+units[5]);	}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _make_retreat_table()
		{	double kill_all;

			// Fresh tables per aa outcome, since the attacker table differs for each.
			retreat_table = new double [2,table_size,table_size];
			flag_table    = new bool [2,table_size,table_size];

			// States are filled with growing i and j, and every next state (i-y, j-x) with x+y>0
			// is smaller in one count, so its values and flags are ready when read. Rows with 0
			// attackers stay 0.
			for (i=1; i<=anzahl_attacker-fighter-bomber; i++)
			{	retreat_table[0,i,0] = retreat_table[1,i,0] = 1;

				for (j=1; j<=anzahl_defender; j++)
				{	// the chance to win after the next round; [1] counts the later retreats as lost
					for (x=0; x<=i; x++)
						for (y=0; y<=j; y++)
							if (x+y>0)
							{	retreat_buffer = attacker_table[i,x]*defender_table[j,y];
								retreat_table[0,i,j] += retreat_buffer*retreat_table[0,Math.Max(i-y,0),Math.Max(j-x,0)];
								// A next state flagged for retreat adds nothing to kind 1, which
								// is why flags must be set before larger states read them.
								if (!flag_table[0,Math.Max(i-y,0),Math.Max(j-x,0)])
									retreat_table[1,i,j] += retreat_buffer*retreat_table[1,Math.Max(i-y,0),Math.Max(j-x,0)];
							}
					// Dividing by 1-retreat_zerohits leaves out rounds with no hit on either side,
					// as _calculate_matrix does.
					retreat_zerohits = attacker_table[i,0]*defender_table[j,0];
					retreat_table[0,i,j] /= 1-retreat_zerohits;
					retreat_table[1,i,j] /= 1-retreat_zerohits;

					// With the default bounds every state qualifies; e.g. a minimum of 3 attackers
					// skips states with fewer than 3.
					if (i>=Retreat_min_attacker && j>Retreat_max_defender)
						if (Retreat_absolut && retreat_table[0,i,j]<Retreat_value || Retreat_recursive && retreat_table[1,i,j]<Retreat_value)
							flag_table[0,i,j] = true;

					if (Retreat_strafe)
					{	kill_all = 0;
						// kill_all is the chance the attackers score at least j hits, removing
						// every defender in the next round.
						for (x=j; x<=i; x++)
							kill_all += attacker_table[i,x];
						if (kill_all>Strafe_value)
							flag_table[0,i,j] = true;
					}

					// Save air: in an amphibious assault the ground units can't retreat and fight on.
					if (Retreat_save_air && _air_alive(i)>0 && retreat_table[0,i,j]<Save_air_value)
						if (amphibious_assault && _air_alive(i)<i)
							flag_table[1,i,j] = true;
						else
							flag_table[0,i,j] = true;
				}
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _calculate_matrix()
		{
			// Goes from the start state downward; every move lowers i or j, so a state is taken
			// only after all mass flowing into it has arrived. States with i or j at 0 are never
			// taken, so finished battles stay in matrix.
			for (i=anzahl_attacker-fighter-bomber; i>0; i--)
				for (j=anzahl_defender; j>0; j--)
				{	matrix_buffer = matrix[i,j];
					if (matrix_buffer==0)
						continue;

					// a retreat comes after a round, so the starting state always fights
					if (i<anzahl_attacker-fighter-bomber || j<anzahl_defender)
					{	if (flag_table[0,i,j])
						{	retreat_matrix[fighter,bomber,i,j] = matrix_buffer;
							continue;
						}
						if (flag_table[1,i,j])
						{	x = i-_air_alive(i);
							amph_matrix[fighter,bomber,x,j]     += matrix_buffer;
							// Stores the chance-weighted value of the leaving planes, the
							// positions right after the kept unit.
							ipc_amph_matrix[fighter,bomber,x,j] += matrix_buffer*(ipc_attacker[ool_attacker+_air_alive(i)]-ipc_attacker[ool_attacker]);
							// Zeroed so this mass counts only in amph_matrix until the second pass
							// continues it.
							matrix[i,j] = 0;
							continue;
						}
					}

					// the rounds in which both sides miss are left out
					zerohits = attacker_table[i,0]*defender_table[j,0];
					// Cleared before spreading; every move with x+y>0 leaves this state, so
					// nothing stays behind.
					matrix[i,j] = 0;
					for (x=0; x<=i; x++)
						for (y=0; y<=j; y++)
							if (x+y>0)
								matrix[Math.Max(i-y,0),Math.Max(j-x,0)] += matrix_buffer*attacker_table[i,x]*defender_table[j,y]/(1-zerohits);
				}
			// Stores this aa slice before the next fighter and bomber counts overwrite matrix.
			_add_odds_to_result_matrix();
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		private void _change_odds_amphibious()
		{	amph_overkill=0;
		
			// amph_overkill sums the chance of at least as many ship hits as defenders.
			if (anzahl_amphibious>=anzahl_defender)
				for (i=anzahl_amphibious; i>=anzahl_defender; i--)
					amph_overkill+=amphibious_table[anzahl_amphibious,i];

			// Only the start state (all remaining attackers, all defenders) is reshaped; it is the
			// only nonzero state when this runs.
			amphibious_buffer = matrix[anzahl_attacker-fighter-bomber,anzahl_defender];

			// Example: 2 ships at 0.5 each and 3 defenders move 0.5 of the start mass to 2
			// defenders left and 0.25 to 1, leaving 0.25 in place.
			for (i=1; i<=Math.Min(anzahl_amphibious,anzahl_defender);i++)
				matrix[anzahl_attacker-fighter-bomber,anzahl_defender-i]= amphibious_buffer*amphibious_table[anzahl_amphibious,i];

			// If ships can kill every defender, the i = anzahl_defender entry set above is
			// replaced by the full overkill sum.
			matrix[anzahl_attacker-fighter-bomber,0]=amphibious_buffer*amph_overkill;
			// With no ships row 0 is just table[0,0]=1, so the start state keeps all its mass.
			matrix[anzahl_attacker-fighter-bomber,anzahl_defender]= amphibious_buffer*amphibious_table[anzahl_amphibious,0];
		}
		///////////////////////////////////////////////////////////////////////////////////////////////
		private void _merge_result_matrix()
		{
			// Sums all aa slices; ipc cells are weighted by chance so dividing later gives
			// averages. The loop leaves fighter and bomber one past their bounds.
			for (fighter=0; fighter<=fighter_possibly_hit; fighter++)
				for (bomber=0; bomber<=bomber_possibly_hit; bomber++)
					for (i=0; i<table_size; i++)
						for (j=0; j<table_size; j++)
						{	output_matrix[i,j]             += result_matrix[fighter,bomber,i,j];
							output_ipc_matrix[i,j]         += result_matrix[fighter,bomber,i,j]*ipc_matrix[fighter,bomber,i,j];
							output_retreat_matrix[i,j]     += retreat_matrix[fighter,bomber,i,j];
							output_ipc_retreat_matrix[i,j] += retreat_matrix[fighter,bomber,i,j]*ipc_matrix[fighter,bomber,i,j];
							output_amph_matrix[i,j]        += amph_matrix[fighter,bomber,i,j];
							output_ipc_amph_matrix[i,j]    += ipc_amph_matrix[fighter,bomber,i,j];
						}
		}
		///////////////////////////////////////////////////////////////////////////////////////////////
		private void _show_results(double amph_odds, double amph_ipc)
		{	string attacker_string="", defender_string="";
			double attacker_odds=0, defender_odds=0, retreat_odds=0, ipc_all=0, ipc_retreat=0;
			double cumulated=0, chance, ipc;

			create_unit_string(ref attacker_string, ref defender_string);
			// Cells with no defenders left and at least one attacker are attacker wins; any
			// defender left counts for the defender, and (0,0) for neither.
			for (i=0; i<table_size; i++)
				for (j=0; j<table_size; j++)
				{	if (j>0)
						defender_odds += output_matrix[i,j];
					else if (i>0)
						attacker_odds += output_matrix[i,j];
					retreat_odds += output_retreat_matrix[i,j];
					ipc_all      += output_ipc_matrix[i,j];
					ipc_retreat  += output_ipc_retreat_matrix[i,j];
				}

			attacker_string_textBox.Text      = attacker_string;
			defender_string_textBox.Text      = defender_string;
			attacker_odds_textBox.Text        = (100*attacker_odds).ToString("0.00");
			defender_odds_textBox.Text        = (100*defender_odds).ToString("0.00");
			// Outcomes with neither a retreat nor the air leaving.
			no_retreat_odds_textBox.Text      = (100*(1-retreat_odds-amph_odds)).ToString("0.00");
			retreat_odds_textBox.Text         = (100*retreat_odds).ToString("0.00");
			retreat_amph_odds_textBox.Text    = (100*amph_odds).ToString("0.00");
			// Average balance over those outcomes, after taking out the retreat and
			// continued-battle parts.
			avg_ipc_textBox.Text              = _average(ipc_all-ipc_retreat-amph_ipc, 1-retreat_odds-amph_odds);
			avg_retreat_ipc_textBox.Text      = _average(ipc_retreat, retreat_odds);
			avg_retreat_amph_ipc_textBox.Text = _average(amph_ipc, amph_odds);
			// Overall chance-weighted balance; positive when the defender lost more ipc value than
			// the attacker.
			overall_ipc_textBox.Text          = _average(ipc_all, 1);

			output_dataTable.Columns.Add("attackers left");
			output_dataTable.Columns.Add("defenders left");
			output_dataTable.Columns.Add("chance %");
			output_dataTable.Columns.Add("cumulated %");
			output_dataTable.Columns.Add("avg IPC");

			// attacker wins by survivors, then both gone
			for (i=table_size-1; i>=0; i--)
				_add_row(Convert.ToString(i), 0, output_matrix[i,0], output_ipc_matrix[i,0], ref cumulated);

			// defender holds by survivors; without complete results the attackers left are summed
			for (j=1; j<table_size; j++)
			{	chance = ipc = 0;
				// Runs from most attackers left down, matching the attacker-win rows above.
				for (i=table_size-1; i>=0; i--)
					if (complete_results)
						_add_row(Convert.ToString(i), j, output_matrix[i,j], output_ipc_matrix[i,j], ref cumulated);
					else
					{	chance += output_matrix[i,j];
						ipc    += output_ipc_matrix[i,j];
					}
				// One summed row per defender count, with the attackers-left cell blank.
				if (!complete_results)
					_add_row("", j, chance, ipc, ref cumulated);
			}

			// Shows the table and switches to the result tab.
			output_dataGrid.DataSource = output_dataTable;
			parent.tabControl1.SelectedTab = tabPage_to_focus;
		}
		///////////////////////////////////////////////////////////////////////////////////////////////
		private void _add_row(string attackers, int defenders, double chance, double ipc, ref double cumulated)
		{	if (chance<=0)
				return;
			// cumulated runs over rows in the order they are added, starting with attacker wins
			// with most survivors; rows with no chance are skipped and do not change it.
			cumulated += chance;
			// The average ipc is the weighted sum divided by the row's chance.
			output_dataTable.Rows.Add(attackers, defenders, (100*chance).ToString("0.00"), (100*cumulated).ToString("0.00"), _average(ipc, chance));
		}
		///////////////////////////////////////////////////////////////////////////////////////////////
		private string _average(double ipc, double chance)
		{	return (chance>0 ? ipc/chance : 0).ToString("0.000");	}
		///////////////////////////////////////////////////////////////////////////////////////////////
		private void _add_odds_to_result_matrix()
		{	
			// Copies this aa slice and stores, for each state, defender value destroyed minus
			// attacker value lost.
			for (i=0; i<=anzahl_attacker-fighter-bomber; i++)
				for (j=0; j<=anzahl_defender; j++)
				{	result_matrix[fighter,bomber,i,j] = matrix[i,j];

					// Example: 1 arm and 1 inf against 2 inf ending at (1,0) keeps the arm (value
					// 5 of 8), so the balance is 6 - 3 = 3.
					if (j==0)
						ipc_matrix[fighter,bomber,i,j] = ipc_defender_all - ipc_defender[j] - (ipc_attacker_all - ipc_attacker[i]); 
					else
						ipc_matrix[fighter,bomber,i,j] = ipc_defender_all - ipc_defender[j] - (ipc_attacker_all - ipc_attacker_groundunit[i]); 
				}
		}
		///////////////////////////////////////////////////////////////////////////////////////////////
		private void _calculate()
		{
			// One slice per pair of fighters and bombers shot, since each aa outcome starts from a
			// different attacker count.
			amph_matrix = new double [fighter_possibly_hit+1, bomber_possibly_hit+1,table_size,table_size];
			retreat_matrix = new double [fighter_possibly_hit+1, bomber_possibly_hit+1,table_size,table_size];
			ipc_matrix     = new double [fighter_possibly_hit+1, bomber_possibly_hit+1,table_size,table_size];
			ipc_amph_matrix = new double [fighter_possibly_hit+1, bomber_possibly_hit+1,table_size,table_size];
			result_matrix  = new double [fighter_possibly_hit+1, bomber_possibly_hit+1,table_size,table_size];

			// Defender and ship tables do not depend on the aa outcome, so they are built once.
			_make_defender_table();
			_make_amphibious_table();


			///////////////////////////////////////////////////////////////////////////////////////////////
			for(fighter=0; fighter<=fighter_possibly_hit; fighter++)
			{   fighter_in_battle=anzahl_fighter - fighter;

				for(bomber=0; bomber<=bomber_possibly_hit; bomber++)
				{   attacker_table	    = new double [table_size, table_size+1];
					// Planes not shot down stay in the battle and take their places in the
					// attacker order.
					bomber_in_battle=anzahl_bomber - bomber;
					air_in_battle=fighter_in_battle+bomber_in_battle;
	
					// speicherfeld zuweisen
					matrix=new double [table_size,table_size];

					// Start mass is the chance that exactly this many fighters and bombers are
					// shot.
					matrix[anzahl_attacker-fighter-bomber,anzahl_defender] = fighter_table[anzahl_fighter,fighter]
																		   * bomber_table[anzahl_bomber,bomber];


					///* Amphibious Assault *//
					_change_odds_amphibious();

					// Order matters: the attacker table depends on the planes left in battle, the
					// retreat table on the attacker table, and _calculate_matrix on both.
					_make_attacker_table();
					_make_retreat_table();
					_calculate_matrix();
				}
			}
		}
		

		//*************************************************************************************//
    	//*************************************************************************************//
		private bool Error_check()
		{
			// Range checks on the fractions read from the form come first and stop at the first
			// failure.
			if (Retreat_absolut || Retreat_recursive)
				if (Retreat_value<0 || Retreat_value>1.00)
				{	errorDialog("You must enter a value between 0-100 for " +parent.groupBox6.Text);
					return false;
				}

			if (Retreat_strafe)
				if (Strafe_value<0 || Strafe_value>1.00)
				{	errorDialog("You must enter a value between 0-100 for " +parent.checkBox8.Text);
					return false;
				}

			if (Retreat_save_air)
				if (Save_air_value<0 || Save_air_value>1.00)
				{	errorDialog("You must enter a value between 0-100 for " +parent.checkBox10.Text);
					return false;
				}

			// Only the first failing check in this chain shows a dialog, and every path except the
			// final else returns false.
			if (anzahl_attacker+anzahl_amphibious==0)
				errorDialog("You must first enter any attacking unit");
			else
			if (units[3]+units[4]+units[5]+units[6]==0 && Retreat_save_air) 
				errorDialog("You may not choose Save Air, unless at least one attacking air is involved");
			else
			if (units[0]+units[1]+units[2]==0 && ool_attacker==1) 
				errorDialog("You must at least enter one ground unit if option "+parent.checkBox2.Text+" is set");
			else
			if (units[0]+units[1]+units[2]==0 && anzahl_amphibious>0) 
				errorDialog("You must at least enter one ground unit for an amphibious assault");
			else
			if (anzahl_defender==0)
				errorDialog("You must first enter any defending unit");
			else
			{
				// An amphibious assault needs the radioButton7 choice and no strafe.
				if (amphibious_assault)
					if (Retreat_strafe || !Retreat_options)
					{	errorDialog("You may not combine Amphibious Assault with any retreat option except Save Air");
						return false;
					}

				if (ool_attacker==1 && Retreat_strafe) 
					errorDialog("You may not combine "+parent.checkBox2.Text+" with "+parent.checkBox8.Text);
				else
				if (fighter_over_aa>units[3] || bomber_over_aa>units[4]+units[6])
					errorDialog("You may not enter more additional aa-guns for fighter or bomber than the number of units");
				else
				if (parent.radioButton1.Checked && Retreat_min_attacker>anzahl_attacker)
					errorDialog("The number of surviving attacker for "+parent.groupBox8.Text+" is greater than the number of attacker");
				else
				if (parent.radioButton2.Checked && Retreat_max_defender>anzahl_defender)
					errorDialog("The number of surviving defender for "+parent.groupBox8.Text+" is greater than the number of defender");
				else
					return true;
			}
			return false;
		}
		//*************************************************************************************//
    	//*************************************************************************************//
		private void create_unit_string(ref string attacker_string, ref string defender_string)
		{
			// Builds comma-separated lists such as 3 inf, 1 rtl; zero counts are skipped.
			if (units[0]!=0)
				attacker_string = Convert.ToString(units[0])+ " inf";
			if (units[1]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[1])+ " rtl";
				else
					attacker_string += ", "+ Convert.ToString(units[1])+ " rtl";
			if (units[2]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[2])+ " arm";
				else
					attacker_string += ", "+ Convert.ToString(units[2])+ " arm";
			if (units[3]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[3])+ " ftr";
				else
					attacker_string += ", "+ Convert.ToString(units[3])+ " ftr";

			if (units[5]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[5])+ " jet";
				else
					attacker_string += ", "+ Convert.ToString(units[5])+ " jet";

			if (units[4]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[4])+ " bmb";
				else
					attacker_string += ", "+ Convert.ToString(units[4])+ " bmb";
			if (units[6]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[6])+ " hbmb";
				else
					attacker_string += ", "+ Convert.ToString(units[6])+ " hbmb";

			
			if (units[7]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[7])+ " DD";
				else
					attacker_string += ", "+ Convert.ToString(units[7])+ " DD";
			if (units[8]!=0)
				if (attacker_string=="")
					attacker_string = Convert.ToString(units[8])+ " BB";
				else
					attacker_string += ", "+ Convert.ToString(units[8])+ " BB";

			if (units[9]!=0)
				defender_string = Convert.ToString(units[9])+ " inf";
			if (units[10]!=0)
				if (defender_string=="")
					defender_string = Convert.ToString(units[10])+ " rtl";
				else
					defender_string += ", "+ Convert.ToString(units[10])+ " rtl";
			if (units[11]!=0)
				if (defender_string=="")
					defender_string = Convert.ToString(units[11])+ " arm";
				else
					defender_string += ", "+ Convert.ToString(units[11])+ " arm";
			if (units[12]!=0)
				if (defender_string=="")
					defender_string = Convert.ToString(units[12])+ " ftr";
				else
					defender_string += ", "+ Convert.ToString(units[12])+ " ftr";
			if (units[14]!=0)
				if (defender_string=="")
					defender_string = Convert.ToString(units[14])+ " jet";
				else
					defender_string += ", "+ Convert.ToString(units[14])+ " jet";
			if (units[13]!=0)
				if (defender_string=="")
					defender_string = Convert.ToString(units[13])+ " bmb";
				else
					defender_string += ", "+ Convert.ToString(units[13])+ " bmb";
			if (units[15]!=0)
				if (defender_string=="")
					defender_string = Convert.ToString(units[15])+ " hbmb";
				else
					defender_string += ", "+ Convert.ToString(units[15])+ " hbmb";

			// The aa-gun is listed with the defenders when its box is checked.
			if (parent.checkBox1.Checked)
				if (defender_string=="")
					defender_string = "aa-gun";
				else
					defender_string +=", aa-gun";
		}
	
		
		//Error MessageBox
		private void errorDialog(string message)
		{	MessageBox.Show(message, "Error", MessageBoxButtons.OK,MessageBoxIcon.None);}
	}
}
