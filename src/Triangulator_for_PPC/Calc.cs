/*
 * Solves a triangle from three known values held in its public fields, where zero means unknown
 * and angles are in radians. CalcNow first derives a missing side from a given height. It then
 * encodes which of the six values are nonzero as a bit mask, and NrToString maps that mask to a
 * key such as "ABc", with capitals for angles and lower case for sides. The switch hands the given
 * values to the matching CalcTriangle solver, which writes the unknowns back into these same
 * fields through out parameters, and Height is recomputed from the result.
 */
using System;
using System.Windows.Forms;
using general;

namespace Triangulator_for_PPC
{
	public class Calc
	{
		public double AngleA;
		public double AngleB;
		public double AngleC;
		public double SideA;
		public double SideB;
		public double SideC;
		public double Height;
		public int CurrentSelInd;
		public bool convertedOnce = false;

		/// <summary>
		/// Fills in the unknown fields in place. A case matches only when exactly three of the six
		/// values are nonzero after the height step; otherwise the switch does nothing and only
		/// Height is recomputed.
		/// </summary>
		public void CalcNow()
		{
			int nr = 0;
			CalcTriangle ct = new CalcTriangle();
			String str; 

			// The height is the altitude from vertex A onto side a, equal to b·sin C and to c·sin
			// B, so with C known b = Height / sin C; e.g. Height 3 and C = π/6 give b = 6. A side
			// that is already set is never overwritten.
			if (this.Height>0)
			{
				if (AngleC>0 && SideB==0)
				{
					SideB = this.Height/Math.Sin(AngleC);
				}
				else if (AngleB>0 && SideC==0)
					SideC = this.Height/Math.Sin(AngleB);
			}

			// Each known value sets one bit: A=32, B=16, C=8, a=4, b=2, c=1. For example A, B and
			// c known give 32+16+1 = 49, which NrToString turns into "ABc".
			if(this.AngleA != 0)
				nr = nr|32;
			if(this.AngleB != 0)
				nr = nr|16;
			if(this.AngleC != 0)
				nr = nr|8;
			if(this.SideA != 0)
				nr = nr|4;
			if(this.SideB != 0)
				nr = nr|2;
			if(this.SideC != 0)
				nr = nr|1;
			
			str = NrToString(nr);

			// The solvers use generic names where aa is opposite A, bb opposite B and cc opposite
			// C, so each case orders its arguments and out fields to line the real sides up with
			// the angles they face.
			switch(str)
			{
				case "ABC":
					ct.Given_ThreeAngles(this.AngleA, this.AngleB, this.AngleC, out this.SideA, out this.SideB, out this.SideC);
					break;
				case "ABa":
					ct.Given_TwoAnglesNonInclSide(this.SideA, this.AngleA, this.AngleB, out this.SideB, out this.SideC, out this.AngleC);
					break;
				case "ABb":
					ct.Given_TwoAnglesNonInclSide(this.SideB, this.AngleB, this.AngleA, out this.SideA, out this.SideC, out this.AngleC);
					break;
				case "ABc":
					ct.Given_TwoAnglesOneInclSide(this.SideC, this.AngleA, this.AngleB, out this.SideA, out this.SideB, out this.AngleC);
					break;
				case "ACa":
					ct.Given_TwoAnglesNonInclSide(this.SideA, this.AngleA, this.AngleC, out this.SideC, out this.SideB, out this.AngleB);
					break;
				case "ACb":
					ct.Given_TwoAnglesOneInclSide(this.SideB, this.AngleA, this.AngleC, out this.SideA, out this.SideC, out this.AngleB);
					break;
				case "ACc":
					ct.Given_TwoAnglesNonInclSide(this.SideC, this.AngleC, this.AngleA, out this.SideA, out this.SideB, out this.AngleB);
					break;
				case "Aab":
					// Two sides with an angle not between them can have two solutions or none;
					// when none exists the solver shows a dialog and writes 0 to all three
					// outputs.
					ct.Given_TwoSidesOneNoninclAngle(this.SideA, this.SideB, this.AngleA, out this.AngleC, out this.AngleB, out this.SideC);
					break;
				case "Aac":
					ct.Given_TwoSidesOneNoninclAngle(this.SideA, this.SideC, this.AngleA, out this.AngleB, out this.AngleC, out this.SideB);
					break;
				case "Abc":
					ct.Given_TwoSidesOneInclAngle(this.AngleA, this.SideB, this.SideC, out this.SideA, out this.AngleB, out this.AngleC);
					break;
				case "BCa":
					ct.Given_TwoAnglesOneInclSide(this.SideA, this.AngleB, this.AngleC, out this.SideB, out this.SideC, out this.AngleA);
					break;
				case "BCb":
					ct.Given_TwoAnglesNonInclSide(this.SideB, this.AngleB, this.AngleC, out this.SideC, out this.SideA, out this.AngleA);
					break;
				case "BCc":
					ct.Given_TwoAnglesNonInclSide(this.SideC, this.AngleC, this.AngleB, out this.SideB, out this.SideA, out this.AngleA);
					break;
				case "Bab":
					ct.Given_TwoSidesOneNoninclAngle(this.SideB, this.SideA, this.AngleB, out this.AngleC, out this.AngleA, out this.SideC);
					break;
				case "Bac":
					ct.Given_TwoSidesOneInclAngle(this.AngleB, this.SideA, this.SideC, out this.SideB, out this.AngleA, out this.AngleC);
					break;
				case "Bbc":
					ct.Given_TwoSidesOneNoninclAngle(this.SideB, this.SideC, this.AngleB, out this.AngleA, out this.AngleC, out this.SideA);
					break;
				case "Cab":
					ct.Given_TwoSidesOneInclAngle(this.AngleC, this.SideB, this.SideA, out this.SideC, out this.AngleB, out this.AngleA);
					break;
				case "Cac":
					ct.Given_TwoSidesOneNoninclAngle(this.SideC, this.SideA, this.AngleC, out this.AngleB, out this.AngleA, out this.SideB);
					break;
				case "Cbc":
					ct.Given_TwoSidesOneNoninclAngle(this.SideC, this.SideB, this.AngleC, out this.AngleA, out this.AngleB, out this.SideA);
					break;
				case "abc":
					ct.Given_ThreeSides(this.SideA, this.SideB, this.SideC, out this.AngleA, out this.AngleB, out this.AngleC);
					break;
			}
			// Recomputed after every solve from c and B, so an input height that disagrees with
			// the other values is replaced; if no case matched and c or B is still 0, Height
			// becomes 0.
			this.Height = this.SideC*Math.Sin(this.AngleB);
		}

		/// <summary>
		/// Maps the 20 masks that have exactly three bits set to their key; any other mask,
		/// including four or more known values, gives an empty string that matches no case in
		/// CalcNow.
		/// </summary>
		private string NrToString(int nr)
		{
			switch(nr)
			{
				case 56:
					return "ABC";
				case 11:
					return "Cbc";
				case 13:
					return "Cac";
				case 14:
					return "Cab";
				case 19:
					return "Bbc";
				case 21:
					return "Bac";
				case 22:
					return "Bab";
				case 35:
					return "Abc";
				case 37:
					return "Aac";
				case 38:
					return "Aab";
				case 25:
					return "BCc";
				case 26:
					return "BCb";
				case 28:
					return "BCa";
				case 41:
					return "ACc";
				case 42:
					return "ACb";
				case 44:
					return "ACa";
				case 49:
					return "ABc";
				case 50:
					return "ABb";
				case 52:
					return "ABa";
				case 7:
					return "abc";
			}
			return "";
		}
	}
}
