using System;
using System.Collections;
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
	static readonly string lessonFile = Path.Combine(Path.GetTempPath(), "urok9.rjt");
	const string header = "Nummer|Lektion|Deutsch|Russisch|Umschrift|Einzelwort|D-R|R-D\n0|0|-|-||||\n";

	// Writes the progress file (none for null) and starts the trainer. Each step runs from a timer of
	// its own, so that a step can answer a modal window that the step before opened. At the end the
	// modal windows, the newest first, and then the main window are closed.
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
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--) {
				if (!(Application.OpenForms[i] is CEnhancedForm)) {
					Application.OpenForms[i].Close();
					wait();
					return;
				}
			}
			Find<Form>("__main_trainer")?.Close();
		};
		wait();
		new b4p(new string[0]);
		pending.Dispose();
		// A trainer that ended before its message loop leaves its quit message queued: take it, so
		// that it doesn't end the next start's dialogs.
		Application.DoEvents();
		if (error != null)
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
		Assert.True(next == steps.Length, "The trainer ended before step " + next + ".");
	}

	public void Dispose() {
		File.Delete(progressFile);
		File.Delete(lessonFile);
	}

	// A lesson file in the temporary folder, for the open dialog.
	static string Lessons(string rows) {
		File.WriteAllText(lessonFile, header + rows);
		return lessonFile;
	}

	// A form, control or menu item of the running trainer by its name.
	static T Find<T>(string name) where T : class {
		foreach (Form form in Application.OpenForms) {
			ArrayList all = new ArrayList(form.Controls);
			all.Add(form);
			if (form.Menu != null) {
				foreach (MenuItem item in form.Menu.MenuItems) {
					all.Add(item);
					all.AddRange(item.MenuItems);
				}
			}
			foreach (object o in all) {
				FieldInfo field = o.GetType().GetField("name");
				if (field != null && (string) field.GetValue(o) == name)
					return o as T;
			}
		}
		return null;
	}

	// A user's click or key on a control that has no PerformClick, raised as the control raises it.
	static void Raise(Control control, string method, EventArgs e) {
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] {e});
	}

	// Answers the open message box or file dialog as a user: types the file name, if one is given, into
	// its empty box and clicks the button. Returns the window's title.
	static string Answer(string button, string fileName = null) {
		foreach (Form form in Application.OpenForms) {
			if (form is CEnhancedForm)
				continue;
			foreach (Control control in form.Controls) {
				if (fileName != null && control.GetType() == typeof(ComboBox) && control.Text == "")
					control.Text = fileName;
			}
			foreach (Control control in form.Controls) {
				if (control is Button && control.Text == button) {
					((Button) control).PerformClick();
					return form.Text;
				}
			}
		}
		throw new Exception("No window with the button " + button + " is open.");
	}

	// The D-R and R-D counts of a row, as the data window shows them.
	static string Counts(int row) {
		Raise(Find<PictureBox>("__main_image1"), "OnClick", EventArgs.Empty);
		DataGrid table = Find<DataGrid>("__main_table1");
		return table[row, 6] + "|" + table[row, 7];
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
			Raise(Find<CheckBox>("__main_singleword"), "OnClick", EventArgs.Empty);
		}, () => {
			Answer("OK");
		}, () => {
			Assert.Equal("Haus", Find<TextBox>("__main_fragebox").Text);
			Assert.Equal("дом", Find<TextBox>("__main_antwortbox").Text);
			Assert.False(Find<Button>("__main_aufdecken").Enabled);
			// Another direction finds nothing either: the question that stays is rated German-Russian.
			Find<RadioButton>("__main_lrrude").PerformClick();
		}, () => Answer("OK"), () => Find<Button>("__main_gewusst").PerformClick(), () => Answer("OK"), () => {
			Assert.Equal("1|", Counts(1));
		});
	}

	[Fact]
	public void FirstStartSavesTheChosenLessonFileOrEndsOnCancel() {
		string lessons = Lessons("1|1|Haus|дом||x||\n");
		Run(null, () => Answer("Open", lessons), () => Answer("OK"));
		Assert.Equal(File.ReadAllText(lessons), File.ReadAllText(progressFile));
		Run(null, () => Answer("Cancel"));
		Assert.False(File.Exists(progressFile));
	}

	[Fact]
	public void ImportCarriesTheCountsOverOrRefusesAFileThatDoesNotFit() {
		string progress = "1|1|Haus|дом||x|2|3\n2|1|Mutter|мама||x||1\n";
		Action import = () => Find<MenuItem>("__main_import").PerformClick();
		string newer = Lessons("1|1|Haus|дом||x||\n2|1|Mutter|мама||x||\n3|2|Wasser|вода||||\n");
		Run(progress, import, () => Answer("Open", newer), () => Answer("OK"));
		Assert.Equal(header + progress + "3|2|Wasser|вода||||\n", File.ReadAllText(progressFile));
		// Fewer rows, then a row with another Nummer.
		foreach (string rows in new string[] {"1|1|Haus|дом||x||\n", "1|1|Haus|дом||x||\n5|1|Mutter|мама||x||\n"}) {
			string lessons = Lessons(rows);
			Run(progress, import, () => Answer("Open", lessons), () => Answer("OK"));
			Assert.Equal(header + progress, File.ReadAllText(progressFile));
		}
	}

	[Fact]
	public void StartAsksALeastRepeatedWordOfTheRangeInTheChosenDirection() {
		Run("1|1|Haus|дом|dom||1|1\n2|1|Mutter|мама|mama|x|2|1\n3|1|Buch|книга|kniga||3|1\n4|2|Wasser|вода||x|0|0\n", () => {
			Find<NumericUpDown>("__main_bis").Value = 1;
			Find<Button>("__main_start").PerformClick();
			Assert.Equal("Haus", Find<TextBox>("__main_fragebox").Text);
			Assert.Equal("Zu lernen in diesem Bereich (Wdh.1):", Find<Label>("__main_leveltext").Text);
			Assert.Equal("1", Find<Label>("__main_tolearn").Text);
			Find<RadioButton>("__main_lrrude").PerformClick();
			Raise(Find<CheckBox>("__main_singleword"), "OnClick", EventArgs.Empty);
			Assert.Equal("мама", Find<TextBox>("__main_fragebox").Text);
			Raise(Find<CheckBox>("__main_transkript"), "OnClick", EventArgs.Empty);
			Find<Button>("__main_start").PerformClick();
			Assert.Equal("мама  [mama]", Find<TextBox>("__main_fragebox").Text);
		});
	}

	[Fact]
	public void AufdeckenShowsTheAnswerAndEnablesTheRating() {
		Run("1|2|Haus|дом||||\n", () => {
			Find<Button>("__main_start").PerformClick();
			Assert.False(Find<Button>("__main_gewusst").Enabled);
			Find<Button>("__main_aufdecken").PerformClick();
			Assert.Equal("дом", Find<TextBox>("__main_antwortbox").Text);
			Assert.Equal("2", Find<Label>("__main_lektion").Text);
			Assert.True(Find<Button>("__main_gewusst").Enabled && Find<Button>("__main_nichtgewusst").Enabled);
		});
	}

	[Fact]
	public void RatingSetsTheAskedDirectionsCountAndAsksTheNextWord() {
		Run("1|1|Haus|дом||x|2|5\n", () => {
			Find<Button>("__main_start").PerformClick();
			Find<Button>("__main_aufdecken").PerformClick();
			Find<Button>("__main_gewusst").PerformClick();
			Assert.Equal("3|5", Counts(1));
			Assert.Equal("", Find<TextBox>("__main_antwortbox").Text);
			Assert.True(Find<Button>("__main_aufdecken").Enabled);
			Find<RadioButton>("__main_lrrude").PerformClick();
			Find<Button>("__main_aufdecken").PerformClick();
			Find<Button>("__main_nichtgewusst").PerformClick();
			Assert.Equal("3|0", Counts(1));
			Find<Button>("__main_aufdecken").PerformClick();
			Raise(Find<Button>("__main_gewusst"), "OnKeyPress", new KeyPressEventArgs('w'));
			Assert.Equal("3|1", Counts(1));
		});
	}

	[Fact]
	public void VonAndBisKeepVonNotAboveBis() {
		Run("1|1|a|б||||\n2|3|b|в||||\n", () => {
			NumericUpDown von = Find<NumericUpDown>("__main_von"), bis = Find<NumericUpDown>("__main_bis");
			bis.Value = 2;
			von.Value = 3;
			Assert.Equal(3m, bis.Value);
			bis.Value = 1;
			Assert.Equal(1m, von.Value);
		});
	}

	[Fact]
	public void SpeichernAndSaveQuitWriteTheCounts() {
		Run("1|1|Haus|дом||||\n", () => {
			Find<Button>("__main_start").PerformClick();
			Find<Button>("__main_aufdecken").PerformClick();
			Find<Button>("__main_gewusst").PerformClick();
			Find<Button>("__main_speichern").PerformClick();
			Assert.Equal(header + "1|1|Haus|дом|||1|\n", File.ReadAllText(progressFile));
			Find<Button>("__main_aufdecken").PerformClick();
			Find<Button>("__main_gewusst").PerformClick();
			Form trainer = Find<Form>("__main_trainer");
			Find<Button>("__main_schliessen").PerformClick();
			Assert.True(trainer.IsDisposed);
		});
		Assert.Equal(header + "1|1|Haus|дом|||2|\n", File.ReadAllText(progressFile));
	}

	[Fact]
	public void PictureShowsTheDataWindowAgainAfterItWasClosed() {
		Run("1|1|Haus|дом||||\n", () => {
			PictureBox picture = Find<PictureBox>("__main_image1");
			Raise(picture, "OnClick", EventArgs.Empty);
			Form data = Find<Form>("__main_datenform");
			Assert.True(data.Visible);
			Assert.Equal("Haus", Find<DataGrid>("__main_table1")[1, 2]);
			data.Close();
			Assert.False(data.Visible || data.IsDisposed);
			Raise(picture, "OnClick", EventArgs.Empty);
			Assert.True(data.Visible);
		});
	}

	[Fact]
	public void InfoShowsTheAuthorsMessage() {
		Run("1|1|Haus|дом||||\n", () => Find<MenuItem>("__main_info").PerformClick(), () => Assert.Equal("RJTrainer Version 0.70", Answer("OK")));
	}
}
