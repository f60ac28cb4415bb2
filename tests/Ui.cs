/*
 * Test helpers: every test runs its steps on one UI thread with a message loop, as the program
 * does; the dialogs that the program opens are answered from a queue, the way a user answers them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Imports;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ui
{
    static Control marshal;
    static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
    static readonly HashSet<Form> answered = new HashSet<Form>();
    static readonly Dictionary<Form, DateTime> waiting = new Dictionary<Form, DateTime>();
    static string unexpected;
    public static readonly string Disc;

    static Ui()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs", "disc")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
        Disc = Path.Combine(dir, "stubs", "disc");
        Environment.CurrentDirectory = Disc;
    }

    /// <summary>Starts the UI thread once; not in the type's initializer, which the thread waits on.</summary>
    static void Begin()
    {
        if (marshal != null) return;
        ManualResetEvent ready = new ManualResetEvent(false);
        Control created = null;
        Thread thread = new Thread(() =>
        {
            created = new Control();
            created.CreateControl();
            IntPtr handle = created.Handle;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible && !answered.Contains(f))
                    {
                        if (!waiting.ContainsKey(f))
                            waiting[f] = DateTime.Now;
                        else if (answers.Count > 0 && DateTime.Now - waiting[f] > TimeSpan.FromSeconds(0.5))
                        {
                            // Answered once it has settled, as a user does: Mono's file dialog
                            // can hang when it is answered while it still lists its folder.
                            waiting.Remove(f);
                            answered.Add(f);
                            EventHandler hidden = null;
                            hidden = (s2, e2) => { if (!f.Visible) { answered.Remove(f); f.VisibleChanged -= hidden; } };
                            f.VisibleChanged += hidden;
                            answers.Dequeue()(f);
                        }
                        else if (answers.Count == 0 && DateTime.Now - waiting[f] > TimeSpan.FromSeconds(5))
                        {
                            List<string> said = new List<string>();
                            unexpected = "An unexpected dialog: " + f.Text;
                            Note(said)(f);
                            unexpected += " " + said[0];
                            waiting.Remove(f);
                        }
                    }
            };
            timer.Start();
            ready.Set();
            Application.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        ready.WaitOne();
        marshal = created;
    }

    /// <summary>Runs the steps on the UI thread and rethrows what they throw.</summary>
    public static void Run(Action steps)
    {
        Begin();
        Exception error = null;
        marshal.Invoke((MethodInvoker)(() =>
        {
            unexpected = null;
            try { steps(); }
            catch (Exception e) { error = e; }
            finally
            {
                answers.Clear();
                foreach (Form1 f in Application.OpenForms.OfType<Form1>().ToList()) f.Close();
            }
        }));
        if (unexpected != null)
            throw new Exception(unexpected, error);
        if (error != null)
            throw new Exception("On the UI thread: " + error.Message, error);
    }

    /// <summary>The next dialog the program opens is answered by this action.</summary>
    public static void Answer(Action<Form> answer) { answers.Enqueue(answer); }

    public static IEnumerable<Control> All(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control d in All(child)) yield return d;
        }
    }

    /// <summary>Clicks the dialog's button whose text, without its mnemonic, is one of these.</summary>
    public static Action<Form> Press(params string[] texts)
    {
        return f => texts.Select(t => All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == t)).First(b => b != null).PerformClick();
    }

    /// <summary>Remembers the text of a message box, then closes it with OK or Yes.</summary>
    public static Action<Form> Note(List<string> said, string button = "OK")
    {
        return f =>
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            said.Add(text != null ? (string)text.GetValue(f) : string.Join(" ", All(f).Select(c => c.Text)));
            Press(button, "Cancel", "OK", "No")(f);
        };
    }

    /// <summary>Answers a save dialog: the file type at filterIndex (from 1), then the file name.</summary>
    public static Action<Form> SaveAs(string path, int filterIndex)
    {
        return f =>
        {
            ComboBox type = All(f).OfType<ComboBox>().First(c => c.Items.Count > 0 && c.Items[0].ToString().Contains("(*."));
            type.SelectedIndex = filterIndex - 1;
            ComboBox name = All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c != type);
            name.Text = path;
            Press("Save")(f);
        };
    }

    public static Form1 Start()
    {
        Form1 form = new Form1();
        form.Show();
        return form;
    }

    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    public static void Click(Form1 form, string menu)
    {
        Get<MenuItem>(form, menu).PerformClick();
    }

    /// <summary>Raises a control's event as the user's action does, e.g. "OnSelectionChangeCommitted".</summary>
    public static void Raise(Control c, string onEvent, EventArgs e)
    {
        c.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
    }

    /// <summary>Picks item index of a combo box of the form, as the user does.</summary>
    public static void Choose(Form1 form, string combo, int index)
    {
        ComboBox c = Get<ComboBox>(form, combo);
        c.SelectedIndex = index;
        Raise(c, "OnSelectionChangeCommitted", EventArgs.Empty);
    }

    public static void Choose(Form1 form, string combo, string startsWith)
    {
        Choose(form, combo, Get<ComboBox>(form, combo).FindString(startsWith));
    }

    public static void Enter(Control c)
    {
        Raise(c, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
    }

    public static int Rows(Form1 form)
    {
        return Get<DataGridView>(form, "dataGridView1").Rows.Count;
    }

    public static string Cell(Form1 form, int row, string column)
    {
        return Get<DataGridView>(form, "dataGridView1").Rows[row].Cells[column].Value.ToString();
    }

    /// <summary>Makes row the current row of the grid, as a click on it does.</summary>
    public static void Pick(Form1 form, int row)
    {
        DataGridView grid = Get<DataGridView>(form, "dataGridView1");
        grid.CurrentCell = grid.Rows[row].Cells["COMMODITY"];
    }

    /// <summary>The page that the program wrote for its web browser.</summary>
    public static string Page(Form1 form)
    {
        return File.ReadAllText(Get<FileStream>(form, "fs").Name);
    }

    public static string Temp(string ext)
    {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
    }
}
