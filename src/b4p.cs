/*
 * Runs a flashcard trainer for German and Russian words, storing per-word repetition counts in a
 * "|"-separated table file. The constructor builds two forms and their controls, registers every
 * event sub by name in htSubs, sets shared state in _globals and then calls app_start, which shows
 * the trainer and runs initialisierung to load the table, find the highest lesson number and draw
 * the progress chart. Each round, wort_holen picks a row with the lowest count in the asked
 * direction within the chosen lesson range. aufdecken then reveals the answer, and wussteich or
 * nichtgewusst updates that row's count and fetches the next word. The shared fields (direction
 * lr, current row lernzeile, row count anzahl, highest lesson maxurok) are only valid after
 * initialisierung, so every word-handling sub depends on it having run first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic {
	public class b4p {

		public const double fixX = 1, fixY = 1;
		//--------------------------------------- "MAIN" -------------------------------
[STAThread]
static void Main(string[] args)
{
	// The whole program runs inside this constructor, including the message loop, so Main ends as
	// soon as the constructor returns.
	new b4p(args);
}
/// <summary>
/// Close paths test this for null and fall back to CloseProgram when no main form is set.
/// </summary>
public CEnhancedForm mainForm;
/// <summary>
/// The constructor hands this form to Application.Run, and CloseProgram clears it.
/// </summary>
public CEnhancedForm shownForm;
public Color transColor = System.Drawing.Color.Violet;
public SolidBrush foreBrush = new SolidBrush(System.Drawing.Color.Violet);
public CEnhancedObject CEnhancedObject;
private Other Other;
public string dateFormat;
public string timeFormat;

/// <summary>
/// Keys are the generated sub names, which are also the method names, so a control event can find
/// its handler by string.
/// </summary>
public Hashtable htSubs = new Hashtable();
public b4p(string[] args)
{
	// Subs catch their own errors through ShowError, so this handler mostly sees failures while
	// the forms and controls are being built.
	try {		
		CEnhancedObject = new CEnhancedObject(this);
		Other = new Other(this);
		// The existence checks for the progress file combine paths with this startup directory.
		b4pdir = Application.StartupPath;
		dateFormat = "MM/dd/yyyy";
		timeFormat = "HH:mm";
		cPPC = "false";
		tdRunning = Thread.CurrentThread;
		alFormsDisplayOrder = new ArrayList();
			var__main_args = args;
			initialize();
			// _globals must run before app_start, because initialisierung and statistik index the
			// arrays it allocates and read the defaults it sets.
			_globals();
		
		__main_app_start();

		// The message loop starts only if a form was shown during app_start. Otherwise the
		// constructor returns and the program ends.
		if (shownForm != null) Application.Run(shownForm);
	} catch (Exception ex) {
		// Any startup exception ends the program after this dialog, because the message loop is
		// never started.
		MessageBox.Show("Error loading program.\n"+  ex.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
	}
}


	/// <summary>
	/// Every event handler is registered by name in htSubs. A sub reached through a control event
	/// needs its entry here.
	/// </summary>
	private void initialize() {
htSubs.Add("__main_gewusst_click", new del0(__main_gewusst_click));
htSubs.Add("__main_wort_holen", new del0(__main_wort_holen));
htSubs.Add("__main_info_click", new del0(__main_info_click));
htSubs.Add("__main_statbutt_click", new del0(__main_statbutt_click));
htSubs.Add("__main_bis_valuechanged", new del0(__main_bis_valuechanged));
htSubs.Add("__main_von_valuechanged", new del0(__main_von_valuechanged));
htSubs.Add("__main_wussteich", new del0(__main_wussteich));
htSubs.Add("__main_aufdecken_click", new del0(__main_aufdecken_click));
htSubs.Add("__main_singleword_click", new del0(__main_singleword_click));
htSubs.Add("__main_import_click", new del0(__main_import_click));
// This is the only handler with a parameter: del1 passes the pressed key as a string.
htSubs.Add("__main_gewusst_keypress", new del1(__main_gewusst_keypress));
htSubs.Add("__main_app_start", new del0(__main_app_start));
htSubs.Add("__main_nichtgewusst_click", new del0(__main_nichtgewusst_click));
htSubs.Add("__main_lrderu_click", new del0(__main_lrderu_click));
htSubs.Add("__main_save_lernfortschritt", new del0(__main_save_lernfortschritt));
htSubs.Add("__main_image1_click", new del0(__main_image1_click));
htSubs.Add("__main_lektioneneinlesen", new del0(__main_lektioneneinlesen));
htSubs.Add("__main_statistik", new del0(__main_statistik));
htSubs.Add("__main_schliessen_click", new del0(__main_schliessen_click));
htSubs.Add("__main_initialisierung", new del0(__main_initialisierung));
htSubs.Add("__main_start_click", new del0(__main_start_click));
htSubs.Add("__main_speichern_click", new del0(__main_speichern_click));
htSubs.Add("__main_lrrude_click", new del0(__main_lrrude_click));

		// These values replace the field initializers of 238 and 268.
		screenX = 798;
		screenY = 484;
		icon = "lorvetec.ico";
{
	// The data form holds both tables. It is only shown when the image on the trainer is clicked.
	CEnhancedForm control = __main_datenform = new CEnhancedForm(this);
	control.name = "__main_datenform";
	control.Text = "Lerninhalte";
	control.BackColor = Color.FromArgb(-2302756);
	control.graphics.FillRectangle(new SolidBrush(control.BackColor), 0, 0, control.Width, control.Height);
	control.AddEvents();
	htControls.Add("__main_datenform", control);
}
{
	// This table stays hidden and is used only during import, to hold the saved progress for
	// row-by-row comparison.
	CEnhancedTable control = __main_table2 = new CEnhancedTable(this,"__main_table2");
	control.name = "__main_table2";
	control.Left = 45;
	control.Top = 275;
	control.Width = 750;
	control.Height = 205;
	control.Text = "";
	control.propColor = Color.FromArgb(-657931);
	control.TableStyles[0].ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_datenform.Controls.Add(control);
	htControls.Add("__main_table2", control);
}
{
	// This is the working table that every count read and write goes through, and it is the one
	// saved to the progress file. Because it sits on the data form, that form shows the same rows
	// the trainer uses.
	CEnhancedTable control = __main_table1 = new CEnhancedTable(this,"__main_table1");
	control.name = "__main_table1";
	control.Left = 20;
	control.Top = 5;
	control.Width = 765;
	control.Height = 465;
	control.Text = "";
	control.propColor = Color.FromArgb(-657931);
	control.TableStyles[0].ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_datenform.Controls.Add(control);
	htControls.Add("__main_table1", control);
}
{
	CEnhancedForm control = __main_trainer = new CEnhancedForm(this);
	control.name = "__main_trainer";
	control.Text = "Russisch lernen mit www.Lorvetec.example - RJTrainer V0.7 ";
	control.BackColor = Color.FromArgb(-2302756);
	// The same graphics surface is later drawn on by statistik, so the chart is painted over this
	// background fill.
	control.graphics.FillRectangle(new SolidBrush(control.BackColor), 0, 0, control.Width, control.Height);
	control.AddEvents();
	htControls.Add("__main_trainer", control);
}
{
	OpenFileDialog control = __main_opendialog1 = new OpenFileDialog();
	// Only files whose names begin with "urok" and end in .rjt are offered for import.
	control.Filter = "All Files|urok*.rjt";
	htControls.Add("__main_opendialog1", control);
}
{
	// Clicking it fetches a new word at once. When it is checked, wort_holen only accepts rows
	// whose Einzelwort cell is "x".
	CEnhancedCheckBox control = __main_singleword = new CEnhancedCheckBox(this);
	control.name = "__main_singleword";
	control.Left = 20;
	control.Top = 120;
	control.Width = 140;
	control.Height = 25;
	control.Text = "&Einzelwort Training";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Checked = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_singleword", control);
}
{
	CEnhancedButton control = __main_speichern = new CEnhancedButton(this);
	control.name = "__main_speichern";
	control.Left = 615;
	control.Top = 445;
	control.Width = 75;
	control.Height = 30;
	control.Text = "Speichern";
	control.BackColor = Color.FromArgb(-2830136);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_speichern", control);
}
{
	// No click sub is registered for this box, so its state only takes effect when wort_holen
	// builds the next word.
	CEnhancedCheckBox control = __main_transkript = new CEnhancedCheckBox(this);
	control.name = "__main_transkript";
	control.Left = 500;
	control.Top = 290;
	control.Width = 260;
	control.Height = 25;
	control.Text = "Umschrift anzeigen, wenn verfügbar";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Checked = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_transkript", control);
}
{
	// Together with D-R, this label marks a chart band: D-R at y 75..100 lies in the upper band
	// (61..100) and R-D at y 110..135 lies in the lower band (101..140).
	CEnhancedLabel control = __main_label7 = new CEnhancedLabel(this);
	control.name = "__main_label7";
	control.Left = 172;
	control.Top = 110;
	control.Width = 32;
	control.Height = 25;
	control.Text = "R-D";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label7", control);
}
{
	CEnhancedLabel control = __main_label6 = new CEnhancedLabel(this);
	control.name = "__main_label6";
	control.Left = 172;
	control.Top = 75;
	control.Width = 32;
	control.Height = 25;
	control.Text = "D-R";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label6", control);
}
{
	// Shows the minimum repetition level that wort_holen is currently drawing from.
	CEnhancedLabel control = __main_leveltext = new CEnhancedLabel(this);
	control.name = "__main_leveltext";
	control.Left = 215;
	control.Top = 35;
	control.Width = 240;
	control.Height = 25;
	control.Text = "";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_leveltext", control);
}
{
	// Shows how many candidate rows share that minimum level.
	CEnhancedLabel control = __main_tolearn = new CEnhancedLabel(this);
	control.name = "__main_tolearn";
	control.Left = 475;
	control.Top = 35;
	control.Width = 50;
	control.Height = 25;
	control.Text = "";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_tolearn", control);
}
{
	// Saves the progress and then closes the trainer window.
	CEnhancedButton control = __main_schliessen = new CEnhancedButton(this);
	control.name = "__main_schliessen";
	control.Left = 695;
	control.Top = 445;
	control.Width = 90;
	control.Height = 30;
	control.Text = "Save+Quit";
	control.BackColor = Color.FromArgb(-2830136);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_schliessen", control);
}
{
	// Starts at "-1". statistik overwrites it with a count value and the import with a row index,
	// so its meaning depends on which sub ran last.
	CEnhancedLabel control = __main_nummer = new CEnhancedLabel(this);
	control.name = "__main_nummer";
	control.Left = 420;
	control.Top = 450;
	control.Width = 35;
	control.Height = 25;
	control.Text = "-1";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_nummer", control);
}
{
	CEnhancedLabel control = __main_label5 = new CEnhancedLabel(this);
	control.name = "__main_label5";
	control.Left = 350;
	control.Top = 450;
	control.Width = 75;
	control.Height = 25;
	control.Text = "Wort Nr.:";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label5", control);
}
{
	// Shows "?" until the first word, "***" while an answer is hidden, and the row's lesson number
	// once the answer is revealed.
	CEnhancedLabel control = __main_lektion = new CEnhancedLabel(this);
	control.name = "__main_lektion";
	control.Left = 565;
	control.Top = 450;
	control.Width = 45;
	control.Height = 25;
	control.Text = "?";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_lektion", control);
}
{
	CEnhancedLabel control = __main_label4 = new CEnhancedLabel(this);
	control.name = "__main_label4";
	control.Left = 465;
	control.Top = 450;
	control.Width = 100;
	control.Height = 25;
	control.Text = "Aus Lektion:";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label4", control);
}
{
	CEnhancedLabel control = __main_label1 = new CEnhancedLabel(this);
	control.name = "__main_label1";
	control.Left = 10;
	control.Top = 10;
	control.Width = 100;
	control.Height = 25;
	control.Text = "Lernrichtung:";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label1", control);
}
{
	CEnhancedButton control = __main_start = new CEnhancedButton(this);
	control.name = "__main_start";
	control.Left = 535;
	control.Top = 10;
	control.Width = 75;
	control.Height = 30;
	control.Text = "&Start";
	control.BackColor = Color.FromArgb(-2830136);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_start", control);
}
{
	// This maximum of 100 is provisional. initialisierung replaces the minimum, maximum and value
	// with limits taken from the loaded lessons.
	CEnhancedNumUpDown control = __main_bis = new CEnhancedNumUpDown(this);
	control.name = "__main_bis";
	control.Left = 455;
	control.Top = 10;
	control.Width = 60;
	control.Maximum = 100;
	control.Value = 0;
	control.BackColor = Color.FromArgb(-1);
	control.Enabled = true;
	control.Visible = true;
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_bis", control);
}
{
	CEnhancedNumUpDown control = __main_von = new CEnhancedNumUpDown(this);
	control.name = "__main_von";
	control.Left = 350;
	control.Top = 10;
	control.Width = 60;
	control.Maximum = 100;
	control.Value = 0;
	control.BackColor = Color.FromArgb(-1);
	control.Enabled = true;
	control.Visible = true;
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_von", control);
}
{
	// No click sub is registered for mixed mode, so selecting it takes effect only when the next
	// word is fetched. The other two direction buttons fetch a word immediately.
	CEnhancedRadioBtn control = __main_lrmixed = new CEnhancedRadioBtn(this);
	control.name = "__main_lrmixed";
	control.Left = 20;
	control.Top = 75;
	control.Width = 100;
	control.Height = 25;
	control.Text = "&Gemischt";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Checked = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_lrmixed", control);
}
{
	CEnhancedRadioBtn control = __main_lrrude = new CEnhancedRadioBtn(this);
	control.name = "__main_lrrude";
	control.Left = 20;
	control.Top = 55;
	control.Width = 145;
	control.Height = 20;
	control.Text = "&Russisch - Deutsch";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Checked = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_lrrude", control);
}
{
	CEnhancedRadioBtn control = __main_lrderu = new CEnhancedRadioBtn(this);
	control.name = "__main_lrderu";
	control.Left = 20;
	control.Top = 25;
	control.Width = 150;
	control.Height = 35;
	control.Text = "&Deutsch - Russisch";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	// Because this button starts checked, direction "1" is used until the user picks another one.
	control.Checked = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_lrderu", control);
}
{
	CEnhancedImage control = __main_image1 = new CEnhancedImage(this);
	control.name = "__main_image1";
	control.Left = 630;
	control.Top = 5;
	control.Width = 160;
	control.Height = 160;
	control.BackColor = Color.FromArgb(-657956);
	control.Enabled = true;
	control.Visible = true;
	control.MyImageMode = "cCenterImage";
	// Clicking this image opens the data form with the tables.
	control.MyBitmap = Other.GetBitmapFromResource("b4p.lorvetec.jpg");
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_image1", control);
}
{
	// Both rating buttons start disabled and are enabled only by aufdecken, after the answer has
	// been shown.
	CEnhancedButton control = __main_nichtgewusst = new CEnhancedButton(this);
	control.name = "__main_nichtgewusst";
	control.Left = 140;
	control.Top = 445;
	control.Width = 120;
	control.Height = 30;
	control.Text = "Wußte ich &nicht. [N]";
	control.BackColor = Color.FromArgb(-65536);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = false;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_nichtgewusst", control);
}
{
	CEnhancedButton control = __main_gewusst = new CEnhancedButton(this);
	control.name = "__main_gewusst";
	control.Left = 10;
	control.Top = 445;
	control.Width = 120;
	control.Height = 30;
	control.Text = "&Wußte ich! [W]";
	control.BackColor = Color.FromArgb(-16711936);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = false;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_gewusst", control);
}
{
	// The answer box stays empty until aufdecken copies the stored answer into it.
	CEnhancedTextBox control = __main_antwortbox = new CEnhancedTextBox(this);
	control.name = "__main_antwortbox";
	control.Left = 10;
	control.Top = 325;
	control.Width = 780;
	control.Text = "";
	control.BackColor = Color.FromArgb(-1);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Height = 115;
	control.Font = new System.Drawing.Font(control.Font.Name, 20f, control.Font.Style);
	control.multiline = true;
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_antwortbox", control);
}
{
	CEnhancedTextBox control = __main_fragebox = new CEnhancedTextBox(this);
	control.name = "__main_fragebox";
	control.Left = 10;
	control.Top = 170;
	control.Width = 780;
	control.Text = "";
	control.BackColor = Color.FromArgb(-1);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Height = 115;
	control.Font = new System.Drawing.Font(control.Font.Name, 20f, control.Font.Style);
	control.multiline = true;
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_fragebox", control);
}
{
	// Stays disabled until wort_holen has placed a question.
	CEnhancedButton control = __main_aufdecken = new CEnhancedButton(this);
	control.name = "__main_aufdecken";
	control.Left = 10;
	control.Top = 290;
	control.Width = 110;
	control.Height = 30;
	control.Text = "&Aufdecken [A]";
	control.BackColor = Color.FromArgb(-256);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = false;
	control.Visible = true;
	control.Font = new System.Drawing.Font(control.Font.Name, 9f, control.Font.Style);
	control.AddEvents();
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_aufdecken", control);
}
{
	CEnhancedLabel control = __main_label2 = new CEnhancedLabel(this);
	control.name = "__main_label2";
	control.Left = 220;
	control.Top = 10;
	control.Width = 125;
	control.Height = 25;
	control.Text = "Lektionen üben:";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 12f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label2", control);
}
{
	CEnhancedLabel control = __main_label3 = new CEnhancedLabel(this);
	control.name = "__main_label3";
	control.Left = 415;
	control.Top = 10;
	control.Width = 75;
	control.Height = 25;
	control.Text = "bis";
	control.BackColor = Color.FromArgb(-2302756);
	control.ForeColor = Color.FromArgb(-16777216);
	control.Enabled = true;
	control.Visible = true;
	control.Transparent = false;
	control.Font = new System.Drawing.Font(control.Font.Name, 12f, control.Font.Style);
	__main_trainer.Controls.Add(control);
	htControls.Add("__main_label3", control);
}
{
	// A top-level menu on the trainer. The import entry is attached beneath it by name.
	CEnhancedMenu control = __main_update = new CEnhancedMenu(this);
	control.name = "__main_update";
	control.Text = "Aktualisierung";
	control.Enabled = true;
	control.Checked = false;
	control.AddToObject("__main_trainer");
	control.AddEvents();
	htControls.Add("__main_update", control);
}
{
	CEnhancedMenu control = __main_import = new CEnhancedMenu(this);
	control.name = "__main_import";
	control.Text = "Neue Lektionen importieren";
	control.Enabled = true;
	control.Checked = false;
	control.AddToObject("__main_update");
	control.AddEvents();
	htControls.Add("__main_import", control);
}
{
	CEnhancedMenu control = __main_info = new CEnhancedMenu(this);
	control.name = "__main_info";
	control.Text = "Info";
	control.Enabled = true;
	control.Checked = false;
	control.AddToObject("__main_trainer");
	control.AddEvents();
	htControls.Add("__main_info", control);
}
	}

	/// <summary>
	/// Controls that implement IEnhancedControl register their own run-time events. Every other
	/// object goes through the CEnhancedObject helper, which also needs the registered name.
	/// </summary>
	private void AddRuntimeEvent(string name, string eventName, string subName) {
		if (htControls[name] is IEnhancedControl) {
			((IEnhancedControl) htControls[name]).AddRunTimeEvent(eventName, subName);
		}
		else {
			CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName);
		}
	}

/// <summary>
/// Every sub returns a string, which is why even the handlers return "".
/// </summary>
public delegate string del0();
public delegate string del1(string a);
public delegate string del2(string a, string b);
public delegate string del3(string a, string b, string c);

public string sender = "";
/// <summary>
/// CloseProgram closes every stream registered here.
/// </summary>
public Hashtable htStreams = new Hashtable();
public bool quitFlag = false;
public CHtControls htControls = new CHtControls();
/// <summary>
/// All numbers are parsed and formatted with this fixed culture (no user overrides), so counts and
/// lesson numbers in the file must use "." as decimal point, whatever the system locale.
/// </summary>
public static CultureInfo cul = new CultureInfo("en-US", false);
/// <summary>
/// A single shared generator serves both the mixed-direction choice and the candidate pick.
/// </summary>
Random rnd = new Random();
public static double scaleX = 1, scaleY = 1;
public static bool autoScale = false;
public System.Collections.CaseInsensitiveComparer caseNotCompare = new System.Collections.CaseInsensitiveComparer();
public System.Collections.Comparer caseCompare = new System.Collections.Comparer(cul);
public CCompareNumbers numbersCompare = new CCompareNumbers();

public bool CompareEqual(string lSide, string rSide)
{
	// Treats an empty string and "0" as equal in either direction, since empty table cells mean a
	// count of zero.
	if (((lSide == "" && rSide == "0") || (lSide == "0" && rSide == "")))
		return true;
	else
		return lSide == rSide;
}
/// <summary>
/// Only an empty left side is treated as "0". A "0" on the left does not match an empty right side.
/// </summary>
public bool LCompareEqual(string lSide, string rSide)
{
	if ((lSide == "" && rSide == "0"))
		return true;
	else
		return lSide == rSide;
}
/// <summary>
/// Mirror of LCompareEqual: only a "0" left side matches an empty right side.
/// </summary>
public bool RCompareEqual(string lSide, string rSide)
{
	if ((lSide == "0" && rSide == ""))
		return true;
	else
		return lSide == rSide;
}
public ASCIIEncoding ae = new ASCIIEncoding();
/// <summary>
/// Returns true when the program is closing or the user chose to stop. Running timers are paused
/// while the dialog is open and restarted only when the user continues.
/// </summary>
public bool ShowError(Exception ex, string subName)
{
	// The cursor is reset so that a wait cursor does not stay on during the error dialog.
	Cursor.Current = Cursors.Default;
	// Once quitting has begun, further errors are swallowed so that the close is not interrupted
	// by more dialogs.
	if (quitFlag)
		return true;
	ArrayList al = new ArrayList();
	object o;
	foreach (DictionaryEntry de in htControls) {
		o = de.Value;
        if (o is System.Windows.Forms.Timer) {
			if (((System.Windows.Forms.Timer) o).Enabled) {
				((System.Windows.Forms.Timer) o).Enabled = false;
				al.Add(o);
			}
		}
	}
	// Answering No sets quitFlag, so later errors return at once, and closes mainForm if there is
	// one. Answering Yes restarts the paused timers.
	if (System.Windows.Forms.MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No) {
		quitFlag = true;
		if (mainForm != null)
			mainForm.Close();
		return true;
	}
	foreach (System.Windows.Forms.Timer timer in al) {
		timer.Enabled = true;
	}
	return false;
}
/// <summary>
/// Forms other than mainForm are closed and all registered objects disposed. Errors during disposal
/// are ignored so that the remaining objects still get released.
/// </summary>
public void CloseProgram()
{
	// quitFlag is set first, so any error raised while closing makes ShowError return without a
	// dialog.
	quitFlag = true;
	shownForm = null;
	if (CEnhancedObject.htShemotAzamim != null)
		CEnhancedObject.htShemotAzamim.Clear();
	// Streams are closed before the table is cleared, so each one is released exactly once here.
	foreach (DictionaryEntry de in htStreams) {
		((IStream) de.Value).Close();
	}
	htStreams.Clear();
	object o;
	foreach (DictionaryEntry de in htControls) {
		o = de.Value;
		if (o is CEnhancedForm && o != mainForm) {
			((CEnhancedForm) o).Close();
		}
		else if (o is System.Windows.Forms.Timer) {
			((System.Windows.Forms.Timer) o).Enabled = false;
		}
		try {
			if (o != null && o is IDisposable)
				((IDisposable) o).Dispose();
		}
		catch {
		}
	}
	// The registry is cleared only after the loop, since removing entries while enumerating a
	// Hashtable would throw.
	htControls.Clear();
	GC.Collect();
	// ExitThread ends the message loop on this thread, which lets Application.Run in the
	// constructor return.
	Application.ExitThread();
	Cursor.Current = Cursors.Default;
}
public string b4pdir;
public static string cPPC = "false";
public Thread tdRunning;
public System.Exception lastError;
public System.Collections.ArrayList alFormsDisplayOrder = new System.Collections.ArrayList();
private string[] var__main_args;
public int screenY=268;
public int screenX=238;
public string icon = "";
private string[] localVars;
#region Globals

CEnhancedForm __main_datenform;
CEnhancedTable __main_table2;
CEnhancedTable __main_table1;
CEnhancedForm __main_trainer;
OpenFileDialog __main_opendialog1;
CEnhancedCheckBox __main_singleword;
CEnhancedButton __main_speichern;
CEnhancedCheckBox __main_transkript;
CEnhancedLabel __main_label7;
CEnhancedLabel __main_label6;
CEnhancedLabel __main_leveltext;
CEnhancedLabel __main_tolearn;
CEnhancedButton __main_schliessen;
CEnhancedLabel __main_nummer;
CEnhancedLabel __main_label5;
CEnhancedLabel __main_lektion;
CEnhancedLabel __main_label4;
CEnhancedLabel __main_label1;
CEnhancedButton __main_start;
CEnhancedNumUpDown __main_bis;
CEnhancedNumUpDown __main_von;
CEnhancedRadioBtn __main_lrmixed;
CEnhancedRadioBtn __main_lrrude;
CEnhancedRadioBtn __main_lrderu;
CEnhancedImage __main_image1;
CEnhancedButton __main_nichtgewusst;
CEnhancedButton __main_gewusst;
CEnhancedTextBox __main_antwortbox;
CEnhancedTextBox __main_fragebox;
CEnhancedButton __main_aufdecken;
CEnhancedLabel __main_label2;
CEnhancedLabel __main_label3;
CEnhancedMenu __main_update;
CEnhancedMenu __main_import;
CEnhancedMenu __main_info;
/// <summary>
/// Holds the row numbers of every row in the lesson range, from slot 1 on. With 10000 slots, at
/// most 9999 rows can fall in range.
/// </summary>
double[] var__main_vorkandidaten;
/// <summary>
/// Holds the row numbers of the rows at the minimum level, from slot 1 on. It has the same 9999-row
/// limit.
/// </summary>
double[] var__main_kandidaten;
/// <summary>
/// Per-lesson total word counts, kept as strings and indexed by lesson number (250 slots).
/// </summary>
string[] var__main_vokabeln;
/// <summary>
/// Per-lesson counts of words with an R-D count above zero. statistik draws these in the lower
/// band.
/// </summary>
string[] var__main_de_gut;
/// <summary>
/// Per-lesson counts of words with a D-R count above zero. statistik draws these in the upper band.
/// </summary>
string[] var__main_ru_gut;
/// <summary>
/// Asked direction: "1" asks German and counts in D-R, "2" asks Russian and counts in R-D.
/// </summary>
string var__main_lr="";
string var__main_userfolder="";
/// <summary>
/// Row count of the working table, as text, set in initialisierung.
/// </summary>
string var__main_anzahl="";
/// <summary>
/// Table row of the word currently asked. aufdecken, wussteich and nichtgewusst all act on this
/// row.
/// </summary>
string var__main_lernzeile="";
string var__main_frage="";
/// <summary>
/// Highest lesson number in the table, as text.
/// </summary>
string var__main_maxurok="";
/// <summary>
/// Answer for the current word, held back until aufdecken shows it.
/// </summary>
string var__main_antwort="";
#endregion
	private string _globals()
	{
		var__main_userfolder = "";
		var__main_maxurok = "0";
		var__main_anzahl = "0";
		var__main_lernzeile = "0";
		var__main_frage = "";
		var__main_antwort = "";
		var__main_vorkandidaten = new double[10000];
		var__main_kandidaten = new double[10000];
		var__main_vokabeln = new string[250];
		var__main_de_gut = new string[250];
		var__main_ru_gut = new string[250];
		// lr starts as a value that is neither "1" nor "2", so known/not-known clicks before the
		// first word change no counter.
		var__main_lr = "0.12354";
		return "";
	}
//-----Subs

	private string __main_lrrude_click()
	{
		// Choosing a direction discards the current word and fetches a new one in that direction.
		try {
			__main_wort_holen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_lrrude_click");
			return "";
		}
	}
	private string __main_speichern_click()
	{
		try {
			__main_save_lernfortschritt();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_speichern_click");
			return "";
		}
	}
	/// <summary>
	/// Start only fetches a word; the direction and lesson range are read inside wort_holen.
	/// </summary>
	private string __main_start_click()
	{
		try {
			__main_wort_holen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_start_click");
			return "";
		}
	}
	private string __main_initialisierung()
	{
		string var_n="";
		string var_lek="";
		double _nI1;
		double _nF1;
		try {
			// LoadCSV and SaveCSV receive the relative path ".\lernfortschritt.rjt", while the
			// existence checks combine that path with b4pdir.
			var__main_userfolder = "" + ".";
			// With no progress file yet, the user must first import a lesson file. That import
			// ends by closing the program.
			if (!System.IO.File.Exists(Path.Combine(b4pdir, var__main_userfolder+@"\lernfortschritt.rjt"))) {
				__main_lektioneneinlesen();
			}
			__main_table1.LoadCSV(var__main_userfolder+@"\lernfortschritt.rjt", '|', true, true);
			// DefaultView.Count gives the number of rows in the default view, and the row loops
			// below use it as their upper bound.
			var__main_anzahl = (__main_table1.dataTable.DefaultView.Count).ToString(cul);
			var__main_maxurok = "" + "0";
			var_n = "" + ("1");
			// maxurok becomes the highest lesson number found in the file. It sets both spinner
			// limits and the chart scale.
			_nF1 = ((var__main_anzahl) == "" ? 0d : double.Parse(var__main_anzahl, cul)) - (1d);
			_nI1 = double.Parse(var_n, cul);
			while (_nI1 <= _nF1)
			{
				var_lek = "" + (__main_table1.GetCell("Lektion", (int) ((var_n) == "" ? 0d : double.Parse(var_n, cul)), true));
				// The comparison is numeric, not textual, so lesson "10" beats "9" even though
				// "10" sorts before "9" as text.
				if (((var_lek) == "" ? 0d : double.Parse(var_lek, cul)) > ((var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul))) {
					var__main_maxurok = "" + (var_lek);
				}
				_nI1 = _nI1 + (1d);
				var_n = _nI1.ToString(cul);
			}
			// Both minimums are raised to 1 before the values and maximums are set from maxurok.
			__main_von.Minimum = 1;
			__main_bis.Minimum = 1;
			__main_von.Value = 1;
			// With an empty table maxurok stays 0, which sets the maximum below the minimum of 1.
			__main_von.Maximum = (decimal) ((int) ((var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul)));
			__main_bis.Maximum = (decimal) ((int) ((var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul)));
			__main_bis.Value = (decimal) ((int) ((var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul)));
			// The chart is drawn once here and then again after every fetched word.
			__main_statistik();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_initialisierung");
			return "";
		}
	}
	private string __main_schliessen_click()
	{
		try {
			__main_save_lernfortschritt();
			// Progress is saved before the window closes, so quitting through this button keeps
			// the latest counts.
			__main_trainer.close();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_schliessen_click");
			return "";
		}
	}
	private string __main_statistik()
	{
		string var_n="";
		string var_lek="";
		string var_drx="";
		string var_gutx="";
		string var_rdx="";
		string var_linkerrand="";
		string var_gesamtx="";
		string var_gruendr="";
		string var_gruenrd="";
		string var_breite="";
		string var_alt="";
		int var_lekindex;
		double _nI1;
		double _nF1;
		try {
			var_n = "" + ("0");
			_nF1 = 249d;
			_nI1 = double.Parse(var_n, cul);
			// All 250 per-lesson counters are reset to "0" before counting, because statistik is
			// redrawn after every word and would otherwise add up again.
			while (_nI1 <= _nF1)
			{
				var__main_vokabeln[(int) ((var_n) == "" ? 0d : double.Parse(var_n, cul))] = "0";
				var__main_de_gut[(int) ((var_n) == "" ? 0d : double.Parse(var_n, cul))] = "0";
				var__main_ru_gut[(int) ((var_n) == "" ? 0d : double.Parse(var_n, cul))] = "0";
				_nI1 = _nI1 + (1d);
				var_n = _nI1.ToString(cul);
			}
			var_n = "" + ("1");
			_nF1 = ((var__main_anzahl) == "" ? 0d : double.Parse(var__main_anzahl, cul)) - (1d);
			_nI1 = double.Parse(var_n, cul);
			// Rows are counted from index 1 up to count-1, so row 0 is never counted. The other
			// row loops in this file follow the same range.
			while (_nI1 <= _nF1)
			{
				var_lek = "" + (__main_table1.GetCell("Lektion", (int) ((var_n) == "" ? 0d : double.Parse(var_n, cul)), true));
				var_drx = "" + (__main_table1.GetCell("D-R", (int) ((var_n) == "" ? 0d : double.Parse(var_n, cul)), true));
				var_rdx = "" + (__main_table1.GetCell("R-D", (int) ((var_n) == "" ? 0d : double.Parse(var_n, cul)), true));
				// The lesson number is used directly as an index into the three 250-slot arrays,
				// so lesson numbers must stay between 0 and 249.
				var_lekindex = (int) ((var_lek) == "" ? 0d : double.Parse(var_lek, cul));
				var_alt = var__main_vokabeln[var_lekindex];
				// A lesson's slot is increased once per row, so after the loop it holds that
				// lesson's word count. For example, five rows with Lektion 3 leave vokabeln[3] at
				// "5".
				var__main_vokabeln[var_lekindex] = ((string.IsNullOrEmpty(var_alt) ? 0d : double.Parse(var_alt, cul)) + (1d)).ToString(cul);
				// A word counts as known in a direction once its repetition counter in that column
				// is above zero.
				if (((var_drx) == "" ? 0d : double.Parse(var_drx, cul)) > (0d)) {
					var_alt = var__main_ru_gut[var_lekindex];
					var__main_ru_gut[var_lekindex] = ((string.IsNullOrEmpty(var_alt) ? 0d : double.Parse(var_alt, cul)) + (1d)).ToString(cul);
				}
				// The word-number label is overwritten on every row, so after the loop it shows
				// the last row's R-D value.
				__main_nummer.Text = "" + (var_rdx);
				if (((var_rdx) == "" ? 0d : double.Parse(var_rdx, cul)) > (0d)) {
					var_alt = var__main_de_gut[var_lekindex];
					var__main_de_gut[var_lekindex] = ((string.IsNullOrEmpty(var_alt) ? 0d : double.Parse(var_alt, cul)) + (1d)).ToString(cul);
				}
				_nI1 = _nI1 + (1d);
				var_n = _nI1.ToString(cul);
			}
			var_lek = "" + ("1");
			// Bars are drawn for lessons 1..maxurok only. Rows with lesson 0 are counted above but
			// get no bar.
			_nF1 = (var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul);
			_nI1 = double.Parse(var_lek, cul);
			while (_nI1 <= _nF1)
			{
				var_lekindex = (int) ((var_lek) == "" ? 0d : double.Parse(var_lek, cul));
				var_gutx = "" + (var__main_de_gut[var_lekindex]);
				var_gesamtx = "" + (var__main_vokabeln[var_lekindex]);
				// The green channel of each bar is the known fraction scaled to 0..255. For
				// example, 3 of 12 words known gives 3/12*255 = 63.75, which becomes 63 when cast
				// to int.
				var_gruenrd = "" + ((((var_gutx) == "" ? 0d : double.Parse(var_gutx, cul)) / ((var_gesamtx) == "" ? 0d : double.Parse(var_gesamtx, cul)) * (255d)).ToString(cul));
				var_gutx = "" + (var__main_ru_gut[var_lekindex]);
				var_gesamtx = "" + (var__main_vokabeln[var_lekindex]);
				var_gruendr = "" + ((((var_gutx) == "" ? 0d : double.Parse(var_gutx, cul)) / ((var_gesamtx) == "" ? 0d : double.Parse(var_gesamtx, cul)) * (255d)).ToString(cul));
				// A lesson with no words would divide 0 by 0 and give NaN, so both shades are
				// forced to black before the int cast.
				if (((var_gesamtx) == "" ? 0d : double.Parse(var_gesamtx, cul)) == 0d) {
					var_gruenrd = "0";
					var_gruendr = "0";
				}
				// Because lesson 1 starts at 200 plus one bar width, the first bar-width to the
				// right of x 200 stays empty. With maxurok 20, lesson 1 covers x 221..241 and
				// lesson 20 covers 620..640.
				var_linkerrand = "" + ("200");
				// Bar width is the 420-pixel chart span divided evenly by the highest lesson
				// number. For example, with maxurok 20 each bar is 21 px wide, and lesson 3 runs
				// from x=263 to 283 (21*3+200, plus 21-1).
				var_breite = System.Math.Floor(420d / ((var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul))).ToString(cul);
				// The upper band (y 61..100) shows the D-R counts from ru_gut, and the lower band
				// (y 101..140) the R-D counts from de_gut, beside the labels D-R and R-D.
				__main_trainer.line(__main_trainer.graphics, (int) (((var_breite) == "" ? 0d : double.Parse(var_breite, cul)) * ((var_lek) == "" ? 0d : double.Parse(var_lek, cul)) + ((var_linkerrand) == "" ? 0d : double.Parse(var_linkerrand, cul))), 61, (int) (((var_breite) == "" ? 0d : double.Parse(var_breite, cul)) * ((var_lek) == "" ? 0d : double.Parse(var_lek, cul)) + ((var_linkerrand) == "" ? 0d : double.Parse(var_linkerrand, cul)) - (1d) + ((var_breite) == "" ? 0d : double.Parse(var_breite, cul))), 100, Color.FromArgb(0, (int) ((var_gruendr) == "" ? 0d : double.Parse(var_gruendr, cul)), 0), true, true);
				__main_trainer.line(__main_trainer.graphics, (int) (((var_breite) == "" ? 0d : double.Parse(var_breite, cul)) * ((var_lek) == "" ? 0d : double.Parse(var_lek, cul)) + ((var_linkerrand) == "" ? 0d : double.Parse(var_linkerrand, cul))), 101, (int) (((var_breite) == "" ? 0d : double.Parse(var_breite, cul)) * ((var_lek) == "" ? 0d : double.Parse(var_lek, cul)) + ((var_linkerrand) == "" ? 0d : double.Parse(var_linkerrand, cul)) - (1d) + ((var_breite) == "" ? 0d : double.Parse(var_breite, cul))), 140, Color.FromArgb(0, (int) ((var_gruenrd) == "" ? 0d : double.Parse(var_gruenrd, cul)), 0), true, true);
				_nI1 = _nI1 + (1d);
				var_lek = _nI1.ToString(cul);
			}
			var_gesamtx = "" + ("10");
			_nF1 = (var__main_maxurok) == "" ? 0d : double.Parse(var__main_maxurok, cul);
			_nI1 = double.Parse(var_gesamtx, cul);
			// An axis label is written under every tenth lesson, starting at 10. With fewer than
			// ten lessons no label appears.
			while (_nI1 <= _nF1)
			{
				// The label reuses var_breite and var_linkerrand from the last bar loop, which has
				// always run when a label is drawn.
				__main_trainer.drawString(__main_trainer.graphics, var_gesamtx, 8d, (int) (((var_breite) == "" ? 0d : double.Parse(var_breite, cul)) * ((var_gesamtx) == "" ? 0d : double.Parse(var_gesamtx, cul)) + ((var_linkerrand) == "" ? 0d : double.Parse(var_linkerrand, cul)) - (7d)), 141, (int) (((var_breite) == "" ? 0d : double.Parse(var_breite, cul)) * ((var_gesamtx) == "" ? 0d : double.Parse(var_gesamtx, cul)) + ((var_linkerrand) == "" ? 0d : double.Parse(var_linkerrand, cul)) + (20d)), 160, Color.FromArgb(0, 0, 0));
				_nI1 = _nI1 + (10d);
				var_gesamtx = _nI1.ToString(cul);
			}
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_statistik");
			return "";
		}
	}
	private string __main_lektioneneinlesen()
	{
		string var_warnung="";
		string var_impname="";
		string var_cnt="";
		string var_cnt2="";
		double _nI1;
		double _nF1;
		try {
			// Cancelling the file choice closes the program instead of importing.
			if (__main_opendialog1.ShowDialog() != DialogResult.Cancel) {
				var_impname = "" + (__main_opendialog1.FileName);
			}
			else {
				if (mainForm != null) {
					mainForm.Close();
				}
				else {
					CloseProgram();
				}
				return "";
			}
			// The chosen file replaces the working table straight away. Counts are copied into it
			// below only when a progress file already exists.
			__main_table1.LoadCSV(var_impname, '|', true, true);
			// On a first import there is no progress file, so the chosen file is saved unchanged
			// as the new progress file.
			if (System.IO.File.Exists(Path.Combine(b4pdir, var__main_userfolder+@"\lernfortschritt.rjt"))) {
				__main_table2.LoadCSV(var__main_userfolder+@"\lernfortschritt.rjt", '|', true, true);
				// A new file with fewer rows than the saved progress would lose rows, so the
				// import is refused and the program closes.
				if ((__main_table1.dataTable.DefaultView.Count) < (__main_table2.dataTable.DefaultView.Count)) {
					MessageBox.Show("Die zum Import ausgewählte Datei enthält weniger Elemente als die vorhanden Daten. Import wird abgebrochen!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					if (mainForm != null) {
						mainForm.Close();
					}
					else {
						CloseProgram();
					}
					return "";
				}
				// Only rows 1..count-1 of the saved progress are merged. Rows the new file has
				// beyond that keep whatever counts the new file carries.
				var_cnt = "" + ((__main_table2.dataTable.DefaultView.Count) - (1d)).ToString(cul);
				var_cnt2 = "" + ("1");
				_nF1 = (var_cnt) == "" ? 0d : double.Parse(var_cnt, cul);
				_nI1 = double.Parse(var_cnt2, cul);
				while (_nI1 <= _nF1)
				{
					// Progress is carried over row by row, by position. Each row must have the
					// same Nummer in the new lesson file and in the saved progress, otherwise the
					// whole import stops.
					if ((string) __main_table2.GetCell("Nummer", (int) ((var_cnt2) == "" ? 0d : double.Parse(var_cnt2, cul)), true) == (string) __main_table1.GetCell("Nummer", (int) ((var_cnt2) == "" ? 0d : double.Parse(var_cnt2, cul)), true)) {
							__main_table1.SetCell("D-R", (int) ((var_cnt2) == "" ? 0d : double.Parse(var_cnt2, cul)), (string) __main_table2.GetCell("D-R", (int) ((var_cnt2) == "" ? 0d : double.Parse(var_cnt2, cul)), true));
							__main_table1.SetCell("R-D", (int) ((var_cnt2) == "" ? 0d : double.Parse(var_cnt2, cul)), (string) __main_table2.GetCell("R-D", (int) ((var_cnt2) == "" ? 0d : double.Parse(var_cnt2, cul)), true));
							// After a full merge this label shows the index of the last row
							// merged.
							__main_nummer.Text = "" + (var_cnt2);
					}
					else {
						// For example, a mismatch on row 7 reports "Zeile 7" and ends the program
						// without saving.
						var_warnung = "" + ("Achtung, Inkonsistente Daten in Zeile " + var_cnt2 + ", Import abgebrochen!");
						MessageBox.Show("" + (var_warnung), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						if (mainForm != null) {
							mainForm.Close();
						}
						else {
							CloseProgram();
						}
						return "";
					}
					_nI1 = _nI1 + (1d);
					var_cnt2 = _nI1.ToString(cul);
				}
			}
			// The merged table is written back as the progress file. A restart is then required
			// because the counts, lesson range and chart were computed at startup.
			__main_save_lernfortschritt();
			MessageBox.Show("Neue Lerninhalte wurden eingelesen. Bitte starten Sie das Programm neu!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			if (mainForm != null) {
				mainForm.Close();
			}
			else {
				CloseProgram();
			}
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_lektioneneinlesen");
			return "";
		}
	}
	private string __main_image1_click()
	{
		try {
			// The data form holds the working table, so this shows the same rows the trainer reads
			// and updates.
			__main_datenform.show();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_image1_click");
			return "";
		}
	}
	private string __main_save_lernfortschritt()
	{
		try {
			// The progress file uses "|" as the separator, and the table's column names are
			// written with it.
			__main_table1.SaveCSV(var__main_userfolder+@"\lernfortschritt.rjt", '|', true);
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_save_lernfortschritt");
			return "";
		}
	}
	private string __main_lrderu_click()
	{
		try {
			__main_wort_holen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_lrderu_click");
			return "";
		}
	}
	private string __main_nichtgewusst_click()
	{
		try {
			// Not knowing resets the counter for the asked direction to 0, so the word becomes one
			// of the least-repeated again.
			if (LCompareEqual(var__main_lr, "1")) {
				// Before the first word, lr is neither "1" nor "2", so neither counter is touched.
				__main_table1.SetCell("D-R", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), "0");
			}
			if (LCompareEqual(var__main_lr, "2")) {
				__main_table1.SetCell("R-D", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), "0");
			}
			// If the minimum level is 0, the reset word is back in the candidate group and can be
			// drawn again straight away.
			__main_wort_holen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_nichtgewusst_click");
			return "";
		}
	}
	private string __main_app_start()
	{
		try {
			// The trainer is shown before initialisierung, so it exists when the chart is drawn on
			// it.
			__main_trainer.show();
			__main_initialisierung();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_app_start");
			return "";
		}
	}
	private string __main_gewusst_keypress(string var__main_key)
	{
		try {
			// Every key press that reaches this handler counts as known, whatever the key.
			__main_wussteich();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_gewusst_keypress");
			return "";
		}
	}
	private string __main_import_click()
	{
		try {
			// The import ends by closing the program, so nothing after it in this sub matters for
			// the session.
			__main_lektioneneinlesen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_import_click");
			return "";
		}
	}
	private string __main_singleword_click()
	{
		try {
			// Switching single-word training on or off fetches a new word under the new filter.
			__main_wort_holen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_singleword_click");
			return "";
		}
	}
	private string __main_aufdecken_click()
	{
		try {
			// The stored answer goes into the box, and only the two rating buttons remain usable.
			__main_antwortbox.Text = var__main_antwort;
			__main_gewusst.Enabled = true;
			__main_nichtgewusst.Enabled = true;
			__main_aufdecken.Enabled = false;
			// The lesson number replaces the "***" shown while the answer was hidden.
			__main_lektion.Text = (string) __main_table1.GetCell("Lektion", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), true);
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_aufdecken_click");
			return "";
		}
	}
	private string __main_wussteich()
	{
		string var_drx="";
		string var_rdx="";
		try {
			var_drx = "" + (__main_table1.GetCell("D-R", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), true));
			var_rdx = "" + (__main_table1.GetCell("R-D", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), true));
			// Knowing increments only the counter of the direction that was asked. The word then
			// moves out of the current minimum group.
			if (LCompareEqual(var__main_lr, "1")) {
				// An empty cell counts as 0, so "" becomes "1" and "2" becomes "3".
				__main_table1.SetCell("D-R", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), "" + ((((var_drx) == "" ? 0d : double.Parse(var_drx, cul)) + (1d)).ToString(cul)));
			}
			if (LCompareEqual(var__main_lr, "2")) {
				__main_table1.SetCell("R-D", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), "" + ((((var_rdx) == "" ? 0d : double.Parse(var_rdx, cul)) + (1d)).ToString(cul)));
			}
			__main_wort_holen();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_wussteich");
			return "";
		}
	}
	private string __main_von_valuechanged()
	{
		try {
			// Raising von above bis pulls bis up to match, keeping von <= bis. The bis handler
			// mirrors this, and neither fires again because the condition no longer holds.
			if (__main_von.Value > __main_bis.Value) {
				__main_bis.Value = (int) __main_von.Value;
			}
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_von_valuechanged");
			return "";
		}
	}
	private string __main_bis_valuechanged()
	{
		try {
			if (__main_bis.Value < __main_von.Value) {
				// Mirror of the von handler: lowering bis below von pulls von down to match.
				__main_von.Value = (int) __main_bis.Value;
			}
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_bis_valuechanged");
			return "";
		}
	}
	private string __main_statbutt_click()
	{
		try {
			// Redraws the chart from the current table counts on demand.
			__main_statistik();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_statbutt_click");
			return "";
		}
	}
	private string __main_info_click()
	{
		try {
			MessageBox.Show("Programmautor: Max Mustermann - Dieses Programm ist für die persönliche Nutzung kostenlos. Eine kommerzielle Nutzung ist nicht gestattet. Anmerkungen zum Programm bitte an folgende E-Mail-Adresse: RJT@autor.example", "RJTrainer Version 0.70", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_info_click");
			return "";
		}
	}
	private string __main_wort_holen()
	{
		string var_drx="";
		string var_zeile2="";
		string var_mindr="";
		string var_minrd="";
		string var_rdx="";
		string var_umschrift="";
		string var_einzelwort="";
		string var_vorkandidatenzahl="";
		string var_kandidatenzahl="";
		bool var_passt=false;
		string var_russisch="";
		string var_deutsch="";
		string var_fr="";
		string var_lralt="";
		double _nI1;
		double _nF1;
		try {
			// The old direction is kept so it can be restored when no candidate is found.
			var_lralt = var__main_lr;
			// The count restarts at 0 each call, and only slots up to the new count are read
			// later, so entries left over from an earlier call are ignored.
			var_vorkandidatenzahl = "" + ("0");
			// If several radio buttons were checked, the last matching test wins. Mixed mode
			// therefore takes priority.
			if (__main_lrderu.Checked) {
				var__main_lr = "" + ("1");
			}
			if (__main_lrrude.Checked) {
				var__main_lr = "" + ("2");
			}
			if (__main_lrmixed.Checked) {
				// Next(1, 3) yields 1 or 2, so mixed mode picks a direction anew for each word.
				var__main_lr = "" + (rnd.Next(1, 3).ToString(cul));
			}
			// 99999 acts as "no minimum yet". Any real count below it replaces it on the first row
			// in range.
			var_mindr = "" + ("99999");
			var_minrd = "" + ("99999");
			var_zeile2 = "" + ("1");
			_nF1 = ((var__main_anzahl) == "" ? 0d : double.Parse(var__main_anzahl, cul)) - (1d);
			_nI1 = double.Parse(var_zeile2, cul);
			// First pass: within lessons von..bis, find the lowest D-R count (var_mindr) and the
			// lowest R-D count (var_minrd). It also lists every row in the range in vorkandidaten,
			// starting at slot 1.
			while (_nI1 <= _nF1)
			{
				// GetCell with false returns the typed value, so the cast to double needs the
				// Lektion column to hold numbers.
				if (((double) __main_table1.GetCell("Lektion", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), false)) >= (double) __main_von.Value) {
					if (((double) __main_table1.GetCell("Lektion", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), false)) <= (double) __main_bis.Value) {
						var_drx = "" + (__main_table1.GetCell("D-R", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), true));
						var_rdx = "" + (__main_table1.GetCell("R-D", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), true));
						// For example, if the rows in range have R-D counts 2, 0 and 1, minrd ends
						// as "0". Both minimums are tracked, whatever direction was chosen.
						if (((var_rdx) == "" ? 0d : double.Parse(var_rdx, cul)) < ((var_minrd) == "" ? 0d : double.Parse(var_minrd, cul))) {
							var_minrd = "" + (var_rdx);
						}
						if (((var_drx) == "" ? 0d : double.Parse(var_drx, cul)) < ((var_mindr) == "" ? 0d : double.Parse(var_mindr, cul))) {
							var_mindr = "" + (var_drx);
						}
						var_vorkandidatenzahl = "" + (((var_vorkandidatenzahl) == "" ? 0d : double.Parse(var_vorkandidatenzahl, cul) + (1d)).ToString(cul));
						// The counter is raised before storing, so the first row in range lands in
						// slot 1 and slot 0 is never used.
						var__main_vorkandidaten[int.Parse(var_vorkandidatenzahl)] = (var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul);
					}
				}
				_nI1 = _nI1 + (1d);
				var_zeile2 = _nI1.ToString(cul);
			}
			var_kandidatenzahl = "" + ("0");
			var_fr = "" + ("1");
			_nF1 = (var_vorkandidatenzahl) == "" ? 0d : double.Parse(var_vorkandidatenzahl, cul);
			_nI1 = double.Parse(var_fr, cul);
			// Second pass: keep only the rows whose count in the chosen direction equals that
			// minimum, so the least-repeated words are always asked first.
			while (_nI1 <= _nF1)
			{
				// For example, with lr "1" and rows 4, 9, 12 in range whose D-R counts are 1, 0,
				// 0, mindr is "0" and rows 9 and 12 become candidates.
				var_zeile2 = "" + (var__main_vorkandidaten[int.Parse(var_fr)].ToString(cul));
				var_drx = "" + (__main_table1.GetCell("D-R", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), true));
				var_rdx = "" + (__main_table1.GetCell("R-D", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), true));
				// The minimum was taken over all rows in range before this filter. With
				// single-word training on, only "x" rows sitting at that same minimum qualify.
				var_einzelwort = "" + (__main_table1.GetCell("Einzelwort", (int) ((var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul)), true));
				// With single-word training off every row qualifies. With it on, only rows whose
				// Einzelwort cell is "x" qualify. Because && binds tighter than ||, the test reads
				// (on and "x") or off.
				if (__main_singleword.Checked && LCompareEqual(var_einzelwort, "x") || !__main_singleword.Checked) {
					var_passt = true;
				}
				else {
					var_passt = false;
				}
				// CompareEqual treats "" and "0" as equal, so an empty count cell matches a
				// minimum of 0.
				if ((LCompareEqual(var__main_lr, "1") && CompareEqual(var_drx, var_mindr)) || (LCompareEqual(var__main_lr, "2") && CompareEqual(var_rdx, var_minrd))) {
					if (var_passt) {
						var_kandidatenzahl = "" + (((var_kandidatenzahl) == "" ? 0d : double.Parse(var_kandidatenzahl, cul) + (1d)).ToString(cul));
						var__main_kandidaten[int.Parse(var_kandidatenzahl)] = (var_zeile2) == "" ? 0d : double.Parse(var_zeile2, cul);
					}
				}
				_nI1 = _nI1 + (1d);
				var_fr = _nI1.ToString(cul);
			}
			// With no fitting word the message ends the method, and the previous question stays
			// with the direction it was asked in.
			if (LCompareEqual(var_kandidatenzahl, "0")) {
				MessageBox.Show("Keine passenden Lerninhalte gefunden.", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				var__main_lr = var_lralt;
				return "";
			}
			if (LCompareEqual(var__main_lr, "1")) {
				// The format "d1" writes the level as a whole number with at least one digit, so a
				// level of 3 shows as "Wdh.3".
				__main_leveltext.Text = "Zu lernen in diesem Bereich (Wdh." + ((int) ((var_mindr) == "" ? 0d : double.Parse(var_mindr, cul))).ToString("d1", cul) + "):";
			}
			if (LCompareEqual(var__main_lr, "2")) {
				__main_leveltext.Text = "Zu lernen in diesem Bereich (Wdh." + ((int) ((var_minrd) == "" ? 0d : double.Parse(var_minrd, cul))).ToString("d1", cul) + "):";
			}
			// The label shows the size of the group the word is drawn from, not the total number
			// of rows in range.
			__main_tolearn.Text = "" + (var_kandidatenzahl);
			// rnd.Next(1, n+1) returns 1..n, matching the 1-based candidate slots.
			var__main_lernzeile = "" + (var__main_kandidaten[rnd.Next(1, int.Parse(var_kandidatenzahl) + 1)].ToString(cul));
			var_russisch = "" + (__main_table1.GetCell("Russisch", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), true));
			// Brackets are added before the empty test, so a missing transcription shows up as
			// exactly "[]" and is then dropped.
			var_umschrift = "" + ("[" + __main_table1.GetCell("Umschrift", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), true) + "]");
			if (LCompareEqual(var_umschrift, "[]")) {
				var_umschrift = "" + ("");
			}
			if (__main_transkript.Checked) {
				// The transcription is appended to the Russian text before question and answer are
				// assigned. This way it appears on whichever side holds the Russian word.
				var_russisch = "" + (var_russisch + "  " + var_umschrift + "");
			}
			var_deutsch = "" + (__main_table1.GetCell("Deutsch", (int) ((var__main_lernzeile) == "" ? 0d : double.Parse(var__main_lernzeile, cul)), true));
			// Hides the lesson number until the answer is revealed.
			__main_lektion.Text = "***";
			// lr 1 asks German and expects Russian, and lr 2 does the reverse. Any other value
			// leaves the previous question and answer in place.
			if (LCompareEqual(var__main_lr, "1")) {
				var__main_frage = "" + (var_deutsch);
				var__main_antwort = "" + (var_russisch);
			}
			if (LCompareEqual(var__main_lr, "2")) {
				var__main_frage = "" + (var_russisch);
				var__main_antwort = "" + (var_deutsch);
			}
			__main_fragebox.Text = var__main_frage;
			// Only Aufdecken is enabled until the answer is shown. This prevents rating a word
			// before it has been revealed.
			__main_aufdecken.Enabled = true;
			__main_gewusst.Enabled = false;
			__main_nichtgewusst.Enabled = false;
			// The previous answer is cleared so the new question appears without it.
			__main_antwortbox.Text = "" + ("");
			// The chart is redrawn here, so it reflects any count change wussteich or nichtgewusst
			// made just before calling this sub.
			__main_statistik();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_wort_holen");
			return "";
		}
	}
	private string __main_gewusst_click()
	{
		try {
			// The click and the key press share wussteich, so both rate the current word as known
			// the same way.
			__main_wussteich();
			return "";
		} catch (Exception __ex__)
		{
			ShowError(__ex__, "__main_gewusst_click");
			return "";
		}
	}

}
}
