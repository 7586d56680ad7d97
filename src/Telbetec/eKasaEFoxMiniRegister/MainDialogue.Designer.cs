using System.Windows.Forms;
namespace Telbetec.eKasaEFoxMiniRegister
{
    partial class MainDialogue
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label originalDocumentReferenceLabel;
        private TextBox originalDocumentReferenceTextBox;
        private Label specialRegulationLabel;
        private ComboBox specialRegulationComboBox;
        private TextBox priceAdjustValue;
        private GroupBox itemGroupBox;
        private Label priceAdjustPercent;
        private ComboBox priceAdjustType;
        private CheckBox invoiceModeCheckBox;
        private Label bottomLogoIndexLabel;
        private Label upperLogoIndexLabel;
        private NumericUpDown trailerBitmapNumericUpDown;
        private NumericUpDown headerBitmapNumericUpDown;
        private CheckBox trainingModeCheckBox;
        private Button refundItemButton;
        private Label taxLevelIndexLabel;
        private ComboBox taxComboBox;
        private Label totalPriceLabel;
        private Label unitPriceLabel;
        private Label saleUnitLabel;
        private Button saleItemButton;
        private TextBox priceTextBox;
        private TextBox unitPriceTextBox;
        private TextBox unitNameTextBox;
        private Label quantityLabel;
        private TextBox quantityTextBox;
        private Label itemNameLabel;
        private TextBox itemNameTextBox;
        private RadioButton ethernetConnection;
        private RadioButton rs232Connection;
        private RadioButton usbConnection;
        private Label ethernetHostLabel;
        private TextBox ethernetHostEdit;
        private GroupBox connectionGroupBox;
        private Label serialLinkLabel;
        private NumericUpDown linkAdrNumericUpDown;
        private Label serialSpeedLabel;
        private ComboBox rateComboBox;
        private Label serialPortLabel;
        private ComboBox commComboBox;
        private Button paymentButton;
        private Label payDescriptionTypeLabel;
        private Label rcpVoidDescLabel;
        private TextBox rcpVoidDescTextBox;
        private Button recVoidButton;
        private TextBox payDescTextBox;
        private Label paymentValueLabel;
        private TextBox paymentTextBox;
        private Label saleTotalValueLabel;
        private TextBox totalTextBox;
        private ComboBox payTypeComboBox;
        private GroupBox paymentGroupBox;
        private ToolStripMenuItem resetPrinterToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private PictureBox pictureBox;
        private ToolStripStatusLabel toolStripStatusLabelFPState;
        private ToolStripStatusLabel toolStripStatusLabelSerNum;
        private ToolStripStatusLabel toolStripStatusLabelProductDesc;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem printXreportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem cashOutToolStripMenuItem;
        private ToolStripMenuItem cashInToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem printRecTotalToolStripMenuItem;
        private ToolStripMenuItem printRecItemRefundToolStripMenuItem;
        private ToolStripMenuItem printRecItemToolStripMenuItem;
        private ToolStripMenuItem printZreportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem printRecVoidToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem commandsToolStripMenuItem;
        private ToolStripMenuItem printDuplicateToolStripMenuItem;
        private MenuStrip menuStrip1;
        private System.Windows.Forms.ImageList conImageList;
        private Button connectionButton;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDialogue));
            this.originalDocumentReferenceLabel = new System.Windows.Forms.Label();
            this.originalDocumentReferenceTextBox = new System.Windows.Forms.TextBox();
            this.specialRegulationLabel = new System.Windows.Forms.Label();
            this.specialRegulationComboBox = new System.Windows.Forms.ComboBox();
            this.priceAdjustValue = new System.Windows.Forms.TextBox();
            this.itemGroupBox = new System.Windows.Forms.GroupBox();
            this.priceAdjustPercent = new System.Windows.Forms.Label();
            this.priceAdjustType = new System.Windows.Forms.ComboBox();
            this.invoiceModeCheckBox = new System.Windows.Forms.CheckBox();
            this.bottomLogoIndexLabel = new System.Windows.Forms.Label();
            this.upperLogoIndexLabel = new System.Windows.Forms.Label();
            this.trailerBitmapNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.headerBitmapNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.trainingModeCheckBox = new System.Windows.Forms.CheckBox();
            this.refundItemButton = new System.Windows.Forms.Button();
            this.taxLevelIndexLabel = new System.Windows.Forms.Label();
            this.taxComboBox = new System.Windows.Forms.ComboBox();
            this.totalPriceLabel = new System.Windows.Forms.Label();
            this.unitPriceLabel = new System.Windows.Forms.Label();
            this.saleUnitLabel = new System.Windows.Forms.Label();
            this.saleItemButton = new System.Windows.Forms.Button();
            this.priceTextBox = new System.Windows.Forms.TextBox();
            this.unitPriceTextBox = new System.Windows.Forms.TextBox();
            this.unitNameTextBox = new System.Windows.Forms.TextBox();
            this.quantityLabel = new System.Windows.Forms.Label();
            this.quantityTextBox = new System.Windows.Forms.TextBox();
            this.itemNameLabel = new System.Windows.Forms.Label();
            this.itemNameTextBox = new System.Windows.Forms.TextBox();
            this.ethernetConnection = new System.Windows.Forms.RadioButton();
            this.rs232Connection = new System.Windows.Forms.RadioButton();
            this.usbConnection = new System.Windows.Forms.RadioButton();
            this.ethernetHostLabel = new System.Windows.Forms.Label();
            this.ethernetHostEdit = new System.Windows.Forms.TextBox();
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.connectionButton = new System.Windows.Forms.Button();
            this.serialLinkLabel = new System.Windows.Forms.Label();
            this.linkAdrNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.serialSpeedLabel = new System.Windows.Forms.Label();
            this.rateComboBox = new System.Windows.Forms.ComboBox();
            this.serialPortLabel = new System.Windows.Forms.Label();
            this.commComboBox = new System.Windows.Forms.ComboBox();
            this.paymentButton = new System.Windows.Forms.Button();
            this.payDescriptionTypeLabel = new System.Windows.Forms.Label();
            this.rcpVoidDescLabel = new System.Windows.Forms.Label();
            this.rcpVoidDescTextBox = new System.Windows.Forms.TextBox();
            this.recVoidButton = new System.Windows.Forms.Button();
            this.payDescTextBox = new System.Windows.Forms.TextBox();
            this.paymentValueLabel = new System.Windows.Forms.Label();
            this.paymentTextBox = new System.Windows.Forms.TextBox();
            this.saleTotalValueLabel = new System.Windows.Forms.Label();
            this.totalTextBox = new System.Windows.Forms.TextBox();
            this.payTypeComboBox = new System.Windows.Forms.ComboBox();
            this.paymentGroupBox = new System.Windows.Forms.GroupBox();
            this.resetPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.toolStripStatusLabelFPState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSerNum = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelProductDesc = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.printXreportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cashOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cashInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printRecTotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printRecItemRefundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printRecItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printZreportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.printRecVoidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commandsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDuplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.conImageList = new System.Windows.Forms.ImageList(this.components);
            this.itemGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trailerBitmapNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerBitmapNumericUpDown)).BeginInit();
            this.connectionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkAdrNumericUpDown)).BeginInit();
            this.paymentGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // originalDocumentReferenceLabel
            // 
            this.originalDocumentReferenceLabel.AutoSize = true;
            this.originalDocumentReferenceLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.originalDocumentReferenceLabel.Location = new System.Drawing.Point(7, 332);
            this.originalDocumentReferenceLabel.Name = "originalDocumentReferenceLabel";
            this.originalDocumentReferenceLabel.Size = new System.Drawing.Size(179, 13);
            this.originalDocumentReferenceLabel.TabIndex = 26;
            this.originalDocumentReferenceLabel.Text = "original document reference number:";
            // 
            // originalDocumentReferenceTextBox
            // 
            this.originalDocumentReferenceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.originalDocumentReferenceTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.originalDocumentReferenceTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.originalDocumentReferenceTextBox.Location = new System.Drawing.Point(9, 348);
            this.originalDocumentReferenceTextBox.MaxLength = 44;
            this.originalDocumentReferenceTextBox.Name = "originalDocumentReferenceTextBox";
            this.originalDocumentReferenceTextBox.Size = new System.Drawing.Size(255, 29);
            this.originalDocumentReferenceTextBox.TabIndex = 25;
            this.originalDocumentReferenceTextBox.TextChanged += new System.EventHandler(this.PriceOrReferenceTextBox_TextChanged);
            // 
            // specialRegulationLabel
            // 
            this.specialRegulationLabel.AutoSize = true;
            this.specialRegulationLabel.Enabled = false;
            this.specialRegulationLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.specialRegulationLabel.Location = new System.Drawing.Point(158, 224);
            this.specialRegulationLabel.Name = "specialRegulationLabel";
            this.specialRegulationLabel.Size = new System.Drawing.Size(127, 13);
            this.specialRegulationLabel.TabIndex = 21;
            this.specialRegulationLabel.Text = "special regulation reason:";
            this.specialRegulationLabel.Visible = false;
            // 
            // specialRegulationComboBox
            // 
            this.specialRegulationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.specialRegulationComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.specialRegulationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.specialRegulationComboBox.Enabled = false;
            this.specialRegulationComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.specialRegulationComboBox.FormattingEnabled = true;
            this.specialRegulationComboBox.Location = new System.Drawing.Point(161, 240);
            this.specialRegulationComboBox.Name = "specialRegulationComboBox";
            this.specialRegulationComboBox.Size = new System.Drawing.Size(210, 32);
            this.specialRegulationComboBox.TabIndex = 22;
            this.specialRegulationComboBox.Visible = false;
            // 
            // priceAdjustValue
            // 
            this.priceAdjustValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.priceAdjustValue.BackColor = System.Drawing.SystemColors.Window;
            this.priceAdjustValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.priceAdjustValue.Location = new System.Drawing.Point(225, 183);
            this.priceAdjustValue.MaxLength = 20;
            this.priceAdjustValue.Name = "priceAdjustValue";
            this.priceAdjustValue.Size = new System.Drawing.Size(125, 29);
            this.priceAdjustValue.TabIndex = 17;
            this.priceAdjustValue.Text = "10";
            this.priceAdjustValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.priceAdjustValue.TextChanged += new System.EventHandler(this.PriceAdjustValue_TextChanged);
            // 
            // itemGroupBox
            // 
            this.itemGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemGroupBox.Controls.Add(this.originalDocumentReferenceLabel);
            this.itemGroupBox.Controls.Add(this.originalDocumentReferenceTextBox);
            this.itemGroupBox.Controls.Add(this.specialRegulationLabel);
            this.itemGroupBox.Controls.Add(this.specialRegulationComboBox);
            this.itemGroupBox.Controls.Add(this.priceAdjustPercent);
            this.itemGroupBox.Controls.Add(this.priceAdjustValue);
            this.itemGroupBox.Controls.Add(this.priceAdjustType);
            this.itemGroupBox.Controls.Add(this.invoiceModeCheckBox);
            this.itemGroupBox.Controls.Add(this.bottomLogoIndexLabel);
            this.itemGroupBox.Controls.Add(this.upperLogoIndexLabel);
            this.itemGroupBox.Controls.Add(this.trailerBitmapNumericUpDown);
            this.itemGroupBox.Controls.Add(this.headerBitmapNumericUpDown);
            this.itemGroupBox.Controls.Add(this.trainingModeCheckBox);
            this.itemGroupBox.Controls.Add(this.refundItemButton);
            this.itemGroupBox.Controls.Add(this.taxLevelIndexLabel);
            this.itemGroupBox.Controls.Add(this.taxComboBox);
            this.itemGroupBox.Controls.Add(this.totalPriceLabel);
            this.itemGroupBox.Controls.Add(this.unitPriceLabel);
            this.itemGroupBox.Controls.Add(this.saleUnitLabel);
            this.itemGroupBox.Controls.Add(this.saleItemButton);
            this.itemGroupBox.Controls.Add(this.priceTextBox);
            this.itemGroupBox.Controls.Add(this.unitPriceTextBox);
            this.itemGroupBox.Controls.Add(this.unitNameTextBox);
            this.itemGroupBox.Controls.Add(this.quantityLabel);
            this.itemGroupBox.Controls.Add(this.quantityTextBox);
            this.itemGroupBox.Controls.Add(this.itemNameLabel);
            this.itemGroupBox.Controls.Add(this.itemNameTextBox);
            this.itemGroupBox.Location = new System.Drawing.Point(10, 115);
            this.itemGroupBox.Name = "itemGroupBox";
            this.itemGroupBox.Size = new System.Drawing.Size(386, 389);
            this.itemGroupBox.TabIndex = 2;
            this.itemGroupBox.TabStop = false;
            // 
            // priceAdjustPercent
            // 
            this.priceAdjustPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.priceAdjustPercent.AutoSize = true;
            this.priceAdjustPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.priceAdjustPercent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.priceAdjustPercent.Location = new System.Drawing.Point(354, 186);
            this.priceAdjustPercent.Name = "priceAdjustPercent";
            this.priceAdjustPercent.Size = new System.Drawing.Size(25, 24);
            this.priceAdjustPercent.TabIndex = 18;
            this.priceAdjustPercent.Text = "%";
            // 
            // priceAdjustType
            // 
            this.priceAdjustType.BackColor = System.Drawing.SystemColors.Window;
            this.priceAdjustType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.priceAdjustType.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.priceAdjustType.FormattingEnabled = true;
            this.priceAdjustType.Location = new System.Drawing.Point(9, 183);
            this.priceAdjustType.Name = "priceAdjustType";
            this.priceAdjustType.Size = new System.Drawing.Size(210, 32);
            this.priceAdjustType.TabIndex = 16;
            this.priceAdjustType.SelectedIndexChanged += new System.EventHandler(this.PriceAdjustType_SelectedIndexChanged);
            // 
            // invoiceModeCheckBox
            // 
            this.invoiceModeCheckBox.AutoSize = true;
            this.invoiceModeCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.invoiceModeCheckBox.Location = new System.Drawing.Point(10, 42);
            this.invoiceModeCheckBox.Name = "invoiceModeCheckBox";
            this.invoiceModeCheckBox.Size = new System.Drawing.Size(59, 17);
            this.invoiceModeCheckBox.TabIndex = 1;
            this.invoiceModeCheckBox.Text = "faktúra";
            this.invoiceModeCheckBox.UseVisualStyleBackColor = true;
            this.invoiceModeCheckBox.CheckedChanged += new System.EventHandler(this.ModeCheckBox_CheckedChanged);
            // 
            // bottomLogoIndexLabel
            // 
            this.bottomLogoIndexLabel.AutoSize = true;
            this.bottomLogoIndexLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bottomLogoIndexLabel.Location = new System.Drawing.Point(202, 49);
            this.bottomLogoIndexLabel.Name = "bottomLogoIndexLabel";
            this.bottomLogoIndexLabel.Size = new System.Drawing.Size(100, 13);
            this.bottomLogoIndexLabel.TabIndex = 4;
            this.bottomLogoIndexLabel.Text = "dolné grafické logo:";
            // 
            // upperLogoIndexLabel
            // 
            this.upperLogoIndexLabel.AutoSize = true;
            this.upperLogoIndexLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.upperLogoIndexLabel.Location = new System.Drawing.Point(201, 23);
            this.upperLogoIndexLabel.Name = "upperLogoIndexLabel";
            this.upperLogoIndexLabel.Size = new System.Drawing.Size(101, 13);
            this.upperLogoIndexLabel.TabIndex = 2;
            this.upperLogoIndexLabel.Text = "horné grafické logo:";
            // 
            // trailerBitmapNumericUpDown
            // 
            this.trailerBitmapNumericUpDown.Location = new System.Drawing.Point(308, 45);
            this.trailerBitmapNumericUpDown.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.trailerBitmapNumericUpDown.Name = "trailerBitmapNumericUpDown";
            this.trailerBitmapNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.trailerBitmapNumericUpDown.TabIndex = 5;
            this.trailerBitmapNumericUpDown.ValueChanged += new System.EventHandler(this.BitmapNumericUpDown_ValueChanged);
            // 
            // headerBitmapNumericUpDown
            // 
            this.headerBitmapNumericUpDown.Location = new System.Drawing.Point(308, 19);
            this.headerBitmapNumericUpDown.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.headerBitmapNumericUpDown.Name = "headerBitmapNumericUpDown";
            this.headerBitmapNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.headerBitmapNumericUpDown.TabIndex = 3;
            this.headerBitmapNumericUpDown.ValueChanged += new System.EventHandler(this.BitmapNumericUpDown_ValueChanged);
            // 
            // trainingModeCheckBox
            // 
            this.trainingModeCheckBox.AutoSize = true;
            this.trainingModeCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.trainingModeCheckBox.Location = new System.Drawing.Point(10, 22);
            this.trainingModeCheckBox.Name = "trainingModeCheckBox";
            this.trainingModeCheckBox.Size = new System.Drawing.Size(102, 17);
            this.trainingModeCheckBox.TabIndex = 0;
            this.trainingModeCheckBox.Text = "tréningový režim";
            this.trainingModeCheckBox.UseVisualStyleBackColor = true;
            this.trainingModeCheckBox.CheckedChanged += new System.EventHandler(this.ModeCheckBox_CheckedChanged);
            // 
            // refundItemButton
            // 
            this.refundItemButton.Enabled = false;
            this.refundItemButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.refundItemButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.refundItemButton.Location = new System.Drawing.Point(270, 343);
            this.refundItemButton.Name = "refundItemButton";
            this.refundItemButton.Size = new System.Drawing.Size(101, 40);
            this.refundItemButton.TabIndex = 23;
            this.refundItemButton.Text = "Vrátenie";
            this.refundItemButton.UseVisualStyleBackColor = true;
            this.refundItemButton.Click += new System.EventHandler(this.SellItem_Click);
            // 
            // taxLevelIndexLabel
            // 
            this.taxLevelIndexLabel.AutoSize = true;
            this.taxLevelIndexLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.taxLevelIndexLabel.Location = new System.Drawing.Point(6, 224);
            this.taxLevelIndexLabel.Name = "taxLevelIndexLabel";
            this.taxLevelIndexLabel.Size = new System.Drawing.Size(83, 13);
            this.taxLevelIndexLabel.TabIndex = 19;
            this.taxLevelIndexLabel.Text = "daňová hladina:";
            // 
            // taxComboBox
            // 
            this.taxComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.taxComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.taxComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.taxComboBox.FormattingEnabled = true;
            this.taxComboBox.Location = new System.Drawing.Point(9, 240);
            this.taxComboBox.Name = "taxComboBox";
            this.taxComboBox.Size = new System.Drawing.Size(142, 32);
            this.taxComboBox.TabIndex = 20;
            this.taxComboBox.SelectedIndexChanged += new System.EventHandler(this.TaxComboBox_Changed);
            this.taxComboBox.EnabledChanged += new System.EventHandler(this.TaxComboBox_Changed);
            // 
            // totalPriceLabel
            // 
            this.totalPriceLabel.AutoSize = true;
            this.totalPriceLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.totalPriceLabel.Location = new System.Drawing.Point(223, 123);
            this.totalPriceLabel.Name = "totalPriceLabel";
            this.totalPriceLabel.Size = new System.Drawing.Size(75, 13);
            this.totalPriceLabel.TabIndex = 14;
            this.totalPriceLabel.Text = "celková cena:";
            // 
            // unitPriceLabel
            // 
            this.unitPriceLabel.AutoSize = true;
            this.unitPriceLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.unitPriceLabel.Location = new System.Drawing.Point(116, 122);
            this.unitPriceLabel.Name = "unitPriceLabel";
            this.unitPriceLabel.Size = new System.Drawing.Size(90, 13);
            this.unitPriceLabel.TabIndex = 12;
            this.unitPriceLabel.Text = "jednotková cena:";
            // 
            // saleUnitLabel
            // 
            this.saleUnitLabel.AutoSize = true;
            this.saleUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.saleUnitLabel.Location = new System.Drawing.Point(65, 122);
            this.saleUnitLabel.Name = "saleUnitLabel";
            this.saleUnitLabel.Size = new System.Drawing.Size(51, 13);
            this.saleUnitLabel.TabIndex = 10;
            this.saleUnitLabel.Text = "jednotka:";
            // 
            // saleItemButton
            // 
            this.saleItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saleItemButton.Enabled = false;
            this.saleItemButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.saleItemButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.saleItemButton.Location = new System.Drawing.Point(9, 283);
            this.saleItemButton.Name = "saleItemButton";
            this.saleItemButton.Size = new System.Drawing.Size(362, 40);
            this.saleItemButton.TabIndex = 24;
            this.saleItemButton.Text = "Predaj";
            this.saleItemButton.UseVisualStyleBackColor = true;
            this.saleItemButton.Click += new System.EventHandler(this.SellItem_Click);
            // 
            // priceTextBox
            // 
            this.priceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.priceTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.priceTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.priceTextBox.Location = new System.Drawing.Point(226, 141);
            this.priceTextBox.MaxLength = 20;
            this.priceTextBox.Name = "priceTextBox";
            this.priceTextBox.Size = new System.Drawing.Size(146, 29);
            this.priceTextBox.TabIndex = 15;
            this.priceTextBox.Text = "0,49";
            this.priceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.priceTextBox.TextChanged += new System.EventHandler(this.PriceOrReferenceTextBox_TextChanged);
            // 
            // unitPriceTextBox
            // 
            this.unitPriceTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.unitPriceTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.unitPriceTextBox.Location = new System.Drawing.Point(119, 141);
            this.unitPriceTextBox.MaxLength = 20;
            this.unitPriceTextBox.Name = "unitPriceTextBox";
            this.unitPriceTextBox.Size = new System.Drawing.Size(101, 29);
            this.unitPriceTextBox.TabIndex = 13;
            this.unitPriceTextBox.Text = "0,49";
            this.unitPriceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.unitPriceTextBox.TextChanged += new System.EventHandler(this.UnitPriceTextBox_TextChanged);
            // 
            // unitNameTextBox
            // 
            this.unitNameTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.unitNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.unitNameTextBox.Location = new System.Drawing.Point(68, 141);
            this.unitNameTextBox.MaxLength = 3;
            this.unitNameTextBox.Name = "unitNameTextBox";
            this.unitNameTextBox.Size = new System.Drawing.Size(45, 29);
            this.unitNameTextBox.TabIndex = 11;
            this.unitNameTextBox.TextChanged += new System.EventHandler(this.UnitNameTextBox_TextChanged);
            // 
            // quantityLabel
            // 
            this.quantityLabel.AutoSize = true;
            this.quantityLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.quantityLabel.Location = new System.Drawing.Point(7, 122);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(55, 13);
            this.quantityLabel.TabIndex = 8;
            this.quantityLabel.Text = "množstvo:";
            // 
            // quantityTextBox
            // 
            this.quantityTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.quantityTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.quantityTextBox.Location = new System.Drawing.Point(10, 141);
            this.quantityTextBox.MaxLength = 10;
            this.quantityTextBox.Name = "quantityTextBox";
            this.quantityTextBox.Size = new System.Drawing.Size(52, 29);
            this.quantityTextBox.TabIndex = 9;
            this.quantityTextBox.Text = "1";
            this.quantityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.quantityTextBox.TextChanged += new System.EventHandler(this.QuantityTextBox_TextChanged);
            // 
            // itemNameLabel
            // 
            this.itemNameLabel.AutoSize = true;
            this.itemNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.itemNameLabel.Location = new System.Drawing.Point(7, 62);
            this.itemNameLabel.Name = "itemNameLabel";
            this.itemNameLabel.Size = new System.Drawing.Size(78, 13);
            this.itemNameLabel.TabIndex = 6;
            this.itemNameLabel.Text = "názov položky:";
            // 
            // itemNameTextBox
            // 
            this.itemNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemNameTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.itemNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
            this.itemNameTextBox.Location = new System.Drawing.Point(10, 78);
            this.itemNameTextBox.MaxLength = 80;
            this.itemNameTextBox.Name = "itemNameTextBox";
            this.itemNameTextBox.Size = new System.Drawing.Size(362, 38);
            this.itemNameTextBox.TabIndex = 7;
            this.itemNameTextBox.Text = "Chlieb";
            this.itemNameTextBox.TextChanged += new System.EventHandler(this.ItemNameTextBox_TextChanged);
            // 
            // ethernetConnection
            // 
            this.ethernetConnection.AutoSize = true;
            this.ethernetConnection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ethernetConnection.Location = new System.Drawing.Point(192, 19);
            this.ethernetConnection.Name = "ethernetConnection";
            this.ethernetConnection.Size = new System.Drawing.Size(65, 17);
            this.ethernetConnection.TabIndex = 2;
            this.ethernetConnection.TabStop = true;
            this.ethernetConnection.Text = "Ethernet";
            this.ethernetConnection.UseVisualStyleBackColor = true;
            this.ethernetConnection.CheckedChanged += new System.EventHandler(this.ConnectionTypeChanged);
            // 
            // rs232Connection
            // 
            this.rs232Connection.AutoSize = true;
            this.rs232Connection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rs232Connection.Location = new System.Drawing.Point(91, 19);
            this.rs232Connection.Name = "rs232Connection";
            this.rs232Connection.Size = new System.Drawing.Size(61, 17);
            this.rs232Connection.TabIndex = 1;
            this.rs232Connection.TabStop = true;
            this.rs232Connection.Text = "RS-232";
            this.rs232Connection.UseVisualStyleBackColor = true;
            this.rs232Connection.CheckedChanged += new System.EventHandler(this.ConnectionTypeChanged);
            // 
            // usbConnection
            // 
            this.usbConnection.AutoSize = true;
            this.usbConnection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.usbConnection.Location = new System.Drawing.Point(6, 19);
            this.usbConnection.Name = "usbConnection";
            this.usbConnection.Size = new System.Drawing.Size(47, 17);
            this.usbConnection.TabIndex = 0;
            this.usbConnection.TabStop = true;
            this.usbConnection.Text = "USB";
            this.usbConnection.UseVisualStyleBackColor = true;
            this.usbConnection.CheckedChanged += new System.EventHandler(this.ConnectionTypeChanged);
            // 
            // ethernetHostLabel
            // 
            this.ethernetHostLabel.AutoSize = true;
            this.ethernetHostLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ethernetHostLabel.Location = new System.Drawing.Point(6, 44);
            this.ethernetHostLabel.Name = "ethernetHostLabel";
            this.ethernetHostLabel.Size = new System.Drawing.Size(94, 13);
            this.ethernetHostLabel.TabIndex = 9;
            this.ethernetHostLabel.Text = "Adresa zariadenia:";
            // 
            // ethernetHostEdit
            // 
            this.ethernetHostEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ethernetHostEdit.Location = new System.Drawing.Point(6, 61);
            this.ethernetHostEdit.Name = "ethernetHostEdit";
            this.ethernetHostEdit.Size = new System.Drawing.Size(374, 20);
            this.ethernetHostEdit.TabIndex = 10;
            this.ethernetHostEdit.TextChanged += new System.EventHandler(this.EthernetHostEdit_TextChanged);
            // 
            // connectionGroupBox
            // 
            this.connectionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionGroupBox.Controls.Add(this.connectionButton);
            this.connectionGroupBox.Controls.Add(this.ethernetConnection);
            this.connectionGroupBox.Controls.Add(this.rs232Connection);
            this.connectionGroupBox.Controls.Add(this.usbConnection);
            this.connectionGroupBox.Controls.Add(this.serialLinkLabel);
            this.connectionGroupBox.Controls.Add(this.linkAdrNumericUpDown);
            this.connectionGroupBox.Controls.Add(this.serialSpeedLabel);
            this.connectionGroupBox.Controls.Add(this.rateComboBox);
            this.connectionGroupBox.Controls.Add(this.serialPortLabel);
            this.connectionGroupBox.Controls.Add(this.commComboBox);
            this.connectionGroupBox.Controls.Add(this.ethernetHostLabel);
            this.connectionGroupBox.Controls.Add(this.ethernetHostEdit);
            this.connectionGroupBox.Location = new System.Drawing.Point(10, 27);
            this.connectionGroupBox.Name = "connectionGroupBox";
            this.connectionGroupBox.Size = new System.Drawing.Size(386, 87);
            this.connectionGroupBox.TabIndex = 1;
            this.connectionGroupBox.TabStop = false;
            // 
            // connectionButton
            // 
            this.connectionButton.Location = new System.Drawing.Point(305, 13);
            this.connectionButton.Name = "connectionButton";
            this.connectionButton.Size = new System.Drawing.Size(75, 23);
            this.connectionButton.TabIndex = 11;
            this.connectionButton.Text = "Pripojiť";
            this.connectionButton.UseVisualStyleBackColor = true;
            this.connectionButton.Click += new System.EventHandler(this.ConnectionButton_Click);
            // 
            // serialLinkLabel
            // 
            this.serialLinkLabel.AutoSize = true;
            this.serialLinkLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.serialLinkLabel.Location = new System.Drawing.Point(301, 43);
            this.serialLinkLabel.Name = "serialLinkLabel";
            this.serialLinkLabel.Size = new System.Drawing.Size(54, 13);
            this.serialLinkLabel.TabIndex = 7;
            this.serialLinkLabel.Text = "Link. adr.:";
            // 
            // linkAdrNumericUpDown
            // 
            this.linkAdrNumericUpDown.BackColor = System.Drawing.SystemColors.Window;
            this.linkAdrNumericUpDown.Location = new System.Drawing.Point(304, 62);
            this.linkAdrNumericUpDown.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.linkAdrNumericUpDown.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.linkAdrNumericUpDown.Name = "linkAdrNumericUpDown";
            this.linkAdrNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.linkAdrNumericUpDown.TabIndex = 8;
            this.linkAdrNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // serialSpeedLabel
            // 
            this.serialSpeedLabel.AutoSize = true;
            this.serialSpeedLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.serialSpeedLabel.Location = new System.Drawing.Point(233, 43);
            this.serialSpeedLabel.Name = "serialSpeedLabel";
            this.serialSpeedLabel.Size = new System.Drawing.Size(52, 13);
            this.serialSpeedLabel.TabIndex = 5;
            this.serialSpeedLabel.Text = "Rýchlosť:";
            // 
            // rateComboBox
            // 
            this.rateComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.rateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rateComboBox.FormattingEnabled = true;
            this.rateComboBox.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.rateComboBox.Location = new System.Drawing.Point(236, 61);
            this.rateComboBox.Name = "rateComboBox";
            this.rateComboBox.Size = new System.Drawing.Size(62, 21);
            this.rateComboBox.TabIndex = 6;
            // 
            // serialPortLabel
            // 
            this.serialPortLabel.AutoSize = true;
            this.serialPortLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.serialPortLabel.Location = new System.Drawing.Point(3, 43);
            this.serialPortLabel.Name = "serialPortLabel";
            this.serialPortLabel.Size = new System.Drawing.Size(95, 13);
            this.serialPortLabel.TabIndex = 3;
            this.serialPortLabel.Text = "Komunikačný port:";
            // 
            // commComboBox
            // 
            this.commComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.commComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.commComboBox.FormattingEnabled = true;
            this.commComboBox.Location = new System.Drawing.Point(6, 60);
            this.commComboBox.Name = "commComboBox";
            this.commComboBox.Size = new System.Drawing.Size(224, 21);
            this.commComboBox.TabIndex = 4;
            this.commComboBox.SelectedIndexChanged += new System.EventHandler(this.CommComboBox_SelectedIndexChanged);
            // 
            // paymentButton
            // 
            this.paymentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentButton.Enabled = false;
            this.paymentButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.paymentButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.paymentButton.Location = new System.Drawing.Point(250, 29);
            this.paymentButton.Name = "paymentButton";
            this.paymentButton.Size = new System.Drawing.Size(122, 84);
            this.paymentButton.TabIndex = 7;
            this.paymentButton.Text = "Platba";
            this.paymentButton.UseVisualStyleBackColor = true;
            this.paymentButton.Click += new System.EventHandler(this.PaymentButton_Click);
            // 
            // payDescriptionTypeLabel
            // 
            this.payDescriptionTypeLabel.AutoSize = true;
            this.payDescriptionTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.payDescriptionTypeLabel.Location = new System.Drawing.Point(7, 13);
            this.payDescriptionTypeLabel.Name = "payDescriptionTypeLabel";
            this.payDescriptionTypeLabel.Size = new System.Drawing.Size(194, 13);
            this.payDescriptionTypeLabel.TabIndex = 0;
            this.payDescriptionTypeLabel.Text = "popis/typ platby (prepisane on connect)";
            // 
            // rcpVoidDescLabel
            // 
            this.rcpVoidDescLabel.AutoSize = true;
            this.rcpVoidDescLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rcpVoidDescLabel.Location = new System.Drawing.Point(6, 123);
            this.rcpVoidDescLabel.Name = "rcpVoidDescLabel";
            this.rcpVoidDescLabel.Size = new System.Drawing.Size(138, 13);
            this.rcpVoidDescLabel.TabIndex = 9;
            this.rcpVoidDescLabel.Text = "reason of receipt annulation";
            // 
            // rcpVoidDescTextBox
            // 
            this.rcpVoidDescTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rcpVoidDescTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.rcpVoidDescTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.rcpVoidDescTextBox.Location = new System.Drawing.Point(10, 139);
            this.rcpVoidDescTextBox.Name = "rcpVoidDescTextBox";
            this.rcpVoidDescTextBox.Size = new System.Drawing.Size(234, 29);
            this.rcpVoidDescTextBox.TabIndex = 8;
            this.rcpVoidDescTextBox.Text = "Client has no money";
            this.rcpVoidDescTextBox.TextChanged += new System.EventHandler(this.RcpVoidDescTextBox_TextChanged);
            // 
            // recVoidButton
            // 
            this.recVoidButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.recVoidButton.Enabled = false;
            this.recVoidButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.recVoidButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.recVoidButton.Location = new System.Drawing.Point(250, 139);
            this.recVoidButton.Name = "recVoidButton";
            this.recVoidButton.Size = new System.Drawing.Size(122, 29);
            this.recVoidButton.TabIndex = 6;
            this.recVoidButton.Text = "Zrušenie";
            this.recVoidButton.UseVisualStyleBackColor = true;
            this.recVoidButton.Click += new System.EventHandler(this.VoidReceipt_Click);
            // 
            // payDescTextBox
            // 
            this.payDescTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.payDescTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.payDescTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.payDescTextBox.Location = new System.Drawing.Point(10, 29);
            this.payDescTextBox.Name = "payDescTextBox";
            this.payDescTextBox.Size = new System.Drawing.Size(234, 29);
            this.payDescTextBox.TabIndex = 1;
            this.payDescTextBox.Text = "Hotovosť";
            this.payDescTextBox.TextChanged += new System.EventHandler(this.PayDescTextBox_TextChanged);
            // 
            // paymentValueLabel
            // 
            this.paymentValueLabel.AutoSize = true;
            this.paymentValueLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.paymentValueLabel.Location = new System.Drawing.Point(119, 68);
            this.paymentValueLabel.Name = "paymentValueLabel";
            this.paymentValueLabel.Size = new System.Drawing.Size(80, 13);
            this.paymentValueLabel.TabIndex = 4;
            this.paymentValueLabel.Text = "hodnota platby:";
            // 
            // paymentTextBox
            // 
            this.paymentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.paymentTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.paymentTextBox.Location = new System.Drawing.Point(118, 84);
            this.paymentTextBox.Name = "paymentTextBox";
            this.paymentTextBox.Size = new System.Drawing.Size(126, 29);
            this.paymentTextBox.TabIndex = 5;
            this.paymentTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.paymentTextBox.TextChanged += new System.EventHandler(this.PaymentTextBox_TextChanged);
            // 
            // saleTotalValueLabel
            // 
            this.saleTotalValueLabel.AutoSize = true;
            this.saleTotalValueLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.saleTotalValueLabel.Location = new System.Drawing.Point(7, 67);
            this.saleTotalValueLabel.Name = "saleTotalValueLabel";
            this.saleTotalValueLabel.Size = new System.Drawing.Size(88, 13);
            this.saleTotalValueLabel.TabIndex = 2;
            this.saleTotalValueLabel.Text = "hodnota nákupu:";
            // 
            // totalTextBox
            // 
            this.totalTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.totalTextBox.Enabled = false;
            this.totalTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.totalTextBox.Location = new System.Drawing.Point(10, 84);
            this.totalTextBox.Name = "totalTextBox";
            this.totalTextBox.Size = new System.Drawing.Size(102, 29);
            this.totalTextBox.TabIndex = 3;
            this.totalTextBox.Text = "0,00";
            this.totalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.totalTextBox.TextChanged += new System.EventHandler(this.TotalTextBox_TextChanged);
            // 
            // payTypeComboBox
            // 
            this.payTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.payTypeComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.payTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.payTypeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.payTypeComboBox.FormattingEnabled = true;
            this.payTypeComboBox.Items.AddRange(new object[] {
            "no change in price",
            "perc. discount",
            "value discount",
            "perc. surcharge",
            "value surcharge"});
            this.payTypeComboBox.Location = new System.Drawing.Point(10, 33);
            this.payTypeComboBox.Name = "payTypeComboBox";
            this.payTypeComboBox.Size = new System.Drawing.Size(234, 32);
            this.payTypeComboBox.TabIndex = 22;
            this.payTypeComboBox.Visible = false;
            this.payTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.PayTypeComboBox_SelectedIndexChanged);
            // 
            // paymentGroupBox
            // 
            this.paymentGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentGroupBox.Controls.Add(this.payDescriptionTypeLabel);
            this.paymentGroupBox.Controls.Add(this.rcpVoidDescLabel);
            this.paymentGroupBox.Controls.Add(this.rcpVoidDescTextBox);
            this.paymentGroupBox.Controls.Add(this.recVoidButton);
            this.paymentGroupBox.Controls.Add(this.payDescTextBox);
            this.paymentGroupBox.Controls.Add(this.paymentValueLabel);
            this.paymentGroupBox.Controls.Add(this.paymentTextBox);
            this.paymentGroupBox.Controls.Add(this.saleTotalValueLabel);
            this.paymentGroupBox.Controls.Add(this.totalTextBox);
            this.paymentGroupBox.Controls.Add(this.paymentButton);
            this.paymentGroupBox.Controls.Add(this.payTypeComboBox);
            this.paymentGroupBox.Location = new System.Drawing.Point(10, 510);
            this.paymentGroupBox.Name = "paymentGroupBox";
            this.paymentGroupBox.Size = new System.Drawing.Size(386, 174);
            this.paymentGroupBox.TabIndex = 3;
            this.paymentGroupBox.TabStop = false;
            // 
            // resetPrinterToolStripMenuItem
            // 
            this.resetPrinterToolStripMenuItem.Enabled = false;
            this.resetPrinterToolStripMenuItem.Name = "resetPrinterToolStripMenuItem";
            this.resetPrinterToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.resetPrinterToolStripMenuItem.Text = "Reset FP";
            this.resetPrinterToolStripMenuItem.Click += new System.EventHandler(this.ResetPrinterToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(174, 6);
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox.Location = new System.Drawing.Point(387, 698);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(16, 16);
            this.pictureBox.TabIndex = 33;
            this.pictureBox.TabStop = false;
            // 
            // toolStripStatusLabelFPState
            // 
            this.toolStripStatusLabelFPState.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabelFPState.Name = "toolStripStatusLabelFPState";
            this.toolStripStatusLabelFPState.Size = new System.Drawing.Size(70, 17);
            this.toolStripStatusLabelFPState.Text = "nepripojený";
            // 
            // toolStripStatusLabelSerNum
            // 
            this.toolStripStatusLabelSerNum.Name = "toolStripStatusLabelSerNum";
            this.toolStripStatusLabelSerNum.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabelProductDesc
            // 
            this.toolStripStatusLabelProductDesc.Name = "toolStripStatusLabelProductDesc";
            this.toolStripStatusLabelProductDesc.Size = new System.Drawing.Size(68, 17);
            this.toolStripStatusLabelProductDesc.Text = "Printer type";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelProductDesc,
            this.toolStripStatusLabelSerNum,
            this.toolStripStatusLabelFPState});
            this.statusStrip1.Location = new System.Drawing.Point(0, 693);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(405, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // printXreportToolStripMenuItem
            // 
            this.printXreportToolStripMenuItem.Enabled = false;
            this.printXreportToolStripMenuItem.Name = "printXreportToolStripMenuItem";
            this.printXreportToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printXreportToolStripMenuItem.Text = "Vytlačiť X uzávierku";
            this.printXreportToolStripMenuItem.Click += new System.EventHandler(this.PrintReport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(174, 6);
            // 
            // cashOutToolStripMenuItem
            // 
            this.cashOutToolStripMenuItem.Enabled = false;
            this.cashOutToolStripMenuItem.Name = "cashOutToolStripMenuItem";
            this.cashOutToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.cashOutToolStripMenuItem.Text = "Cash Out";
            this.cashOutToolStripMenuItem.Click += new System.EventHandler(this.CashInOutToolStripMenuItem_Click);
            // 
            // cashInToolStripMenuItem
            // 
            this.cashInToolStripMenuItem.Enabled = false;
            this.cashInToolStripMenuItem.Name = "cashInToolStripMenuItem";
            this.cashInToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.cashInToolStripMenuItem.Text = "Cash In";
            this.cashInToolStripMenuItem.Click += new System.EventHandler(this.CashInOutToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(174, 6);
            // 
            // printRecTotalToolStripMenuItem
            // 
            this.printRecTotalToolStripMenuItem.Enabled = false;
            this.printRecTotalToolStripMenuItem.Name = "printRecTotalToolStripMenuItem";
            this.printRecTotalToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printRecTotalToolStripMenuItem.Text = "Platba";
            this.printRecTotalToolStripMenuItem.Click += new System.EventHandler(this.PaymentButton_Click);
            // 
            // printRecItemRefundToolStripMenuItem
            // 
            this.printRecItemRefundToolStripMenuItem.Enabled = false;
            this.printRecItemRefundToolStripMenuItem.Name = "printRecItemRefundToolStripMenuItem";
            this.printRecItemRefundToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printRecItemRefundToolStripMenuItem.Text = "Vrátiť";
            this.printRecItemRefundToolStripMenuItem.Click += new System.EventHandler(this.SellItem_Click);
            // 
            // printRecItemToolStripMenuItem
            // 
            this.printRecItemToolStripMenuItem.Enabled = false;
            this.printRecItemToolStripMenuItem.Name = "printRecItemToolStripMenuItem";
            this.printRecItemToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printRecItemToolStripMenuItem.Text = "Predať";
            this.printRecItemToolStripMenuItem.Click += new System.EventHandler(this.SellItem_Click);
            // 
            // printZreportToolStripMenuItem
            // 
            this.printZreportToolStripMenuItem.Enabled = false;
            this.printZreportToolStripMenuItem.Name = "printZreportToolStripMenuItem";
            this.printZreportToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printZreportToolStripMenuItem.Text = "Vytlačiť Z uzávierku";
            this.printZreportToolStripMenuItem.Click += new System.EventHandler(this.PrintReport_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(174, 6);
            // 
            // printRecVoidToolStripMenuItem
            // 
            this.printRecVoidToolStripMenuItem.Enabled = false;
            this.printRecVoidToolStripMenuItem.Name = "printRecVoidToolStripMenuItem";
            this.printRecVoidToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printRecVoidToolStripMenuItem.Text = "Zrušiť účtenku";
            this.printRecVoidToolStripMenuItem.Click += new System.EventHandler(this.VoidReceipt_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Enabled = false;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.disconnectToolStripMenuItem.Text = "Odpojiť";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.DisconnectToolStripMenuItem_Click);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.connectToolStripMenuItem.Text = "Pripojiť";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.ConnectToolStripMenuItem_Click);
            // 
            // commandsToolStripMenuItem
            // 
            this.commandsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripSeparator1,
            this.printRecVoidToolStripMenuItem,
            this.printDuplicateToolStripMenuItem,
            this.toolStripSeparator4,
            this.printRecItemToolStripMenuItem,
            this.printRecItemRefundToolStripMenuItem,
            this.printRecTotalToolStripMenuItem,
            this.toolStripSeparator2,
            this.cashInToolStripMenuItem,
            this.cashOutToolStripMenuItem,
            this.toolStripSeparator5,
            this.printXreportToolStripMenuItem,
            this.printZreportToolStripMenuItem,
            this.toolStripSeparator3,
            this.resetPrinterToolStripMenuItem});
            this.commandsToolStripMenuItem.Name = "commandsToolStripMenuItem";
            this.commandsToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.commandsToolStripMenuItem.Text = "Príkazy";
            // 
            // printDuplicateToolStripMenuItem
            // 
            this.printDuplicateToolStripMenuItem.Enabled = false;
            this.printDuplicateToolStripMenuItem.Name = "printDuplicateToolStripMenuItem";
            this.printDuplicateToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.printDuplicateToolStripMenuItem.Text = "Print duplicate";
            this.printDuplicateToolStripMenuItem.Click += new System.EventHandler(this.PrintDuplicateToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commandsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(405, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // conImageList
            // 
            this.conImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("conImageList.ImageStream")));
            this.conImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.conImageList.Images.SetKeyName(0, "LedOff.ico");
            this.conImageList.Images.SetKeyName(1, "LedOn.ico");
            // 
            // MainDialogue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(405, 715);
            this.Controls.Add(this.itemGroupBox);
            this.Controls.Add(this.connectionGroupBox);
            this.Controls.Add(this.paymentGroupBox);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "MainDialogue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainDialogue_FormClosing);
            this.Load += new System.EventHandler(this.MainDialogue_Load);
            this.itemGroupBox.ResumeLayout(false);
            this.itemGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trailerBitmapNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerBitmapNumericUpDown)).EndInit();
            this.connectionGroupBox.ResumeLayout(false);
            this.connectionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkAdrNumericUpDown)).EndInit();
            this.paymentGroupBox.ResumeLayout(false);
            this.paymentGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
