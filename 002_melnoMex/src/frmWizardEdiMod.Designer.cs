namespace melnoMex
{
    partial class frmWizardEdiMod
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SkypButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.WizardTabControl = new System.Windows.Forms.TabControl();
            this.StartTabPage = new System.Windows.Forms.TabPage();
            this.TipoTabPage = new System.Windows.Forms.TabPage();
            this.CapannoneRadioButton = new System.Windows.Forms.RadioButton();
            this.CaseAssociateRadioButton = new System.Windows.Forms.RadioButton();
            this.VillaRadioButton = new System.Windows.Forms.RadioButton();
            this.MultipianoRadioButton = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.EdificioTabPage = new System.Windows.Forms.TabPage();
            this.MultipianoTabControl = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.ImpiantoCentralizzatoEdificioCheckBox = new System.Windows.Forms.CheckBox();
            this.DescrizioneEdificioTextBox = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.CategoriaEdificioComboBox = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.hSolaioEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.NomeEdificioTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.hMansardaEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.hInterratoEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.hPianoEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.ElevationEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.LyEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.LxEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.StrutturaEdificioComboBox = new System.Windows.Forms.ComboBox();
            this.MansardaEdificioCheckBox = new System.Windows.Forms.CheckBox();
            this.InterratoEdificioCheckBox = new System.Windows.Forms.CheckBox();
            this.nPianiEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.UnitaPTCheckBox = new System.Windows.Forms.CheckBox();
            this.nScaleEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.nAscensoriEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label29 = new System.Windows.Forms.Label();
            this.nCantinoleNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label59 = new System.Windows.Forms.Label();
            this.nBoxNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label58 = new System.Windows.Forms.Label();
            this.nNegoziNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.nUnitàEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.CondominioEdificioCheckBox = new System.Windows.Forms.CheckBox();
            this.CoperturaEdificioTabPage = new System.Windows.Forms.TabPage();
            this.TipoCoperturaEdificioComboBox = new System.Windows.Forms.ComboBox();
            this.CopInclinataEdificioGroupBox = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.CopLCornicioneEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.CopHGrondaEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.CopHColmoEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.CopPianaEdificioGroupBox = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.massettiYEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.massettiXEdificioUpDown = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.ReadyTabPage = new System.Windows.Forms.TabPage();
            this.VillaTabPage = new System.Windows.Forms.TabPage();
            this.VillaTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.hSolaioVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.hMansardaVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.hInterratoVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.hPianoVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label39 = new System.Windows.Forms.Label();
            this.ElevationVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label41 = new System.Windows.Forms.Label();
            this.LyVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label42 = new System.Windows.Forms.Label();
            this.LxVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.StrutturaVillaComboBox = new System.Windows.Forms.ComboBox();
            this.MansardaVillaCheckBox = new System.Windows.Forms.CheckBox();
            this.InterratoVillaCheckBox = new System.Windows.Forms.CheckBox();
            this.nPianiVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label46 = new System.Windows.Forms.Label();
            this.DescrizioneVillaTextBox = new System.Windows.Forms.TextBox();
            this.NomeVillaTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.CoperturaVillaTabPage = new System.Windows.Forms.TabPage();
            this.CopInclinataVillaGroupBox = new System.Windows.Forms.GroupBox();
            this.label63 = new System.Windows.Forms.Label();
            this.CopLCornicioneVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label64 = new System.Windows.Forms.Label();
            this.CopHGrondaVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label65 = new System.Windows.Forms.Label();
            this.CopHColmoVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.CopPianaVillaGroupBox = new System.Windows.Forms.GroupBox();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.massettiYVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.massettiXVillaUpDown = new System.Windows.Forms.NumericUpDown();
            this.label33 = new System.Windows.Forms.Label();
            this.TipoCoperturaVillaComboBox = new System.Windows.Forms.ComboBox();
            this.CaseAssociateTabPage = new System.Windows.Forms.TabPage();
            this.SchieraTabControl = new System.Windows.Forms.TabControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.label48 = new System.Windows.Forms.Label();
            this.nUnitàSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.hSolaioSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.hMansardaSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.hInterratoSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.hPianoSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label53 = new System.Windows.Forms.Label();
            this.ElevationSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label54 = new System.Windows.Forms.Label();
            this.LySchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label55 = new System.Windows.Forms.Label();
            this.LxSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.StrutturaSchieraComboBox = new System.Windows.Forms.ComboBox();
            this.MansardaSchieraCheckBox = new System.Windows.Forms.CheckBox();
            this.InterratoSchieraCheckBox = new System.Windows.Forms.CheckBox();
            this.nPianiSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label62 = new System.Windows.Forms.Label();
            this.DescrizioneSchieraTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.NomeSchieraTextBox = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.CoperturaSchieraTabPage = new System.Windows.Forms.TabPage();
            this.CopPianaSchieraGroupBox = new System.Windows.Forms.GroupBox();
            this.CopInclinataSchieraGroupBox = new System.Windows.Forms.GroupBox();
            this.label69 = new System.Windows.Forms.Label();
            this.CopLCornicioneSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label70 = new System.Windows.Forms.Label();
            this.CopHGrondaSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label71 = new System.Windows.Forms.Label();
            this.CopHColmoSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label72 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.massettiYSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.massettiXSchieraUpDown = new System.Windows.Forms.NumericUpDown();
            this.label47 = new System.Windows.Forms.Label();
            this.TipoCoperturaSchieraComboBox = new System.Windows.Forms.ComboBox();
            this.CapannoneTabPage = new System.Windows.Forms.TabPage();
            this.tabControl5 = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.label32 = new System.Windows.Forms.Label();
            this.ElevationCapannoneUpDown = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.LyCapannoneUpDown = new System.Windows.Forms.NumericUpDown();
            this.label35 = new System.Windows.Forms.Label();
            this.LxCapannoneUpDown = new System.Windows.Forms.NumericUpDown();
            this.label36 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.StrutturaCapannoneComboBox = new System.Windows.Forms.ComboBox();
            this.DescrizioneCapannoneTextBox = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.NomeCapannoneTextBox = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.WizardTabControl.SuspendLayout();
            this.TipoTabPage.SuspendLayout();
            this.EdificioTabPage.SuspendLayout();
            this.MultipianoTabControl.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hSolaioEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hMansardaEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hInterratoEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hPianoEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LyEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPianiEdificioUpDown)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nScaleEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nAscensoriEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nCantinoleNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nBoxNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nNegoziNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUnitàEdificioUpDown)).BeginInit();
            this.CoperturaEdificioTabPage.SuspendLayout();
            this.CopInclinataEdificioGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopLCornicioneEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHGrondaEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHColmoEdificioUpDown)).BeginInit();
            this.CopPianaEdificioGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.massettiYEdificioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiXEdificioUpDown)).BeginInit();
            this.VillaTabPage.SuspendLayout();
            this.VillaTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hSolaioVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hMansardaVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hInterratoVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hPianoVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LyVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPianiVillaUpDown)).BeginInit();
            this.CoperturaVillaTabPage.SuspendLayout();
            this.CopInclinataVillaGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopLCornicioneVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHGrondaVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHColmoVillaUpDown)).BeginInit();
            this.CopPianaVillaGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.massettiYVillaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiXVillaUpDown)).BeginInit();
            this.CaseAssociateTabPage.SuspendLayout();
            this.SchieraTabControl.SuspendLayout();
            this.tabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUnitàSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hSolaioSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hMansardaSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hInterratoSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hPianoSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LySchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPianiSchieraUpDown)).BeginInit();
            this.CoperturaSchieraTabPage.SuspendLayout();
            this.CopPianaSchieraGroupBox.SuspendLayout();
            this.CopInclinataSchieraGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopLCornicioneSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHGrondaSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHColmoSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiYSchieraUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiXSchieraUpDown)).BeginInit();
            this.CapannoneTabPage.SuspendLayout();
            this.tabControl5.SuspendLayout();
            this.tabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationCapannoneUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LyCapannoneUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxCapannoneUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SkypButton);
            this.panel1.Controls.Add(this.PreviousButton);
            this.panel1.Controls.Add(this.EndButton);
            this.panel1.Controls.Add(this.NextButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 501);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(557, 55);
            this.panel1.TabIndex = 0;
            // 
            // SkypButton
            // 
            this.SkypButton.Location = new System.Drawing.Point(5, 4);
            this.SkypButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SkypButton.Name = "SkypButton";
            this.SkypButton.Size = new System.Drawing.Size(95, 43);
            this.SkypButton.TabIndex = 3;
            this.SkypButton.Text = "Salta";
            this.SkypButton.UseVisualStyleBackColor = true;
            this.SkypButton.Click += new System.EventHandler(this.SkypButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Location = new System.Drawing.Point(147, 4);
            this.PreviousButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(93, 43);
            this.PreviousButton.TabIndex = 2;
            this.PreviousButton.Text = "< Indietro ";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Location = new System.Drawing.Point(461, 4);
            this.EndButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.EndButton.Name = "EndButton";
            this.EndButton.Size = new System.Drawing.Size(88, 43);
            this.EndButton.TabIndex = 1;
            this.EndButton.Text = "Fine";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(248, 4);
            this.NextButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(89, 43);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "Avanti >";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // panel3
            // 
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Controls.Add(this.WizardTabControl);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(557, 501);
            this.panel3.TabIndex = 2;
            // 
            // WizardTabControl
            // 
            this.WizardTabControl.Controls.Add(this.StartTabPage);
            this.WizardTabControl.Controls.Add(this.TipoTabPage);
            this.WizardTabControl.Controls.Add(this.EdificioTabPage);
            this.WizardTabControl.Controls.Add(this.ReadyTabPage);
            this.WizardTabControl.Controls.Add(this.VillaTabPage);
            this.WizardTabControl.Controls.Add(this.CaseAssociateTabPage);
            this.WizardTabControl.Controls.Add(this.CapannoneTabPage);
            this.WizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardTabControl.Location = new System.Drawing.Point(0, 0);
            this.WizardTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.WizardTabControl.Name = "WizardTabControl";
            this.WizardTabControl.Padding = new System.Drawing.Point(0, 0);
            this.WizardTabControl.SelectedIndex = 0;
            this.WizardTabControl.Size = new System.Drawing.Size(557, 501);
            this.WizardTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.WizardTabControl.TabIndex = 0;
            this.WizardTabControl.TabStop = false;
            // 
            // StartTabPage
            // 
            this.StartTabPage.BackgroundImage = global::melnoMex.Properties.Resources.crea_edificio2;
            this.StartTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.StartTabPage.Location = new System.Drawing.Point(4, 25);
            this.StartTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.StartTabPage.Name = "StartTabPage";
            this.StartTabPage.Size = new System.Drawing.Size(549, 472);
            this.StartTabPage.TabIndex = 0;
            this.StartTabPage.Text = "AVVIO";
            this.StartTabPage.UseVisualStyleBackColor = true;
            // 
            // TipoTabPage
            // 
            this.TipoTabPage.Controls.Add(this.CapannoneRadioButton);
            this.TipoTabPage.Controls.Add(this.CaseAssociateRadioButton);
            this.TipoTabPage.Controls.Add(this.VillaRadioButton);
            this.TipoTabPage.Controls.Add(this.MultipianoRadioButton);
            this.TipoTabPage.Controls.Add(this.label5);
            this.TipoTabPage.Location = new System.Drawing.Point(4, 25);
            this.TipoTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TipoTabPage.Name = "TipoTabPage";
            this.TipoTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TipoTabPage.Size = new System.Drawing.Size(549, 472);
            this.TipoTabPage.TabIndex = 8;
            this.TipoTabPage.Text = "TIPOLOGIA";
            this.TipoTabPage.UseVisualStyleBackColor = true;
            // 
            // CapannoneRadioButton
            // 
            this.CapannoneRadioButton.AutoSize = true;
            this.CapannoneRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CapannoneRadioButton.Location = new System.Drawing.Point(37, 278);
            this.CapannoneRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CapannoneRadioButton.Name = "CapannoneRadioButton";
            this.CapannoneRadioButton.Size = new System.Drawing.Size(136, 29);
            this.CapannoneRadioButton.TabIndex = 17;
            this.CapannoneRadioButton.Text = "Capannone";
            this.CapannoneRadioButton.UseVisualStyleBackColor = true;
            this.CapannoneRadioButton.CheckedChanged += new System.EventHandler(this.CapannoneRadioButton_CheckedChanged);
            // 
            // CaseAssociateRadioButton
            // 
            this.CaseAssociateRadioButton.AutoSize = true;
            this.CaseAssociateRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CaseAssociateRadioButton.Location = new System.Drawing.Point(37, 215);
            this.CaseAssociateRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CaseAssociateRadioButton.Name = "CaseAssociateRadioButton";
            this.CaseAssociateRadioButton.Size = new System.Drawing.Size(452, 29);
            this.CaseAssociateRadioButton.TabIndex = 16;
            this.CaseAssociateRadioButton.Text = "Case associate (Villa bifamiliare, case a schiera)";
            this.CaseAssociateRadioButton.UseVisualStyleBackColor = true;
            this.CaseAssociateRadioButton.CheckedChanged += new System.EventHandler(this.SchieraRadioButton_CheckedChanged);
            // 
            // VillaRadioButton
            // 
            this.VillaRadioButton.AutoSize = true;
            this.VillaRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VillaRadioButton.Location = new System.Drawing.Point(37, 153);
            this.VillaRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.VillaRadioButton.Name = "VillaRadioButton";
            this.VillaRadioButton.Size = new System.Drawing.Size(306, 29);
            this.VillaRadioButton.TabIndex = 14;
            this.VillaRadioButton.Text = "Casa singola (Villa unifamiliare)";
            this.VillaRadioButton.UseVisualStyleBackColor = true;
            this.VillaRadioButton.CheckedChanged += new System.EventHandler(this.VillaRadioButton_CheckedChanged);
            // 
            // MultipianoRadioButton
            // 
            this.MultipianoRadioButton.AutoSize = true;
            this.MultipianoRadioButton.Checked = true;
            this.MultipianoRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MultipianoRadioButton.Location = new System.Drawing.Point(37, 78);
            this.MultipianoRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MultipianoRadioButton.Name = "MultipianoRadioButton";
            this.MultipianoRadioButton.Size = new System.Drawing.Size(188, 29);
            this.MultipianoRadioButton.TabIndex = 13;
            this.MultipianoRadioButton.TabStop = true;
            this.MultipianoRadioButton.Text = "Edificio multipiano";
            this.MultipianoRadioButton.UseVisualStyleBackColor = true;
            this.MultipianoRadioButton.CheckedChanged += new System.EventHandler(this.MultipianoRadioButton_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(33, 25);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(333, 20);
            this.label5.TabIndex = 12;
            this.label5.Text = "CHE TIPOLOGIA DI FABBRICATO E'?";
            // 
            // EdificioTabPage
            // 
            this.EdificioTabPage.Controls.Add(this.MultipianoTabControl);
            this.EdificioTabPage.Location = new System.Drawing.Point(4, 25);
            this.EdificioTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.EdificioTabPage.Name = "EdificioTabPage";
            this.EdificioTabPage.Size = new System.Drawing.Size(549, 472);
            this.EdificioTabPage.TabIndex = 3;
            this.EdificioTabPage.Text = "MULTIPIANO";
            this.EdificioTabPage.UseVisualStyleBackColor = true;
            // 
            // MultipianoTabControl
            // 
            this.MultipianoTabControl.Controls.Add(this.tabPage3);
            this.MultipianoTabControl.Controls.Add(this.tabPage4);
            this.MultipianoTabControl.Controls.Add(this.CoperturaEdificioTabPage);
            this.MultipianoTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MultipianoTabControl.Location = new System.Drawing.Point(0, 0);
            this.MultipianoTabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MultipianoTabControl.Name = "MultipianoTabControl";
            this.MultipianoTabControl.SelectedIndex = 0;
            this.MultipianoTabControl.Size = new System.Drawing.Size(549, 472);
            this.MultipianoTabControl.TabIndex = 53;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.ImpiantoCentralizzatoEdificioCheckBox);
            this.tabPage3.Controls.Add(this.DescrizioneEdificioTextBox);
            this.tabPage3.Controls.Add(this.label45);
            this.tabPage3.Controls.Add(this.CategoriaEdificioComboBox);
            this.tabPage3.Controls.Add(this.label40);
            this.tabPage3.Controls.Add(this.hSolaioEdificioUpDown);
            this.tabPage3.Controls.Add(this.label19);
            this.tabPage3.Controls.Add(this.label18);
            this.tabPage3.Controls.Add(this.label17);
            this.tabPage3.Controls.Add(this.NomeEdificioTextBox);
            this.tabPage3.Controls.Add(this.label16);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Controls.Add(this.hMansardaEdificioUpDown);
            this.tabPage3.Controls.Add(this.hInterratoEdificioUpDown);
            this.tabPage3.Controls.Add(this.hPianoEdificioUpDown);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Controls.Add(this.ElevationEdificioUpDown);
            this.tabPage3.Controls.Add(this.label13);
            this.tabPage3.Controls.Add(this.LyEdificioUpDown);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.LxEdificioUpDown);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.label12);
            this.tabPage3.Controls.Add(this.StrutturaEdificioComboBox);
            this.tabPage3.Controls.Add(this.MansardaEdificioCheckBox);
            this.tabPage3.Controls.Add(this.InterratoEdificioCheckBox);
            this.tabPage3.Controls.Add(this.nPianiEdificioUpDown);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage3.Size = new System.Drawing.Size(541, 443);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Generale";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // ImpiantoCentralizzatoEdificioCheckBox
            // 
            this.ImpiantoCentralizzatoEdificioCheckBox.AutoSize = true;
            this.ImpiantoCentralizzatoEdificioCheckBox.Location = new System.Drawing.Point(19, 393);
            this.ImpiantoCentralizzatoEdificioCheckBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ImpiantoCentralizzatoEdificioCheckBox.Name = "ImpiantoCentralizzatoEdificioCheckBox";
            this.ImpiantoCentralizzatoEdificioCheckBox.Size = new System.Drawing.Size(167, 21);
            this.ImpiantoCentralizzatoEdificioCheckBox.TabIndex = 80;
            this.ImpiantoCentralizzatoEdificioCheckBox.Text = "Impianto centralizzato";
            this.ImpiantoCentralizzatoEdificioCheckBox.UseVisualStyleBackColor = true;
            // 
            // DescrizioneEdificioTextBox
            // 
            this.DescrizioneEdificioTextBox.Location = new System.Drawing.Point(148, 38);
            this.DescrizioneEdificioTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DescrizioneEdificioTextBox.Name = "DescrizioneEdificioTextBox";
            this.DescrizioneEdificioTextBox.Size = new System.Drawing.Size(377, 22);
            this.DescrizioneEdificioTextBox.TabIndex = 79;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(13, 2);
            this.label45.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(63, 20);
            this.label45.TabIndex = 78;
            this.label45.Text = "Nome:";
            // 
            // CategoriaEdificioComboBox
            // 
            this.CategoriaEdificioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoriaEdificioComboBox.FormattingEnabled = true;
            this.CategoriaEdificioComboBox.Items.AddRange(new object[] {
            "Villa monofamiliare",
            "Villa bifamiliare",
            "Villetta a schiera",
            "Palazzina",
            "Capannone"});
            this.CategoriaEdificioComboBox.Location = new System.Drawing.Point(193, 95);
            this.CategoriaEdificioComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CategoriaEdificioComboBox.Name = "CategoriaEdificioComboBox";
            this.CategoriaEdificioComboBox.Size = new System.Drawing.Size(149, 24);
            this.CategoriaEdificioComboBox.TabIndex = 77;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(189, 76);
            this.label40.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(73, 17);
            this.label40.TabIndex = 76;
            this.label40.Text = "Categoria:";
            // 
            // hSolaioEdificioUpDown
            // 
            this.hSolaioEdificioUpDown.Location = new System.Drawing.Point(404, 207);
            this.hSolaioEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hSolaioEdificioUpDown.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.hSolaioEdificioUpDown.Name = "hSolaioEdificioUpDown";
            this.hSolaioEdificioUpDown.Size = new System.Drawing.Size(73, 22);
            this.hSolaioEdificioUpDown.TabIndex = 75;
            this.hSolaioEdificioUpDown.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(400, 188);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(129, 17);
            this.label19.TabIndex = 74;
            this.label19.Text = "Altezza solaio [cm]:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(123, 215);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(50, 17);
            this.label18.TabIndex = 73;
            this.label18.Text = "h [cm]:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(123, 180);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(50, 17);
            this.label17.TabIndex = 72;
            this.label17.Text = "h [cm]:";
            // 
            // NomeEdificioTextBox
            // 
            this.NomeEdificioTextBox.Location = new System.Drawing.Point(89, 2);
            this.NomeEdificioTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NomeEdificioTextBox.Name = "NomeEdificioTextBox";
            this.NomeEdificioTextBox.Size = new System.Drawing.Size(165, 22);
            this.NomeEdificioTextBox.TabIndex = 71;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(13, 39);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(116, 20);
            this.label16.TabIndex = 70;
            this.label16.Text = "Descrizione:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(13, 250);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(284, 20);
            this.label10.TabIndex = 69;
            this.label10.Text = "LE DIMENSIONI DELL'EDIFICIO";
            // 
            // hMansardaEdificioUpDown
            // 
            this.hMansardaEdificioUpDown.Location = new System.Drawing.Point(181, 210);
            this.hMansardaEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hMansardaEdificioUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.hMansardaEdificioUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hMansardaEdificioUpDown.Name = "hMansardaEdificioUpDown";
            this.hMansardaEdificioUpDown.Size = new System.Drawing.Size(73, 22);
            this.hMansardaEdificioUpDown.TabIndex = 68;
            this.hMansardaEdificioUpDown.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // hInterratoEdificioUpDown
            // 
            this.hInterratoEdificioUpDown.Location = new System.Drawing.Point(181, 178);
            this.hInterratoEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hInterratoEdificioUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.hInterratoEdificioUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hInterratoEdificioUpDown.Name = "hInterratoEdificioUpDown";
            this.hInterratoEdificioUpDown.Size = new System.Drawing.Size(73, 22);
            this.hInterratoEdificioUpDown.TabIndex = 67;
            this.hInterratoEdificioUpDown.Value = new decimal(new int[] { 400, 0, 0, 0 });
            // 
            // hPianoEdificioUpDown
            // 
            this.hPianoEdificioUpDown.Location = new System.Drawing.Point(404, 158);
            this.hPianoEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hPianoEdificioUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.hPianoEdificioUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hPianoEdificioUpDown.Name = "hPianoEdificioUpDown";
            this.hPianoEdificioUpDown.Size = new System.Drawing.Size(73, 22);
            this.hPianoEdificioUpDown.TabIndex = 66;
            this.hPianoEdificioUpDown.Value = new decimal(new int[] { 270, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(400, 138);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 17);
            this.label2.TabIndex = 65;
            this.label2.Text = "Altezza [cm]:";
            // 
            // ElevationEdificioUpDown
            // 
            this.ElevationEdificioUpDown.DecimalPlaces = 2;
            this.ElevationEdificioUpDown.Enabled = false;
            this.ElevationEdificioUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ElevationEdificioUpDown.Location = new System.Drawing.Point(203, 346);
            this.ElevationEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ElevationEdificioUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.ElevationEdificioUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.ElevationEdificioUpDown.Name = "ElevationEdificioUpDown";
            this.ElevationEdificioUpDown.Size = new System.Drawing.Size(133, 22);
            this.ElevationEdificioUpDown.TabIndex = 64;
            this.ElevationEdificioUpDown.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(13, 350);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(140, 17);
            this.label13.TabIndex = 63;
            this.label13.Text = "Altezza totale [metri]:";
            // 
            // LyEdificioUpDown
            // 
            this.LyEdificioUpDown.DecimalPlaces = 2;
            this.LyEdificioUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LyEdificioUpDown.Location = new System.Drawing.Point(203, 314);
            this.LyEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LyEdificioUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LyEdificioUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LyEdificioUpDown.Name = "LyEdificioUpDown";
            this.LyEdificioUpDown.Size = new System.Drawing.Size(133, 22);
            this.LyEdificioUpDown.TabIndex = 62;
            this.LyEdificioUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 282);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(181, 17);
            this.label4.TabIndex = 61;
            this.label4.Text = "Dimensione lungo X [metri]:";
            // 
            // LxEdificioUpDown
            // 
            this.LxEdificioUpDown.DecimalPlaces = 2;
            this.LxEdificioUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LxEdificioUpDown.Location = new System.Drawing.Point(203, 281);
            this.LxEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LxEdificioUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LxEdificioUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LxEdificioUpDown.Name = "LxEdificioUpDown";
            this.LxEdificioUpDown.Size = new System.Drawing.Size(133, 22);
            this.LxEdificioUpDown.TabIndex = 60;
            this.LxEdificioUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 318);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(181, 17);
            this.label3.TabIndex = 59;
            this.label3.Text = "Dimensione lungo Y [metri]:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 76);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 17);
            this.label12.TabIndex = 58;
            this.label12.Text = "Tipo di struttura:";
            // 
            // StrutturaEdificioComboBox
            // 
            this.StrutturaEdificioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StrutturaEdificioComboBox.FormattingEnabled = true;
            this.StrutturaEdificioComboBox.Items.AddRange(new object[] {
            "Muratura",
            "Cemento Armato",
            "Acciaio"});
            this.StrutturaEdificioComboBox.Location = new System.Drawing.Point(21, 95);
            this.StrutturaEdificioComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.StrutturaEdificioComboBox.Name = "StrutturaEdificioComboBox";
            this.StrutturaEdificioComboBox.Size = new System.Drawing.Size(151, 24);
            this.StrutturaEdificioComboBox.TabIndex = 57;
            // 
            // MansardaEdificioCheckBox
            // 
            this.MansardaEdificioCheckBox.AutoSize = true;
            this.MansardaEdificioCheckBox.Location = new System.Drawing.Point(17, 214);
            this.MansardaEdificioCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MansardaEdificioCheckBox.Name = "MansardaEdificioCheckBox";
            this.MansardaEdificioCheckBox.Size = new System.Drawing.Size(93, 21);
            this.MansardaEdificioCheckBox.TabIndex = 56;
            this.MansardaEdificioCheckBox.Text = "Mansarda";
            this.MansardaEdificioCheckBox.UseVisualStyleBackColor = true;
            // 
            // InterratoEdificioCheckBox
            // 
            this.InterratoEdificioCheckBox.AutoSize = true;
            this.InterratoEdificioCheckBox.Location = new System.Drawing.Point(17, 178);
            this.InterratoEdificioCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.InterratoEdificioCheckBox.Name = "InterratoEdificioCheckBox";
            this.InterratoEdificioCheckBox.Size = new System.Drawing.Size(83, 21);
            this.InterratoEdificioCheckBox.TabIndex = 55;
            this.InterratoEdificioCheckBox.Text = "Interrato";
            this.InterratoEdificioCheckBox.UseVisualStyleBackColor = true;
            // 
            // nPianiEdificioUpDown
            // 
            this.nPianiEdificioUpDown.Location = new System.Drawing.Point(203, 142);
            this.nPianiEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nPianiEdificioUpDown.Name = "nPianiEdificioUpDown";
            this.nPianiEdificioUpDown.Size = new System.Drawing.Size(105, 22);
            this.nPianiEdificioUpDown.TabIndex = 54;
            this.nPianiEdificioUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nPianiEdificioUpDown.ValueChanged += new System.EventHandler(this.nPianiUpDown_ValueChanged_1);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 145);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 17);
            this.label1.TabIndex = 53;
            this.label1.Text = "Numero di piani fuori terra :";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.UnitaPTCheckBox);
            this.tabPage4.Controls.Add(this.nScaleEdificioUpDown);
            this.tabPage4.Controls.Add(this.label30);
            this.tabPage4.Controls.Add(this.nAscensoriEdificioUpDown);
            this.tabPage4.Controls.Add(this.label29);
            this.tabPage4.Controls.Add(this.nCantinoleNumericUpDown);
            this.tabPage4.Controls.Add(this.label59);
            this.tabPage4.Controls.Add(this.nBoxNumericUpDown);
            this.tabPage4.Controls.Add(this.label58);
            this.tabPage4.Controls.Add(this.nNegoziNumericUpDown);
            this.tabPage4.Controls.Add(this.label57);
            this.tabPage4.Controls.Add(this.label56);
            this.tabPage4.Controls.Add(this.nUnitàEdificioUpDown);
            this.tabPage4.Controls.Add(this.label7);
            this.tabPage4.Controls.Add(this.CondominioEdificioCheckBox);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage4.Size = new System.Drawing.Size(541, 443);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Ripartizione";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // UnitaPTCheckBox
            // 
            this.UnitaPTCheckBox.AutoSize = true;
            this.UnitaPTCheckBox.Checked = true;
            this.UnitaPTCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.UnitaPTCheckBox.Location = new System.Drawing.Point(319, 58);
            this.UnitaPTCheckBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.UnitaPTCheckBox.Name = "UnitaPTCheckBox";
            this.UnitaPTCheckBox.Size = new System.Drawing.Size(151, 21);
            this.UnitaPTCheckBox.TabIndex = 69;
            this.UnitaPTCheckBox.Text = "Unità al piano terra";
            this.UnitaPTCheckBox.UseVisualStyleBackColor = true;
            // 
            // nScaleEdificioUpDown
            // 
            this.nScaleEdificioUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nScaleEdificioUpDown.Location = new System.Drawing.Point(163, 192);
            this.nScaleEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nScaleEdificioUpDown.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nScaleEdificioUpDown.Name = "nScaleEdificioUpDown";
            this.nScaleEdificioUpDown.Size = new System.Drawing.Size(65, 23);
            this.nScaleEdificioUpDown.TabIndex = 68;
            this.nScaleEdificioUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(243, 194);
            this.label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(74, 17);
            this.label30.TabIndex = 67;
            this.label30.Text = "Ascensori:";
            // 
            // nAscensoriEdificioUpDown
            // 
            this.nAscensoriEdificioUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nAscensoriEdificioUpDown.Location = new System.Drawing.Point(324, 192);
            this.nAscensoriEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nAscensoriEdificioUpDown.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nAscensoriEdificioUpDown.Name = "nAscensoriEdificioUpDown";
            this.nAscensoriEdificioUpDown.Size = new System.Drawing.Size(47, 23);
            this.nAscensoriEdificioUpDown.TabIndex = 66;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(40, 194);
            this.label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(114, 17);
            this.label29.TabIndex = 65;
            this.label29.Text = "Numero di scale:";
            // 
            // nCantinoleNumericUpDown
            // 
            this.nCantinoleNumericUpDown.Location = new System.Drawing.Point(231, 153);
            this.nCantinoleNumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nCantinoleNumericUpDown.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nCantinoleNumericUpDown.Name = "nCantinoleNumericUpDown";
            this.nCantinoleNumericUpDown.Size = new System.Drawing.Size(59, 22);
            this.nCantinoleNumericUpDown.TabIndex = 64;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(40, 154);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(138, 17);
            this.label59.TabIndex = 63;
            this.label59.Text = "Numero di cantinole:";
            // 
            // nBoxNumericUpDown
            // 
            this.nBoxNumericUpDown.Location = new System.Drawing.Point(232, 119);
            this.nBoxNumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nBoxNumericUpDown.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nBoxNumericUpDown.Name = "nBoxNumericUpDown";
            this.nBoxNumericUpDown.Size = new System.Drawing.Size(57, 22);
            this.nBoxNumericUpDown.TabIndex = 62;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(40, 121);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(103, 17);
            this.label58.TabIndex = 61;
            this.label58.Text = "Numero di box:";
            // 
            // nNegoziNumericUpDown
            // 
            this.nNegoziNumericUpDown.Location = new System.Drawing.Point(231, 86);
            this.nNegoziNumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nNegoziNumericUpDown.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nNegoziNumericUpDown.Name = "nNegoziNumericUpDown";
            this.nNegoziNumericUpDown.Size = new System.Drawing.Size(59, 22);
            this.nNegoziNumericUpDown.TabIndex = 60;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(40, 89);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(123, 17);
            this.label57.TabIndex = 59;
            this.label57.Text = "Numero di negozi:";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(40, 58);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(182, 17);
            this.label56.TabIndex = 58;
            this.label56.Text = "Numero di unità immobiliari:";
            // 
            // nUnitàEdificioUpDown
            // 
            this.nUnitàEdificioUpDown.Location = new System.Drawing.Point(232, 57);
            this.nUnitàEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nUnitàEdificioUpDown.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nUnitàEdificioUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nUnitàEdificioUpDown.Name = "nUnitàEdificioUpDown";
            this.nUnitàEdificioUpDown.Size = new System.Drawing.Size(57, 22);
            this.nUnitàEdificioUpDown.TabIndex = 57;
            this.nUnitàEdificioUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(39, 18);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(301, 20);
            this.label7.TabIndex = 56;
            this.label7.Text = "LA RIPARTIZIONE DELL'EDIFICIO";
            // 
            // CondominioEdificioCheckBox
            // 
            this.CondominioEdificioCheckBox.AutoSize = true;
            this.CondominioEdificioCheckBox.Location = new System.Drawing.Point(39, 238);
            this.CondominioEdificioCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CondominioEdificioCheckBox.Name = "CondominioEdificioCheckBox";
            this.CondominioEdificioCheckBox.Size = new System.Drawing.Size(104, 21);
            this.CondominioEdificioCheckBox.TabIndex = 52;
            this.CondominioEdificioCheckBox.Text = "Condominio";
            this.CondominioEdificioCheckBox.UseVisualStyleBackColor = true;
            // 
            // CoperturaEdificioTabPage
            // 
            this.CoperturaEdificioTabPage.Controls.Add(this.TipoCoperturaEdificioComboBox);
            this.CoperturaEdificioTabPage.Controls.Add(this.CopInclinataEdificioGroupBox);
            this.CoperturaEdificioTabPage.Controls.Add(this.CopPianaEdificioGroupBox);
            this.CoperturaEdificioTabPage.Controls.Add(this.label14);
            this.CoperturaEdificioTabPage.Location = new System.Drawing.Point(4, 25);
            this.CoperturaEdificioTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CoperturaEdificioTabPage.Name = "CoperturaEdificioTabPage";
            this.CoperturaEdificioTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CoperturaEdificioTabPage.Size = new System.Drawing.Size(539, 440);
            this.CoperturaEdificioTabPage.TabIndex = 2;
            this.CoperturaEdificioTabPage.Text = "Copertura";
            this.CoperturaEdificioTabPage.UseVisualStyleBackColor = true;
            // 
            // TipoCoperturaEdificioComboBox
            // 
            this.TipoCoperturaEdificioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoCoperturaEdificioComboBox.FormattingEnabled = true;
            this.TipoCoperturaEdificioComboBox.Items.AddRange(new object[] {
            "piana",
            "2 falde",
            "4 falde"});
            this.TipoCoperturaEdificioComboBox.Location = new System.Drawing.Point(125, 71);
            this.TipoCoperturaEdificioComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TipoCoperturaEdificioComboBox.Name = "TipoCoperturaEdificioComboBox";
            this.TipoCoperturaEdificioComboBox.Size = new System.Drawing.Size(292, 24);
            this.TipoCoperturaEdificioComboBox.TabIndex = 34;
            this.TipoCoperturaEdificioComboBox.SelectedIndexChanged += new System.EventHandler(this.TipoCoperturaEdificioComboBox_SelectedIndexChanged);
            // 
            // CopInclinataEdificioGroupBox
            // 
            this.CopInclinataEdificioGroupBox.Controls.Add(this.label24);
            this.CopInclinataEdificioGroupBox.Controls.Add(this.CopLCornicioneEdificioUpDown);
            this.CopInclinataEdificioGroupBox.Controls.Add(this.label22);
            this.CopInclinataEdificioGroupBox.Controls.Add(this.CopHGrondaEdificioUpDown);
            this.CopInclinataEdificioGroupBox.Controls.Add(this.label23);
            this.CopInclinataEdificioGroupBox.Controls.Add(this.CopHColmoEdificioUpDown);
            this.CopInclinataEdificioGroupBox.Location = new System.Drawing.Point(124, 114);
            this.CopInclinataEdificioGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopInclinataEdificioGroupBox.Name = "CopInclinataEdificioGroupBox";
            this.CopInclinataEdificioGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.CopInclinataEdificioGroupBox.Size = new System.Drawing.Size(293, 167);
            this.CopInclinataEdificioGroupBox.TabIndex = 33;
            this.CopInclinataEdificioGroupBox.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 59);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(156, 17);
            this.label24.TabIndex = 35;
            this.label24.Text = "Altezza in gronda [cm]: ";
            // 
            // CopLCornicioneEdificioUpDown
            // 
            this.CopLCornicioneEdificioUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopLCornicioneEdificioUpDown.Location = new System.Drawing.Point(191, 89);
            this.CopLCornicioneEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopLCornicioneEdificioUpDown.Name = "CopLCornicioneEdificioUpDown";
            this.CopLCornicioneEdificioUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopLCornicioneEdificioUpDown.TabIndex = 32;
            this.CopLCornicioneEdificioUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 30);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(129, 17);
            this.label22.TabIndex = 31;
            this.label22.Text = "Altezza colmo[cm]: ";
            // 
            // CopHGrondaEdificioUpDown
            // 
            this.CopHGrondaEdificioUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopHGrondaEdificioUpDown.Location = new System.Drawing.Point(191, 57);
            this.CopHGrondaEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopHGrondaEdificioUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.CopHGrondaEdificioUpDown.Name = "CopHGrondaEdificioUpDown";
            this.CopHGrondaEdificioUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopHGrondaEdificioUpDown.TabIndex = 34;
            this.CopHGrondaEdificioUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(12, 91);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(174, 17);
            this.label23.TabIndex = 33;
            this.label23.Text = "Larghezza cornicione[cm]:";
            // 
            // CopHColmoEdificioUpDown
            // 
            this.CopHColmoEdificioUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopHColmoEdificioUpDown.Location = new System.Drawing.Point(191, 27);
            this.CopHColmoEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopHColmoEdificioUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.CopHColmoEdificioUpDown.Name = "CopHColmoEdificioUpDown";
            this.CopHColmoEdificioUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopHColmoEdificioUpDown.TabIndex = 30;
            this.CopHColmoEdificioUpDown.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // CopPianaEdificioGroupBox
            // 
            this.CopPianaEdificioGroupBox.Controls.Add(this.label26);
            this.CopPianaEdificioGroupBox.Controls.Add(this.label25);
            this.CopPianaEdificioGroupBox.Controls.Add(this.label21);
            this.CopPianaEdificioGroupBox.Controls.Add(this.massettiYEdificioUpDown);
            this.CopPianaEdificioGroupBox.Controls.Add(this.massettiXEdificioUpDown);
            this.CopPianaEdificioGroupBox.Location = new System.Drawing.Point(125, 114);
            this.CopPianaEdificioGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopPianaEdificioGroupBox.Name = "CopPianaEdificioGroupBox";
            this.CopPianaEdificioGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.CopPianaEdificioGroupBox.Size = new System.Drawing.Size(293, 66);
            this.CopPianaEdificioGroupBox.TabIndex = 32;
            this.CopPianaEdificioGroupBox.TabStop = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(165, 17);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(112, 17);
            this.label26.TabIndex = 33;
            this.label26.Text = "Massetti lungo Y";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(12, 17);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(112, 17);
            this.label25.TabIndex = 32;
            this.label25.Text = "Massetti lungo X";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(135, 46);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(17, 17);
            this.label21.TabIndex = 22;
            this.label21.Text = "X";
            // 
            // massettiYEdificioUpDown
            // 
            this.massettiYEdificioUpDown.Location = new System.Drawing.Point(169, 37);
            this.massettiYEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massettiYEdificioUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.massettiYEdificioUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.massettiYEdificioUpDown.Name = "massettiYEdificioUpDown";
            this.massettiYEdificioUpDown.Size = new System.Drawing.Size(107, 22);
            this.massettiYEdificioUpDown.TabIndex = 21;
            this.massettiYEdificioUpDown.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // massettiXEdificioUpDown
            // 
            this.massettiXEdificioUpDown.Location = new System.Drawing.Point(16, 37);
            this.massettiXEdificioUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massettiXEdificioUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.massettiXEdificioUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.massettiXEdificioUpDown.Name = "massettiXEdificioUpDown";
            this.massettiXEdificioUpDown.Size = new System.Drawing.Size(107, 22);
            this.massettiXEdificioUpDown.TabIndex = 20;
            this.massettiXEdificioUpDown.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(25, 30);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(282, 20);
            this.label14.TabIndex = 31;
            this.label14.Text = "CHE TIPO DI COPERTURA HA?";
            // 
            // ReadyTabPage
            // 
            this.ReadyTabPage.BackgroundImage = global::melnoMex.Properties.Resources.edificio_pronto;
            this.ReadyTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ReadyTabPage.Location = new System.Drawing.Point(4, 25);
            this.ReadyTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ReadyTabPage.Name = "ReadyTabPage";
            this.ReadyTabPage.Size = new System.Drawing.Size(549, 472);
            this.ReadyTabPage.TabIndex = 6;
            this.ReadyTabPage.Text = "PRONTO";
            this.ReadyTabPage.UseVisualStyleBackColor = true;
            // 
            // VillaTabPage
            // 
            this.VillaTabPage.Controls.Add(this.VillaTabControl);
            this.VillaTabPage.Location = new System.Drawing.Point(4, 25);
            this.VillaTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.VillaTabPage.Name = "VillaTabPage";
            this.VillaTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.VillaTabPage.Size = new System.Drawing.Size(549, 472);
            this.VillaTabPage.TabIndex = 9;
            this.VillaTabPage.Text = "VILLA";
            this.VillaTabPage.UseVisualStyleBackColor = true;
            // 
            // VillaTabControl
            // 
            this.VillaTabControl.Controls.Add(this.tabPage1);
            this.VillaTabControl.Controls.Add(this.CoperturaVillaTabPage);
            this.VillaTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VillaTabControl.Location = new System.Drawing.Point(3, 2);
            this.VillaTabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.VillaTabControl.Name = "VillaTabControl";
            this.VillaTabControl.SelectedIndex = 0;
            this.VillaTabControl.Size = new System.Drawing.Size(543, 468);
            this.VillaTabControl.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.hSolaioVillaUpDown);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label37);
            this.tabPage1.Controls.Add(this.label38);
            this.tabPage1.Controls.Add(this.hMansardaVillaUpDown);
            this.tabPage1.Controls.Add(this.hInterratoVillaUpDown);
            this.tabPage1.Controls.Add(this.hPianoVillaUpDown);
            this.tabPage1.Controls.Add(this.label39);
            this.tabPage1.Controls.Add(this.ElevationVillaUpDown);
            this.tabPage1.Controls.Add(this.label41);
            this.tabPage1.Controls.Add(this.LyVillaUpDown);
            this.tabPage1.Controls.Add(this.label42);
            this.tabPage1.Controls.Add(this.LxVillaUpDown);
            this.tabPage1.Controls.Add(this.label43);
            this.tabPage1.Controls.Add(this.label44);
            this.tabPage1.Controls.Add(this.StrutturaVillaComboBox);
            this.tabPage1.Controls.Add(this.MansardaVillaCheckBox);
            this.tabPage1.Controls.Add(this.InterratoVillaCheckBox);
            this.tabPage1.Controls.Add(this.nPianiVillaUpDown);
            this.tabPage1.Controls.Add(this.label46);
            this.tabPage1.Controls.Add(this.DescrizioneVillaTextBox);
            this.tabPage1.Controls.Add(this.NomeVillaTextBox);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage1.Size = new System.Drawing.Size(535, 439);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Generale";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // hSolaioVillaUpDown
            // 
            this.hSolaioVillaUpDown.Location = new System.Drawing.Point(383, 222);
            this.hSolaioVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hSolaioVillaUpDown.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.hSolaioVillaUpDown.Name = "hSolaioVillaUpDown";
            this.hSolaioVillaUpDown.Size = new System.Drawing.Size(73, 22);
            this.hSolaioVillaUpDown.TabIndex = 96;
            this.hSolaioVillaUpDown.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(379, 203);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(129, 17);
            this.label9.TabIndex = 95;
            this.label9.Text = "Altezza solaio [cm]:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(120, 230);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(50, 17);
            this.label11.TabIndex = 94;
            this.label11.Text = "h [cm]:";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(120, 194);
            this.label37.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(50, 17);
            this.label37.TabIndex = 93;
            this.label37.Text = "h [cm]:";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.Location = new System.Drawing.Point(11, 265);
            this.label38.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(269, 20);
            this.label38.TabIndex = 92;
            this.label38.Text = "LE DIMENSIONI DELLA VILLA";
            // 
            // hMansardaVillaUpDown
            // 
            this.hMansardaVillaUpDown.Location = new System.Drawing.Point(179, 225);
            this.hMansardaVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hMansardaVillaUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.hMansardaVillaUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hMansardaVillaUpDown.Name = "hMansardaVillaUpDown";
            this.hMansardaVillaUpDown.Size = new System.Drawing.Size(73, 22);
            this.hMansardaVillaUpDown.TabIndex = 91;
            this.hMansardaVillaUpDown.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // hInterratoVillaUpDown
            // 
            this.hInterratoVillaUpDown.Location = new System.Drawing.Point(179, 193);
            this.hInterratoVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hInterratoVillaUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.hInterratoVillaUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hInterratoVillaUpDown.Name = "hInterratoVillaUpDown";
            this.hInterratoVillaUpDown.Size = new System.Drawing.Size(73, 22);
            this.hInterratoVillaUpDown.TabIndex = 90;
            this.hInterratoVillaUpDown.Value = new decimal(new int[] { 400, 0, 0, 0 });
            // 
            // hPianoVillaUpDown
            // 
            this.hPianoVillaUpDown.Location = new System.Drawing.Point(383, 172);
            this.hPianoVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hPianoVillaUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.hPianoVillaUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hPianoVillaUpDown.Name = "hPianoVillaUpDown";
            this.hPianoVillaUpDown.Size = new System.Drawing.Size(73, 22);
            this.hPianoVillaUpDown.TabIndex = 89;
            this.hPianoVillaUpDown.Value = new decimal(new int[] { 270, 0, 0, 0 });
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(379, 153);
            this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(88, 17);
            this.label39.TabIndex = 88;
            this.label39.Text = "Altezza [cm]:";
            // 
            // ElevationVillaUpDown
            // 
            this.ElevationVillaUpDown.DecimalPlaces = 2;
            this.ElevationVillaUpDown.Enabled = false;
            this.ElevationVillaUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ElevationVillaUpDown.Location = new System.Drawing.Point(200, 361);
            this.ElevationVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ElevationVillaUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.ElevationVillaUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.ElevationVillaUpDown.Name = "ElevationVillaUpDown";
            this.ElevationVillaUpDown.Size = new System.Drawing.Size(133, 22);
            this.ElevationVillaUpDown.TabIndex = 87;
            this.ElevationVillaUpDown.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(11, 364);
            this.label41.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(140, 17);
            this.label41.TabIndex = 86;
            this.label41.Text = "Altezza totale [metri]:";
            // 
            // LyVillaUpDown
            // 
            this.LyVillaUpDown.DecimalPlaces = 2;
            this.LyVillaUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LyVillaUpDown.Location = new System.Drawing.Point(200, 329);
            this.LyVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LyVillaUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LyVillaUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LyVillaUpDown.Name = "LyVillaUpDown";
            this.LyVillaUpDown.Size = new System.Drawing.Size(133, 22);
            this.LyVillaUpDown.TabIndex = 85;
            this.LyVillaUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(11, 297);
            this.label42.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(181, 17);
            this.label42.TabIndex = 84;
            this.label42.Text = "Dimensione lungo X [metri]:";
            // 
            // LxVillaUpDown
            // 
            this.LxVillaUpDown.DecimalPlaces = 2;
            this.LxVillaUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LxVillaUpDown.Location = new System.Drawing.Point(200, 295);
            this.LxVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LxVillaUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LxVillaUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LxVillaUpDown.Name = "LxVillaUpDown";
            this.LxVillaUpDown.Size = new System.Drawing.Size(133, 22);
            this.LxVillaUpDown.TabIndex = 83;
            this.LxVillaUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(11, 332);
            this.label43.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(181, 17);
            this.label43.TabIndex = 82;
            this.label43.Text = "Dimensione lungo Y [metri]:";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(11, 91);
            this.label44.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(112, 17);
            this.label44.TabIndex = 81;
            this.label44.Text = "Tipo di struttura:";
            // 
            // StrutturaVillaComboBox
            // 
            this.StrutturaVillaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StrutturaVillaComboBox.FormattingEnabled = true;
            this.StrutturaVillaComboBox.Items.AddRange(new object[] {
            "Muratura",
            "Cemento Armato",
            "Acciaio"});
            this.StrutturaVillaComboBox.Location = new System.Drawing.Point(19, 110);
            this.StrutturaVillaComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.StrutturaVillaComboBox.Name = "StrutturaVillaComboBox";
            this.StrutturaVillaComboBox.Size = new System.Drawing.Size(151, 24);
            this.StrutturaVillaComboBox.TabIndex = 80;
            // 
            // MansardaVillaCheckBox
            // 
            this.MansardaVillaCheckBox.AutoSize = true;
            this.MansardaVillaCheckBox.Location = new System.Drawing.Point(15, 229);
            this.MansardaVillaCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MansardaVillaCheckBox.Name = "MansardaVillaCheckBox";
            this.MansardaVillaCheckBox.Size = new System.Drawing.Size(93, 21);
            this.MansardaVillaCheckBox.TabIndex = 79;
            this.MansardaVillaCheckBox.Text = "Mansarda";
            this.MansardaVillaCheckBox.UseVisualStyleBackColor = true;
            // 
            // InterratoVillaCheckBox
            // 
            this.InterratoVillaCheckBox.AutoSize = true;
            this.InterratoVillaCheckBox.Location = new System.Drawing.Point(15, 193);
            this.InterratoVillaCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.InterratoVillaCheckBox.Name = "InterratoVillaCheckBox";
            this.InterratoVillaCheckBox.Size = new System.Drawing.Size(83, 21);
            this.InterratoVillaCheckBox.TabIndex = 78;
            this.InterratoVillaCheckBox.Text = "Interrato";
            this.InterratoVillaCheckBox.UseVisualStyleBackColor = true;
            // 
            // nPianiVillaUpDown
            // 
            this.nPianiVillaUpDown.Location = new System.Drawing.Point(200, 156);
            this.nPianiVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nPianiVillaUpDown.Name = "nPianiVillaUpDown";
            this.nPianiVillaUpDown.Size = new System.Drawing.Size(105, 22);
            this.nPianiVillaUpDown.TabIndex = 77;
            this.nPianiVillaUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(11, 160);
            this.label46.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(181, 17);
            this.label46.TabIndex = 76;
            this.label46.Text = "Numero di piani fuori terra :";
            // 
            // DescrizioneVillaTextBox
            // 
            this.DescrizioneVillaTextBox.Location = new System.Drawing.Point(149, 53);
            this.DescrizioneVillaTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DescrizioneVillaTextBox.Name = "DescrizioneVillaTextBox";
            this.DescrizioneVillaTextBox.Size = new System.Drawing.Size(348, 22);
            this.DescrizioneVillaTextBox.TabIndex = 55;
            // 
            // NomeVillaTextBox
            // 
            this.NomeVillaTextBox.Location = new System.Drawing.Point(91, 18);
            this.NomeVillaTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NomeVillaTextBox.Name = "NomeVillaTextBox";
            this.NomeVillaTextBox.Size = new System.Drawing.Size(165, 22);
            this.NomeVillaTextBox.TabIndex = 53;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(15, 18);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 20);
            this.label6.TabIndex = 54;
            this.label6.Text = "Nome:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(13, 54);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 20);
            this.label8.TabIndex = 52;
            this.label8.Text = "Descrizione:";
            // 
            // CoperturaVillaTabPage
            // 
            this.CoperturaVillaTabPage.Controls.Add(this.CopInclinataVillaGroupBox);
            this.CoperturaVillaTabPage.Controls.Add(this.CopPianaVillaGroupBox);
            this.CoperturaVillaTabPage.Controls.Add(this.label33);
            this.CoperturaVillaTabPage.Controls.Add(this.TipoCoperturaVillaComboBox);
            this.CoperturaVillaTabPage.Location = new System.Drawing.Point(4, 25);
            this.CoperturaVillaTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CoperturaVillaTabPage.Name = "CoperturaVillaTabPage";
            this.CoperturaVillaTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CoperturaVillaTabPage.Size = new System.Drawing.Size(533, 435);
            this.CoperturaVillaTabPage.TabIndex = 2;
            this.CoperturaVillaTabPage.Text = "Copertura";
            this.CoperturaVillaTabPage.UseVisualStyleBackColor = true;
            // 
            // CopInclinataVillaGroupBox
            // 
            this.CopInclinataVillaGroupBox.Controls.Add(this.label63);
            this.CopInclinataVillaGroupBox.Controls.Add(this.CopLCornicioneVillaUpDown);
            this.CopInclinataVillaGroupBox.Controls.Add(this.label64);
            this.CopInclinataVillaGroupBox.Controls.Add(this.CopHGrondaVillaUpDown);
            this.CopInclinataVillaGroupBox.Controls.Add(this.label65);
            this.CopInclinataVillaGroupBox.Controls.Add(this.CopHColmoVillaUpDown);
            this.CopInclinataVillaGroupBox.Location = new System.Drawing.Point(99, 97);
            this.CopInclinataVillaGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopInclinataVillaGroupBox.Name = "CopInclinataVillaGroupBox";
            this.CopInclinataVillaGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.CopInclinataVillaGroupBox.Size = new System.Drawing.Size(293, 167);
            this.CopInclinataVillaGroupBox.TabIndex = 38;
            this.CopInclinataVillaGroupBox.TabStop = false;
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(12, 59);
            this.label63.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(156, 17);
            this.label63.TabIndex = 35;
            this.label63.Text = "Altezza in gronda [cm]: ";
            // 
            // CopLCornicioneVillaUpDown
            // 
            this.CopLCornicioneVillaUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopLCornicioneVillaUpDown.Location = new System.Drawing.Point(191, 89);
            this.CopLCornicioneVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopLCornicioneVillaUpDown.Name = "CopLCornicioneVillaUpDown";
            this.CopLCornicioneVillaUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopLCornicioneVillaUpDown.TabIndex = 32;
            this.CopLCornicioneVillaUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(12, 30);
            this.label64.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(129, 17);
            this.label64.TabIndex = 31;
            this.label64.Text = "Altezza colmo[cm]: ";
            // 
            // CopHGrondaVillaUpDown
            // 
            this.CopHGrondaVillaUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopHGrondaVillaUpDown.Location = new System.Drawing.Point(191, 57);
            this.CopHGrondaVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopHGrondaVillaUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.CopHGrondaVillaUpDown.Name = "CopHGrondaVillaUpDown";
            this.CopHGrondaVillaUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopHGrondaVillaUpDown.TabIndex = 34;
            this.CopHGrondaVillaUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(12, 91);
            this.label65.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(174, 17);
            this.label65.TabIndex = 33;
            this.label65.Text = "Larghezza cornicione[cm]:";
            // 
            // CopHColmoVillaUpDown
            // 
            this.CopHColmoVillaUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopHColmoVillaUpDown.Location = new System.Drawing.Point(191, 27);
            this.CopHColmoVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopHColmoVillaUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.CopHColmoVillaUpDown.Name = "CopHColmoVillaUpDown";
            this.CopHColmoVillaUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopHColmoVillaUpDown.TabIndex = 30;
            this.CopHColmoVillaUpDown.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // CopPianaVillaGroupBox
            // 
            this.CopPianaVillaGroupBox.Controls.Add(this.label66);
            this.CopPianaVillaGroupBox.Controls.Add(this.label67);
            this.CopPianaVillaGroupBox.Controls.Add(this.label68);
            this.CopPianaVillaGroupBox.Controls.Add(this.massettiYVillaUpDown);
            this.CopPianaVillaGroupBox.Controls.Add(this.massettiXVillaUpDown);
            this.CopPianaVillaGroupBox.Location = new System.Drawing.Point(100, 95);
            this.CopPianaVillaGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopPianaVillaGroupBox.Name = "CopPianaVillaGroupBox";
            this.CopPianaVillaGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.CopPianaVillaGroupBox.Size = new System.Drawing.Size(293, 170);
            this.CopPianaVillaGroupBox.TabIndex = 37;
            this.CopPianaVillaGroupBox.TabStop = false;
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(165, 17);
            this.label66.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(112, 17);
            this.label66.TabIndex = 33;
            this.label66.Text = "Massetti lungo Y";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(12, 17);
            this.label67.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(112, 17);
            this.label67.TabIndex = 32;
            this.label67.Text = "Massetti lungo X";
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(135, 46);
            this.label68.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(17, 17);
            this.label68.TabIndex = 22;
            this.label68.Text = "X";
            // 
            // massettiYVillaUpDown
            // 
            this.massettiYVillaUpDown.Location = new System.Drawing.Point(169, 37);
            this.massettiYVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massettiYVillaUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.massettiYVillaUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.massettiYVillaUpDown.Name = "massettiYVillaUpDown";
            this.massettiYVillaUpDown.Size = new System.Drawing.Size(107, 22);
            this.massettiYVillaUpDown.TabIndex = 21;
            this.massettiYVillaUpDown.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // massettiXVillaUpDown
            // 
            this.massettiXVillaUpDown.Location = new System.Drawing.Point(16, 37);
            this.massettiXVillaUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massettiXVillaUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.massettiXVillaUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.massettiXVillaUpDown.Name = "massettiXVillaUpDown";
            this.massettiXVillaUpDown.Size = new System.Drawing.Size(107, 22);
            this.massettiXVillaUpDown.TabIndex = 20;
            this.massettiXVillaUpDown.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.Location = new System.Drawing.Point(109, 18);
            this.label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(282, 20);
            this.label33.TabIndex = 36;
            this.label33.Text = "CHE TIPO DI COPERTURA HA?";
            // 
            // TipoCoperturaVillaComboBox
            // 
            this.TipoCoperturaVillaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoCoperturaVillaComboBox.FormattingEnabled = true;
            this.TipoCoperturaVillaComboBox.Items.AddRange(new object[] {
            "piana",
            "2 falde",
            "4 falde"});
            this.TipoCoperturaVillaComboBox.Location = new System.Drawing.Point(100, 57);
            this.TipoCoperturaVillaComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TipoCoperturaVillaComboBox.Name = "TipoCoperturaVillaComboBox";
            this.TipoCoperturaVillaComboBox.Size = new System.Drawing.Size(292, 24);
            this.TipoCoperturaVillaComboBox.TabIndex = 35;
            this.TipoCoperturaVillaComboBox.SelectedIndexChanged += new System.EventHandler(this.TipoCoperturaVillaComboBox_SelectedIndexChanged);
            // 
            // CaseAssociateTabPage
            // 
            this.CaseAssociateTabPage.Controls.Add(this.SchieraTabControl);
            this.CaseAssociateTabPage.Location = new System.Drawing.Point(4, 25);
            this.CaseAssociateTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CaseAssociateTabPage.Name = "CaseAssociateTabPage";
            this.CaseAssociateTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CaseAssociateTabPage.Size = new System.Drawing.Size(549, 472);
            this.CaseAssociateTabPage.TabIndex = 10;
            this.CaseAssociateTabPage.Text = "CASE ASSOCIATE";
            this.CaseAssociateTabPage.UseVisualStyleBackColor = true;
            // 
            // SchieraTabControl
            // 
            this.SchieraTabControl.Controls.Add(this.tabPage8);
            this.SchieraTabControl.Controls.Add(this.CoperturaSchieraTabPage);
            this.SchieraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SchieraTabControl.Location = new System.Drawing.Point(3, 2);
            this.SchieraTabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SchieraTabControl.Name = "SchieraTabControl";
            this.SchieraTabControl.SelectedIndex = 0;
            this.SchieraTabControl.Size = new System.Drawing.Size(543, 468);
            this.SchieraTabControl.TabIndex = 1;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.label48);
            this.tabPage8.Controls.Add(this.nUnitàSchieraUpDown);
            this.tabPage8.Controls.Add(this.hSolaioSchieraUpDown);
            this.tabPage8.Controls.Add(this.label49);
            this.tabPage8.Controls.Add(this.label50);
            this.tabPage8.Controls.Add(this.label51);
            this.tabPage8.Controls.Add(this.label52);
            this.tabPage8.Controls.Add(this.hMansardaSchieraUpDown);
            this.tabPage8.Controls.Add(this.hInterratoSchieraUpDown);
            this.tabPage8.Controls.Add(this.hPianoSchieraUpDown);
            this.tabPage8.Controls.Add(this.label53);
            this.tabPage8.Controls.Add(this.ElevationSchieraUpDown);
            this.tabPage8.Controls.Add(this.label54);
            this.tabPage8.Controls.Add(this.LySchieraUpDown);
            this.tabPage8.Controls.Add(this.label55);
            this.tabPage8.Controls.Add(this.LxSchieraUpDown);
            this.tabPage8.Controls.Add(this.label60);
            this.tabPage8.Controls.Add(this.label61);
            this.tabPage8.Controls.Add(this.StrutturaSchieraComboBox);
            this.tabPage8.Controls.Add(this.MansardaSchieraCheckBox);
            this.tabPage8.Controls.Add(this.InterratoSchieraCheckBox);
            this.tabPage8.Controls.Add(this.nPianiSchieraUpDown);
            this.tabPage8.Controls.Add(this.label62);
            this.tabPage8.Controls.Add(this.DescrizioneSchieraTextBox);
            this.tabPage8.Controls.Add(this.label15);
            this.tabPage8.Controls.Add(this.NomeSchieraTextBox);
            this.tabPage8.Controls.Add(this.label20);
            this.tabPage8.Location = new System.Drawing.Point(4, 25);
            this.tabPage8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage8.Size = new System.Drawing.Size(535, 439);
            this.tabPage8.TabIndex = 0;
            this.tabPage8.Text = "Generale";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(196, 112);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(182, 17);
            this.label48.TabIndex = 121;
            this.label48.Text = "Numero di unità immobiliari:";
            // 
            // nUnitàSchieraUpDown
            // 
            this.nUnitàSchieraUpDown.Location = new System.Drawing.Point(388, 111);
            this.nUnitàSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nUnitàSchieraUpDown.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nUnitàSchieraUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nUnitàSchieraUpDown.Name = "nUnitàSchieraUpDown";
            this.nUnitàSchieraUpDown.Size = new System.Drawing.Size(57, 22);
            this.nUnitàSchieraUpDown.TabIndex = 120;
            this.nUnitàSchieraUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // hSolaioSchieraUpDown
            // 
            this.hSolaioSchieraUpDown.Location = new System.Drawing.Point(383, 224);
            this.hSolaioSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hSolaioSchieraUpDown.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.hSolaioSchieraUpDown.Name = "hSolaioSchieraUpDown";
            this.hSolaioSchieraUpDown.Size = new System.Drawing.Size(73, 22);
            this.hSolaioSchieraUpDown.TabIndex = 119;
            this.hSolaioSchieraUpDown.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(379, 206);
            this.label49.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(129, 17);
            this.label49.TabIndex = 118;
            this.label49.Text = "Altezza solaio [cm]:";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(120, 233);
            this.label50.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(50, 17);
            this.label50.TabIndex = 117;
            this.label50.Text = "h [cm]:";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(120, 197);
            this.label51.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(50, 17);
            this.label51.TabIndex = 116;
            this.label51.Text = "h [cm]:";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(11, 267);
            this.label52.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(277, 20);
            this.label52.TabIndex = 115;
            this.label52.Text = "LE DIMENSIONI DELLE UNITA'";
            // 
            // hMansardaSchieraUpDown
            // 
            this.hMansardaSchieraUpDown.Location = new System.Drawing.Point(179, 228);
            this.hMansardaSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hMansardaSchieraUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.hMansardaSchieraUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hMansardaSchieraUpDown.Name = "hMansardaSchieraUpDown";
            this.hMansardaSchieraUpDown.Size = new System.Drawing.Size(73, 22);
            this.hMansardaSchieraUpDown.TabIndex = 114;
            this.hMansardaSchieraUpDown.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // hInterratoSchieraUpDown
            // 
            this.hInterratoSchieraUpDown.Location = new System.Drawing.Point(179, 196);
            this.hInterratoSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hInterratoSchieraUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.hInterratoSchieraUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hInterratoSchieraUpDown.Name = "hInterratoSchieraUpDown";
            this.hInterratoSchieraUpDown.Size = new System.Drawing.Size(73, 22);
            this.hInterratoSchieraUpDown.TabIndex = 113;
            this.hInterratoSchieraUpDown.Value = new decimal(new int[] { 400, 0, 0, 0 });
            // 
            // hPianoSchieraUpDown
            // 
            this.hPianoSchieraUpDown.Location = new System.Drawing.Point(383, 175);
            this.hPianoSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hPianoSchieraUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.hPianoSchieraUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.hPianoSchieraUpDown.Name = "hPianoSchieraUpDown";
            this.hPianoSchieraUpDown.Size = new System.Drawing.Size(73, 22);
            this.hPianoSchieraUpDown.TabIndex = 112;
            this.hPianoSchieraUpDown.Value = new decimal(new int[] { 270, 0, 0, 0 });
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(379, 155);
            this.label53.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(88, 17);
            this.label53.TabIndex = 111;
            this.label53.Text = "Altezza [cm]:";
            // 
            // ElevationSchieraUpDown
            // 
            this.ElevationSchieraUpDown.DecimalPlaces = 2;
            this.ElevationSchieraUpDown.Enabled = false;
            this.ElevationSchieraUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ElevationSchieraUpDown.Location = new System.Drawing.Point(200, 363);
            this.ElevationSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ElevationSchieraUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.ElevationSchieraUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.ElevationSchieraUpDown.Name = "ElevationSchieraUpDown";
            this.ElevationSchieraUpDown.Size = new System.Drawing.Size(133, 22);
            this.ElevationSchieraUpDown.TabIndex = 110;
            this.ElevationSchieraUpDown.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(11, 367);
            this.label54.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(140, 17);
            this.label54.TabIndex = 109;
            this.label54.Text = "Altezza totale [metri]:";
            // 
            // LySchieraUpDown
            // 
            this.LySchieraUpDown.DecimalPlaces = 2;
            this.LySchieraUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LySchieraUpDown.Location = new System.Drawing.Point(200, 331);
            this.LySchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LySchieraUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LySchieraUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LySchieraUpDown.Name = "LySchieraUpDown";
            this.LySchieraUpDown.Size = new System.Drawing.Size(133, 22);
            this.LySchieraUpDown.TabIndex = 108;
            this.LySchieraUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(11, 299);
            this.label55.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(181, 17);
            this.label55.TabIndex = 107;
            this.label55.Text = "Dimensione lungo X [metri]:";
            // 
            // LxSchieraUpDown
            // 
            this.LxSchieraUpDown.DecimalPlaces = 2;
            this.LxSchieraUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LxSchieraUpDown.Location = new System.Drawing.Point(200, 298);
            this.LxSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LxSchieraUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LxSchieraUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LxSchieraUpDown.Name = "LxSchieraUpDown";
            this.LxSchieraUpDown.Size = new System.Drawing.Size(133, 22);
            this.LxSchieraUpDown.TabIndex = 106;
            this.LxSchieraUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(11, 335);
            this.label60.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(181, 17);
            this.label60.TabIndex = 105;
            this.label60.Text = "Dimensione lungo Y [metri]:";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(11, 94);
            this.label61.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(112, 17);
            this.label61.TabIndex = 104;
            this.label61.Text = "Tipo di struttura:";
            // 
            // StrutturaSchieraComboBox
            // 
            this.StrutturaSchieraComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StrutturaSchieraComboBox.FormattingEnabled = true;
            this.StrutturaSchieraComboBox.Items.AddRange(new object[] {
            "Muratura",
            "Cemento Armato",
            "Acciaio"});
            this.StrutturaSchieraComboBox.Location = new System.Drawing.Point(19, 112);
            this.StrutturaSchieraComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.StrutturaSchieraComboBox.Name = "StrutturaSchieraComboBox";
            this.StrutturaSchieraComboBox.Size = new System.Drawing.Size(151, 24);
            this.StrutturaSchieraComboBox.TabIndex = 103;
            // 
            // MansardaSchieraCheckBox
            // 
            this.MansardaSchieraCheckBox.AutoSize = true;
            this.MansardaSchieraCheckBox.Location = new System.Drawing.Point(15, 231);
            this.MansardaSchieraCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MansardaSchieraCheckBox.Name = "MansardaSchieraCheckBox";
            this.MansardaSchieraCheckBox.Size = new System.Drawing.Size(93, 21);
            this.MansardaSchieraCheckBox.TabIndex = 102;
            this.MansardaSchieraCheckBox.Text = "Mansarda";
            this.MansardaSchieraCheckBox.UseVisualStyleBackColor = true;
            // 
            // InterratoSchieraCheckBox
            // 
            this.InterratoSchieraCheckBox.AutoSize = true;
            this.InterratoSchieraCheckBox.Location = new System.Drawing.Point(15, 196);
            this.InterratoSchieraCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.InterratoSchieraCheckBox.Name = "InterratoSchieraCheckBox";
            this.InterratoSchieraCheckBox.Size = new System.Drawing.Size(83, 21);
            this.InterratoSchieraCheckBox.TabIndex = 101;
            this.InterratoSchieraCheckBox.Text = "Interrato";
            this.InterratoSchieraCheckBox.UseVisualStyleBackColor = true;
            // 
            // nPianiSchieraUpDown
            // 
            this.nPianiSchieraUpDown.Location = new System.Drawing.Point(200, 159);
            this.nPianiSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.nPianiSchieraUpDown.Name = "nPianiSchieraUpDown";
            this.nPianiSchieraUpDown.Size = new System.Drawing.Size(105, 22);
            this.nPianiSchieraUpDown.TabIndex = 100;
            this.nPianiSchieraUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(11, 162);
            this.label62.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(181, 17);
            this.label62.TabIndex = 99;
            this.label62.Text = "Numero di piani fuori terra :";
            // 
            // DescrizioneSchieraTextBox
            // 
            this.DescrizioneSchieraTextBox.Location = new System.Drawing.Point(149, 53);
            this.DescrizioneSchieraTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DescrizioneSchieraTextBox.Name = "DescrizioneSchieraTextBox";
            this.DescrizioneSchieraTextBox.Size = new System.Drawing.Size(377, 22);
            this.DescrizioneSchieraTextBox.TabIndex = 55;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(15, 18);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 20);
            this.label15.TabIndex = 54;
            this.label15.Text = "Nome:";
            // 
            // NomeSchieraTextBox
            // 
            this.NomeSchieraTextBox.Location = new System.Drawing.Point(91, 18);
            this.NomeSchieraTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NomeSchieraTextBox.Name = "NomeSchieraTextBox";
            this.NomeSchieraTextBox.Size = new System.Drawing.Size(165, 22);
            this.NomeSchieraTextBox.TabIndex = 53;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(15, 54);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(116, 20);
            this.label20.TabIndex = 52;
            this.label20.Text = "Descrizione:";
            // 
            // CoperturaSchieraTabPage
            // 
            this.CoperturaSchieraTabPage.Controls.Add(this.CopPianaSchieraGroupBox);
            this.CoperturaSchieraTabPage.Controls.Add(this.label47);
            this.CoperturaSchieraTabPage.Controls.Add(this.TipoCoperturaSchieraComboBox);
            this.CoperturaSchieraTabPage.Location = new System.Drawing.Point(4, 25);
            this.CoperturaSchieraTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CoperturaSchieraTabPage.Name = "CoperturaSchieraTabPage";
            this.CoperturaSchieraTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CoperturaSchieraTabPage.Size = new System.Drawing.Size(533, 435);
            this.CoperturaSchieraTabPage.TabIndex = 2;
            this.CoperturaSchieraTabPage.Text = "Copertura";
            this.CoperturaSchieraTabPage.UseVisualStyleBackColor = true;
            // 
            // CopPianaSchieraGroupBox
            // 
            this.CopPianaSchieraGroupBox.Controls.Add(this.CopInclinataSchieraGroupBox);
            this.CopPianaSchieraGroupBox.Controls.Add(this.label72);
            this.CopPianaSchieraGroupBox.Controls.Add(this.label73);
            this.CopPianaSchieraGroupBox.Controls.Add(this.label74);
            this.CopPianaSchieraGroupBox.Controls.Add(this.massettiYSchieraUpDown);
            this.CopPianaSchieraGroupBox.Controls.Add(this.massettiXSchieraUpDown);
            this.CopPianaSchieraGroupBox.Location = new System.Drawing.Point(100, 116);
            this.CopPianaSchieraGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopPianaSchieraGroupBox.Name = "CopPianaSchieraGroupBox";
            this.CopPianaSchieraGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.CopPianaSchieraGroupBox.Size = new System.Drawing.Size(293, 159);
            this.CopPianaSchieraGroupBox.TabIndex = 39;
            this.CopPianaSchieraGroupBox.TabStop = false;
            // 
            // CopInclinataSchieraGroupBox
            // 
            this.CopInclinataSchieraGroupBox.Controls.Add(this.label69);
            this.CopInclinataSchieraGroupBox.Controls.Add(this.CopLCornicioneSchieraUpDown);
            this.CopInclinataSchieraGroupBox.Controls.Add(this.label70);
            this.CopInclinataSchieraGroupBox.Controls.Add(this.CopHGrondaSchieraUpDown);
            this.CopInclinataSchieraGroupBox.Controls.Add(this.label71);
            this.CopInclinataSchieraGroupBox.Controls.Add(this.CopHColmoSchieraUpDown);
            this.CopInclinataSchieraGroupBox.Location = new System.Drawing.Point(1, 0);
            this.CopInclinataSchieraGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopInclinataSchieraGroupBox.Name = "CopInclinataSchieraGroupBox";
            this.CopInclinataSchieraGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.CopInclinataSchieraGroupBox.Size = new System.Drawing.Size(293, 167);
            this.CopInclinataSchieraGroupBox.TabIndex = 40;
            this.CopInclinataSchieraGroupBox.TabStop = false;
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(12, 59);
            this.label69.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(156, 17);
            this.label69.TabIndex = 35;
            this.label69.Text = "Altezza in gronda [cm]: ";
            // 
            // CopLCornicioneSchieraUpDown
            // 
            this.CopLCornicioneSchieraUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopLCornicioneSchieraUpDown.Location = new System.Drawing.Point(191, 89);
            this.CopLCornicioneSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopLCornicioneSchieraUpDown.Name = "CopLCornicioneSchieraUpDown";
            this.CopLCornicioneSchieraUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopLCornicioneSchieraUpDown.TabIndex = 32;
            this.CopLCornicioneSchieraUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(12, 30);
            this.label70.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(129, 17);
            this.label70.TabIndex = 31;
            this.label70.Text = "Altezza colmo[cm]: ";
            // 
            // CopHGrondaSchieraUpDown
            // 
            this.CopHGrondaSchieraUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopHGrondaSchieraUpDown.Location = new System.Drawing.Point(191, 57);
            this.CopHGrondaSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopHGrondaSchieraUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.CopHGrondaSchieraUpDown.Name = "CopHGrondaSchieraUpDown";
            this.CopHGrondaSchieraUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopHGrondaSchieraUpDown.TabIndex = 34;
            this.CopHGrondaSchieraUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(12, 91);
            this.label71.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(174, 17);
            this.label71.TabIndex = 33;
            this.label71.Text = "Larghezza cornicione[cm]:";
            // 
            // CopHColmoSchieraUpDown
            // 
            this.CopHColmoSchieraUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.CopHColmoSchieraUpDown.Location = new System.Drawing.Point(191, 27);
            this.CopHColmoSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CopHColmoSchieraUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.CopHColmoSchieraUpDown.Name = "CopHColmoSchieraUpDown";
            this.CopHColmoSchieraUpDown.Size = new System.Drawing.Size(84, 22);
            this.CopHColmoSchieraUpDown.TabIndex = 30;
            this.CopHColmoSchieraUpDown.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(165, 17);
            this.label72.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(112, 17);
            this.label72.TabIndex = 33;
            this.label72.Text = "Massetti lungo Y";
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(12, 17);
            this.label73.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(112, 17);
            this.label73.TabIndex = 32;
            this.label73.Text = "Massetti lungo X";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(135, 46);
            this.label74.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(17, 17);
            this.label74.TabIndex = 22;
            this.label74.Text = "X";
            // 
            // massettiYSchieraUpDown
            // 
            this.massettiYSchieraUpDown.Location = new System.Drawing.Point(169, 37);
            this.massettiYSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massettiYSchieraUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.massettiYSchieraUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.massettiYSchieraUpDown.Name = "massettiYSchieraUpDown";
            this.massettiYSchieraUpDown.Size = new System.Drawing.Size(107, 22);
            this.massettiYSchieraUpDown.TabIndex = 21;
            this.massettiYSchieraUpDown.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // massettiXSchieraUpDown
            // 
            this.massettiXSchieraUpDown.Location = new System.Drawing.Point(16, 37);
            this.massettiXSchieraUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massettiXSchieraUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.massettiXSchieraUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.massettiXSchieraUpDown.Name = "massettiXSchieraUpDown";
            this.massettiXSchieraUpDown.Size = new System.Drawing.Size(107, 22);
            this.massettiXSchieraUpDown.TabIndex = 20;
            this.massettiXSchieraUpDown.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label47.Location = new System.Drawing.Point(111, 32);
            this.label47.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(282, 20);
            this.label47.TabIndex = 38;
            this.label47.Text = "CHE TIPO DI COPERTURA HA?";
            // 
            // TipoCoperturaSchieraComboBox
            // 
            this.TipoCoperturaSchieraComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoCoperturaSchieraComboBox.FormattingEnabled = true;
            this.TipoCoperturaSchieraComboBox.Items.AddRange(new object[] {
            "piana",
            "2 falde",
            "4 falde"});
            this.TipoCoperturaSchieraComboBox.Location = new System.Drawing.Point(101, 71);
            this.TipoCoperturaSchieraComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TipoCoperturaSchieraComboBox.Name = "TipoCoperturaSchieraComboBox";
            this.TipoCoperturaSchieraComboBox.Size = new System.Drawing.Size(292, 24);
            this.TipoCoperturaSchieraComboBox.TabIndex = 37;
            this.TipoCoperturaSchieraComboBox.SelectedIndexChanged += new System.EventHandler(this.TipoCoperturaSchieraComboBox_SelectedIndexChanged);
            // 
            // CapannoneTabPage
            // 
            this.CapannoneTabPage.Controls.Add(this.tabControl5);
            this.CapannoneTabPage.Location = new System.Drawing.Point(4, 25);
            this.CapannoneTabPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CapannoneTabPage.Name = "CapannoneTabPage";
            this.CapannoneTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CapannoneTabPage.Size = new System.Drawing.Size(549, 472);
            this.CapannoneTabPage.TabIndex = 11;
            this.CapannoneTabPage.Text = "CAPANNONE";
            this.CapannoneTabPage.UseVisualStyleBackColor = true;
            // 
            // tabControl5
            // 
            this.tabControl5.Controls.Add(this.tabPage10);
            this.tabControl5.Controls.Add(this.tabPage13);
            this.tabControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl5.Location = new System.Drawing.Point(3, 2);
            this.tabControl5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControl5.Name = "tabControl5";
            this.tabControl5.SelectedIndex = 0;
            this.tabControl5.Size = new System.Drawing.Size(543, 468);
            this.tabControl5.TabIndex = 1;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.label32);
            this.tabPage10.Controls.Add(this.ElevationCapannoneUpDown);
            this.tabPage10.Controls.Add(this.label34);
            this.tabPage10.Controls.Add(this.LyCapannoneUpDown);
            this.tabPage10.Controls.Add(this.label35);
            this.tabPage10.Controls.Add(this.LxCapannoneUpDown);
            this.tabPage10.Controls.Add(this.label36);
            this.tabPage10.Controls.Add(this.label31);
            this.tabPage10.Controls.Add(this.StrutturaCapannoneComboBox);
            this.tabPage10.Controls.Add(this.DescrizioneCapannoneTextBox);
            this.tabPage10.Controls.Add(this.label27);
            this.tabPage10.Controls.Add(this.NomeCapannoneTextBox);
            this.tabPage10.Controls.Add(this.label28);
            this.tabPage10.Location = new System.Drawing.Point(4, 25);
            this.tabPage10.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage10.Size = new System.Drawing.Size(535, 439);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "Generale";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(29, 174);
            this.label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(309, 20);
            this.label32.TabIndex = 78;
            this.label32.Text = "LE DIMENSIONI DEL CAPANNONE";
            // 
            // ElevationCapannoneUpDown
            // 
            this.ElevationCapannoneUpDown.DecimalPlaces = 2;
            this.ElevationCapannoneUpDown.Enabled = false;
            this.ElevationCapannoneUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ElevationCapannoneUpDown.Location = new System.Drawing.Point(219, 270);
            this.ElevationCapannoneUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ElevationCapannoneUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.ElevationCapannoneUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.ElevationCapannoneUpDown.Name = "ElevationCapannoneUpDown";
            this.ElevationCapannoneUpDown.Size = new System.Drawing.Size(133, 22);
            this.ElevationCapannoneUpDown.TabIndex = 75;
            this.ElevationCapannoneUpDown.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(29, 273);
            this.label34.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(140, 17);
            this.label34.TabIndex = 74;
            this.label34.Text = "Altezza totale [metri]:";
            // 
            // LyCapannoneUpDown
            // 
            this.LyCapannoneUpDown.DecimalPlaces = 2;
            this.LyCapannoneUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LyCapannoneUpDown.Location = new System.Drawing.Point(219, 238);
            this.LyCapannoneUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LyCapannoneUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LyCapannoneUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LyCapannoneUpDown.Name = "LyCapannoneUpDown";
            this.LyCapannoneUpDown.Size = new System.Drawing.Size(133, 22);
            this.LyCapannoneUpDown.TabIndex = 73;
            this.LyCapannoneUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(29, 206);
            this.label35.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(181, 17);
            this.label35.TabIndex = 72;
            this.label35.Text = "Dimensione lungo X [metri]:";
            // 
            // LxCapannoneUpDown
            // 
            this.LxCapannoneUpDown.DecimalPlaces = 2;
            this.LxCapannoneUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LxCapannoneUpDown.Location = new System.Drawing.Point(219, 204);
            this.LxCapannoneUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LxCapannoneUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LxCapannoneUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.LxCapannoneUpDown.Name = "LxCapannoneUpDown";
            this.LxCapannoneUpDown.Size = new System.Drawing.Size(133, 22);
            this.LxCapannoneUpDown.TabIndex = 71;
            this.LxCapannoneUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(29, 241);
            this.label36.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(181, 17);
            this.label36.TabIndex = 70;
            this.label36.Text = "Dimensione lungo Y [metri]:";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(19, 100);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(112, 17);
            this.label31.TabIndex = 60;
            this.label31.Text = "Tipo di struttura:";
            // 
            // StrutturaCapannoneComboBox
            // 
            this.StrutturaCapannoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StrutturaCapannoneComboBox.FormattingEnabled = true;
            this.StrutturaCapannoneComboBox.Items.AddRange(new object[] {
            "Muratura",
            "Cemento Armato",
            "Acciaio"});
            this.StrutturaCapannoneComboBox.Location = new System.Drawing.Point(21, 121);
            this.StrutturaCapannoneComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.StrutturaCapannoneComboBox.Name = "StrutturaCapannoneComboBox";
            this.StrutturaCapannoneComboBox.Size = new System.Drawing.Size(151, 24);
            this.StrutturaCapannoneComboBox.TabIndex = 59;
            // 
            // DescrizioneCapannoneTextBox
            // 
            this.DescrizioneCapannoneTextBox.Location = new System.Drawing.Point(149, 53);
            this.DescrizioneCapannoneTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DescrizioneCapannoneTextBox.Name = "DescrizioneCapannoneTextBox";
            this.DescrizioneCapannoneTextBox.Size = new System.Drawing.Size(377, 22);
            this.DescrizioneCapannoneTextBox.TabIndex = 55;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.Location = new System.Drawing.Point(15, 18);
            this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(63, 20);
            this.label27.TabIndex = 54;
            this.label27.Text = "Nome:";
            // 
            // NomeCapannoneTextBox
            // 
            this.NomeCapannoneTextBox.Location = new System.Drawing.Point(91, 18);
            this.NomeCapannoneTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NomeCapannoneTextBox.Name = "NomeCapannoneTextBox";
            this.NomeCapannoneTextBox.Size = new System.Drawing.Size(165, 22);
            this.NomeCapannoneTextBox.TabIndex = 53;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(15, 54);
            this.label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(116, 20);
            this.label28.TabIndex = 52;
            this.label28.Text = "Descrizione:";
            // 
            // tabPage13
            // 
            this.tabPage13.Location = new System.Drawing.Point(4, 25);
            this.tabPage13.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage13.Size = new System.Drawing.Size(533, 435);
            this.tabPage13.TabIndex = 2;
            this.tabPage13.Text = "Copertura";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // frmWizardEdiMod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 556);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.Name = "frmWizardEdiMod";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard per la creazione dell'edificio";
            this.Load += new System.EventHandler(this.frmWizardEdiMod_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.WizardTabControl.ResumeLayout(false);
            this.TipoTabPage.ResumeLayout(false);
            this.TipoTabPage.PerformLayout();
            this.EdificioTabPage.ResumeLayout(false);
            this.MultipianoTabControl.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hSolaioEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hMansardaEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hInterratoEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hPianoEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LyEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPianiEdificioUpDown)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nScaleEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nAscensoriEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nCantinoleNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nBoxNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nNegoziNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUnitàEdificioUpDown)).EndInit();
            this.CoperturaEdificioTabPage.ResumeLayout(false);
            this.CoperturaEdificioTabPage.PerformLayout();
            this.CopInclinataEdificioGroupBox.ResumeLayout(false);
            this.CopInclinataEdificioGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopLCornicioneEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHGrondaEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHColmoEdificioUpDown)).EndInit();
            this.CopPianaEdificioGroupBox.ResumeLayout(false);
            this.CopPianaEdificioGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.massettiYEdificioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiXEdificioUpDown)).EndInit();
            this.VillaTabPage.ResumeLayout(false);
            this.VillaTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hSolaioVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hMansardaVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hInterratoVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hPianoVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LyVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPianiVillaUpDown)).EndInit();
            this.CoperturaVillaTabPage.ResumeLayout(false);
            this.CoperturaVillaTabPage.PerformLayout();
            this.CopInclinataVillaGroupBox.ResumeLayout(false);
            this.CopInclinataVillaGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopLCornicioneVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHGrondaVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHColmoVillaUpDown)).EndInit();
            this.CopPianaVillaGroupBox.ResumeLayout(false);
            this.CopPianaVillaGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.massettiYVillaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiXVillaUpDown)).EndInit();
            this.CaseAssociateTabPage.ResumeLayout(false);
            this.SchieraTabControl.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUnitàSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hSolaioSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hMansardaSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hInterratoSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hPianoSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LySchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPianiSchieraUpDown)).EndInit();
            this.CoperturaSchieraTabPage.ResumeLayout(false);
            this.CoperturaSchieraTabPage.PerformLayout();
            this.CopPianaSchieraGroupBox.ResumeLayout(false);
            this.CopPianaSchieraGroupBox.PerformLayout();
            this.CopInclinataSchieraGroupBox.ResumeLayout(false);
            this.CopInclinataSchieraGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopLCornicioneSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHGrondaSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CopHColmoSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiYSchieraUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.massettiXSchieraUpDown)).EndInit();
            this.CapannoneTabPage.ResumeLayout(false);
            this.tabControl5.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ElevationCapannoneUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LyCapannoneUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LxCapannoneUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.TabControl WizardTabControl;
        private System.Windows.Forms.TabPage StartTabPage;
        private System.Windows.Forms.TabPage EdificioTabPage;
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.Button EndButton;
        private System.Windows.Forms.Button SkypButton;
        private System.Windows.Forms.TabPage ReadyTabPage;
        private System.Windows.Forms.TabPage TipoTabPage;
        private System.Windows.Forms.RadioButton CapannoneRadioButton;
        private System.Windows.Forms.RadioButton CaseAssociateRadioButton;
        private System.Windows.Forms.RadioButton VillaRadioButton;
        private System.Windows.Forms.RadioButton MultipianoRadioButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage VillaTabPage;
        private System.Windows.Forms.TabPage CaseAssociateTabPage;
        private System.Windows.Forms.TabPage CapannoneTabPage;
        private System.Windows.Forms.TabControl MultipianoTabControl;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox ImpiantoCentralizzatoEdificioCheckBox;
        private System.Windows.Forms.TextBox DescrizioneEdificioTextBox;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox CategoriaEdificioComboBox;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.NumericUpDown hSolaioEdificioUpDown;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox NomeEdificioTextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown hMansardaEdificioUpDown;
        private System.Windows.Forms.NumericUpDown hInterratoEdificioUpDown;
        private System.Windows.Forms.NumericUpDown hPianoEdificioUpDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown ElevationEdificioUpDown;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown LyEdificioUpDown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown LxEdificioUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox StrutturaEdificioComboBox;
        private System.Windows.Forms.CheckBox MansardaEdificioCheckBox;
        private System.Windows.Forms.CheckBox InterratoEdificioCheckBox;
        private System.Windows.Forms.NumericUpDown nPianiEdificioUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckBox UnitaPTCheckBox;
        private System.Windows.Forms.NumericUpDown nScaleEdificioUpDown;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.NumericUpDown nAscensoriEdificioUpDown;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.NumericUpDown nCantinoleNumericUpDown;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.NumericUpDown nBoxNumericUpDown;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.NumericUpDown nNegoziNumericUpDown;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.NumericUpDown nUnitàEdificioUpDown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox CondominioEdificioCheckBox;
        private System.Windows.Forms.TabPage CoperturaEdificioTabPage;
        private System.Windows.Forms.ComboBox TipoCoperturaEdificioComboBox;
        private System.Windows.Forms.GroupBox CopInclinataEdificioGroupBox;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.NumericUpDown CopLCornicioneEdificioUpDown;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown CopHGrondaEdificioUpDown;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.NumericUpDown CopHColmoEdificioUpDown;
        private System.Windows.Forms.GroupBox CopPianaEdificioGroupBox;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown massettiYEdificioUpDown;
        private System.Windows.Forms.NumericUpDown massettiXEdificioUpDown;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabControl SchieraTabControl;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TextBox DescrizioneSchieraTextBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox NomeSchieraTextBox;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TabPage CoperturaSchieraTabPage;
        private System.Windows.Forms.TabControl tabControl5;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.TextBox DescrizioneCapannoneTextBox;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox NomeCapannoneTextBox;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.NumericUpDown ElevationCapannoneUpDown;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.NumericUpDown LyCapannoneUpDown;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.NumericUpDown LxCapannoneUpDown;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox StrutturaCapannoneComboBox;
        private System.Windows.Forms.TabControl VillaTabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.NumericUpDown hSolaioVillaUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.NumericUpDown hMansardaVillaUpDown;
        private System.Windows.Forms.NumericUpDown hInterratoVillaUpDown;
        private System.Windows.Forms.NumericUpDown hPianoVillaUpDown;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.NumericUpDown ElevationVillaUpDown;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.NumericUpDown LyVillaUpDown;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.NumericUpDown LxVillaUpDown;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.ComboBox StrutturaVillaComboBox;
        private System.Windows.Forms.CheckBox MansardaVillaCheckBox;
        private System.Windows.Forms.CheckBox InterratoVillaCheckBox;
        private System.Windows.Forms.NumericUpDown nPianiVillaUpDown;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox DescrizioneVillaTextBox;
        private System.Windows.Forms.TextBox NomeVillaTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage CoperturaVillaTabPage;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.NumericUpDown nUnitàSchieraUpDown;
        private System.Windows.Forms.NumericUpDown hSolaioSchieraUpDown;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.NumericUpDown hMansardaSchieraUpDown;
        private System.Windows.Forms.NumericUpDown hInterratoSchieraUpDown;
        private System.Windows.Forms.NumericUpDown hPianoSchieraUpDown;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.NumericUpDown ElevationSchieraUpDown;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.NumericUpDown LySchieraUpDown;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.NumericUpDown LxSchieraUpDown;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.ComboBox StrutturaSchieraComboBox;
        private System.Windows.Forms.CheckBox MansardaSchieraCheckBox;
        private System.Windows.Forms.CheckBox InterratoSchieraCheckBox;
        private System.Windows.Forms.NumericUpDown nPianiSchieraUpDown;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox TipoCoperturaVillaComboBox;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.ComboBox TipoCoperturaSchieraComboBox;
        private System.Windows.Forms.GroupBox CopInclinataVillaGroupBox;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.NumericUpDown CopLCornicioneVillaUpDown;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.NumericUpDown CopHGrondaVillaUpDown;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.NumericUpDown CopHColmoVillaUpDown;
        private System.Windows.Forms.GroupBox CopPianaVillaGroupBox;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.NumericUpDown massettiYVillaUpDown;
        private System.Windows.Forms.NumericUpDown massettiXVillaUpDown;
        private System.Windows.Forms.GroupBox CopInclinataSchieraGroupBox;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.NumericUpDown CopLCornicioneSchieraUpDown;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.NumericUpDown CopHGrondaSchieraUpDown;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.NumericUpDown CopHColmoSchieraUpDown;
        private System.Windows.Forms.GroupBox CopPianaSchieraGroupBox;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.NumericUpDown massettiYSchieraUpDown;
        private System.Windows.Forms.NumericUpDown massettiXSchieraUpDown;
    }
}
