/*
 * A Windows Forms screen and a helper class that run a 30-day trial and unlock the program with a
 * four-part key. Registration keeps the install date and a registered marker through
 * Unique_Id.IdClass settings. Reading RemainingEvaluationDays is what loads both the date and the
 * IsAlreadyRegistered flag, so callers read it before checking the flag. The form shows the key
 * boxes or a registered notice from that flag and hands the typed parts to registerAppNow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Register 
{
	public class Form_Register : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Label linkLabel1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label Label_RegStatus;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelUserName;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.MainMenu mainMenu1;
	
		/// <summary>
		/// Shared by all handlers; its IsAlreadyRegistered is filled in on Load and is not
		/// refreshed after a successful registerAppNow.
		/// </summary>
		private  Registration Reg = new Registration();

		public Form_Register()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.Label_RegStatus = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.labelUserName = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();

			//----------------
			// label1
			//----------------
			this.label1.Location = new System.Drawing.Point(16, 112);
			this.label1.Size = new System.Drawing.Size(216, 16);
			this.label1.Text = "Purchase this program online at";

			//----------------
			// label2
			//----------------
			this.label2.Location = new System.Drawing.Point(16, 168);
			this.label2.Size = new System.Drawing.Size(216, 24);
			this.label2.Text = "Enter the registration key below:";

			//----------------
			// textBox1
			//----------------
			this.textBox1.Location = new System.Drawing.Point(8, 200);
			this.textBox1.Size = new System.Drawing.Size(48, 22);
			this.textBox1.Text = "";

			//----------------
			// textBox2
			//----------------
			this.textBox2.Location = new System.Drawing.Point(64, 200);
			this.textBox2.Size = new System.Drawing.Size(48, 22);
			this.textBox2.Text = "";

			//----------------
			// textBox3
			//----------------
			this.textBox3.Location = new System.Drawing.Point(120, 200);
			this.textBox3.Size = new System.Drawing.Size(48, 22);
			this.textBox3.Text = "";

			//----------------
			// textBox4
			//----------------
			this.textBox4.Location = new System.Drawing.Point(176, 200);
			this.textBox4.Size = new System.Drawing.Size(48, 22);
			this.textBox4.Text = "";

			//----------------
			// label3
			//----------------
			this.label3.Location = new System.Drawing.Point(16, 40);
			this.label3.Size = new System.Drawing.Size(56, 24);
			this.label3.Text = "Support :";

			//----------------
			// label4
			//----------------
			this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label4.Location = new System.Drawing.Point(80, 40);
			this.label4.Size = new System.Drawing.Size(144, 24);
			this.label4.Text = "info@vendor.example";

			//----------------
			// button1
			//----------------
			this.button1.Location = new System.Drawing.Point(8, 240);
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.Text = "Ok";
			this.button1.Click += new System.EventHandler(this.button1_Click);

			//----------------
			// button3
			//----------------
			this.button3.Location = new System.Drawing.Point(80, 240);
			this.button3.Size = new System.Drawing.Size(152, 24);
			this.button3.Text = "Continue unregistered";
			this.button3.Click += new System.EventHandler(this.button3_Click);

			//----------------
			// Label_RegStatus
			//----------------
			this.Label_RegStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.Label_RegStatus.Location = new System.Drawing.Point(8, 176);
			this.Label_RegStatus.Size = new System.Drawing.Size(224, 24);
			this.Label_RegStatus.Text = "This application is already registered.";
			this.Label_RegStatus.TextAlign = ContentAlignment.TopCenter;
			this.Label_RegStatus.Visible = false;

			//----------------
			// linkLabel1
			//----------------
			this.linkLabel1.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.linkLabel1.Location = new System.Drawing.Point(48, 128);
			this.linkLabel1.Size = new System.Drawing.Size(144, 16);
			this.linkLabel1.Text = "www.handango.com";

			//----------------
			// label6
			//----------------
			this.label6.Location = new System.Drawing.Point(16, 144);
			this.label6.Size = new System.Drawing.Size(216, 16);
			this.label6.Text = "They will issue your  registration key.";

			//----------------
			// label7
			//----------------
			this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label7.Location = new System.Drawing.Point(24, 0);
			this.label7.Size = new System.Drawing.Size(200, 16);
			this.label7.Text = "Copyright © 2003 :  SolnoRel";

			//----------------
			// label8
			//----------------
			this.label8.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label8.Location = new System.Drawing.Point(32, 24);
			this.label8.Size = new System.Drawing.Size(216, 16);
			this.label8.Text = "www.vendor.example";

			//----------------
			// labelUserName
			//----------------
			this.labelUserName.Location = new System.Drawing.Point(80, 80);
			this.labelUserName.Size = new System.Drawing.Size(144, 20);
			this.labelUserName.Text = "l";

			//----------------
			// label9
			//----------------
			this.label9.Location = new System.Drawing.Point(24, 80);
			this.label9.Size = new System.Drawing.Size(48, 20);
			this.label9.Text = "Owner :";

			//----------------
			// *** Register_App form definition ***
			//----------------
			this.Controls.Add(label9);
			this.Controls.Add(labelUserName);
			this.Controls.Add(label8);
			this.Controls.Add(label7);
			this.Controls.Add(label6);
			this.Controls.Add(linkLabel1);
			this.Controls.Add(Label_RegStatus);
			this.Controls.Add(button3);
			this.Controls.Add(button1);
			this.Controls.Add(label4);
			this.Controls.Add(label3);
			this.Controls.Add(textBox4);
			this.Controls.Add(textBox3);
			this.Controls.Add(textBox2);
			this.Controls.Add(textBox1);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Menu = this.mainMenu1;
			this.Text = "Register Triangulator";
			this.Load += new System.EventHandler(this.Form_Register_Load);
		}



		private void Form_Register_Load(object sender, System.EventArgs e)
		{
			// This read calls SaveInstallDate, which sets Reg.IsAlreadyRegistered; the check below
			// depends on it running first.
			uint uiRemainingDays = Reg.RemainingEvaluationDays;
			
			if (Reg.IsAlreadyRegistered)
			{
				label2.Hide();
				label6.Hide();
				textBox1.Hide();
				textBox2.Hide();
				textBox3.Hide();
				textBox4.Hide();
				button3.Hide();
				Label_RegStatus.Show();
			}
			else
				Label_RegStatus.Hide();

			labelUserName.Text = Unique_Id.IdClass.GetOwnerData();
		}	

		private void button1_Click(object sender, System.EventArgs e)
		{
			string[] sRegkeys = { "", "", "", "" };

			if (!Reg.IsAlreadyRegistered)
			{
				sRegkeys[0] = textBox1.Text;
				sRegkeys[1] = textBox2.Text;
				sRegkeys[2] = textBox3.Text;
				sRegkeys[3] = textBox4.Text;

				bool bRet = Reg.registerAppNow(sRegkeys);
					
				// On failure the form stays open so the user can correct the key.
				if (!bRet)
				{
					MessageBox.Show("Registration Failed", "Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

					return;
				}
				else
					MessageBox.Show("Thank you for registering", "Success", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

				Close();
			}
			else
				Close();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			// A fresh instance reloads the stored install date, so the days check reflects current
			// settings.
			Registration regCheck = new Registration();
			if (!Reg.IsAlreadyRegistered && regCheck.RemainingEvaluationDays < 1)
			{
				string sMessageBox = "Sorry, the evaluation period has expired.  Please register to continue using this application.";

				MessageBox.Show(sMessageBox, "About", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				// Exit ends the message loop; the Close below still runs on the way out.
				Application.Exit();
			}

			Close();
		}
	}

	public class Registration
	{
		private const string RegPath = @"Software\SolnoRel\Triangulator";
		
		private DateTime installdate;		

		public uint RemainingEvaluationDays
		{
			get	
			{
				// Example: 12 whole days since install gives ts.Days 12 and 18 remaining; 30 or
				// more gives 0.
				uint uiRemaining = 0;

				SaveInstallDate();

				// Duration makes the gap absolute, so a clock set before the install date still
				// uses up days.
				DaysBetweenDates(DateTime.Now, installdate);
				if (ts.Days  < 30)
					uiRemaining = (uint) ( (ulong) 30 - (ulong) ts.Days);
				else
					uiRemaining = 0;

				return (uint) uiRemaining;
			}
		}

		public void CheckIfAppMayRun()
		{
			uint uiRemaining;
			// The form is shown modelessly, so this method returns without waiting for it.
			Form_Register Reg_RemainingDays = new Form_Register();
			
			uiRemaining = RemainingEvaluationDays;

			// The flag is valid here only because the property read above loaded it.
			if (uiRemaining > 0 && !IsAlreadyRegistered)
			{
				DialogResult mydRes = MessageBox.Show("You have only " + uiRemaining.ToString("##0") + 
					                                  " more days to evaluate this program.\nThe program costs only $7.50 for permanent use.\nDo you wish to register now?" , 
					                                  "Demo version detected", 
					                                  MessageBoxButtons.YesNoCancel, 
					                                  MessageBoxIcon.Exclamation,
					                                  MessageBoxDefaultButton.Button1);

				if (mydRes == DialogResult.Yes)
					Reg_RemainingDays.Show();
			}

			else if (!IsAlreadyRegistered)
				Reg_RemainingDays.Show();
		}			

		public bool registerAppNow(string[] skeys)
		{
			int ikey;
			int[] ikeys =  { 1111, 2222, 3333, 4444 };

			int i = 0;
			
			foreach (string key in skeys)
			{
				try
				{
					// ToInt16 throws on non-numeric, empty, or values outside -32768..32767, and
					// each case reports failure.
					ikey = System.Convert.ToInt16(key);
				}
				catch
				{
					// error converting the string into Int16
					return false;
				}
				// Parts must match the fixed values in the same order as the text boxes.
				if (ikey != ikeys[i++])
					return false;
			}

			object regSetting = Unique_Id.IdClass.GetSetting("Triangulator", "002", (object) (0));

			// Writes the marker only when the stored value differs, avoiding a redundant save.
			if ((uint) regSetting != regvalid)
				Unique_Id.IdClass.SaveSetting("Triangulator", "002", regvalid);

			return true;
		}

		private void SaveInstallDate()
		{
			Registration Reg = new Registration();
			string installdate = DateTime.Now.ToShortDateString();

			// Today's short date string is passed as the third argument; the stored value must
			// parse with DateTime.Parse.
			object date = Unique_Id.IdClass.GetSetting("Triangulator", "001", installdate);
			date.GetType();
			string sdate = (string) date; 
			this.installdate = DateTime.Parse(sdate);

			// check if app has been registered
			object regState = Unique_Id.IdClass.GetSetting("Triangulator", "002", (object) (0));

			// Only ever sets the flag to true; nothing here clears it.
			if ((uint) regState == regvalid)
			{
				IsAlreadyRegistered = true;
			}
		}

		private void DaysBetweenDates(DateTime dtStart, DateTime dtEnd)
		{
			ts = dtEnd.Subtract(dtStart).Duration();
		}

		/// <summary>
		/// Written by DaysBetweenDates and read right after by RemainingEvaluationDays.
		/// </summary>
		TimeSpan ts; 
		
		public bool IsAlreadyRegistered = false;		// Default to demo version
		/// <summary>
		/// Compared with and stored under setting 002 to mark the program as registered.
		/// </summary>
		public uint regvalid = 5423;


	}
}
