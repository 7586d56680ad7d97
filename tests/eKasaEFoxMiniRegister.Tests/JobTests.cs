/*
 * One test a job of the register, driven through the main window against the printer stand-in
 * as a user would, checking what the stand-in printed or holds and what the window shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telbetec.FiscalPrinterComm;
using Xunit;

namespace Telbetec.eKasaEFoxMiniRegister.Tests {
  /// <summary>
  /// Every test body goes through RegisterSession.Run, so it executes on the one STA thread that
  /// owns the window. A failed assertion there is caught and rethrown on the test thread, and a
  /// body that blocks for a minute fails as hung. Each test opens and disposes its own session, so
  /// the settings folder and the server do not outlive it.
  /// </summary>
  public class JobTests {
    [Fact]
    public void ConnectOverEthernetReadsThePrinterAndDisconnectRestoresTheForm() {
      RegisterSession.Run(() => {
        // Without connect, the window starts unconnected so that the test can choose the transport
        // and the host itself.
        using (var session = new RegisterSession(connect: false)) {
          session.Get<RadioButton>("ethernetConnection").Checked = true;
          // Choosing Ethernet alone is not enough to connect while this test has typed no host.
          Assert.False(session.Get<Button>("connectionButton").Enabled);

          // Disposing the session's own server frees its port, so connecting to that port is
          // refused. The window must report -301 and keep its unconnected layout, with USB still
          // selectable.
          var closedPort = session.Server.Port;
          session.Server.Dispose();
          session.Connect("127.0.0.1:" + closedPort);
          Assert.Contains(session.Messages, message => message.Contains("-301"));
          Assert.True(session.Get<RadioButton>("usbConnection").Enabled);

          // Port 0 lets the system pick a free port. The server drives the same Device, so
          // whatever it prints still lands in session.Printed.
          using (var server = new Telbetec.FiscalPrinterDevice.PrinterServer(session.Device, 0)) {
            session.Connect("127.0.0.1:" + server.Port);
            // Both lists are filled from the printer's answers right after connecting. The payment
            // entries keep the printer's own numbers, so the gap at 3 shows as it is rather than
            // being renumbered.
            Assert.Equal(new[] { "A 20 %", "B 10 %", "C 0 % (oslobodené)", "Obal (obal)", "Faktúra (úhrada faktúry)" },
              session.Get<ComboBox>("taxComboBox").Items.Cast<object>().Select(item => item.ToString()));
            Assert.Equal(new[] { "1: Hotovosť", "2: Karta", "4: Stravenky" },
              session.Get<ComboBox>("payTypeComboBox").Items.Cast<object>().Select(item => item.ToString()));
            // Status joins every status strip item with a space, so the text is trimmed before it
            // is compared.
            Assert.Equal("Fiscal printer stand-in (STANDIN01):  MONITOR", session.Status.Trim());
            Assert.False(session.Get<RadioButton>("usbConnection").Enabled);
            Assert.Equal("Odpojiť", session.Text("connectionButton"));

            // Disconnecting through the menu must restore the same layout that the refused
            // connection left: the Connect caption, USB selectable again and payments disabled.
            session.Menu("disconnectToolStripMenuItem");
            Assert.Equal("Pripojiť", session.Text("connectionButton"));
            Assert.True(session.Get<RadioButton>("usbConnection").Enabled);
            Assert.False(session.Get<GroupBox>("paymentGroupBox").Enabled);
            // The only box is the -301 error from the refused connect; the successful connect and
            // the disconnect raise none.
            Assert.Single(session.Messages);
          }
        }
      });
    }

    [Fact]
    public void SaleOfTwoItemsWithDiscountIsPaidPartlyByCardAndTheRestInCash() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          // A quantity that does not parse disables selling.
          session.Type("quantityTextBox", "x");
          Assert.False(session.Get<Button>("saleItemButton").Enabled);
          session.Type("quantityTextBox", "3");
          // Quantity 3 times the default unit price 0.49 gives 1.47, shown with the sk-SK decimal
          // comma.
          Assert.Equal("1,47", session.Text("priceTextBox"));
          // The discount applies to the first item only: 10 % of 1.47 is 0.147, printed as -0.15.
          session.Get<ComboBox>("priceAdjustType").SelectedIndex = (int)ApplicationPriceAdjustType.PercDiscount;
          session.Click("saleItemButton");
          session.Get<ComboBox>("priceAdjustType").SelectedIndex = (int)ApplicationPriceAdjustType.NoAdjust;
          session.Type("itemNameTextBox", "Mlieko");
          session.Type("unitNameTextBox", "l");
          session.Type("quantityTextBox", "2");
          session.Type("unitPriceTextBox", "0,80");
          session.Get<ComboBox>("taxComboBox").SelectedIndex = 1;
          session.Click("saleItemButton");
          // The total traces as 1.47 - 0.15 + 2 × 0.80 = 2.92.
          Assert.Equal("2,92", session.Text("totalTextBox"));
          // Cash is offered rounded, 2.92 down to 2.90. The receipt later prints that difference
          // as ROUNDING -0.02.
          Assert.Equal("2,90", session.Text("paymentTextBox"));

          session.Get<ComboBox>("payTypeComboBox").SelectedIndex = 1;
          // The card is offered the exact 2.92, with no rounding.
          Assert.Equal("2,92", session.Text("paymentTextBox"));
          session.Type("paymentTextBox", "1,00");
          session.Click("paymentButton");
          // A partial payment leaves the receipt open in its total state, waiting for the rest.
          Assert.Equal(PrinterState.FiscalReceiptTotal, session.Device.State);
          Assert.Contains("FISCAL RECEIPT TOTAL", session.Status);
          session.Get<ComboBox>("payTypeComboBox").SelectedIndex = 0;
          // The remaining 1.92 is offered rounded for cash as 1.90. With 1.00 + 1.90 + (-0.02) =
          // 2.92 the change is 0.00.
          Assert.Equal("1,90", session.Text("paymentTextBox"));
          session.Click("paymentButton");

          Assert.Equal(PrinterState.Monitor, session.Device.State);
          Assert.Contains("Chlieb  3  x 0.49  1.47 A 20 %", session.Printed);
          Assert.Contains("  DISCOUNT 10 %  -0.15", session.Printed);
          Assert.Contains("Mlieko  2 l x 0.80  1.60 B 10 %", session.Printed);
          // The printer writes dot decimals whatever the window's culture, and carriage returns
          // are stripped so that the expected text can use plain newlines.
          Assert.Contains("TOTAL 2.92\nPAID Karta  1.00\nPAID Hotovosť  1.90\nROUNDING  -0.02\nCHANGE  0.00",
            session.Printed.Replace("\r", ""));
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void SaleOpensATrainingOrAnInvoiceReceipt() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          session.Get<CheckBox>("trainingModeCheckBox").Checked = true;
          // Training and invoice modes exclude each other in the window.
          Assert.False(session.Get<CheckBox>("invoiceModeCheckBox").Enabled);
          session.Click("saleItemButton");
          // The first item of a training receipt leaves the device in training.
          Assert.True(session.Device.Training);
          session.Click("paymentButton");
          Assert.Contains("TRAINING SALEANDVAT", session.Printed);

          session.Get<CheckBox>("trainingModeCheckBox").Checked = false;
          session.Get<CheckBox>("invoiceModeCheckBox").Checked = true;
          // In invoice mode selling stays off until the Faktúra tax, index 4, is chosen.
          Assert.False(session.Get<Button>("saleItemButton").Enabled);
          session.Get<ComboBox>("taxComboBox").SelectedIndex = 4;
          session.Click("saleItemButton");
          session.Click("paymentButton");
          Assert.Contains("FISCALINVOICE\nChlieb", session.Printed.Replace("\r", ""));
          Assert.False(session.Device.Training);
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void RefundNeedsAReferenceExceptForContainersAndPaysTheMoneyBack() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          // A refund needs a reference. "0123" is refused and an "O-" reference with 32 more
          // characters is accepted, while selling is switched off as long as a reference is typed.
          Assert.False(session.Get<Button>("refundItemButton").Enabled);
          session.Type("originalDocumentReferenceTextBox", "0123");
          Assert.False(session.Get<Button>("refundItemButton").Enabled);
          session.Type("originalDocumentReferenceTextBox", "O-" + new string('a', 32));
          Assert.True(session.Get<Button>("refundItemButton").Enabled);
          Assert.False(session.Get<Button>("saleItemButton").Enabled);
          session.Click("refundItemButton");
          // Without a reference a refund is allowed only for the container tax, Obal at index 3.
          session.Type("originalDocumentReferenceTextBox", "");
          session.Get<ComboBox>("taxComboBox").SelectedIndex = 3;
          session.Type("itemNameTextBox", "Fľaša");
          Assert.True(session.Get<Button>("refundItemButton").Enabled);
          session.Click("refundItemButton");
          // Two refunds at -0.49 each give the total -0.98.
          Assert.Equal("-0,98", session.Text("totalTextBox"));
          Assert.Equal("Ukončiť doklad", session.Text("paymentButton"));

          session.Type("paymentTextBox", "0,50");
          // Once an amount is typed, the payment button pays money back instead of merely ending
          // the receipt.
          Assert.Equal("Vyplatiť", session.Text("paymentButton"));
          session.Click("paymentButton");
          Assert.Equal(PrinterState.FiscalReceiptTotal, session.Device.State);
          // Amount 0 pays back the rest: -0.98 + 0.50 leaves -0.48, which the printer shows as the
          // second PAID BACK line.
          session.Type("paymentTextBox", "0");
          session.Click("paymentButton");

          Assert.Equal(PrinterState.Monitor, session.Device.State);
          Assert.Contains("REFUND Chlieb  1  x 0.49  -0.49 A 20 %  ref O-" + new string('a', 32), session.Printed);
          Assert.Contains("REFUND Fľaša  1  x 0.49  -0.49 Obal", session.Printed);
          Assert.Contains("PAID BACK Hotovosť  -0.50\nPAID BACK Hotovosť  -0.48", session.Printed.Replace("\r", ""));
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void VoidClosesTheOpenReceiptWithItsReason() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          // Voiding is offered only while a receipt is open.
          Assert.False(session.Get<Button>("recVoidButton").Enabled);
          session.Click("saleItemButton");
          session.Type("rcpVoidDescTextBox", "Zákazník odišiel");
          session.Click("recVoidButton");
          Assert.Equal(PrinterState.Monitor, session.Device.State);
          Assert.Contains("VOID Zákazník odišiel", session.Printed);
          // The void closes the receipt before any total, so no TOTAL line is printed.
          Assert.DoesNotContain("TOTAL", session.Printed);
          Assert.Contains("MONITOR", session.Status);
        }
      });
    }

    [Fact]
    public void CashInAndCashOutPrintCashReceipts() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          // AnswerBoxes calls this handler for both cash dialogues. A negative amount keeps
          // Confirm disabled, and each line of the message comes out as its own printed line.
          session.CashDialogue = dialogue => {
            var confirm = (Button)dialogue.Controls.Find("confirmCashInOutOperationButton", true).Single();
            dialogue.Controls.Find("amountTextBox", true).Single().Text = "-5";
            Assert.False(confirm.Enabled);
            dialogue.Controls.Find("messageTextBox", true).Single().Text = "Ranný vklad\r\ndruhý riadok";
            dialogue.Controls.Find("amountTextBox", true).Single().Text = "20,00";
            confirm.PerformClick();
          };
          session.Menu("cashInToolStripMenuItem");
          session.Menu("cashOutToolStripMenuItem");
          Assert.Contains("CASHIN\nRanný vklad\ndruhý riadok\nCASH IN Hotovosť 20.00", session.Printed.Replace("\r", ""));
          Assert.Contains("CASHOUT\nRanný vklad\ndruhý riadok\nCASH OUT Hotovosť 20.00", session.Printed.Replace("\r", ""));
          Assert.Equal(PrinterState.Monitor, session.Device.State);
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void ReportsEndTrainingAndZReportClearsTheDay() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          session.Click("saleItemButton");
          // Reports are blocked while a receipt is open.
          Assert.False(session.IsEnabled("printXreportToolStripMenuItem"));
          session.Click("paymentButton");
          // Training is started on the device directly, behind the window's back. The X report
          // from the menu must still end it before printing.
          session.Device.Execute("SendSimpleCommand\tBeginTraining");

          session.Menu("printXreportToolStripMenuItem");
          Assert.False(session.Device.Training);
          session.Menu("printZreportToolStripMenuItem");
          session.Menu("printXreportToolStripMenuItem");
          Assert.Contains("X REPORT\nRECEIPTS 1\nSALEANDVAT  0.49", session.Printed.Replace("\r", ""));
          Assert.Contains("Z REPORT\nRECEIPTS 1\nSALEANDVAT  0.49", session.Printed.Replace("\r", ""));
          // After the Z report the next X report counts no receipts, so the Z report cleared the
          // day.
          Assert.Contains("X REPORT\nRECEIPTS 0\n[trailer", session.Printed.Replace("\r", ""));
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void DuplicateReprintsTheLastReceipt() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          session.Click("saleItemButton");
          session.Click("paymentButton");
          session.Menu("printDuplicateToolStripMenuItem");
          Assert.Contains("DUPLICATE\nSALEANDVAT\nChlieb", session.Printed.Replace("\r", ""));
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void ResetDropsTheOpenReceipt() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          session.Click("saleItemButton");
          session.Menu("resetPrinterToolStripMenuItem");
          Assert.Equal(PrinterState.Monitor, session.Device.State);
          Assert.Empty(session.Messages);
        }
      });
    }

    [Fact]
    public void LogoNumbersAreSentWhenChangedAndAfterConnecting() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession(connect: false)) {
          // Logo numbers set before connecting are sent once the connection is made.
          session.Get<NumericUpDown>("headerBitmapNumericUpDown").Value = 3;
          session.Get<NumericUpDown>("trailerBitmapNumericUpDown").Value = 5;
          session.Connect("127.0.0.1:" + session.Server.Port);
          Assert.Equal(3, session.Device.HeaderBitmap);
          Assert.Equal(5, session.Device.TrailerBitmap);
          // A change while connected is sent at once, so the next receipt prints header logo 2
          // with trailer logo 5.
          session.Get<NumericUpDown>("headerBitmapNumericUpDown").Value = 2;
          session.Click("saleItemButton");
          session.Click("paymentButton");
          Assert.Contains("[header logo 2]", session.Printed);
          Assert.Contains("[trailer logo 5]", session.Printed);
        }
      });
    }

    [Fact]
    public void ErrorTwoHundredTwentySixOffersToEndTheOpenReceipt() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          // A receipt is opened on the device without the window knowing. The X report then meets
          // error 226, and the window asks whether to end the receipt.
          session.Device.Execute("BeginFiscalReceipt\tSaleAndVat\tPrintedForm");
          session.Menu("printXreportToolStripMenuItem");
          Assert.Equal(new[] { "Otázka: Najprv treba ukončiť otvorený doklad\n\nChcete ukončiť otvorený doklad?" }, session.Messages);
          // The default Answer of Yes ends the open receipt, which brings the device back to
          // monitor.
          Assert.Equal(PrinterState.Monitor, session.Device.State);
        }
      });
    }

    [Fact]
    public void DroppedConnectionDisconnectsAndReportsTheError() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          // With the server gone, the next command fails. The box caption names that command, and
          // the window falls back to its unconnected layout.
          session.Server.Dispose();
          session.Click("saleItemButton");
          Assert.Equal(new[] { "BeginFiscalReceipt: Tlačiareň ukončila spojenie" }, session.Messages);
          Assert.Equal("Pripojiť", session.Text("connectionButton"));
          Assert.True(session.Get<RadioButton>("ethernetConnection").Enabled);
        }
      });
    }

    [Fact]
    public void SettingsAreSavedOnClosingAndRestoredAtTheNextStart() {
      RegisterSession.Run(() => {
        using (var session = new RegisterSession()) {
          var host = "127.0.0.1:" + session.Server.Port;
          session.Window.Close();
          // Closing the window writes exactly two settings, the Ethernet mode and the host.
          Assert.Equal(new[] { "EthernetMode=1", "HostAddress=" + host }, File.ReadAllLines(RegisterSession.SettingsFile));

          // The restored host leads on to the serial port scan, which runs to its end, and one
          // press of Connect connects again.
          using (var window = new MainDialogue()) {
            // A second window in the same process reads the file that the first one saved. The
            // session's box timer still answers boxes for it, because AnswerBoxes skips every
            // MainDialogue and adds any other box to session.Messages.
            window.Show();
            Application.DoEvents();
            Assert.True(((RadioButton)window.Controls.Find("ethernetConnection", true).Single()).Checked);
            Assert.Equal(host, window.Controls.Find("ethernetHostEdit", true).Single().Text);
            var connect = (Button)window.Controls.Find("connectionButton", true).Single();
            connect.PerformClick();
            Application.DoEvents();
            // One press connects again: the caption turns to Odpojiť, and no box has appeared.
            Assert.Equal("Odpojiť", connect.Text);
            Assert.Empty(session.Messages);
          }
        }
      });
    }
  }
}
