using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    /// <summary>
    /// WinForms, the current folder and istllib.LanguageSupport are process-wide: these tests run
    /// alone, one at a time.
    /// </summary>
    [CollectionDefinition("Utils", DisableParallelization = true)]
    public class UtilsCollection
    {
    }

    /// <summary>
    /// Drives a modal dialog from a timer on the test's thread: step runs on each tick once a form
    /// of type T is open, until it returns true; after 20 s the form is closed, so no test hangs.
    /// </summary>
    public static class Modal
    {
        public static IDisposable Drive<T>(Func<T, bool> step) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            DateTime deadline = DateTime.Now.AddSeconds(20);
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                if (step(form))
                    timer.Stop();
                else if (DateTime.Now > deadline)
                {
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }

        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }
    }
}
