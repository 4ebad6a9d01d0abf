using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Security.Tests.Helpers
{
    /// <summary>
    /// Acts as the user at the screen: while a piece of the program runs on this thread, each form
    /// that it shows is handed, once and in order, to the next handler. A handler reads the form
    /// and clicks or closes it; what it clicks runs after it returns, as a click would.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action program, params Action<Form>[] handlers)
        {
            var queue = new Queue<Action<Form>>(handlers);
            var seen = new HashSet<Form>();
            Exception failure = null;
            int idleTicks = 0;
            DateTime giveUp = DateTime.UtcNow.AddSeconds(30);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    Form next = open.LastOrDefault(f => !seen.Contains(f));
                    if (failure == null && next != null)
                    {
                        seen.Add(next);
                        try
                        {
                            if (queue.Count == 0)
                                throw new InvalidOperationException("A form that no step expected opened: " + next.Text);
                            queue.Dequeue()(next);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                        }
                        return;
                    }
                    if (failure == null && DateTime.UtcNow > giveUp)
                        failure = new TimeoutException("The forms were still open after 30 seconds.");

                    // Once every step has run, or the run failed, the forms left open are closed
                    // one a tick, the topmost first, as a user would close them.
                    if (failure != null || queue.Count == 0)
                    {
                        if (open.Count > 0)
                            open.Last().Close();
                        else if (++idleTicks > 10)
                            Application.ExitThread();
                    }
                };
                timer.Start();
                program();
            }
            if (failure != null)
                throw new Exception("The run at the screen failed.", failure);
            if (queue.Count > 0)
                throw new Exception(queue.Count + " of the expected forms never opened.");
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks the named button once the handler has returned.
        /// </summary>
        public static void Click(Form form, string name)
        {
            Button button = Find<Button>(form, name);
            form.BeginInvoke(new Action(button.PerformClick));
        }
    }
}
