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
            Type type = target.GetType();
            FieldInfo f = type.GetField(name, All);
            if (f != null) f.SetValue(target, value);
            else type.GetProperty(name, All).SetValue(target, value);
        }

        /// <summary>
        /// Runs the action; every modal window it opens is closed and its text collected.
        /// </summary>
        public static List<string> Dismissing(Action action, DialogResult answer = DialogResult.Cancel)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal)
                    {
                        seen.Add(f.Text + "|" + Texts(f));
                        f.DialogResult = answer;
                        f.Close();
                        break;
                    }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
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
