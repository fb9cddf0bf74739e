/*
 * Windows Forms screen that solves a triangle from exactly three of seven entered values: three
 * angles, three sides and a height. On Calc, the fields are trimmed and counted, a run check fires
 * every fifth press, and the texts are parsed into the shared Calc object, with angles converted
 * to radians unless RAD is chosen. Calc.CalcNow then solves, and Display_All writes every value
 * back in the selected angle format. Switching the format radio buttons re-reads the fields in the
 * old format and redisplays them in the new one, using Calc's convertedOnce and CurrentSelInd.
 * Registration state read through IdClass decides what the About box offers and whether the
 * application exits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Unique_Id;

namespace Triangulator_for_PPC
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox FieldAngleA;
		private System.Windows.Forms.TextBox FieldAngleB;
		private System.Windows.Forms.TextBox FieldAngleC;
		private System.Windows.Forms.TextBox FieldSideC;
		private System.Windows.Forms.TextBox FieldSideA;
		private System.Windows.Forms.TextBox FieldSideB;
		private System.Windows.Forms.TextBox FieldHeight;
		/// <summary>
		/// All four format buttons sit directly on the form, so checking one unchecks the others;
		/// their handlers record RAD, DDD, DMM and DMS as CurrentSelInd 1 to 4, which ReadAllFields
		/// uses to know how the current texts were written.
		/// </summary>
		private System.Windows.Forms.RadioButton PrefsCheckboxDDD;
		private System.Windows.Forms.RadioButton PrefsCheckboxDDM;
		private System.Windows.Forms.RadioButton PrefsCheckboxDMS;
		private System.Windows.Forms.RadioButton PrefsCheckboxRad;

		/// <summary>
		/// Loaded once in the constructor and drawn under all controls by OnPaint.
		/// </summary>
		private System.Drawing.Image backgroundImage;
		/// <summary>
		/// Keeps the solver's inputs and results between events, with angles held in radians; its
		/// convertedOnce and CurrentSelInd fields are the state shared between the Calc button and
		/// the format handlers.
		/// </summary>
		Calc c = new Calc();
		/// <summary>
		/// Parses field text into numbers, optionally converting degrees to radians, and formats
		/// degree values back as DDD, DMM or DMS text.
		/// </summary>
		parse_dms.dms Tparse = new parse_dms.dms();
		private System.Windows.Forms.Button but_clrA;
		private System.Windows.Forms.Button but_clrB;
		private System.Windows.Forms.Button but_clrC;
		private System.Windows.Forms.Button but_clrsb;
		private System.Windows.Forms.Button but_clrsc;
		private System.Windows.Forms.Button but_clrh;
		private System.Windows.Forms.Button but_clrsa;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button Main_But_ClearAll;
		private System.Windows.Forms.Button button3;
		/// <summary>
		/// Incremented on every Calc press, including presses later rejected for a wrong count, and
		/// read by ShowDemoVersionMessage.
		/// </summary>
		int NrOfTimesCalcWasPressed =0; //used to determine when to start evaluating 'trustworthyness'

		public Form1()
		{
			// OnPaint draws this bitmap on every paint, so it is loaded from the embedded resource
			// before InitializeComponent creates the controls.
			backgroundImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
				GetManifestResourceStream("Triangulator_for_PPC.triangle.bmp"));
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// 
		/// 
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.FieldAngleA = new System.Windows.Forms.TextBox();
			this.FieldAngleB = new System.Windows.Forms.TextBox();
			this.FieldAngleC = new System.Windows.Forms.TextBox();
			this.FieldSideC = new System.Windows.Forms.TextBox();
			this.FieldSideA = new System.Windows.Forms.TextBox();
			this.FieldSideB = new System.Windows.Forms.TextBox();
			this.FieldHeight = new System.Windows.Forms.TextBox();
			this.but_clrA = new System.Windows.Forms.Button();
			this.but_clrB = new System.Windows.Forms.Button();
			this.but_clrC = new System.Windows.Forms.Button();
			this.but_clrsb = new System.Windows.Forms.Button();
			this.but_clrsc = new System.Windows.Forms.Button();
			this.but_clrh = new System.Windows.Forms.Button();
			this.but_clrsa = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.Main_But_ClearAll = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.PrefsCheckboxDDD = new System.Windows.Forms.RadioButton();
			this.PrefsCheckboxDDM = new System.Windows.Forms.RadioButton();
			this.PrefsCheckboxDMS = new System.Windows.Forms.RadioButton();
			this.PrefsCheckboxRad = new System.Windows.Forms.RadioButton();
			// 
			// FieldAngleA
			// 
			this.FieldAngleA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldAngleA.Location = new System.Drawing.Point(84, 8);
			this.FieldAngleA.Size = new System.Drawing.Size(72, 21);
			this.FieldAngleA.Text = "";
			// 
			// FieldAngleB
			// 
			this.FieldAngleB.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldAngleB.Location = new System.Drawing.Point(132, 220);
			this.FieldAngleB.Size = new System.Drawing.Size(72, 21);
			this.FieldAngleB.Text = "";
			// 
			// FieldAngleC
			// 
			this.FieldAngleC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldAngleC.Location = new System.Drawing.Point(36, 220);
			this.FieldAngleC.Size = new System.Drawing.Size(72, 21);
			this.FieldAngleC.Text = "";
			// 
			// FieldSideC
			// 
			this.FieldSideC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldSideC.Location = new System.Drawing.Point(166, 74);
			this.FieldSideC.Size = new System.Drawing.Size(72, 21);
			this.FieldSideC.Text = "";
			// 
			// FieldSideA
			// 
			this.FieldSideA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldSideA.Location = new System.Drawing.Point(84, 245);
			this.FieldSideA.Size = new System.Drawing.Size(72, 21);
			this.FieldSideA.Text = "";
			// 
			// FieldSideB
			// 
			this.FieldSideB.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldSideB.Location = new System.Drawing.Point(1, 74);
			this.FieldSideB.Size = new System.Drawing.Size(72, 21);
			this.FieldSideB.Text = "";
			// 
			// FieldHeight
			// 
			this.FieldHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FieldHeight.Location = new System.Drawing.Point(84, 136);
			this.FieldHeight.Size = new System.Drawing.Size(72, 21);
			this.FieldHeight.Text = "";
			// 
			// but_clrA
			// 
			this.but_clrA.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrA.Location = new System.Drawing.Point(110, 30);
			this.but_clrA.Size = new System.Drawing.Size(20, 20);
			this.but_clrA.Text = "A";
			this.but_clrA.Click += new System.EventHandler(this.but_clrA_Click);
			// 
			// but_clrB
			// 
			this.but_clrB.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrB.Location = new System.Drawing.Point(206, 220);
			this.but_clrB.Size = new System.Drawing.Size(20, 20);
			this.but_clrB.Text = "B";
			this.but_clrB.Click += new System.EventHandler(this.but_clrB_Click);
			// 
			// but_clrC
			// 
			this.but_clrC.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrC.Location = new System.Drawing.Point(14, 220);
			this.but_clrC.Size = new System.Drawing.Size(20, 20);
			this.but_clrC.Text = "C";
			this.but_clrC.Click += new System.EventHandler(this.but_clrC_Click);
			// 
			// but_clrsb
			// 
			this.but_clrsb.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrsb.Location = new System.Drawing.Point(40, 96);
			this.but_clrsb.Size = new System.Drawing.Size(20, 20);
			this.but_clrsb.Text = "b";
			this.but_clrsb.Click += new System.EventHandler(this.but_clrsb_Click);
			// 
			// but_clrsc
			// 
			this.but_clrsc.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrsc.Location = new System.Drawing.Point(180, 96);
			this.but_clrsc.Size = new System.Drawing.Size(20, 20);
			this.but_clrsc.Text = "c";
			this.but_clrsc.Click += new System.EventHandler(this.but_clrsc_Click);
			// 
			// but_clrh
			// 
			this.but_clrh.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrh.Location = new System.Drawing.Point(62, 136);
			this.but_clrh.Size = new System.Drawing.Size(20, 20);
			this.but_clrh.Text = "h";
			this.but_clrh.Click += new System.EventHandler(this.but_clrh_Click);
			// 
			// but_clrsa
			// 
			this.but_clrsa.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.but_clrsa.Location = new System.Drawing.Point(62, 245);
			this.but_clrsa.Size = new System.Drawing.Size(20, 20);
			this.but_clrsa.Text = "a";
			this.but_clrsa.Click += new System.EventHandler(this.but_clrsa_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(50, 180);
			this.button1.Size = new System.Drawing.Size(48, 20);
			this.button1.Text = "Calc";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Main_But_ClearAll
			// 
			this.Main_But_ClearAll.Location = new System.Drawing.Point(136, 180);
			this.Main_But_ClearAll.Size = new System.Drawing.Size(48, 20);
			this.Main_But_ClearAll.Text = "Clear";
			this.Main_But_ClearAll.Click += new System.EventHandler(this.Main_But_ClearAll_Click_1);
			// 
			// button3
			// 
			this.button3.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular);
			this.button3.Location = new System.Drawing.Point(196, 2);
			this.button3.Size = new System.Drawing.Size(42, 20);
			this.button3.Text = "About";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// PrefsCheckboxDDD
			// 
			this.PrefsCheckboxDDD.Checked = true;
			this.PrefsCheckboxDDD.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.PrefsCheckboxDDD.Location = new System.Drawing.Point(4, 4);
			this.PrefsCheckboxDDD.Size = new System.Drawing.Size(56, 16);
			this.PrefsCheckboxDDD.Text = "DDD";
			this.PrefsCheckboxDDD.CheckedChanged += new System.EventHandler(this.PrefsCheckboxDDD_CheckedChanged);
			// 
			// PrefsCheckboxDDM
			// 
			this.PrefsCheckboxDDM.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.PrefsCheckboxDDM.Location = new System.Drawing.Point(4, 20);
			this.PrefsCheckboxDDM.Size = new System.Drawing.Size(56, 16);
			this.PrefsCheckboxDDM.Text = "DMM";
			this.PrefsCheckboxDDM.CheckedChanged += new System.EventHandler(this.PrefsCheckboxDDM_CheckedChanged_1);
			// 
			// PrefsCheckboxDMS
			// 
			this.PrefsCheckboxDMS.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.PrefsCheckboxDMS.Location = new System.Drawing.Point(4, 36);
			this.PrefsCheckboxDMS.Size = new System.Drawing.Size(56, 16);
			this.PrefsCheckboxDMS.Text = "DMS";
			this.PrefsCheckboxDMS.CheckedChanged += new System.EventHandler(this.PrefsCheckboxDMS_CheckedChanged_1);
			// 
			// PrefsCheckboxRad
			// 
			this.PrefsCheckboxRad.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.PrefsCheckboxRad.Location = new System.Drawing.Point(4, 52);
			this.PrefsCheckboxRad.Size = new System.Drawing.Size(56, 16);
			this.PrefsCheckboxRad.Text = "RAD";
			this.PrefsCheckboxRad.CheckedChanged += new System.EventHandler(this.PrefsCheckboxRad_CheckedChanged_1);
			// 
			// Form1
			// 
			this.Controls.Add(this.PrefsCheckboxRad);
			this.Controls.Add(this.PrefsCheckboxDMS);
			this.Controls.Add(this.PrefsCheckboxDDM);
			this.Controls.Add(this.PrefsCheckboxDDD);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.Main_But_ClearAll);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.but_clrsa);
			this.Controls.Add(this.but_clrh);
			this.Controls.Add(this.but_clrsc);
			this.Controls.Add(this.but_clrsb);
			this.Controls.Add(this.but_clrC);
			this.Controls.Add(this.but_clrB);
			this.Controls.Add(this.but_clrA);
			this.Controls.Add(this.FieldHeight);
			this.Controls.Add(this.FieldSideB);
			this.Controls.Add(this.FieldSideA);
			this.Controls.Add(this.FieldSideC);
			this.Controls.Add(this.FieldAngleC);
			this.Controls.Add(this.FieldAngleB);
			this.Controls.Add(this.FieldAngleA);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Text = "Triangulator V1.0";
			this.Load += new System.EventHandler(this.Form1_Load);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}
		private void Form1_Load(object sender, System.EventArgs e)
		{
		}		

		/// <summary>
		/// Reads the stored registration value, with 0 when absent, and opens the About box when it
		/// differs from the Registration object's valid value; the cast unboxes, so the stored
		/// object must be a boxed uint.
		/// </summary>
		private void CheckRegStatus()
		{
			object testvalue = IdClass.GetSetting("Triangulator", "002", 0);
			Register.Registration r = new Register.Registration();

			if ((uint)testvalue != r.regvalid)
			{
				ShowAboutForm();
			}
		}

		/// <summary>
		/// Stretches the whole bitmap over the client area: the source rectangle is the full image
		/// and the destination is ClientRectangle, so the picture scales with the form.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) 
		{
			e.Graphics.DrawImage(backgroundImage, ClientRectangle,
				new Rectangle(0, 0, backgroundImage.Width, backgroundImage.Height), 
				GraphicsUnit.Pixel);
		}


		private void button1_Click(object sender, System.EventArgs e)
		{
			// Counting trims every field in place, so whitespace-only entries become empty and are
			// not counted.
			int NrOfGivenParameters = CountGivenParameters();
			// The run check counts this press even when the count below is rejected.
			ShowDemoVersionMessage();

			//there are no (values) entered into any fields that would need re-converting
			c.convertedOnce = true;

			// Exactly three values are accepted; for example angles A and B plus side a give 3 and
			// proceed, while 2 or 4 show the message and leave Calc unchanged.
			if(NrOfGivenParameters<3 || NrOfGivenParameters>3)
			{
				MessageBox.Show("You supplied "+NrOfGivenParameters.ToString()+" parameters. Please supply exactly three parameters, and leave the others blank\n\n"+
					"Tip : You can easily clear individual parameters by clicking on its symbol.",
					"Wrong number of parameters");
				return;
			}

			// With RAD chosen, angle text is taken as radians; in every other mode the parser
			// converts degrees to radians, so Calc always works in radians.
			bool ConvertDegToRad = false;
			if (PrefsCheckboxRad.Checked == true)
				ConvertDegToRad=false;
			else
				ConvertDegToRad=true;

			c.AngleA = Tparse.parse(FieldAngleA.Text, ConvertDegToRad);
			c.AngleB = Tparse.parse(FieldAngleB.Text, ConvertDegToRad);
			c.AngleC = Tparse.parse(FieldAngleC.Text, ConvertDegToRad);
			c.SideA = Tparse.parse(FieldSideA.Text, ConvertDegToRad);
			c.SideB = Tparse.parse(FieldSideB.Text, ConvertDegToRad);
			c.SideC = Tparse.parse(FieldSideC.Text, ConvertDegToRad);
			c.Height = Tparse.parse(FieldHeight.Text, ConvertDegToRad);

			// CalcNow fills in the unknowns on c, and Display_All then rewrites all seven fields
			// from it, replacing what the user typed.
			c.CalcNow();
			Display_All();
		}

		/// <summary>
		/// Each symbol button clears only its own field, so the user can drop one value to get back
		/// to three.
		/// </summary>
		private void but_clrA_Click(object sender, System.EventArgs e)
		{
			FieldAngleA.Text="";
		}

		private void but_clrsa_Click(object sender, System.EventArgs e)
		{
			FieldSideA.Text="";
		}

		private void but_clrB_Click(object sender, System.EventArgs e)
		{
			FieldAngleB.Text="";
		}

		private void but_clrC_Click(object sender, System.EventArgs e)
		{
			FieldAngleC.Text="";
		}

		private void but_clrsb_Click(object sender, System.EventArgs e)
		{
			FieldSideB.Text="";
		}

		private void but_clrsc_Click(object sender, System.EventArgs e)
		{
			FieldSideC.Text="";
		}

		private void but_clrh_Click(object sender, System.EventArgs e)
		{
			FieldHeight.Text="";
		}

		/// <summary>
		/// Counts the non-blank fields, giving 0 to 7; the trimmed text is written back, so later
		/// parsing sees no surrounding spaces.
		/// </summary>
		private int CountGivenParameters()
		{
			int NoOfParamsGiven = 0;

			//purge removing spaces infront and behind the value
			FieldSideA.Text = FieldSideA.Text.Trim();

			FieldSideB.Text = FieldSideB.Text.Trim();

			FieldSideC.Text = FieldSideC.Text.Trim();

			FieldAngleA.Text = FieldAngleA.Text.Trim();

			FieldAngleB.Text = FieldAngleB.Text.Trim();

			FieldAngleC.Text = FieldAngleC.Text.Trim();

			FieldHeight.Text = FieldHeight.Text.Trim();

			if(FieldSideA.Text != "")
				NoOfParamsGiven++;

			if(FieldSideB.Text != "")
				NoOfParamsGiven++;

			if(FieldSideC.Text != "")
				NoOfParamsGiven++;

			if(FieldAngleA.Text != "")
				NoOfParamsGiven++;

			if(FieldAngleB.Text != "")
				NoOfParamsGiven++;

			if(FieldAngleC.Text != "")
				NoOfParamsGiven++;

			if(FieldHeight.Text != "")
				NoOfParamsGiven++;

			return NoOfParamsGiven;
		}

		private void ShowDemoVersionMessage()
		{
			Register.Registration r = new Register.Registration();

			// The quotient equals its truncation only for multiples of five: counters 0, 5 and 10
			// give 0.0, 1.0 and 2.0 and trigger the check, while 3 gives 0.6 against 0 and does
			// not, so presses 1, 6 and 11 are checked.
			double Div = NrOfTimesCalcWasPressed/5.0;
			int IntDiv =(int)(NrOfTimesCalcWasPressed/5.0);
			if (Div == IntDiv)
				r.CheckIfAppMayRun();  //check if app may run and exit if may not

			//increment the NOP counter
			NrOfTimesCalcWasPressed++;
		}

		/// <summary>
		/// Performs the same steps as button1_Click; a change to one must be mirrored in the other.
		/// </summary>
		private void Main_But_Calc_Click(object sender, System.EventArgs e)
		{
			int NrOfGivenParameters = CountGivenParameters();
			ShowDemoVersionMessage();


			//there are no (values) entered into any fields that would need re-converting
			c.convertedOnce = true;

			if(NrOfGivenParameters<3 || NrOfGivenParameters>3)
			{
				MessageBox.Show("You supplied "+NrOfGivenParameters.ToString()+" parameters. Please supply exactly three parameters, and leave the others blank\n\n"+
					"Tip : You can easily clear individual parameters by clicking on its symbol.",
					"Wrong number of parameters");
				return;
			}

			bool ConvertDegToRad = false;
			if (PrefsCheckboxRad.Checked == true)
				ConvertDegToRad=false;
			else
				ConvertDegToRad=true;

			c.AngleA = Tparse.parse(FieldAngleA.Text, ConvertDegToRad);
			c.AngleB = Tparse.parse(FieldAngleB.Text, ConvertDegToRad);
			c.AngleC = Tparse.parse(FieldAngleC.Text, ConvertDegToRad);
			c.SideA = Tparse.parse(FieldSideA.Text, ConvertDegToRad);
			c.SideB = Tparse.parse(FieldSideB.Text, ConvertDegToRad);
			c.SideC = Tparse.parse(FieldSideC.Text, ConvertDegToRad);
			c.Height = Tparse.parse(FieldHeight.Text, ConvertDegToRad);

			c.CalcNow();
			Display_All();
		}

		/// <summary>
		/// Parses all seven fields in the format that was active when they were written: index 1
		/// (RAD) reads text as radians, and any other index converts degrees to radians. The format
		/// handlers therefore call this before changing CurrentSelInd.
		/// </summary>
		private void ReadAllFields()
		{
			if (c.CurrentSelInd == 1)
			{
				c.AngleA = Tparse.parse(FieldAngleA.Text, false);
				c.AngleB = Tparse.parse(FieldAngleB.Text,  false);
				c.AngleC = Tparse.parse(FieldAngleC.Text,  false);
				c.SideA = Tparse.parse(FieldSideA.Text,  false);
				c.SideB = Tparse.parse(FieldSideB.Text,  false);
				c.SideC = Tparse.parse(FieldSideC.Text,  false);
				c.Height = Tparse.parse(FieldHeight.Text,  false);
			}
			else
			{
				c.AngleA = Tparse.parse(FieldAngleA.Text, true);
				c.AngleB = Tparse.parse(FieldAngleB.Text,  true);
				c.AngleC = Tparse.parse(FieldAngleC.Text,  true);
				c.SideA = Tparse.parse(FieldSideA.Text,  true);
				c.SideB = Tparse.parse(FieldSideB.Text,  true);
				c.SideC = Tparse.parse(FieldSideC.Text,  true);
				c.Height = Tparse.parse(FieldHeight.Text,  true);
			}
		}

		/// <summary>
		/// Displays all the fields using the selected unit of measurements only
		/// </summary>

		private void Display_All()
		{
			// In RAD mode, angles are shown as plain decimals of their radian values and sides as
			// stored, with any value of 0 shown as blank.
			if (PrefsCheckboxRad.Checked == true)
			{
				if (c.AngleA==0)
					FieldAngleA.Text = "";
				else
					FieldAngleA.Text = Tparse.Convert_DDD(c.AngleA);
				if (c.AngleB==0)
					FieldAngleB.Text = "";
				else
					FieldAngleB.Text = Tparse.Convert_DDD(c.AngleB);
				if (c.AngleC==0)
					FieldAngleC.Text = "";
				else
					FieldAngleC.Text = Tparse.Convert_DDD(c.AngleC);
				if (c.SideA==0)
					FieldSideA.Text = "";
				else
					FieldSideA.Text = c.SideA.ToString();
				if (c.SideB==0)
					FieldSideB.Text = "";
				else
					FieldSideB.Text = c.SideB.ToString();
				if (c.SideC==0)
					FieldSideC.Text = "";
				else
					FieldSideC.Text = c.SideC.ToString();
				if (c.Height==0)
					FieldHeight.Text = "";
				else
					FieldHeight.Text = c.Height.ToString();


			}
			else
			{
				if (c.SideA==0)
					FieldSideA.Text = "";
				else
					FieldSideA.Text = RadianstoDeg(c.SideA).ToString();
				if (c.SideB==0)
					FieldSideB.Text = "";
				else
					FieldSideB.Text = RadianstoDeg(c.SideB).ToString();
				if (c.SideC==0)
					FieldSideC.Text = "";
				else
					FieldSideC.Text = RadianstoDeg(c.SideC).ToString();
				if (c.Height==0)
					FieldHeight.Text = "";
				else
					FieldHeight.Text = RadianstoDeg(c.Height).ToString();
			}

			// These blocks overwrite the three angle fields in whichever degree format is checked,
			// without the zero-to-blank rule used in RAD mode; only one of them can be checked at
			// a time.
			if (PrefsCheckboxDDD.Checked == true)
			{//it is radians, so convert it to DDD first
				FieldAngleA.Text = Tparse.Convert_DDD(RadianstoDeg(c.AngleA));
				FieldAngleB.Text = Tparse.Convert_DDD(RadianstoDeg(c.AngleB));
				FieldAngleC.Text = Tparse.Convert_DDD(RadianstoDeg(c.AngleC));
			}
			if (PrefsCheckboxDDM.Checked == true)
			{//it is radians, so convert it to DDM first
				FieldAngleA.Text = Tparse.Convert_DMM(RadianstoDeg(c.AngleA));
				FieldAngleB.Text = Tparse.Convert_DMM(RadianstoDeg(c.AngleB));
				FieldAngleC.Text = Tparse.Convert_DMM(RadianstoDeg(c.AngleC));
			}
			if (PrefsCheckboxDMS.Checked == true)
			{//it is radians, so convert it to DMS first
				FieldAngleA.Text = Tparse.Convert_DMS(RadianstoDeg(c.AngleA));
				FieldAngleB.Text = Tparse.Convert_DMS(RadianstoDeg(c.AngleB));
				FieldAngleC.Text = Tparse.Convert_DMS(RadianstoDeg(c.AngleC));
			}
		}

		/// <summary>
		/// Multiplies by 180/π, so 1 radian gives about 57.2958 degrees and π/2 gives 90.
		/// </summary>
		private double RadianstoDeg(double Num)
		{
			return Num*57.29577950595;
		}

		/// <summary>
		/// Multiplies by π/180, the inverse of RadianstoDeg: 90 degrees gives about 1.5708.
		/// </summary>
		private double DegtoRadians(double Num)
		{
			return Num*0.01745329252212;
		}


		/// <summary>
		/// A switch raises CheckedChanged for both the button losing and the button gaining the
		/// check, and every format handler shares convertedOnce. The handler that finds it false
		/// converts and sets it true, and the next one finds it true and only resets it, so one
		/// switch converts once. After Calc sets it true, the first event of the next switch is the
		/// one skipped.
		/// </summary>
		private void PrefsCheckboxRad_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if (c.convertedOnce == false)
			{
				ReadAllFields();
				// Set after ReadAllFields, so the fields are read in the old format and then shown
				// in the new one.
				c.CurrentSelInd = 1;
				Display_All();
				c.convertedOnce = true;
			}
			else
				c.convertedOnce = false;//reset the flag now, using it this time around
		}

		/// <summary>
		/// Same pattern as the RAD handler, recording index 2 for DDD.
		/// </summary>
		private void PrefsCheckboxDDD_CheckedChanged(object sender, System.EventArgs e)
		{
			if (c.convertedOnce == false)
			{
				ReadAllFields();
				c.CurrentSelInd = 2;
				Display_All();
				c.convertedOnce = true;
			}
			else
				c.convertedOnce = false;//reset the flag now, using it this time around
		}

		/// <summary>
		/// Same pattern, recording index 3 for DMM.
		/// </summary>
		private void PrefsCheckboxDDM_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if (c.convertedOnce == false)
			{
				ReadAllFields();
				c.CurrentSelInd = 3;
				Display_All();
				c.convertedOnce = true;
			}
			else
				c.convertedOnce = false;//reset the flag now, using it this time around
		}

		/// <summary>
		/// Same pattern, recording index 4 for DMS.
		/// </summary>
		private void PrefsCheckboxDMS_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if (c.convertedOnce == false)
			{
				ReadAllFields();
				c.CurrentSelInd = 4;
				Display_All();
				c.convertedOnce = true;
			}
			else
				c.convertedOnce = false;//reset the flag now, using it this time around
		}

		/// <summary>
		/// Asks whether to register and, on Yes, opens the registration form with Show, so this
		/// method returns without waiting for it.
		/// </summary>
		private void buttonAbout_Click(object sender, System.EventArgs e)
		{
			Register.Registration r =new Register.Registration();

			DialogResult result;
			result = MessageBox.Show("Support \t: \tsupport@triangulator.example\n\nCopyright :\tSolnoRel\n\nTriangulator is shareware.\nYou may evaluate it for "+
				"30 days, but it will cost you $7.50 to use it forever.\n\n"+
				"\tDo you wish to register now?", "About", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);		
			if (result == DialogResult.Yes)
			{
				Register.Form_Register f = new Register.Form_Register();
				f.Show();							
			}
		}

		/// <summary>
		/// The About button shows the About dialog, whose content depends on registration.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			ShowAboutForm();
		}

		/// <summary>
		/// When the stored value does not match regvalid, offers registration and shows the
		/// remaining evaluation days. If the user declines with fewer than one day left, it shows
		/// an expiry error and exits the application. When the values match, it appends the owner
		/// data and only informs.
		/// </summary>
		private void ShowAboutForm()
		{
			const int True = 1;					

			string Message_About = "\n\nsupport@triangulator.example\n\n© 2003 : SolnoRel";
			IdClass.SaveSetting("Triangulator", "reg", True);			
			IdClass.GetSetting("Triangulator", "reg", 2);
			

			Register.Registration r = new Register.Registration();
			object testvalue = IdClass.GetSetting("Triangulator", "002", 0);

			DialogResult result;

			if ((uint)testvalue != r.regvalid)
			{
				Register.Registration myReg = new Register.Registration();
				Message_About+="\n\nTriangulator is shareware.\nYou may evaluate it for "+
					myReg.RemainingEvaluationDays.ToString()+" more days, but it will cost you $7.50 to register to use it thereafter.\n\n"+
					"Do you wish to register now?";
                
				result = MessageBox.Show(Message_About,"About",MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);	
				if (result == DialogResult.Yes)
				{
					Register.Form_Register f = new Register.Form_Register();
					f.Show();
				}
				else
					if (myReg.RemainingEvaluationDays<1)
				{
					Message_About = "Sorry, the evaluation period has expired.  Please register to continue using this application.";
					MessageBox.Show(Message_About, "About",MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1); 
					Application.Exit();
				}
			}
			else
			{
				string OwnerData = IdClass.GetOwnerData();
				Message_About+=" \n\nUser : "+OwnerData;
				
				MessageBox.Show(Message_About,"About",MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1); 
			}


		}

		/// <summary>
		/// Clears only the seven fields; the values held in c stay until the next Calc or format
		/// switch re-reads the fields.
		/// </summary>
		private void Main_But_ClearAll_Click_1(object sender, System.EventArgs e)
		{
			FieldAngleA.Text="";
			FieldAngleB.Text="";
			FieldAngleC.Text="";
			FieldSideA.Text="";
			FieldSideB.Text="";
			FieldSideC.Text="";
			FieldHeight.Text="";
		}


	}
}
