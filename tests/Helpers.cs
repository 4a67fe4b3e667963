using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Reaches a window's private handlers and fields as its own events would, and closes the
    /// message boxes they raise.
    /// </summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, All).Invoke(target is Type ? null : target, args);
        }

        public static void Click(object form, string handler) => Call(form, handler, form, EventArgs.Empty);

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            object self = target is Type ? null : target;
            FieldInfo f = type.GetField(name, All);
            return (T)(f != null ? f.GetValue(self) : type.GetProperty(name, All).GetValue(self));
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            object self = target is Type ? null : target;
            FieldInfo f = type.GetField(name, All);
            if (f != null) f.SetValue(self, value);
            else type.GetProperty(name, All).SetValue(self, value);
        }

        /// <summary>
        /// Runs the action; each modal window it opens (the newest first) gets the next answer in
        /// turn, and is closed with Cancel when the answer is null or none is left. Returns the
        /// text of each window answered, message boxes included.
        /// </summary>
        public static List<string> Dismissing(Action action, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            int next = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form f = Application.OpenForms[i];
                    if (!f.Modal) continue;
                    seen.Add(f.Text + "|" + Texts(f));
                    Action<Form> answer = next < answers.Length ? answers[next] : null;
                    next++;
                    if (answer != null) answer(f);
                    else { f.DialogResult = DialogResult.Cancel; f.Close(); }
                    break;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>An answer that types the values into the window's text boxes, in tab order, and presses OK.</summary>
        public static Action<Form> Typing(params string[] values) => f =>
        {
            var boxes = new List<TextBox>();
            Collect(f, boxes);
            boxes.Sort((a, b) => a.TabIndex != b.TabIndex ? a.TabIndex.CompareTo(b.TabIndex) : a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left));
            for (int i = 0; i < values.Length; i++) boxes[i].Text = values[i];
            // Pressed after the timer's tick returns, so a message box it raises gets answered too.
            f.BeginInvoke(new Action(((Button)f.AcceptButton).PerformClick));
        };

        static void Collect(Control c, List<TextBox> boxes)
        {
            foreach (Control child in c.Controls)
            {
                if (child is TextBox t && !t.ReadOnly) boxes.Add(t);
                Collect(child, boxes);
            }
        }

        static string Texts(Control c)
        {
            string s = c.Text + c.GetType().GetField("msgbox_text", All)?.GetValue(c);
            foreach (Control child in c.Controls) s += " " + Texts(child);
            return s;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "iet_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The image in the file, as a bitmap that leaves the file free.</summary>
        public static Bitmap Read(string path)
        {
            using (var image = new Bitmap(path))
                return new Bitmap(image);
        }

        /// <summary>A bitmap of one colour, saved as a PNG at path.</summary>
        public static string Solid(string path, int w, int h, Color colour)
        {
            var bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(colour);
            bmp.Save(path, ImageFormat.Png);
            return path;
        }

        /// <summary>A bitmap with a distinct colour at each pixel.</summary>
        public static Bitmap Pattern(int w, int h)
        {
            var bmp = new Bitmap(w, h);
            for (int x = 0; x < w; x++)
                for (int y = 0; y < h; y++)
                    bmp.SetPixel(x, y, Color.FromArgb(255, x * 40 % 256, y * 60 % 256, (x + y) * 25 % 256));
            return bmp;
        }
    }
}
