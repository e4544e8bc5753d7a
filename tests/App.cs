using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velrelin.GoGame.Tests
{
    /// <summary>
    /// Drives the program as a user does: the main window is shown, menu items and buttons are
    /// clicked, keys go to the tree view and clicks to the board.
    /// </summary>
    public sealed class App : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly MainForm Form = new MainForm();
        public readonly GoSheet Sheet;
        readonly List<string> _files = new List<string>();

        public App()
        {
            Form.Show();
            Pump();
            Sheet = Get<GoSheet>(Form, "goSheet");
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }

        public static void Pump()
        {
            for (int i = 0; i < 3; i++)
                Application.DoEvents();
        }

        public T Get<T>(string field) { return Get<T>(Sheet, field); }
        public GoBoard Board { get { return Get<GoBoard>("goBoard"); } }
        public GoTreeView Tree { get { return Sheet.goTreeView; } }
        public string Annotation { get { return Get<RichTextBox>("txtAnnotation").Text; } }
        public string Info { get { return Get<RichTextBox>("txtInfo").Text; } }
        public string BoardTitle { get { return Get<ToolStripLabel>("lblInfo").Text; } }
        public string Caps { get { return Get<ToolStripLabel>("lblCaps").Text; } }

        /// <summary>Clicks a File menu item of the main window.</summary>
        public void Menu(string item) { Get<ToolStripMenuItem>(Form, item).PerformClick(); Pump(); }

        /// <summary>Clicks a toolbar button or a drop-down item of the GoSheet.</summary>
        public void Click(string item) { Get<ToolStripItem>(item).PerformClick(); Pump(); }

        public bool Enabled(string item) { return Get<ToolStripItem>(item).Enabled; }

        /// <summary>Sends a key press to the current tree node, as the keyboard does.</summary>
        public void Key(Keys key)
        {
            Control target = Tree.CurrentNode ?? Tree;
            Call(target, "ProcessCmdKey", Message.Create(target.Handle, 0x100, (IntPtr)(int)(key & Keys.KeyCode), IntPtr.Zero), key);
            Pump();
        }

        public Point Pt(string coordinates) { return Board.GetPosition(coordinates); }

        public void ClickBoard(string coordinates, MouseButtons button = MouseButtons.Left)
        {
            Point p = Board.RequestPoint(Pt(coordinates));
            Call(Board, "OnMouseClick", new MouseEventArgs(button, 1, p.X, p.Y, 0));
            Pump();
        }

        public void MoveMouse(string coordinates)
        {
            Point p = Board.RequestPoint(Pt(coordinates));
            Call(Board, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        /// <summary>The items on the board, as "B D4", "W Q16", "Circle C3" ..., in board order.</summary>
        public List<string> Items(GoItemType type = GoItemType.Real)
        {
            return Board.Items.Where(i => !(i is GoStone) || i.ItemType == type)
                .OrderBy(i => i.Position.Y).ThenBy(i => i.Position.X)
                .Select(i => (i is GoStone ? i.ItemSide.ToString().Substring(0, 1) : i.GetType().Name.Replace("Go", "").Replace("Marker", ""))
                    + " " + i.CoordinateText).ToList();
        }

        public string Stones(GoItemType type = GoItemType.Real)
        {
            return string.Join(" ", Items(type).Where(s => s.StartsWith("B ") || s.StartsWith("W ")));
        }

        /// <summary>The texts of the vertical nodes of the tree view, top down.</summary>
        public string Nodes { get { return string.Join(" ", Tree.VertNodes.Select(n => n.Text)); } }

        public GoVertNode Node(int index) { return Tree.VertNodes[index]; }

        /// <summary>Selects a tree node the way a mouse click on it does.</summary>
        public void Select(Control node)
        {
            node.Focus();
            Pump();
        }

        public string Temp(string extension, string text = null)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            if (text != null)
                File.WriteAllText(file, text);
            _files.Add(file);
            return file;
        }

        public void Import(string sgf)
        {
            Sheet.ImportSgf(Temp(".sgf", sgf));
            Pump();
        }

        /// <summary>
        /// Answers the next modal dialog of type T: the action sets its controls and presses a
        /// button, while the program waits in ShowDialog.
        /// </summary>
        public static void OnDialog<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 20;
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !(f is MainForm));
                if (dialog == null)
                    return;
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
        }

        public static void Press(Form dialog, string button) { Get<Button>(dialog, button).PerformClick(); }

        public static void Type(Form dialog, string textBox, string text) { Get<TextBox>(dialog, textBox).Text = text; }

        /// <summary>A tree written out with every public property of every node, for comparing.</summary>
        public static string Dump(object o)
        {
            if (o == null)
                return "";
            if (o is string || o is Enum || o.GetType().IsPrimitive || o is Point || o is Size)
                return o.ToString();
            if (o is IEnumerable)
                return "[" + string.Join(",", ((IEnumerable)o).Cast<object>().Select(Dump)) + "]";
            return o.GetType().Name + "{" + string.Join(",", o.GetType().GetProperties()
                .Where(p => p.Name != "Parent").Select(p => p.Name + "=" + Dump(p.GetValue(o)))) + "}";
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            foreach (string file in _files)
                File.Delete(file);
        }
    }
}
