/*
 * Solves triangles by the laws of sines and cosines, with angles in radians and each side named by
 * doubling the letter of its opposite angle, so aa faces A. Each Given_ method takes the known
 * values and writes the three unknowns to out parameters, and Calc.CalcNow permutes its arguments
 * so these generic letters match its own fields. The two-sides case and the three-angles case talk
 * to the user through message boxes.
 */
using System;
using System.Windows.Forms;

namespace general
{
	internal class CalcTriangle
	{
		public CalcTriangle()
		{
		}
		private string doubleToStr(double d)
		{
			return d.ToString("###0.000000");
		}
		private double DegtoRadians(double Num)
		{
			return Num * (0.01745329252212);
		}
		private double RadianstoDeg(double Num)
		{
			return Num * (57.29577950595);
		}
		/// <summary>
		/// Law of cosines gives the third side, then angle B, and C is what remains of π; e.g. b =
		/// c = 1 and A = π/3 give a = 1, B = π/3, C = π/3.
		/// </summary>
		public void Given_TwoSidesOneInclAngle(double A, double bb, double cc, out double aa, out double B, out double C)
		{
			aa =  Math.Sqrt(bb * bb + cc * cc - Math.Cos(A) * 2*bb*cc);
			B = Math.Acos((aa * aa + cc * cc - bb * bb) / (2*aa*cc));
			C = Math.PI-A-B;
		}
		public void Given_TwoAnglesOneInclSide(double aa, double B, double C, out double bb, out double cc, out double A)
		{
			A = Math.PI-B-C;
			bb = aa * Math.Sin(B)/Math.Sin(A);
			cc = aa * Math.Sin(C)/Math.Sin(A);
		}
		/// <summary>
		/// Each angle comes independently from the law of cosines; sides that break the triangle
		/// inequality push the argument outside [-1, 1] and Math.Acos returns NaN.
		/// </summary>
		public void Given_ThreeSides(double aa, double bb, double cc, out double A, out double B, out double C)
		{
			A = Math.Acos((bb * bb + cc * cc - aa * aa) / (2*bb*cc));
			B = Math.Acos((aa * aa + cc * cc - bb * bb) / (2*aa*cc));
			C = Math.Acos((bb * bb + aa * aa - cc * cc) / (2*bb*aa));
		
		}
		public void Given_ThreeAngles(double A, double B, double C, out double aa, out double bb, out double cc)
		{
			System.Windows.Forms.MessageBox.Show("When only three angles are known, the values for the sides are relative to side a=1.", "Warning");
			aa = DegtoRadians(1);
			bb = aa * Math.Sin(B)/Math.Sin(A);
			cc = aa * Math.Sin(C)/Math.Sin(A);
		}
		/// <summary>
		/// Returns 1 after an error dialog when no triangle exists, leaving B, C and cc at 0, and
		/// returns 0 otherwise.
		/// </summary>
		public int Given_TwoSidesOneNoninclAngle(double aa, double bb, double A, out double C, out double B, out double cc)
		{
			double tmpRes = Math.Sin(A) * Math.Sin(bb) / Math.Sin(aa);
			if (tmpRes == 1)
			{
				B = Math.PI/2;
			}
			else
			{
				double tmpRes2 = bb * Math.Sin(A)/aa;
				string maxAngle, s;
				// sin B = b·sin A / a beyond ±1 means side a cannot reach; the case where a is not
				// longer than b while A is right or obtuse is also rejected.
				if (tmpRes2>1 || tmpRes2<-1 || (aa <= bb && A >= Math.PI/2))
				{
					tmpRes = 20.23234;
					maxAngle = tmpRes.ToString();
					s = "Impossible Triangle - Max value for angle is " + maxAngle;
					MessageBox.Show(s, "Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
					B = 0;
					C = 0;
					cc = 0;
					return 1;
				}
				else
				{
					s = "More than one solution exists.  Press YES to display solution 1 or NO to display solution 2.";
					DialogResult dr = DialogResult.Yes;
					// Both B and π − B fit only when b > a; e.g. a = 1, b = 1.5, A = π/6 give sin
					// B = 0.75, so B ≈ 0.848 (Yes) or ≈ 2.294 (No). When a ≥ b the acute solution
					// is taken without asking.
					if (bb > aa)
						dr = MessageBox.Show(s, "Choose option",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1);
					if (dr == DialogResult.Yes)
					{
						B = Math.Asin(tmpRes2);
					}
					else
					{
						B = Math.PI - Math.Asin(tmpRes2);
					}
				}
			}
			C = Math.PI - A-B;
			cc = aa * Math.Sin(C)/Math.Sin(A);
			return 0;
		}
		public void Given_TwoAnglesNonInclSide(double aa, double A, double B, out double bb, out double cc, out double C)
		{
			C = Math.PI-A-B;
			cc = aa * Math.Sin(C)/Math.Sin(A);
			bb = aa * Math.Sin(B)/Math.Sin(A);
		}
	}
}
