/*
 * Tests that drive the triangle solver's main form, its registration form and its angle parser
 * through their private fields, using the Ui helpers this class inherits. Each form test starts
 * from emptied registry settings. Calc empties every field, types the given values, presses the
 * solve button and answers each message box in turn, so results are read back as field text. Trial
 * tests move the date kept under setting "001" back 40 days to reach the expired path, after which
 * the main form is no longer visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Register;
using Triangulator_for_PPC;
using Unique_Id;
using Xunit;

/// <summary>
/// Deriving from Ui means its Dispose disposes every form a test leaves open before the next test
/// starts.
/// </summary>
public class JobsTests : Ui
{
	/// <summary>
	/// Upper case symbols are angles, lower case ones sides, and h the height; the order must match
	/// the clear buttons in SymbolsClearTheirFieldAndClearAllOfThem.
	/// </summary>
	static readonly string[] Symbols = { "A", "B", "C", "a", "b", "c", "h" };

	/// <summary>
	/// Example: "B" gives "FieldAngleB", "b" gives "FieldSideB" and "h" gives "FieldHeight".
	/// </summary>
	static string FieldOf(string symbol)
	{
		if (symbol == "h")
			return "FieldHeight";
		return (char.IsUpper(symbol[0]) ? "FieldAngle" : "FieldSide") + symbol.ToUpper();
	}

	/// <summary>
	/// double.Parse throws on an empty field, so this is only called on fields the solver has
	/// filled.
	/// </summary>
	static double Value(Form1 form, string symbol)
	{
		return double.Parse(Text(form, FieldOf(symbol)));
	}

	// enters the values, such as "A=60;b=3", into the emptied fields and presses Calc; returns the messages shown
	static List<string> Calc(Form1 form, string values, params string[] answers)
	{
		// Emptying first keeps values from an earlier Calc from counting as given, which the
		// parameter-count checks rely on.
		Click(form, "Main_But_ClearAll");
		// Each item is one symbol letter, '=' and the text, so Substring(2) enters "12 30.0" from
		// "A=12 30.0".
		foreach (string value in values.Split(';'))
			Get<TextBox>(form, FieldOf(value.Substring(0, 1))).Text = value.Substring(2);
		// Answers go to message boxes in the order they open; a box with no answer left is closed
		// without pressing a button.
		return Answering(delegate { Click(form, "button1"); }, answers);
	}

	static void Expire()
	{
		// Setting "001" gets a short date 40 days back, after which About reports 0 days left.
		IdClass.SaveSetting("Triangulator", "001", DateTime.Now.AddDays(-40).ToShortDateString());
	}

	[Fact]
	public void StartOpensTheMainWindow()
	{
		ClearSettings();
		Form1 started = null;
		List<string> labels = new List<string>();
		// started is only set when the tick fires while Main is being invoked; the tick reads the
		// window's control texts and closes it so the invocation can return to the asserts.
		Timer timer = new Timer();
		timer.Tick += delegate
		{
			timer.Stop();
			started = Open<Form1>();
			foreach (Control control in started.Controls)
				labels.Add(control.Text);
			started.Close();
		};
		timer.Start();
		// Main is private and static, so it is found with NonPublic and Static flags and invoked
		// with no target or arguments.
		typeof(Form1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		Assert.Equal("Triangulator V1.0", started.Text);
		Assert.NotNull(started.Icon);
		Assert.NotNull(Get<System.Drawing.Image>(started, "backgroundImage"));
		foreach (string label in new string[] { "A", "B", "C", "a", "b", "c", "h", "Calc", "Clear", "About", "DDD", "DMM", "DMS", "RAD" })
			Assert.Contains(label, labels);
	}

	[Fact]
	public void CalcSolvesTwoSidesAndTheIncludedAngle()
	{
		Form1 form = Start();
		// a = √(9 + 16 − 24·cos 60°) = √13 ≈ 3.605551, and h = b·c·sin A / a ≈ 2.882307. This
		// first Calc also brings up the trial message, answered No.
		List<string> shown = Calc(form, "A=60;b=3;c=4", "No");
		Assert.Single(shown);
		Assert.StartsWith("You have only 30 more days to evaluate", shown[0]);
		Assert.Equal(3.605551, Value(form, "a"), 5);
		Assert.Equal(46.102113, Value(form, "B"), 5);
		Assert.Equal(73.897887, Value(form, "C"), 5);
		Assert.Equal(2.882307, Value(form, "h"), 5);

		// No answers are passed because the trial message does not come at the second Calc; b is
		// the longest side, so B is obtuse.
		Calc(form, "A=30;b=10;c=3");
		Assert.Equal(138.544147, Value(form, "B"), 5);
	}

	[Fact]
	public void CalcTakesEachKindOfGivenValues()
	{
		Form1 form = Start();
		// 3, 4, 5 is a right triangle, so C is 90.
		Calc(form, "a=3;b=4;c=5", "No");
		Assert.Equal(90, Value(form, "C"), 5);

		// C = 180 − 50 − 60 = 70, and a follows from the sine rule as c·sin A / sin C.
		Calc(form, "A=50;B=60;c=4");
		Assert.Equal(70, Value(form, "C"), 5);
		Assert.Equal(4 * Math.Sin(50 * Math.PI / 180) / Math.Sin(70 * Math.PI / 180), Value(form, "a"), 5);

		// Three angles fix only the shape, so sides come out scaled, here to 1 for the equilateral
		// case.
		List<string> shown = Calc(form, "A=60;B=60;C=60", "OK");
		Assert.StartsWith("When only three angles are known", shown[0]);
		Assert.Equal(1, Value(form, "a"), 5);
		Assert.Equal(1, Value(form, "c"), 5);

		// sin B = 4·sin 30° / 3 ≈ 0.667, so B is 41.81° or 138.19°; Yes picks the acute one and No
		// the obtuse one.
		shown = Calc(form, "A=30;a=3;b=4", "Yes");
		Assert.StartsWith("More than one solution exists", shown[0]);
		Assert.Equal(41.8103149, Value(form, "B"), 5);
		Calc(form, "A=30;a=3;b=4", "No");
		Assert.Equal(138.1896851, Value(form, "B"), 5);

		// sin B = 4·sin 30° / 1 = 2 has no angle, so the second message reports an impossible
		// triangle.
		shown = Calc(form, "A=30;a=1;b=4", "No", "OK");
		Assert.StartsWith("Impossible Triangle", shown[1]);
		// a > b leaves one solution and no question: B ≈ 40.505°, so C ≈ 79.495°.
		Assert.Empty(Calc(form, "A=60;a=4;b=3"));
		Assert.Equal(79.494650, Value(form, "C"), 5);
		// With A obtuse and a < b no triangle exists.
		shown = Calc(form, "A=120;a=3;b=3.2", "OK");
		Assert.StartsWith("Impossible Triangle", shown[0]);

		// Two or four given values are refused by the last message, which states their count, and
		// nothing is solved.
		foreach (string values in new string[] { "A=60;b=3", "A=60;b=3;c=4;h=1" })
		{
			shown = Calc(form, values, "OK");
			Assert.StartsWith("You supplied " + (values.Split(';').Length) + " parameters", shown[shown.Count - 1]);
			Assert.Equal("", Text(form, "FieldSideA"));
		}
	}

	[Fact]
	public void CalcTakesTheHeightWithAnAngleAndASide()
	{
		Form1 form = Start();
		// h = b·sin C, so b = 2 / sin 30° = 4, and c = √(25 + 16 − 40·cos 30°) ≈ 2.521703.
		Calc(form, "h=2;C=30;a=5", "No");
		Assert.Equal(4, Value(form, "b"), 5);
		Assert.Equal(2.521703, Value(form, "c"), 5);
	}

	[Fact]
	public void CalcReadsAnglesInDegreesAndMinutes()
	{
		Form1 form = Start();
		// "12 30.0" is 12 degrees 30 minutes, so A = 12.5°.
		Calc(form, "A=12 30.0;b=3;c=4", "No");
		Assert.Equal(1.252556, Value(form, "a"), 5);
	}

	[Fact]
	public void ParseTakesSignLettersDegreesMinutesSecondsAndRadians()
	{
		parse_dms.dms dms = new parse_dms.dms();
		// N keeps the value positive, while S or a minus sign makes it negative; "34 30 20.0" is
		// 34 + 30/60 + 20/3600 degrees.
		Assert.Equal(12.5, dms.parse("N 12.5", false), 9);
		Assert.Equal(-(34 + 30 / 60.0 + 20 / 3600.0), dms.parse("S 34 30 20.0", false), 9);
		Assert.Equal(-34.5, dms.parse("-34 30", false), 9);
		// A doubled space still parses but shows a message, which is closed unanswered.
		Answering(delegate { Assert.Equal(12.5, dms.parse("12  30", false), 9); });
		Assert.Equal(Math.PI / 3, dms.parse("60", true), 9);
		Assert.Equal(0, dms.parse("", true));

		List<string> shown = Answering(delegate { dms.parse("12 x 5", false); }, "Yes", "OK", "OK");
		Assert.StartsWith("Invalid input", shown[0]);
		Assert.Contains("The following examples are valid inputs", shown[1]);

		// An unparsable number yields 0 after its message, whose text is compared ignoring case.
		shown = Answering(delegate { Assert.Equal(0, dms.parse("abc", false)); }, "OK");
		Assert.Equal("abc is not a valid number", shown[0], StringComparer.OrdinalIgnoreCase);
	}

	[Fact]
	public void UnitsConvertTheShownAngles()
	{
		Form1 form = Start();
		Calc(form, "A=60;b=3;c=4", "No");
		parse_dms.dms dms = new parse_dms.dms();
		Click(form, "PrefsCheckboxRad");
		// In radians, 60° shows as π/3 to eight decimals.
		Assert.Equal("1.04719755", Text(form, "FieldAngleA"));
		// Each unit switch must keep the angle at 60° and leave sides untouched; ending on DMS
		// gives a three-part text.
		foreach (string unit in new string[] { "PrefsCheckboxDMS", "PrefsCheckboxDDM", "PrefsCheckboxDDD", "PrefsCheckboxDMS" })
		{
			Click(form, unit);
			Assert.Equal(60, dms.parse(Text(form, "FieldAngleA"), false), 6);
			Assert.Equal(3, Value(form, "b"), 6);
		}
		Assert.Equal(3, Text(form, "FieldAngleA").Split(' ').Length);
		Assert.Equal(-34.5, dms.parse(dms.Convert_DMS(-34.5), false), 6);
		Assert.Equal(-34.5, dms.parse(dms.Convert_DMM(-34.5), false), 6);
	}

	[Fact]
	public void SymbolsClearTheirFieldAndClearAllOfThem()
	{
		Form1 form = Start();
		string[] buttons = { "but_clrA", "but_clrB", "but_clrC", "but_clrsa", "but_clrsb", "but_clrsc", "but_clrh" };
		// Each round fills every field, then presses one clear button, which must empty only its
		// own field.
		for (int i = 0; i < Symbols.Length; i++)
		{
			foreach (string symbol in Symbols)
				Get<TextBox>(form, FieldOf(symbol)).Text = "1";
			Click(form, buttons[i]);
			foreach (string symbol in Symbols)
				Assert.Equal(symbol == Symbols[i] ? "" : "1", Text(form, FieldOf(symbol)));
		}
		Click(form, "Main_But_ClearAll");
		foreach (string symbol in Symbols)
			Assert.Equal("", Text(form, FieldOf(symbol)));
	}

	[Fact]
	public void TrialMessageComesAtTheFirstAndEveryFifthCalc()
	{
		Form1 form = Start();
		List<string> shown = new List<string>();
		// Six Calcs show the trial message twice, and answering Yes opens the register form.
		for (int press = 0; press < 6; press++)
			shown.AddRange(Calc(form, "A=60;b=3;c=4", "Yes"));
		Assert.Equal(2, shown.Count);
		Assert.StartsWith("You have only 30 more days", shown[1]);
		Assert.NotNull(Open<Form_Register>());
		// The first Calc records today's date under setting "001".
		Assert.Equal(DateTime.Today.ToShortDateString(), IdClass.GetSetting("Triangulator", "001", ""));
	}

	[Fact]
	public void ExpiredTrialOpensRegisterAndContinuingExits()
	{
		Form1 form = Start();
		Expire();
		// An expired trial opens the register form without a message box.
		List<string> shown = Calc(form, "A=60;b=3;c=4");
		Assert.Empty(shown);
		Form_Register register = Open<Form_Register>();
		shown = Answering(delegate { Click(register, "button3"); }, "OK");
		Assert.StartsWith("Sorry, the evaluation period has expired", shown[0]);
		Assert.False(form.Visible);
	}

	[Fact]
	public void AboutOffersRegistrationWithTheDaysLeft()
	{
		Form1 form = Start();
		List<string> shown = Answering(delegate { Click(form, "button3"); }, "Yes");
		Assert.Contains("support@triangulator.example", shown[0]);
		Assert.Contains("evaluate it for 30 more days", shown[0]);
		Assert.NotNull(Open<Form_Register>());
	}

	[Fact]
	public void AboutExitsWhenExpiredAndNotRegistering()
	{
		Form1 form = Start();
		Expire();
		List<string> shown = Answering(delegate { Click(form, "button3"); }, "No", "OK");
		Assert.Contains("evaluate it for 0 more days", shown[0]);
		Assert.StartsWith("Sorry, the evaluation period has expired", shown[1]);
		Assert.False(form.Visible);
	}

	[Fact]
	public void SettingsComeBackInTheirOwnType()
	{
		ClearSettings();
		IdClass.SaveSetting("Triangulator", "002", (uint)17);
		// A uint is saved as a DWORD and comes back as uint.
		Assert.Equal((uint)17, IdClass.GetSetting("Triangulator", "002", 0));
		IdClass.SaveSetting("Triangulator", "001", "1/2/2003");
		Assert.Equal("1/2/2003", IdClass.GetSetting("Triangulator", "001", ""));
		Assert.Equal((uint)0, IdClass.GetSetting("Triangulator", "reg", 0));
		// A missing value reads as uint 0 whatever default is given, and the read leaves a subkey
		// named reg.
		Assert.Equal((uint)0, IdClass.GetSetting("Triangulator", "reg", 5));
		Assert.NotNull(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Triangulator\reg"));
	}

	[Fact]
	public void RegisterShowsTheOwnerAndRefusesAWrongKey()
	{
		ClearSettings();
		Form_Register register = new Form_Register();
		register.Show();
		Assert.Equal(Account(), Text(register, "labelUserName"));
		// Both a numeric and a non-numeric key are refused with a single message, leaving the form
		// open and setting "002" at 0.
		foreach (string key in new string[] { "1", "x" })
		{
			foreach (string box in new string[] { "textBox1", "textBox2", "textBox3", "textBox4" })
				Get<TextBox>(register, box).Text = key;
			List<string> shown = Answering(delegate { Click(register, "button1"); }, "OK");
			Assert.Equal(new string[] { "Registration Failed" }, shown);
			Assert.True(register.Visible);
		}
		Assert.Equal((uint)0, IdClass.GetSetting("Triangulator", "002", 0));
		Assert.False(Get<Label>(register, "Label_RegStatus").Visible);
	}

	[Fact]
	public void OwnerIsTheAccountRunningTheProgram()
	{
		Assert.Equal(Account(), IdClass.GetOwnerData());
	}

	// the full name of the account running the tests, else its login name
	static string Account()
	{
		// Fields are colon separated, with the fifth holding the user info; its first
		// comma-separated part is the full name. If no line matches, the result is null.
		foreach (string line in File.ReadAllLines("/etc/passwd"))
		{
			string[] entry = line.Split(':');
			if (entry[0] == Environment.UserName)
				return entry[4].Split(',')[0] != "" ? entry[4].Split(',')[0] : entry[0];
		}
		return null;
	}
}
