using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

// The trainer runs as Main starts it, in the test's own process: its folder, b4pdir, is the test host's.
public class TrainerTests : IDisposable {
	static readonly string progressFile = Path.Combine(Application.StartupPath, "lernfortschritt.rjt");
	const string header = "Nummer|Lektion|Deutsch|Russisch|Umschrift|Einzelwort|D-R|R-D\n0|0|-|-||||\n";

	// Writes the progress file (none for null) and starts the trainer. Each step runs from a timer of
	// its own, so that a step can answer a modal window that the step before opened. At the end the
	// modal windows and then the main window are closed.
	static void Run(string progress, params Action[] steps) {
		File.Delete(progressFile);
		if (progress != null)
			File.WriteAllText(progressFile, header + progress);
		Exception error = null;
		int next = 0;
		Timer pending = null;
		EventHandler tick = null;
		Action wait = delegate {
			pending = new Timer();
			pending.Interval = 100;
			pending.Tick += tick;
			pending.Start();
		};
		tick = delegate(object sender, EventArgs e) {
			((Timer) sender).Dispose();
			if (next < steps.Length) {
				wait();
				try {
					steps[next++]();
				} catch (Exception ex) {
					error = error ?? ex;
					next = steps.Length;
				}
				return;
			}
			foreach (Form form in Application.OpenForms) {
				if (!(form is CEnhancedForm)) {
					form.Close();
					wait();
					return;
				}
			}
			Find<Form>("__main_trainer")?.Close();
		};
		wait();
		new b4p(new string[0]);
		pending.Dispose();
		if (error != null)
			throw error;
		Assert.True(next == steps.Length, "The trainer ended before step " + next + ".");
	}

	public void Dispose() {
		File.Delete(progressFile);
	}

	// A control, form or menu item of the running trainer by its name.
	static T Find<T>(string name) where T : class {
		foreach (Form form in Application.OpenForms) {
			if (Named(form, name))
				return form as T;
			foreach (Control control in form.Controls) {
				if (Named(control, name))
					return control as T;
			}
		}
		return null;
	}

	static bool Named(object o, string name) {
		FieldInfo field = o.GetType().GetField("name");
		return field != null && (string) field.GetValue(o) == name;
	}

	// A user's click on a control that has no PerformClick.
	static void Click(Control control) {
		typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] {EventArgs.Empty});
	}

	// The open message box: its title, after a click on its OK button.
	static string AnswerMessage() {
		foreach (Form form in Application.OpenForms) {
			foreach (Control control in form.Controls) {
				if (control is Button && control.Text == "OK") {
					((Button) control).PerformClick();
					return form.Text;
				}
			}
		}
		throw new Exception("No message box is open.");
	}

	[Fact]
	public void StartSetsLessonRangeAndDrawsChart() {
		Run("1|1|Haus|дом||x|1|\n2|1|Mutter|мама||x||\n3|2|Wasser|вода||||\n", () => {
			Assert.Equal(1m, Find<NumericUpDown>("__main_von").Value);
			Assert.Equal(2m, Find<NumericUpDown>("__main_bis").Value);
			// Lesson 1 spans x 410..619; one of its two words is known German-Russian (upper band).
			Bitmap chart = (Bitmap) Find<Form>("__main_trainer").BackgroundImage;
			Assert.Equal(Color.FromArgb(0, 127, 0).ToArgb(), chart.GetPixel(500, 80).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), chart.GetPixel(500, 120).ToArgb());
		});
	}

	[Fact]
	public void SingleWordWithNoMarkedWordKeepsTheQuestion() {
		Run("1|1|Haus|дом||||\n", () => {
			Find<Button>("__main_start").PerformClick();
			Find<Button>("__main_aufdecken").PerformClick();
			Click(Find<CheckBox>("__main_singleword"));
		}, () => {
			AnswerMessage();
		}, () => {
			Assert.Equal("Haus", Find<TextBox>("__main_fragebox").Text);
			Assert.Equal("дом", Find<TextBox>("__main_antwortbox").Text);
			Assert.False(Find<Button>("__main_aufdecken").Enabled);
		});
	}
}
