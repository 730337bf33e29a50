// Stand-in for the runtime library Dbasic.EnhancedControls that src/b4p.cs was generated against and
// that can't be had: a small working replacement, written from its callers in src/b4p.cs, with the
// members that they use.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls {
	public interface IEnhancedControl {
		void AddRunTimeEvent(string eventName, string subName);
	}
	public interface IStream {
		void Close();
	}
	public class CCompareNumbers {
	}
	/// <summary>
	/// The name -> object table of the program's controls.
	/// </summary>
	public class CHtControls : Hashtable {
	}
	public class Other {
		public Other(b4p b) {
		}
		public Bitmap GetBitmapFromResource(string name) {
			return new Bitmap(typeof(Other).Assembly.GetManifestResourceStream(name));
		}
	}
	/// <summary>
	/// Wires an object's events to the subs that b4p registers by name in htSubs.
	/// </summary>
	public class CEnhancedObject {
		b4p b;
		public Hashtable htShemotAzamim = new Hashtable();
		public CEnhancedObject(b4p b) {
			this.b = b;
		}
		// An event's sub is the object's name, "_" and the event in lower case; an event whose sub
		// htSubs doesn't hold stays unwired.
		public void AddEvents(object control, string name) {
			foreach (string eventName in new string[] {"click", "valuechanged", "keypress"}) {
				if (b.htSubs.ContainsKey(name + "_" + eventName))
					AddRunTimeEvent(control, name, eventName, name + "_" + eventName);
			}
		}
		public void AddRunTimeEvent(object control, string name, string eventName, string subName) {
			EventInfo ev = control.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			ev.AddEventHandler(control, Delegate.CreateDelegate(ev.EventHandlerType, new Sub(b, subName), typeof(Sub).GetMethod("Run")));
		}
		class Sub {
			b4p b;
			string subName;
			public Sub(b4p b, string subName) {
				this.b = b;
				this.subName = subName;
			}
			// A keypress sub (del1) gets the key as a string.
			public void Run(object sender, EventArgs e) {
				object sub = b.htSubs[subName];
				if (sub is b4p.del1)
					((b4p.del1) sub)(((KeyPressEventArgs) e).KeyChar.ToString());
				else
					((b4p.del0) sub)();
			}
		}
	}
	/// <summary>
	/// A form whose client area is b4p.screenX x b4p.screenY and shows the image that graphics draws on.
	/// Closing the main form ends the program; closing another one only hides it.
	/// </summary>
	public class CEnhancedForm : Form {
		b4p b;
		public string name;
		public Graphics graphics;
		public CEnhancedForm(b4p b) {
			this.b = b;
			ClientSize = new Size(b.screenX, b.screenY);
			BackgroundImage = new Bitmap(b.screenX, b.screenY);
			graphics = Graphics.FromImage(BackgroundImage);
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void show() {
			if (b.mainForm == null)
				b.mainForm = b.shownForm = this;
			Show();
		}
		public void close() {
			Close();
		}
		// src/b4p.cs passes true, true: a filled box from x1,y1 to x2,y2, both corners included.
		public void line(Graphics g, int x1, int y1, int x2, int y2, Color color, bool box, bool fill) {
			using (SolidBrush brush = new SolidBrush(color))
				g.FillRectangle(brush, x1, y1, x2 - x1 + 1, y2 - y1 + 1);
			Invalidate();
		}
		public void drawString(Graphics g, string text, double fontSize, int x1, int y1, int x2, int y2, Color color) {
			using (Font font = new Font(Font.FontFamily, (float) fontSize))
			using (SolidBrush brush = new SolidBrush(color))
				g.DrawString(text, font, brush, new RectangleF(x1, y1, x2 - x1, y2 - y1));
			Invalidate();
		}
		protected override void OnFormClosing(FormClosingEventArgs e) {
			if (this != b.mainForm && !b.quitFlag) {
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}
		protected override void OnFormClosed(FormClosedEventArgs e) {
			base.OnFormClosed(e);
			if (this == b.mainForm)
				b.CloseProgram();
		}
	}
	/// <summary>
	/// A DataGrid that shows dataTable, read from and written to files of separated values whose first
	/// line names the columns. A column whose non-empty cells are all numbers holds doubles.
	/// </summary>
	public class CEnhancedTable : DataGrid, IEnhancedControl {
		b4p b;
		public string name;
		public DataTable dataTable;
		public CEnhancedTable(b4p b, string name) {
			this.b = b;
			dataTable = new DataTable(name);
			TableStyles.Add(new DataGridTableStyle());
			TableStyles[0].MappingName = name;
			DataSource = dataTable;
		}
		public Color propColor {
			set { TableStyles[0].BackColor = value; }
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
		// src/b4p.cs passes true, true: the first line holds the column names, and the table is built anew.
		public void LoadCSV(string file, char separator, bool header, bool newColumns) {
			string[] lines = File.ReadAllLines(Path.Combine(b.b4pdir, file));
			string[][] cells = new string[lines.Length][];
			for (int r = 0; r < lines.Length; r++)
				cells[r] = lines[r].Split(separator);
			DataTable table = new DataTable(dataTable.TableName);
			foreach (string column in cells[0])
				table.Columns.Add(column, typeof(double));
			for (int r = 1; r < cells.Length; r++) {
				for (int c = 0; c < cells[r].Length && c < table.Columns.Count; c++) {
					double number;
					if (cells[r][c] != "" && !double.TryParse(cells[r][c], NumberStyles.Float, b4p.cul, out number))
						table.Columns[c].DataType = typeof(string);
				}
			}
			for (int r = 1; r < cells.Length; r++) {
				DataRow row = table.Rows.Add();
				for (int c = 0; c < cells[r].Length && c < table.Columns.Count; c++)
					row[c] = Typed(table.Columns[c], cells[r][c]);
			}
			TableStyles[0].GridColumnStyles.Clear();
			foreach (DataColumn column in table.Columns) {
				DataGridTextBoxColumn style = new DataGridTextBoxColumn();
				style.MappingName = style.HeaderText = column.ColumnName;
				style.NullText = "";
				TableStyles[0].GridColumnStyles.Add(style);
			}
			dataTable = table;
			DataSource = table;
		}
		public void SaveCSV(string file, char separator, bool header) {
			StringWriter writer = new StringWriter();
			if (header) {
				string[] names = new string[dataTable.Columns.Count];
				for (int c = 0; c < names.Length; c++)
					names[c] = dataTable.Columns[c].ColumnName;
				writer.WriteLine(string.Join(separator.ToString(), names));
			}
			for (int r = 0; r < dataTable.Rows.Count; r++) {
				string[] cells = new string[dataTable.Columns.Count];
				for (int c = 0; c < cells.Length; c++)
					cells[c] = (string) GetCell(dataTable.Columns[c].ColumnName, r, true);
				writer.WriteLine(string.Join(separator.ToString(), cells));
			}
			File.WriteAllText(Path.Combine(b.b4pdir, file), writer.ToString());
		}
		// asString: the cell as b4p.cul writes it, "" when empty; else its typed value.
		public object GetCell(string column, int row, bool asString) {
			object value = dataTable.Rows[row][column];
			if (!asString)
				return value;
			return value is double ? ((double) value).ToString(b4p.cul) : value.ToString();
		}
		public void SetCell(string column, int row, string value) {
			dataTable.Rows[row][column] = Typed(dataTable.Columns[column], value);
		}
		static object Typed(DataColumn column, string value) {
			if (value == "")
				return DBNull.Value;
			if (column.DataType == typeof(double))
				return double.Parse(value, b4p.cul);
			return value;
		}
	}
	public class CEnhancedButton : Button, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedButton(b4p b) {
			this.b = b;
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
	public class CEnhancedCheckBox : CheckBox, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedCheckBox(b4p b) {
			this.b = b;
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
	public class CEnhancedRadioBtn : RadioButton, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedRadioBtn(b4p b) {
			this.b = b;
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
	public class CEnhancedNumUpDown : NumericUpDown, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedNumUpDown(b4p b) {
			this.b = b;
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
	public class CEnhancedTextBox : TextBox, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedTextBox(b4p b) {
			this.b = b;
		}
		public bool multiline {
			set { Multiline = value; }
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
	public class CEnhancedImage : PictureBox, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedImage(b4p b) {
			this.b = b;
		}
		// "cCenterImage" and the like: "c" and the name of a PictureBoxSizeMode.
		public string MyImageMode {
			set { SizeMode = (PictureBoxSizeMode) Enum.Parse(typeof(PictureBoxSizeMode), value.Substring(1)); }
		}
		public Bitmap MyBitmap {
			set { Image = value; }
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
	public class CEnhancedLabel : Label {
		public string name;
		public CEnhancedLabel(b4p b) {
		}
		public bool Transparent {
			set {
				if (value)
					BackColor = Color.Transparent;
			}
		}
	}
	/// <summary>
	/// A menu item: AddToObject puts it into a form's menu bar or under another menu item.
	/// </summary>
	public class CEnhancedMenu : MenuItem, IEnhancedControl {
		b4p b;
		public string name;
		public CEnhancedMenu(b4p b) {
			this.b = b;
		}
		public void AddToObject(string parent) {
			object o = b.htControls[parent];
			if (o is Form) {
				Form form = (Form) o;
				Size clientSize = form.ClientSize;
				if (form.Menu == null)
					form.Menu = new MainMenu();
				form.Menu.MenuItems.Add(this);
				// The menu bar takes no room from the client area.
				form.ClientSize = clientSize;
			}
			else
				((MenuItem) o).MenuItems.Add(this);
		}
		public void AddEvents() {
			b.CEnhancedObject.AddEvents(this, name);
		}
		public void AddRunTimeEvent(string eventName, string subName) {
			b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
}
