using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Assembly.Tests
{
    /// <summary>
    /// Runs a step of a window that may raise message boxes or dialogs, answers each one that
    /// opens with the given result, and gives back the texts they showed.
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Answer(DialogResult answer, Action step)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(EnumerateOpen()))
                {
                    if (!f.Modal) continue;
                    FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(msg != null ? (string)msg.GetValue(f) : f.Text);
                    f.DialogResult = answer;
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                step();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        private static IEnumerable<Form> EnumerateOpen()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
