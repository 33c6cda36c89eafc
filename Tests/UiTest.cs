using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.AdvTree;
using peldetra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the program's forms on one UI thread with a message loop and answers their modal dialogs.
    /// Each test starts from the server stand-in's own data, the program's own config and no user.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        protected static readonly string ConfigFile = Path.Combine(Bin, "xunit.console.exe.config");

        /// <summary>The texts of the message boxes shown, in order.</summary>
        protected static readonly List<string> Messages = new List<string>();

        /// <summary>Replies by message text; any other message box is answered No.</summary>
        protected static readonly Dictionary<string, DialogResult> Replies = new Dictionary<string, DialogResult>();

        /// <summary>What to do with a modal form, by its type's name; any other is closed.</summary>
        protected static readonly Dictionary<string, Action<Form>> Forms = new Dictionary<string, Action<Form>>();

        /// <summary>Whether the last main window's cursor was set from a thread other than its own.</summary>
        protected static bool CursorSetOffThread;

        static readonly HashSet<Form> seen = new HashSet<Form>();
        static Thread uiThread;
        static Control host;

        static UiTest()
        {
            new Thread(watch) { IsBackground = true }.Start();
        }

        protected UiTest()
        {
            lock (seen)
            {
                Messages.Clear();
                Replies.Clear();
                Forms.Clear();
            }
            Server.Program.Start(Path.Combine(Bin, "data.xml"));
            File.Copy(Path.Combine(Bin, "peldetra.exe.config"), ConfigFile, true);
            File.Delete(Path.Combine(Bin, "ErrLog.txt"));
            File.Delete(Path.Combine(Bin, "history.xml"));
            // The stand-in's newest version: the main window's version check then asks from its own thread
            // only in the upgrade test, as Mono's controls race when two threads run message loops.
            File.WriteAllText(Path.Combine(Bin, "version.txt"), "1.1");
            Directory.SetCurrentDirectory(Bin);
            Common.GlobalVar.CurrentUserId = "";
            Common.GlobalVar.CurrentUserName = "";
        }

        public void Dispose()
        {
            Run(() =>
            {
                foreach (Form form in openForms())
                {
                    form.Close();
                }
            });
        }

        protected static void Run(Action action)
        {
            if (uiThread == null || !uiThread.IsAlive)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                uiThread = new Thread(() =>
                {
                    host = new Control();
                    host.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.IsBackground = true;
                uiThread.Start();
                ready.WaitOne();
            }
            Exception error = null;
            host.Invoke((Action)(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }));
            if (error != null)
            {
                throw new TargetInvocationException(error);
            }
        }

        /// <summary>
        /// Runs the action on a thread of its own, as the program does, while the UI thread waits for it:
        /// Mono's controls race when two threads run message loops.
        /// </summary>
        protected static Thread RunAlone(Action action)
        {
            Thread thread = new Thread(() => action());
            thread.SetApartmentState(ApartmentState.STA);
            ManualResetEvent started = new ManualResetEvent(false);
            Run(() => SynchronizationContext.Current.Post(state =>
            {
                thread.Start();
                started.Set();
                thread.Join();
            }, null));
            started.WaitOne();
            return thread;
        }

        /// <summary>Whether the program's message loop ends, as Application.Exit makes it.</summary>
        protected static bool Exits()
        {
            return uiThread.Join(5000);
        }

        protected static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                bool done = false;
                Run(() => done = condition());
                if (done)
                {
                    return;
                }
                Thread.Sleep(50);
            }
            Assert.Fail("timed out");
        }

        /// <summary>A main window after start: shown, its catalogue loaded.</summary>
        protected static frmMain ShowMain()
        {
            frmMain form = null;
            Run(() =>
            {
                form = new frmMain();
                CursorSetOffThread = false;
                form.CursorChanged += (sender, e) => CursorSetOffThread |= form.InvokeRequired;
                form.Show();
            });
            WaitFor(() => Loaded(form));
            return form;
        }

        /// <summary>The catalogue's three top categories are in, and the loading thread is done.</summary>
        protected static bool Loaded(frmMain form)
        {
            if (Get<AdvTree>(form, "categoryTree").Nodes.Count < 3 || Get<Label>(form, "labLoading").Visible)
            {
                return false;
            }
            Thread.Sleep(200);
            return true;
        }

        protected static void Login(string email, string pwd)
        {
            Assert.True(new LoginManager { UserName = email, PassWord = pwd }.Login());
        }

        protected static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        protected static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target is Type ? null : target, args);
        }

        /// <summary>Clicks a handler of the form the way its control's event calls it.</summary>
        protected static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        protected static Node Find(NodeCollection nodes, string text)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                Node found = nodes[i].Text == text ? nodes[i] : Find(nodes[i].Nodes, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        protected static Form[] openForms()
        {
            Form[] forms = new Form[Application.OpenForms.Count];
            ((ICollection)Application.OpenForms).CopyTo(forms, 0);
            return forms;
        }

        static void watch()
        {
            while (true)
            {
                Thread.Sleep(50);
                Form[] forms;
                try
                {
                    forms = openForms();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Form form in forms)
                {
                    if (form == null || !form.Modal || !form.Visible)
                    {
                        continue;
                    }
                    Action answer;
                    lock (seen)
                    {
                        if (!seen.Add(form))
                        {
                            continue;
                        }
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Action<Form> handler;
                        if (text != null)
                        {
                            string message = (string)text.GetValue(form);
                            Messages.Add(message);
                            DialogResult reply;
                            if (!Replies.TryGetValue(message, out reply))
                            {
                                reply = DialogResult.No;
                            }
                            answer = () => form.DialogResult = reply;
                        }
                        else if (Forms.TryGetValue(form.GetType().Name, out handler))
                        {
                            answer = () => handler(form);
                        }
                        else
                        {
                            answer = form.Close;
                        }
                    }
                    form.BeginInvoke(answer);
                }
            }
        }
    }
}
