/*
 * Parses latitude or longitude text written as decimal degrees, degrees and minutes, or degrees,
 * minutes and seconds into a signed decimal value, optionally in radians, and formats decimal
 * degrees back into those three text forms. parse runs in a fixed order: sign reads and strips a
 * leading N, E, S, W or minus and leaves ±1 in ddd_rad, then GetVal sums the space-separated parts
 * and the result is multiplied into that factor. Str and ddd_rad are instance state shared by
 * parse, sign and ShowError, and each parse call overwrites them.
 */
using System;
using System.Windows.Forms;

namespace parse_dms
{
	//This is a very simple conversion calculator.  The DMS parser is the main component of the class
	public class dms
	{
		/// <summary>
		/// Example: "S 34 30 20.0" gives sign -1 and 34 + 30/60 + 20/3600 = 34.505556, so
		/// -34.505556, or about -0.6022 with ConvertDegToRad set.
		/// </summary>
		public double parse(string s, bool ConvertDegToRad)
		{
			s = s.ToUpper();
			Str = s.Trim();
			// Must run before GetVal because it resets ddd_rad to the sign factor that the parsed
			// magnitude is multiplied into.
			sign();
			ddd_rad *= GetVal(Str);
			if (ConvertDegToRad)
			{
				// Degrees times π/180.
				ddd_rad *= (0.01745329252212);	//convert to radians
			}
			return ddd_rad;
		}

		private string Str;
		private double ddd_rad;


		/// <summary>
		/// Runs of spaces are collapsed first so Split yields one entry per field; one, two or
		/// three fields are read as degrees, minutes and seconds, and four or more fall through the
		/// switch and give 0.
		/// </summary>
		private double GetVal(string StrVal)
		{
			string[] ParsedStr = null;
			double val=0;
			char[] SplitCharArray = " ".ToCharArray();
			
			if (StrVal == "")
				val =  0;
			else
			{
				while (StrVal.IndexOf("  ") >= 0)
					StrVal = StrVal.Replace("  ", " ");
				ParsedStr = StrVal.Split(SplitCharArray);
				switch (ParsedStr.GetLength(0))
				{
					case 0:
						val = 0;
						break;
					case 1:
						val = ConvertToDouble(StrVal, ParsedStr[0]);
						break;
					case 2:
						// The error dialog does not stop the sum: a field that fails to convert
						// shows its own message in ConvertToDouble and counts as 0.
						if (!IsStrDouble(ParsedStr[0]))
							this.ShowError();
						val = ConvertToDouble(StrVal, ParsedStr[0]) + ConvertToDouble(StrVal, ParsedStr[1])/60;
						break;
					case 3:
						if (!IsStrDouble(ParsedStr[0]) | !IsStrDouble(ParsedStr[1]))
							this.ShowError();
						val =ConvertToDouble(StrVal, ParsedStr[0]) + ConvertToDouble(StrVal, ParsedStr[1])/60 + ConvertToDouble(StrVal, ParsedStr[2])/3600;
						break;
				}
			}
			return val;
		}

		/// <summary>
		/// Converts one field with the current culture's number format; the whole input s is used
		/// only in the error message.
		/// </summary>
		private double ConvertToDouble(string s, string splitStr)
		{
			//it will never return an error message, unless a completely parse date was passed to it
			try
			{
				return Convert.ToDouble(splitStr);
			}
			catch
			{
				string sMsg = s + " is not a valid number";
				MessageBox.Show(sMsg, "Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				return 0;
			}
		}

		private void sign()
		{
			if(Str =="")
			{
				ddd_rad = 0;
				return;
			}	
			char ch = Str[0];
			
			ddd_rad = 0;
			switch(ch)
			{
				case 'N':
					ddd_rad = 1; break;
				case 'E':
					ddd_rad = 1; break;
				case 'W':
					ddd_rad = -1; break;
				case 'S':
					ddd_rad = -1; break;
				case '-':
					ddd_rad = -1; break;
			}			
			// Only a recognised prefix is stripped; any other first character leaves Str intact
			// and the sign defaults to positive.
			if(ddd_rad!=0)
			{
				Str = Str.Substring(1);
				Str = Str.Trim();
			}
			else
			{
				ddd_rad = 1;
			}
		}

		private bool IsStrDouble(string s1)
		{
			try
			{
				Convert.ToDouble(s1);
			}
			catch
			{
				return false;
			}
			return true;
		}

		private void ShowError()
		{
			string sMsg = "Invalid input :" + this.Str + "\nWould you like to see some examples?";
			DialogResult dr = MessageBox.Show(sMsg, "Invalid input",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button1);
			if (dr == DialogResult.Yes)
			{
				sMsg = "You entered : " + Str + 
					"\n\nThe following examples are valid inputs:\n1.  N 12.5 (decimal degrees)\n2.  12 30.0 (degreesout double decimal minutes)\n3.  +12 29 59.999 (degrees, minutesout double decimal seconds)\n4.  S 34 30 20.0\n5.  -34 30.3333\n" +
					"\ni) Separate degrees, minutes and seconds by spaces." +
					"\nii) Use the characters N,S,Wout double E or..." +
					"\niii) indicate West and South by negative values and North and East by positive values.";
				MessageBox.Show(sMsg, "Examples");
			}
		}

		//convert DDD -> DDD : used in App
		public string Convert_DDD(double DDDval)
		{
			// Zero is shown as an empty field rather than as digits.
			if (DDDval == 0)
				return "";
			//so the return value doesnt have stupid long tails
			try
			{
				return DDDval.ToString("###0.00000000");
			}
			catch
			{
				return "0.0";
			}
		}
		//convert DDD -> DMM : used in App
		public string Convert_DMM(double DDDval)
		{
			if (DDDval == 0)
				return "";
			// Negative values are formatted from their magnitude with a leading minus, so -12.5
			// gives "-12 30.000000" instead of a negative minutes part.
			if (DDDval < 0)
				return "-" + Convert_DMM(-DDDval);

			string Iout, Fout;
			int d;
			double m;

			// The cast truncates, so 12.75 gives d = 12 and m = 0.75 × 60 = 45.
			d = (int)DDDval;
			m = (DDDval - d) * 60;

			try
			{
				Iout = d.ToString("###0");
			}
			catch
			{
				Iout = "0";
			}

			try
			{
				Fout = m.ToString("###0.000000");
			}
			catch
			{
				Fout = "0.0";
			}
			Iout = Iout + " " + Fout;
			return Iout;
		}
		//convert DDD -> DMS : used in App
		public string Convert_DMS(double DDDval)
		{
			if (DDDval == 0)
				return "";
			if (DDDval < 0)
				return "-" + Convert_DMS(-DDDval);
			string Iout,Fout;
			int d,m;
			double s;

			d = (int)DDDval;
			m = (int)((DDDval - d) * 60);
			// Seconds come from the fraction left after whole minutes: for 34.505556, m = 30 and s
			// = 0.505556 × 3600 − 1800 ≈ 20.0.
			s = (DDDval - d) * 3600 - m * 60;

			try
			{
				Iout = d.ToString("###0");
			}
			catch
			{
				Iout = "0";
			}

			try
			{
				Fout = m.ToString("###0");
			}
			catch
			{
				Fout = "0.0";
			}
			Iout = Iout + " " + Fout;

			try
			{
				Fout = s.ToString("###0.000000");
			}
			catch
			{
				Fout = "0.0";
			}

			Iout = Iout + " " + Fout;
			return Iout;
		}
	}
}
