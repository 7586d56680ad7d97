/*
 * Test helper: runs the register's main window on one STA thread against the printer stand-in
 * on a free loopback port, drives it through its own controls and answers every modal box.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Telbetec.FiscalPrinterDevice;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbetec.eKasaEFoxMiniRegister.Tests {
  internal sealed class RegisterSession : IDisposable {
    private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

    private readonly System.Windows.Forms.Timer boxTimer = new System.Windows.Forms.Timer { Interval = 50 };
    private readonly StringWriter printed = new StringWriter();

    static RegisterSession() {
      // The settings file goes to a folder of the tests' own, never to the user's.
      Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "eKasaTests" + Guid.NewGuid().ToString("N")));
      var thread = new Thread(() => {
        foreach (var action in work.GetConsumingEnumerable()) {
          action();
        }
      }) { IsBackground = true };
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
    }

    /// <summary>
    /// Opens the window as Program does, in the given culture, and connects it to the printer
    /// stand-in unless told not to.
    /// </summary>
    public RegisterSession(string culture = "sk-SK", bool connect = true) {
      Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
      Device = new PrinterDevice(TextWriter.Synchronized(printed));
      Server = new PrinterServer(Device, 0);
      boxTimer.Tick += AnswerBoxes;
      boxTimer.Start();
      Window = new MainDialogue();
      Window.Show();
      Application.DoEvents();
      if (connect) {
        Connect("127.0.0.1:" + Server.Port);
      }
    }

    /// <summary>
    /// The answer given to the next question box.
    /// </summary>
    public DialogResult Answer { get; set; } = DialogResult.Yes;

    /// <summary>
    /// Fills in the cash in or cash out dialogue when it opens; without it the dialogue is
    /// cancelled.
    /// </summary>
    public Action<CashInOutDialogue> CashDialogue { get; set; }

    public PrinterDevice Device { get; }

    /// <summary>
    /// Caption and text of every message box shown so far.
    /// </summary>
    public List<string> Messages { get; } = new List<string>();

    public string Printed => printed.ToString();

    public PrinterServer Server { get; }

    public string Status => string.Join(" ", Get<StatusStrip>("statusStrip1").Items.Cast<ToolStripItem>().Select(item => item.Text));

    public MainDialogue Window { get; }

    /// <summary>
    /// Runs a test body on the window thread and rethrows what it throws; a body that hangs
    /// fails after a minute.
    /// </summary>
    public static void Run(Action body) {
      ExceptionDispatchInfo error = null;
      using (var done = new ManualResetEventSlim()) {
        work.Add(() => {
          try {
            body();
          }
          catch (Exception e) {
            error = ExceptionDispatchInfo.Capture(e);
          }
          finally {
            done.Set();
          }
        });
        Assert.True(done.Wait(TimeSpan.FromMinutes(1)), "the window hung");
      }
      error?.Throw();
    }

    public void Click(string name) {
      Get<Button>(name).PerformClick();
      Application.DoEvents();
    }

    public void Connect(string host) {
      Get<RadioButton>("ethernetConnection").Checked = true;
      Type("ethernetHostEdit", host);
      Click("connectionButton");
    }

    /// <summary>
    /// Where the window keeps its settings, as GetConfigurationFileName builds it.
    /// </summary>
    public static string SettingsFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
      "Telbetec", Path.ChangeExtension(AppDomain.CurrentDomain.FriendlyName, ".cfg"));

    /// <summary>
    /// Closes the window and removes the tests' settings folder with what it saved, so that the
    /// next window starts afresh and no run leaves it behind.
    /// </summary>
    public void Dispose() {
      if (!Window.IsDisposed) {
        Window.Close();
      }
      var settingsFolder = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
      if (Directory.Exists(settingsFolder)) {
        Directory.Delete(settingsFolder, true);
      }
      boxTimer.Dispose();
      Server.Dispose();
    }

    public T Get<T>(string name) where T : Control {
      return (T)Window.Controls.Find(name, true).Single();
    }

    public bool IsEnabled(string menuItem) {
      return MenuItem(menuItem).Enabled;
    }

    public void Menu(string name) {
      MenuItem(name).PerformClick();
      Application.DoEvents();
    }

    public string Text(string name) {
      return Get<Control>(name).Text;
    }

    public void Type(string name, string text) {
      Get<Control>(name).Text = text;
      Application.DoEvents();
    }

    private void AnswerBoxes(object sender, EventArgs e) {
      foreach (var form in Application.OpenForms.Cast<Form>().Where(form => !(form is MainDialogue) && form.Visible).ToList()) {
        if (form is CashInOutDialogue dialogue) {
          if (CashDialogue == null) {
            dialogue.DialogResult = DialogResult.Cancel;
          }
          else {
            CashDialogue(dialogue);
          }
          continue;
        }
        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
        Messages.Add(form.Text + ": " + text);
        form.DialogResult = Answer;
      }
    }

    private static IEnumerable<ToolStripMenuItem> MenuItems(ToolStripItemCollection items) {
      return items.OfType<ToolStripMenuItem>().SelectMany(item => new[] { item }.Concat(MenuItems(item.DropDownItems)));
    }

    private ToolStripMenuItem MenuItem(string name) {
      return MenuItems(Get<MenuStrip>("menuStrip1").Items).Single(item => item.Name == name);
    }
  }
}
