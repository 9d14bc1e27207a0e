using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Utility.CadEcpConv;

namespace ObmenixMems.Tests
{
	/// <summary>
	/// Drives CadEcpConvForm as a user would: the form is made as Main makes it, its handlers are
	/// reached through its own menu items, buttons and grid, and the modal boxes and dialogs that
	/// a path opens are answered here.
	/// </summary>
	internal sealed class ProgramHarness : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public readonly string Dir = Path.Combine(Path.GetTempPath(), "cadecpconv-" + Guid.NewGuid().ToString("N"));
		public CadEcpConvForm Form;

		/// <summary>Texts of the message boxes answered so far.</summary>
		public readonly List<string> Messages = new List<string>();

		/// <summary>
		/// Answers each modal form that opens; it gets the form and returns true when it closed
		/// it. Unanswered forms are cancelled. Message boxes are answered by MessageBoxAnswer.
		/// </summary>
		public Func<Form, bool> OnDialog = f => false;
		public DialogResult MessageBoxAnswer = DialogResult.OK;

		public ProgramHarness()
		{
			Directory.CreateDirectory(Dir);
			// The test host's own command-line arguments reach CadEcpConvForm_Load as an .ecp path;
			// the message box that its failed open shows is answered like any other.
			Run(() =>
			{
				Form = new CadEcpConvForm();
				// Mono's file dialogs otherwise start in the last folder its per-user config names,
				// and hang when that folder is gone.
				Control<FileDialog>("_openFileDialog").InitialDirectory = Dir;
				Control<FileDialog>("_saveFileDialog").InitialDirectory = Dir;
				Form.Show();
			});
			Messages.Clear();
		}

		public void Dispose()
		{
			Run(() => Form.Dispose());
			Directory.Delete(Dir, true);
		}

		/// <summary>Runs an action on the form, answering every modal form it opens.</summary>
		public void Run(Action action)
		{
			HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			Timer timer = new Timer { Interval = 30 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
					seen.Add(f);
					if (f.GetType().Name == "MessageBoxForm")
					{
						Messages.Add((string)Get(f, "msgbox_text"));
						f.DialogResult = MessageBoxAnswer;
					}
					else if (!OnDialog(f))
					{
						f.DialogResult = DialogResult.Cancel;
					}
				}
			};
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Dispose();
			}
		}

		/// <summary>Accepts the file dialog with the given path when it is the form shown.</summary>
		public static bool AcceptFile(FileDialog dialog, Form shown, string path)
		{
			if (Get(dialog, "form") != shown) return false;
			((ComboBox)Get(dialog, "fileNameComboBox")).Text = path;
			Call(dialog, "OnClickOpenSaveButton", null, EventArgs.Empty);
			return true;
		}

		/// <summary>Accepts the folder dialog with the given folder when it is the form shown.</summary>
		public static bool AcceptFolder(FolderBrowserDialog dialog, Form shown, string path)
		{
			if (Get(dialog, "form") != shown) return false;
			dialog.SelectedPath = path;
			shown.DialogResult = DialogResult.OK;
			return true;
		}

		public T Control<T>(string name)
		{
			return (T)Get(Form, name);
		}

		public DataGridView Grid
		{
			get { return Control<DataGridView>("_dataGridViewComponentTable"); }
		}

		public EcpDataSet Data
		{
			get { return (EcpDataSet)Get(Form, "_ecpDataSet"); }
		}

		public void Click(string name)
		{
			object item = Get(Form, name);
			Run(() =>
			{
				if (item is ToolStripItem menu) menu.PerformClick();
				else ((Button)item).PerformClick();
			});
		}

		/// <summary>Raises a grid event the way a click or an edit does.</summary>
		public void GridEvent(string handler, int row, int column)
		{
			Run(() => Call(Form, handler, Grid, new DataGridViewCellEventArgs(column, row)));
		}

		/// <summary>Edits a cell the way the user does: a new value, then the end of the edit.</summary>
		public void EditCell(int row, int column, object value)
		{
			Grid.Rows[row].Cells[column].Value = value;
			GridEvent("dataGridViewComponentTable_CellEndEdit", row, column);
		}

		public static object Get(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Any);
				if (field != null) return field.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		public static object Call(object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo method = t.GetMethods(Any).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				if (method != null) return method.Invoke(target, args);
			}
			throw new MissingMethodException(target.GetType().Name, name);
		}
	}
}
