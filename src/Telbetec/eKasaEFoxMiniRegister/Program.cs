/*
 * Starts the register: the main window on an STA thread with visual styles.
 */
using System;
using System.Windows.Forms;


namespace Telbetec.eKasaEFoxMiniRegister {
  internal static class Program {
    [STAThread]
    private static void Main() {
      Application.EnableVisualStyles();
      Application.Run(new MainDialogue());
    }
  }
}
