using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono shares one display connection, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreeScreenVideoRecorder.Tests
{
    /// <summary>
    /// Runs Windows Forms code on its own STA thread, as the program's Main does.
    /// </summary>
    internal static class Sta
    {
        /// <summary>
        /// Runs body and rethrows what it threw, also from inside its message loops, where a
        /// fault would otherwise open Mono's error dialog and hang the test.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                ThreadExceptionEventHandler fail = (sender, e) =>
                {
                    error = e.Exception;
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Close();
                };
                Application.ThreadException += fail;
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                Application.ThreadException -= fail;
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "The Windows Forms thread did not end.");
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Calls onTick from the message loop every 50 ms until it returns true.
        /// </summary>
        public static void Poll(Func<bool> onTick)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                if (onTick())
                    timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>
        /// Every control inside parent, at any depth.
        /// </summary>
        public static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }
    }
}
