/*
 * The start of the register: the main window as Program opens it, with its title, icon, LED
 * picture and texts in Slovak or English, and both translation files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Synovex.Support;
using Telbetec.FiscalPrinterComm;
using Xunit;

namespace Telbetec.eKasaEFoxMiniRegister.Tests {
  public class StartTests {
    [Fact]
    public void MainWindowShowsTranslatedTextsIconAndLed() {
      // The first session passes no language and is checked against Slovak texts; with connect set
      // to false it starts unconnected, so the status and the LED picture show the unconnected
      // state until Connect is called further down.
      RegisterSession.Run(() => {
        using (var session = new RegisterSession(connect: false)) {
          Assert.Equal("eKasa eFox mini pokladnica (verzia 1.0.0)", session.Window.Text);
          Assert.NotNull(session.Window.Icon);
          Assert.NotNull(session.Get<PictureBox>("pictureBox").Image);
          Assert.Equal("Predaj", session.Text("saleItemButton"));
          Assert.Equal("tréningový režim", session.Text("trainingModeCheckBox"));
          Assert.Equal("zľava v %", session.Get<ComboBox>("priceAdjustType").Items[1]);
          // Only the last space-separated word of the trimmed status is compared, so whatever text
          // comes before the connection state does not affect the result.
          Assert.Equal("nepripojený", session.Status.Trim().Split(' ').Last());
          // The unconnected picture is kept so that, after connecting, NotSame proves a different
          // Image object was set, and NotNull proves it was not simply cleared.
          var ledOff = session.Get<PictureBox>("pictureBox").Image;
          // The session connects over loopback to the port of its own Server, so no outside
          // printer is needed.
          session.Connect("127.0.0.1:" + session.Server.Port);
          Assert.NotSame(ledOff, session.Get<PictureBox>("pictureBox").Image);
          Assert.NotNull(session.Get<PictureBox>("pictureBox").Image);
        }
        using (var session = new RegisterSession("en-US")) {
          Assert.Equal("eKasa eFox mini register (version 1.0.0)", session.Window.Text);
          Assert.Equal(new[] { "Sale", "Pay" }, new[] { session.Text("saleItemButton"), session.Text("paymentButton") });
          Assert.Equal("collectors' items and antiques", session.Get<ComboBox>("specialRegulationComboBox").Items[6]);
          // Tax combo box items are compared through ToString, so the displayed text of the item
          // is what is checked, not the item object itself.
          Assert.Equal("C 0 % (tax free)", session.Get<ComboBox>("taxComboBox").Items[2].ToString());
        }
      });
    }

    [Fact]
    public void BothLanguagesHoldTheSameKeysAndTranslateThem() {
      var assembly = typeof(Program).Assembly;
      // Each translation resource becomes a list of "section|key" strings, in file order.
      var keys = new[] { "SK", "EN" }.Select(language => ReadKeys("Translation_" + language + ".lang")).ToList();
      // List equality is order-sensitive, so both files must hold the same keys in the same order,
      // not just the same set of keys.
      Assert.Equal(keys[0], keys[1]);
      foreach (var language in new[] { "SK", "EN" }) {
        using (var translator = new TranslationSupport(assembly, language)) {
          // Each stored key is split back into its section and name, and every one of them must
          // resolve in both languages.
          Assert.All(keys[0], key => Assert.True(translator.TryGetText(key.Split('|')[0], key.Split('|')[1], out _)));
        }
      }
      using (var slovak = new TranslationSupport(assembly, "SK"))
      using (var english = new TranslationSupport(assembly, "EN")) {
        Assert.Equal("Ukončiť doklad", slovak.GetText("MainDialogue", "paymentButtonEndReceipt"));
        Assert.Equal("End receipt", english.GetText("MainDialogue", "paymentButtonEndReceipt"));
      }
    }

    [Fact]
    public void CashDialogueTakesItsCaptionAndButtonFromItsKind() {
      RegisterSession.Run(() => {
        using (var translator = new TranslationSupport(typeof(Program).Assembly, "SK"))
        using (var dialogue = new CashInOutDialogue(translator, FiscalReceiptType.CashOut, new List<string> { "1: Hotovosť" })) {
          // The dialogue is shown before its texts are read, and it is closed again before it is
          // disposed.
          dialogue.Show();
          Assert.Equal("Výber", dialogue.Text);
          Assert.Equal("Výber", dialogue.Controls.Find("confirmCashInOutOperationButton", true).Single().Text);
          Assert.Equal(0, dialogue.SelectedPayment);
          dialogue.Close();
        }
      });
    }

    /// <summary>
    /// Single throws if no resource name ends with the given file name, or if more than one does.
    /// </summary>
    private static List<string> ReadKeys(string resource) {
      var assembly = typeof(Program).Assembly;
      var name = assembly.GetManifestResourceNames().Single(candidate => candidate.EndsWith(resource));
      var keys = new List<string>();
      var section = "";
      using (var reader = new StreamReader(assembly.GetManifestResourceStream(name))) {
        string line;
        while ((line = reader.ReadLine()) != null) {
          // A bracketed line starts a new section, and the key lines that follow are recorded
          // under that section until the next bracketed line.
          if (line.StartsWith("[")) {
            section = line.Trim('[', ']');
          }
          else if (line.Contains("=")) {
            // Only the text before the first '=' is kept, so values that contain '=' still give
            // the right key. Lines with neither brackets nor '=' (blank lines, for example) are
            // skipped, and keys that come before any section get an empty section name.
            keys.Add(section + "|" + line.Remove(line.IndexOf('=')));
          }
        }
      }
      return keys;
    }
  }
}
