using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Triangulator_for_PPC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program as a user would: Form1 from empty settings, its own controls, and its own
// dialogs answered as they open. Every test closes the windows it leaves open.
public class Ui : IDisposable
{
	// empty settings: first use today, unregistered
	public static void ClearSettings()
	{
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Triangulator", false);
	}

	public static Form1 Start()
	{
		ClearSettings();
		Form1 form = new Form1();
		form.Show();
		return form;
	}

	public static T Get<T>(object owner, string field)
	{
		return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	public static void Click(object owner, string button)
	{
		object control = Get<object>(owner, button);
		if (control is RadioButton)
			((RadioButton)control).PerformClick();
		else
			((Button)control).PerformClick();
	}

	public static string Text(object owner, string field)
	{
		return Get<Control>(owner, field).Text;
	}

	public static List<Form> OpenForms()
	{
		// A copy, because disposing forms changes Application.OpenForms during enumeration.
		List<Form> forms = new List<Form>();
		foreach (Form form in Application.OpenForms)
			forms.Add(form);
		return forms;
	}

	public static T Open<T>() where T : Form
	{
		foreach (Form form in OpenForms())
			if (form is T && form.Visible)
				return (T)form;
		return null;
	}

	// runs the action, answering each message box with the next answer (closing it when none is left); returns their texts
	public static List<string> Answering(Action action, params string[] answers)
	{
		List<string> shown = new List<string>();
		// Ticks come every 50 ms, so a box seen once is skipped until it has gone.
		List<Form> answered = new List<Form>();
		Queue<string> queue = new Queue<string>(answers);
		// A Windows Forms timer ticks on the UI thread, so it still runs while a modal message box
		// inside the action pumps messages.
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form box in OpenForms())
			{
				if (box.GetType().Name != "MessageBoxForm" || !box.Visible || answered.Contains(box))
					continue;
				answered.Add(box);
				shown.Add(Get<string>(box, "msgbox_text"));
				string answer = queue.Count > 0 ? queue.Dequeue() : "";
				// Button texts drop "&" mnemonic markers before being compared.
				foreach (Button button in Get<Button[]>(box, "buttons"))
					if (button != null && button.Text.Replace("&", "") == answer)
						button.PerformClick();
				// Closes the box even when no button matched the answer.
				box.Close();
			}
		};
		timer.Start();
		try
		{
			action();
		}
		finally
		{
			// Stops the timer so it cannot answer boxes opened by later code.
			timer.Dispose();
		}
		return shown;
	}

	public void Dispose()
	{
		foreach (Form form in OpenForms())
			form.Dispose();
		Application.DoEvents();	// takes the quit that the program's Application.Exit leaves for the next test
	}
}
