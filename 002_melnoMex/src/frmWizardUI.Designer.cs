namespace melnoMex
{
    partial class frmWizardUI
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

        private void InitializeComponent()
        {
            this.txtNome = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkSoggiorno = new System.Windows.Forms.CheckBox();
            this.chkBagno1 = new System.Windows.Forms.CheckBox();
            this.chkIngresso = new System.Windows.Forms.CheckBox();
            this.chkBagno2 = new System.Windows.Forms.CheckBox();
            this.chkLetto1 = new System.Windows.Forms.CheckBox();
            this.chkLetto2 = new System.Windows.Forms.CheckBox();
            this.chkLetto3 = new System.Windows.Forms.CheckBox();
            this.chkCucina = new System.Windows.Forms.CheckBox();
            this.chkSoggiornoAC = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblEdificio = new System.Windows.Forms.Label();
            this.numIngresso = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numSoggiorno = new System.Windows.Forms.NumericUpDown();
            this.numCucina = new System.Windows.Forms.NumericUpDown();
            this.numBagno1 = new System.Windows.Forms.NumericUpDown();
            this.lblMq = new System.Windows.Forms.Label();
            this.numBagno2 = new System.Windows.Forms.NumericUpDown();
            this.numLetto1 = new System.Windows.Forms.NumericUpDown();
            this.numLetto2 = new System.Windows.Forms.NumericUpDown();
            this.numLetto3 = new System.Windows.Forms.NumericUpDown();
            this.numSoggiornoAC = new System.Windows.Forms.NumericUpDown();
            this.cmbScale = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbPiani = new System.Windows.Forms.ComboBox();
            this.numDisimpegno = new System.Windows.Forms.NumericUpDown();
            this.chkDisimpegno = new System.Windows.Forms.CheckBox();
            this.numCorridoio = new System.Windows.Forms.NumericUpDown();
            this.chkCorridoio = new System.Windows.Forms.CheckBox();
            this.numRipostiglio = new System.Windows.Forms.NumericUpDown();
            this.chkRipostiglio = new System.Windows.Forms.CheckBox();
            this.numBalconi = new System.Windows.Forms.NumericUpDown();
            this.chkBalconi = new System.Windows.Forms.CheckBox();
            this.lblPrezzo = new System.Windows.Forms.Label();
            this.numPrezzo = new System.Windows.Forms.NumericUpDown();
            this.numSupLorda = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbEdifici = new System.Windows.Forms.ComboBox();
            this.btnApp1 = new System.Windows.Forms.Button();
            this.btnApp2 = new System.Windows.Forms.Button();
            this.btnApp3 = new System.Windows.Forms.Button();
            this.btnApp4 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numIngresso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiorno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCucina)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiornoAC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDisimpegno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorridoio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRipostiglio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalconi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrezzo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupLorda)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNome
            // 
            this.txtNome.Location = new System.Drawing.Point(57, 15);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(89, 20);
            this.txtNome.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Nome:";
            // 
            // chkSoggiorno
            // 
            this.chkSoggiorno.AutoSize = true;
            this.chkSoggiorno.Location = new System.Drawing.Point(26, 136);
            this.chkSoggiorno.Name = "chkSoggiorno";
            this.chkSoggiorno.Size = new System.Drawing.Size(74, 17);
            this.chkSoggiorno.TabIndex = 2;
            this.chkSoggiorno.Text = "Soggiorno";
            this.chkSoggiorno.UseVisualStyleBackColor = true;
            this.chkSoggiorno.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkBagno1
            // 
            this.chkBagno1.AutoSize = true;
            this.chkBagno1.Location = new System.Drawing.Point(26, 204);
            this.chkBagno1.Name = "chkBagno1";
            this.chkBagno1.Size = new System.Drawing.Size(105, 17);
            this.chkBagno1.TabIndex = 3;
            this.chkBagno1.Text = "Bagno principale";
            this.chkBagno1.UseVisualStyleBackColor = true;
            this.chkBagno1.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkIngresso
            // 
            this.chkIngresso.AutoSize = true;
            this.chkIngresso.Location = new System.Drawing.Point(26, 113);
            this.chkIngresso.Name = "chkIngresso";
            this.chkIngresso.Size = new System.Drawing.Size(66, 17);
            this.chkIngresso.TabIndex = 4;
            this.chkIngresso.Text = "Ingresso";
            this.chkIngresso.UseVisualStyleBackColor = true;
            this.chkIngresso.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkBagno2
            // 
            this.chkBagno2.AutoSize = true;
            this.chkBagno2.Location = new System.Drawing.Point(26, 227);
            this.chkBagno2.Name = "chkBagno2";
            this.chkBagno2.Size = new System.Drawing.Size(112, 17);
            this.chkBagno2.TabIndex = 5;
            this.chkBagno2.Text = "Bagno secondario";
            this.chkBagno2.UseVisualStyleBackColor = true;
            this.chkBagno2.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkLetto1
            // 
            this.chkLetto1.AutoSize = true;
            this.chkLetto1.Location = new System.Drawing.Point(26, 250);
            this.chkLetto1.Name = "chkLetto1";
            this.chkLetto1.Size = new System.Drawing.Size(100, 17);
            this.chkLetto1.TabIndex = 6;
            this.chkLetto1.Text = "Camera da letto";
            this.chkLetto1.UseVisualStyleBackColor = true;
            this.chkLetto1.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkLetto2
            // 
            this.chkLetto2.AutoSize = true;
            this.chkLetto2.Location = new System.Drawing.Point(26, 273);
            this.chkLetto2.Name = "chkLetto2";
            this.chkLetto2.Size = new System.Drawing.Size(113, 17);
            this.chkLetto2.TabIndex = 7;
            this.chkLetto2.Text = "2° Camera da letto";
            this.chkLetto2.UseVisualStyleBackColor = true;
            this.chkLetto2.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkLetto3
            // 
            this.chkLetto3.AutoSize = true;
            this.chkLetto3.Location = new System.Drawing.Point(26, 296);
            this.chkLetto3.Name = "chkLetto3";
            this.chkLetto3.Size = new System.Drawing.Size(113, 17);
            this.chkLetto3.TabIndex = 8;
            this.chkLetto3.Text = "3° Camera da letto";
            this.chkLetto3.UseVisualStyleBackColor = true;
            this.chkLetto3.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkCucina
            // 
            this.chkCucina.AutoSize = true;
            this.chkCucina.Location = new System.Drawing.Point(26, 159);
            this.chkCucina.Name = "chkCucina";
            this.chkCucina.Size = new System.Drawing.Size(59, 17);
            this.chkCucina.TabIndex = 9;
            this.chkCucina.Text = "Cucina";
            this.chkCucina.UseVisualStyleBackColor = true;
            this.chkCucina.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkSoggiornoAC
            // 
            this.chkSoggiornoAC.AutoSize = true;
            this.chkSoggiornoAC.Location = new System.Drawing.Point(26, 181);
            this.chkSoggiornoAC.Name = "chkSoggiornoAC";
            this.chkSoggiornoAC.Size = new System.Drawing.Size(166, 17);
            this.chkSoggiornoAC.TabIndex = 10;
            this.chkSoggiornoAC.Text = "Soggiorno con angolo cottura";
            this.chkSoggiornoAC.UseVisualStyleBackColor = true;
            this.chkSoggiornoAC.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(85, 492);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(176, 492);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblEdificio
            // 
            this.lblEdificio.AutoSize = true;
            this.lblEdificio.Location = new System.Drawing.Point(152, 18);
            this.lblEdificio.Name = "lblEdificio";
            this.lblEdificio.Size = new System.Drawing.Size(44, 13);
            this.lblEdificio.TabIndex = 13;
            this.lblEdificio.Text = "Edificio:";
            // 
            // numIngresso
            // 
            this.numIngresso.DecimalPlaces = 2;
            this.numIngresso.Location = new System.Drawing.Point(240, 113);
            this.numIngresso.Name = "numIngresso";
            this.numIngresso.Size = new System.Drawing.Size(75, 20);
            this.numIngresso.TabIndex = 15;
            this.numIngresso.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(237, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Area netta(mq):";
            // 
            // numSoggiorno
            // 
            this.numSoggiorno.DecimalPlaces = 2;
            this.numSoggiorno.Location = new System.Drawing.Point(240, 134);
            this.numSoggiorno.Name = "numSoggiorno";
            this.numSoggiorno.Size = new System.Drawing.Size(75, 20);
            this.numSoggiorno.TabIndex = 17;
            this.numSoggiorno.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numCucina
            // 
            this.numCucina.DecimalPlaces = 2;
            this.numCucina.Location = new System.Drawing.Point(240, 156);
            this.numCucina.Name = "numCucina";
            this.numCucina.Size = new System.Drawing.Size(75, 20);
            this.numCucina.TabIndex = 18;
            this.numCucina.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numBagno1
            // 
            this.numBagno1.DecimalPlaces = 2;
            this.numBagno1.Location = new System.Drawing.Point(240, 204);
            this.numBagno1.Name = "numBagno1";
            this.numBagno1.Size = new System.Drawing.Size(75, 20);
            this.numBagno1.TabIndex = 19;
            this.numBagno1.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // lblMq
            // 
            this.lblMq.AutoSize = true;
            this.lblMq.Location = new System.Drawing.Point(283, 432);
            this.lblMq.Name = "lblMq";
            this.lblMq.Size = new System.Drawing.Size(28, 13);
            this.lblMq.TabIndex = 20;
            this.lblMq.Text = "0.00";
            // 
            // numBagno2
            // 
            this.numBagno2.DecimalPlaces = 2;
            this.numBagno2.Location = new System.Drawing.Point(239, 227);
            this.numBagno2.Name = "numBagno2";
            this.numBagno2.Size = new System.Drawing.Size(75, 20);
            this.numBagno2.TabIndex = 21;
            this.numBagno2.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numLetto1
            // 
            this.numLetto1.DecimalPlaces = 2;
            this.numLetto1.Location = new System.Drawing.Point(240, 250);
            this.numLetto1.Name = "numLetto1";
            this.numLetto1.Size = new System.Drawing.Size(75, 20);
            this.numLetto1.TabIndex = 22;
            this.numLetto1.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numLetto2
            // 
            this.numLetto2.DecimalPlaces = 2;
            this.numLetto2.Location = new System.Drawing.Point(239, 272);
            this.numLetto2.Name = "numLetto2";
            this.numLetto2.Size = new System.Drawing.Size(75, 20);
            this.numLetto2.TabIndex = 23;
            this.numLetto2.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numLetto3
            // 
            this.numLetto3.DecimalPlaces = 2;
            this.numLetto3.Location = new System.Drawing.Point(240, 293);
            this.numLetto3.Name = "numLetto3";
            this.numLetto3.Size = new System.Drawing.Size(75, 20);
            this.numLetto3.TabIndex = 24;
            this.numLetto3.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numSoggiornoAC
            // 
            this.numSoggiornoAC.DecimalPlaces = 2;
            this.numSoggiornoAC.Location = new System.Drawing.Point(240, 181);
            this.numSoggiornoAC.Name = "numSoggiornoAC";
            this.numSoggiornoAC.Size = new System.Drawing.Size(75, 20);
            this.numSoggiornoAC.TabIndex = 25;
            this.numSoggiornoAC.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // cmbScale
            // 
            this.cmbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScale.FormattingEnabled = true;
            this.cmbScale.Items.AddRange(new object[] {
            "Villa monofamiliare",
            "Villa bifamiliare",
            "Villetta a schiera",
            "Edificio multipiano",
            "Capannone"});
            this.cmbScale.Location = new System.Drawing.Point(166, 55);
            this.cmbScale.Name = "cmbScale";
            this.cmbScale.Size = new System.Drawing.Size(154, 21);
            this.cmbScale.TabIndex = 96;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(163, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 95;
            this.label2.Text = "Scala:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 94;
            this.label4.Text = "Piano:";
            // 
            // cmbPiani
            // 
            this.cmbPiani.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPiani.FormattingEnabled = true;
            this.cmbPiani.Items.AddRange(new object[] {
            "Muratura",
            "Cemento armato",
            "Acciaio"});
            this.cmbPiani.Location = new System.Drawing.Point(16, 55);
            this.cmbPiani.Name = "cmbPiani";
            this.cmbPiani.Size = new System.Drawing.Size(131, 21);
            this.cmbPiani.TabIndex = 93;
            // 
            // numDisimpegno
            // 
            this.numDisimpegno.DecimalPlaces = 2;
            this.numDisimpegno.Location = new System.Drawing.Point(239, 319);
            this.numDisimpegno.Name = "numDisimpegno";
            this.numDisimpegno.Size = new System.Drawing.Size(75, 20);
            this.numDisimpegno.TabIndex = 98;
            // 
            // chkDisimpegno
            // 
            this.chkDisimpegno.AutoSize = true;
            this.chkDisimpegno.Location = new System.Drawing.Point(26, 322);
            this.chkDisimpegno.Name = "chkDisimpegno";
            this.chkDisimpegno.Size = new System.Drawing.Size(81, 17);
            this.chkDisimpegno.TabIndex = 97;
            this.chkDisimpegno.Text = "Disimpegno";
            this.chkDisimpegno.UseVisualStyleBackColor = true;
            this.chkDisimpegno.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // numCorridoio
            // 
            this.numCorridoio.DecimalPlaces = 2;
            this.numCorridoio.Location = new System.Drawing.Point(239, 345);
            this.numCorridoio.Name = "numCorridoio";
            this.numCorridoio.Size = new System.Drawing.Size(75, 20);
            this.numCorridoio.TabIndex = 100;
            // 
            // chkCorridoio
            // 
            this.chkCorridoio.AutoSize = true;
            this.chkCorridoio.Location = new System.Drawing.Point(26, 348);
            this.chkCorridoio.Name = "chkCorridoio";
            this.chkCorridoio.Size = new System.Drawing.Size(67, 17);
            this.chkCorridoio.TabIndex = 99;
            this.chkCorridoio.Text = "Corridoio";
            this.chkCorridoio.UseVisualStyleBackColor = true;
            this.chkCorridoio.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // numRipostiglio
            // 
            this.numRipostiglio.DecimalPlaces = 2;
            this.numRipostiglio.Location = new System.Drawing.Point(240, 371);
            this.numRipostiglio.Name = "numRipostiglio";
            this.numRipostiglio.Size = new System.Drawing.Size(75, 20);
            this.numRipostiglio.TabIndex = 102;
            // 
            // chkRipostiglio
            // 
            this.chkRipostiglio.AutoSize = true;
            this.chkRipostiglio.Location = new System.Drawing.Point(27, 374);
            this.chkRipostiglio.Name = "chkRipostiglio";
            this.chkRipostiglio.Size = new System.Drawing.Size(74, 17);
            this.chkRipostiglio.TabIndex = 101;
            this.chkRipostiglio.Text = "Ripostiglio";
            this.chkRipostiglio.UseVisualStyleBackColor = true;
            this.chkRipostiglio.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // numBalconi
            // 
            this.numBalconi.DecimalPlaces = 2;
            this.numBalconi.Location = new System.Drawing.Point(239, 397);
            this.numBalconi.Name = "numBalconi";
            this.numBalconi.Size = new System.Drawing.Size(75, 20);
            this.numBalconi.TabIndex = 104;
            // 
            // chkBalconi
            // 
            this.chkBalconi.AutoSize = true;
            this.chkBalconi.Location = new System.Drawing.Point(26, 400);
            this.chkBalconi.Name = "chkBalconi";
            this.chkBalconi.Size = new System.Drawing.Size(106, 17);
            this.chkBalconi.TabIndex = 103;
            this.chkBalconi.Text = "Balconi e terrazzi";
            this.chkBalconi.UseVisualStyleBackColor = true;
            this.chkBalconi.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // lblPrezzo
            // 
            this.lblPrezzo.AutoSize = true;
            this.lblPrezzo.Location = new System.Drawing.Point(25, 458);
            this.lblPrezzo.Name = "lblPrezzo";
            this.lblPrezzo.Size = new System.Drawing.Size(54, 13);
            this.lblPrezzo.TabIndex = 105;
            this.lblPrezzo.Text = "Prezzo(€):";
            // 
            // numPrezzo
            // 
            this.numPrezzo.Location = new System.Drawing.Point(103, 455);
            this.numPrezzo.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numPrezzo.Name = "numPrezzo";
            this.numPrezzo.Size = new System.Drawing.Size(107, 20);
            this.numPrezzo.TabIndex = 106;
            // 
            // numSupLorda
            // 
            this.numSupLorda.DecimalPlaces = 2;
            this.numSupLorda.Location = new System.Drawing.Point(103, 429);
            this.numSupLorda.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numSupLorda.Name = "numSupLorda";
            this.numSupLorda.Size = new System.Drawing.Size(107, 20);
            this.numSupLorda.TabIndex = 108;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 432);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 13);
            this.label5.TabIndex = 107;
            this.label5.Text = "Area lorda(mq):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(237, 432);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 109;
            this.label6.Text = "Totale:";
            // 
            // cmbEdifici
            // 
            this.cmbEdifici.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEdifici.FormattingEnabled = true;
            this.cmbEdifici.Items.AddRange(new object[] {
            "Villa monofamiliare",
            "Villa bifamiliare",
            "Villetta a schiera",
            "Edificio multipiano",
            "Capannone"});
            this.cmbEdifici.Location = new System.Drawing.Point(202, 15);
            this.cmbEdifici.Name = "cmbEdifici";
            this.cmbEdifici.Size = new System.Drawing.Size(118, 21);
            this.cmbEdifici.TabIndex = 110;
            this.cmbEdifici.SelectedIndexChanged += new System.EventHandler(this.cmbEdifici_SelectedIndexChanged);
            // 
            // btnApp1
            // 
            this.btnApp1.Location = new System.Drawing.Point(26, 82);
            this.btnApp1.Name = "btnApp1";
            this.btnApp1.Size = new System.Drawing.Size(46, 21);
            this.btnApp1.TabIndex = 111;
            this.btnApp1.Text = "60mq";
            this.btnApp1.UseVisualStyleBackColor = true;
            this.btnApp1.Click += new System.EventHandler(this.btnApp1_Click);
            // 
            // btnApp2
            // 
            this.btnApp2.Location = new System.Drawing.Point(78, 82);
            this.btnApp2.Name = "btnApp2";
            this.btnApp2.Size = new System.Drawing.Size(48, 21);
            this.btnApp2.TabIndex = 112;
            this.btnApp2.Text = "90mq";
            this.btnApp2.UseVisualStyleBackColor = true;
            this.btnApp2.Click += new System.EventHandler(this.btnApp2_Click);
            // 
            // btnApp3
            // 
            this.btnApp3.Location = new System.Drawing.Point(132, 82);
            this.btnApp3.Name = "btnApp3";
            this.btnApp3.Size = new System.Drawing.Size(48, 21);
            this.btnApp3.TabIndex = 113;
            this.btnApp3.Text = "120mq";
            this.btnApp3.UseVisualStyleBackColor = true;
            this.btnApp3.Click += new System.EventHandler(this.btnApp3_Click);
            // 
            // btnApp4
            // 
            this.btnApp4.Location = new System.Drawing.Point(186, 82);
            this.btnApp4.Name = "btnApp4";
            this.btnApp4.Size = new System.Drawing.Size(48, 21);
            this.btnApp4.TabIndex = 114;
            this.btnApp4.Text = "150mq";
            this.btnApp4.UseVisualStyleBackColor = true;
            this.btnApp4.Click += new System.EventHandler(this.btnApp4_Click);
            // 
            // frmWizardUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 531);
            this.Controls.Add(this.btnApp4);
            this.Controls.Add(this.btnApp3);
            this.Controls.Add(this.btnApp2);
            this.Controls.Add(this.btnApp1);
            this.Controls.Add(this.cmbEdifici);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numSupLorda);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numPrezzo);
            this.Controls.Add(this.lblPrezzo);
            this.Controls.Add(this.numBalconi);
            this.Controls.Add(this.chkBalconi);
            this.Controls.Add(this.numRipostiglio);
            this.Controls.Add(this.chkRipostiglio);
            this.Controls.Add(this.numCorridoio);
            this.Controls.Add(this.chkCorridoio);
            this.Controls.Add(this.numDisimpegno);
            this.Controls.Add(this.chkDisimpegno);
            this.Controls.Add(this.cmbScale);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbPiani);
            this.Controls.Add(this.numSoggiornoAC);
            this.Controls.Add(this.numLetto3);
            this.Controls.Add(this.numLetto2);
            this.Controls.Add(this.numLetto1);
            this.Controls.Add(this.numBagno2);
            this.Controls.Add(this.lblMq);
            this.Controls.Add(this.numBagno1);
            this.Controls.Add(this.numCucina);
            this.Controls.Add(this.numSoggiorno);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numIngresso);
            this.Controls.Add(this.lblEdificio);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkSoggiornoAC);
            this.Controls.Add(this.chkCucina);
            this.Controls.Add(this.chkLetto3);
            this.Controls.Add(this.chkLetto2);
            this.Controls.Add(this.chkLetto1);
            this.Controls.Add(this.chkBagno2);
            this.Controls.Add(this.chkIngresso);
            this.Controls.Add(this.chkBagno1);
            this.Controls.Add(this.chkSoggiorno);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmWizardUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Unità immobiliare";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWizardUI_FormClosed);
            this.Load += new System.EventHandler(this.frmWizardUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numIngresso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiorno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCucina)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiornoAC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDisimpegno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorridoio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRipostiglio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalconi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrezzo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupLorda)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkSoggiorno;
        private System.Windows.Forms.CheckBox chkBagno1;
        private System.Windows.Forms.CheckBox chkIngresso;
        private System.Windows.Forms.CheckBox chkBagno2;
        private System.Windows.Forms.CheckBox chkLetto1;
        private System.Windows.Forms.CheckBox chkLetto2;
        private System.Windows.Forms.CheckBox chkLetto3;
        private System.Windows.Forms.CheckBox chkCucina;
        private System.Windows.Forms.CheckBox chkSoggiornoAC;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblEdificio;
        private System.Windows.Forms.NumericUpDown numIngresso;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numSoggiorno;
        private System.Windows.Forms.NumericUpDown numCucina;
        private System.Windows.Forms.NumericUpDown numBagno1;
        private System.Windows.Forms.Label lblMq;
        private System.Windows.Forms.NumericUpDown numBagno2;
        private System.Windows.Forms.NumericUpDown numLetto1;
        private System.Windows.Forms.NumericUpDown numLetto2;
        private System.Windows.Forms.NumericUpDown numLetto3;
        private System.Windows.Forms.NumericUpDown numSoggiornoAC;
        private System.Windows.Forms.ComboBox cmbScale;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbPiani;
        private System.Windows.Forms.NumericUpDown numDisimpegno;
        private System.Windows.Forms.CheckBox chkDisimpegno;
        private System.Windows.Forms.NumericUpDown numCorridoio;
        private System.Windows.Forms.CheckBox chkCorridoio;
        private System.Windows.Forms.NumericUpDown numRipostiglio;
        private System.Windows.Forms.CheckBox chkRipostiglio;
        private System.Windows.Forms.NumericUpDown numBalconi;
        private System.Windows.Forms.CheckBox chkBalconi;
        private System.Windows.Forms.Label lblPrezzo;
        private System.Windows.Forms.NumericUpDown numPrezzo;
        private System.Windows.Forms.NumericUpDown numSupLorda;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbEdifici;
        private System.Windows.Forms.Button btnApp1;
        private System.Windows.Forms.Button btnApp2;
        private System.Windows.Forms.Button btnApp3;
        private System.Windows.Forms.Button btnApp4;
    }
}
