// Test helper: the program's main window on a device stand-in, driven through its own controls
// and handlers as a user's clicks would drive them.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Fenmelin.UI_Library;
using RDE300i_ConfigMgr;
using Xunit;

// Mono's Windows Forms keep one driver for all threads: windows of two tests must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RDE300iConfigMgr.Tests
{
    public sealed class MainWindow : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public readonly RDE300i_ConfigMgr_Main Form;
        private readonly SynchronizationContext testContext = SynchronizationContext.Current;

        public MainWindow()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new WindowThreadContext());
            Form = new RDE300i_ConfigMgr_Main();
            Form.Show();
            Pump(() => false, 200);
        }

        // Creates the window and connects it to the device on port through the Connect button.
        public static MainWindow Connected(string port, int address = 30)
        {
            var window = new MainWindow();
            window.Control<ComboBox>("cbComPort").SelectedItem = port;
            window.Control<NumericUpDown>("nudModbusAddressCurrent").Value = address;
            window.Click("buttonComUpdate_Click");
            window.Pump(() => window.Status.EndsWith("Connected"));
            return window;
        }

        // The window as the settings file with INTERNAL = letmein makes it, connected to port.
        public static MainWindow Engineering(string port)
        {
            Setting("INTERNAL", "letmein");
            try
            {
                return Connected(port);
            }
            finally
            {
                Setting("INTERNAL", null);
            }
        }

        // Sets (null: removes) an app setting of this process, as the settings file beside the
        // program would; Mono keeps the file's settings in its configuration system.
        public static void Setting(string key, string value)
        {
            object system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var settings = ((Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system)).AppSettings.Settings;
            settings.Remove(key);
            if (value != null) settings.Add(key, value);
        }

        public T Control<T>(string name)
        {
            return (T)Form.GetType().GetField(name, Members).GetValue(Form);
        }

        public string Status
        {
            get { return Control<Label>("labelStatus").Text; }
        }

        // Calls the named handler with no sender, as the designer's wiring would on a click.
        public void Click(string handler)
        {
            Form.GetType().GetMethod(handler, Members).Invoke(Form, new object[] { null, EventArgs.Empty });
        }

        // Runs the window's message loop until done() or the time-out; says whether done() came.
        public bool Pump(Func<bool> done, int timeoutMs = 30000)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        // Answers a modal dialog a handler will open: the first visible form titled title is
        // handed to look (to read or fill it), then closed.
        public static void Answer(string title, Action<Form> look)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Text != title || !form.Visible) continue;
                    timer.Dispose();
                    look(form);
                    form.Close();
                    return;
                }
            };
            timer.Start();
        }

        // While it lives, hands each open modal form (message box, file dialog, help box, viewer)
        // to answer about every 200 ms; seen keeps "title: texts" of each as it first shows.
        public static System.Windows.Forms.Timer Answer(List<string> seen, Action<Form> answer)
        {
            var shown = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    if (shown.Add(form)) seen.Add(form.Text + ": " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        // Answers a file dialog with path, a message box with reply, and closes any other box.
        public static void Reply(Form form, string path, DialogResult reply)
        {
            if (form is FenmelinMessageForm)
            {
                form.DialogResult = reply;
            }
            else if (form.AcceptButton != null)
            {
                form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                ((Button)form.AcceptButton).PerformClick();
            }
            else
            {
                form.Close();
            }
        }

        // The window's timers and link outlive it (the program has one window, ended with the
        // process): stopped here, or their reads on a stopped device hold up the next test's. Its
        // loads under way end before the next window takes over the static option handler.
        public void Dispose()
        {
            foreach (FieldInfo field in Form.GetType().GetFields(Members))
            {
                if (field.FieldType == typeof(System.Windows.Forms.Timer)) ((IDisposable)field.GetValue(Form)).Dispose();
            }
            if (Form.Connected && !Form.IsDisposed) Click("buttonDisconnect_Click");
            Pump(() => false, 1000);
            Form.Dispose();
            SynchronizationContext.SetSynchronizationContext(testContext);
        }

        // As under Application.Run, what the window's handlers await goes on on the window's
        // thread while it pumps: xunit's context would run it on another thread, and Mono's
        // Windows Forms context (installed by each new control unless AutoInstall is off) on the
        // thread that first used Windows Forms.
        private sealed class WindowThreadContext : SynchronizationContext
        {
            private readonly Control marshal = new Control();

            public WindowThreadContext()
            {
                marshal.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                marshal.BeginInvoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
