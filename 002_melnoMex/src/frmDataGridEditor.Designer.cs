namespace melnoMex
{
    partial class frmDataGridEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataGridEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.CHelpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.NewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.RemoveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeDefaultToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.OptionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.PrintToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ParentToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.LoadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.OpenFTPToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewOptionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.FindToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.XmlWriteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.XMLDataEditToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ActivateAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.UpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DownToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ReloadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.btnExportExcel = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ModifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DuplicateElementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.incollaFormatoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.incollaComeGruppoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.associaStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filtroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disattivaFiltroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attivaFiltroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FiltroUEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.FiltroUToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.filtroLEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.filtroLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impostaComeCorrenteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.azioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.elementiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.ActionToolStrip = new System.Windows.Forms.ToolStrip();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
            this.bindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingNavigator
            // 
            this.bindingNavigator.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNavigator.BindingSource = this.bindingSource;
            this.bindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bindingNavigator.Dock = System.Windows.Forms.DockStyle.None;
            this.bindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.bindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CHelpToolStripButton,
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.NewToolStripButton,
            this.RemoveToolStripButton,
            this.changeDefaultToolStripButton,
            this.OptionToolStripButton,
            this.bindingNavigatorDeleteItem,
            this.PrintToolStripButton,
            this.HelpToolStripButton,
            this.ParentToolStripComboBox,
            this.LoadToolStripButton,
            this.OpenFTPToolStripButton,
            this.viewOptionToolStripButton,
            this.FindToolStripButton,
            this.XmlWriteToolStripButton,
            this.XMLDataEditToolStripButton,
            this.ActivateAllToolStripButton,
            this.ExportToolStripButton,
            this.UpToolStripButton,
            this.DownToolStripButton,
            this.ReloadToolStripButton,
            this.btnExportExcel});
            this.bindingNavigator.Location = new System.Drawing.Point(3, 0);
            this.bindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator.Name = "bindingNavigator";
            this.bindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigator.Size = new System.Drawing.Size(776, 27);
            this.bindingNavigator.TabIndex = 0;
            this.bindingNavigator.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(24, 24);
            this.bindingNavigatorAddNewItem.Text = "Aggiungi nuovo";
            this.bindingNavigatorAddNewItem.Visible = false;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(34, 24);
            this.bindingNavigatorCountItem.Text = "di {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Numero totale di elementi";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(24, 24);
            this.bindingNavigatorDeleteItem.Text = "Elimina";
            this.bindingNavigatorDeleteItem.Visible = false;
            // 
            // CHelpToolStripButton
            // 
            this.CHelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CHelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CHelpToolStripButton.Image")));
            this.CHelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CHelpToolStripButton.Name = "CHelpToolStripButton";
            this.CHelpToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.CHelpToolStripButton.Text = "?";
            this.CHelpToolStripButton.ToolTipText = "Come si utilizza la lista";
            this.CHelpToolStripButton.Click += new System.EventHandler(this.CHelpToolStripButton_Click);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(24, 24);
            this.bindingNavigatorMoveFirstItem.Text = "Sposta in prima posizione";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(24, 24);
            this.bindingNavigatorMovePreviousItem.Text = "Sposta indietro";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 27);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Posizione";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 21);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Posizione corrente";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(24, 24);
            this.bindingNavigatorMoveNextItem.Text = "Sposta avanti";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(24, 24);
            this.bindingNavigatorMoveLastItem.Text = "Sposta in ultima posizione";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // NewToolStripButton
            // 
            this.NewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("NewToolStripButton.Image")));
            this.NewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewToolStripButton.Name = "NewToolStripButton";
            this.NewToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.NewToolStripButton.ToolTipText = "Nuovo elemento";
            this.NewToolStripButton.Click += new System.EventHandler(this.NewToolStripButton_Click);
            // 
            // RemoveToolStripButton
            // 
            this.RemoveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemoveToolStripButton.Image = global::melnoMex.Properties.Resources.cancel;
            this.RemoveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RemoveToolStripButton.Name = "RemoveToolStripButton";
            this.RemoveToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.RemoveToolStripButton.Text = "Elimina";
            this.RemoveToolStripButton.Click += new System.EventHandler(this.RemoveToolStripButton_Click);
            // 
            // changeDefaultToolStripButton
            // 
            this.changeDefaultToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeDefaultToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("changeDefaultToolStripButton.Image")));
            this.changeDefaultToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeDefaultToolStripButton.Name = "changeDefaultToolStripButton";
            this.changeDefaultToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.changeDefaultToolStripButton.Text = "Cambia valori di default per il nuovo elemento";
            this.changeDefaultToolStripButton.Click += new System.EventHandler(this.changeDefaultToolStripButton_Click);
            // 
            // OptionToolStripButton
            // 
            this.OptionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OptionToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OptionToolStripButton.Image")));
            this.OptionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OptionToolStripButton.Name = "OptionToolStripButton";
            this.OptionToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.OptionToolStripButton.ToolTipText = "Impostazioni lista";
            this.OptionToolStripButton.Click += new System.EventHandler(this.OptionToolStripButton_Click);
            // 
            // PrintToolStripButton
            // 
            this.PrintToolStripButton.CheckOnClick = true;
            this.PrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PrintToolStripButton.Image = global::melnoMex.Properties.Resources.print_16x16x32b;
            this.PrintToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintToolStripButton.Name = "PrintToolStripButton";
            this.PrintToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.PrintToolStripButton.Text = "...";
            this.PrintToolStripButton.ToolTipText = "Stampa lista";
            this.PrintToolStripButton.Click += new System.EventHandler(this.PrintToolStripButton_Click);
            // 
            // HelpToolStripButton
            // 
            this.HelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpToolStripButton.Image")));
            this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpToolStripButton.Name = "HelpToolStripButton";
            this.HelpToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.HelpToolStripButton.ToolTipText = "Help";
            this.HelpToolStripButton.Click += new System.EventHandler(this.HelpToolStripButton_Click);
            // 
            // ParentToolStripComboBox
            // 
            this.ParentToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParentToolStripComboBox.Name = "ParentToolStripComboBox";
            this.ParentToolStripComboBox.Size = new System.Drawing.Size(180, 27);
            this.ParentToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.ParentToolStripComboBox_SelectedIndexChanged);
            // 
            // LoadToolStripButton
            // 
            this.LoadToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LoadToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LoadToolStripButton.Image")));
            this.LoadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadToolStripButton.Name = "LoadToolStripButton";
            this.LoadToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.LoadToolStripButton.Text = "Importa dati";
            this.LoadToolStripButton.Click += new System.EventHandler(this.LoadToolStripButton_Click);
            // 
            // OpenFTPToolStripButton
            // 
            this.OpenFTPToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpenFTPToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenFTPToolStripButton.Image")));
            this.OpenFTPToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenFTPToolStripButton.Name = "OpenFTPToolStripButton";
            this.OpenFTPToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.OpenFTPToolStripButton.Text = "Importa da web";
            this.OpenFTPToolStripButton.Click += new System.EventHandler(this.OpenFTPToolStripButton_Click);
            // 
            // viewOptionToolStripButton
            // 
            this.viewOptionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewOptionToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("viewOptionToolStripButton.Image")));
            this.viewOptionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewOptionToolStripButton.Name = "viewOptionToolStripButton";
            this.viewOptionToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.viewOptionToolStripButton.ToolTipText = "Opzioni di visualizzazione oggetto";
            this.viewOptionToolStripButton.Click += new System.EventHandler(this.viewOptionToolStripButton_Click);
            // 
            // FindToolStripButton
            // 
            this.FindToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FindToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("FindToolStripButton.Image")));
            this.FindToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindToolStripButton.Name = "FindToolStripButton";
            this.FindToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.FindToolStripButton.Text = "Cerca";
            this.FindToolStripButton.Click += new System.EventHandler(this.FindToolStripButton_Click);
            // 
            // XmlWriteToolStripButton
            // 
            this.XmlWriteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.XmlWriteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("XmlWriteToolStripButton.Image")));
            this.XmlWriteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.XmlWriteToolStripButton.Name = "XmlWriteToolStripButton";
            this.XmlWriteToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.XmlWriteToolStripButton.Text = "Esporta in HTML";
            this.XmlWriteToolStripButton.Visible = false;
            this.XmlWriteToolStripButton.Click += new System.EventHandler(this.XmlWriteToolStripButton_Click);
            // 
            // XMLDataEditToolStripButton
            // 
            this.XMLDataEditToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.XMLDataEditToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("XMLDataEditToolStripButton.Image")));
            this.XMLDataEditToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.XMLDataEditToolStripButton.Name = "XMLDataEditToolStripButton";
            this.XMLDataEditToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.XMLDataEditToolStripButton.Text = "HTML singolo";
            this.XMLDataEditToolStripButton.Visible = false;
            this.XMLDataEditToolStripButton.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // ActivateAllToolStripButton
            // 
            this.ActivateAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ActivateAllToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ActivateAllToolStripButton.Image")));
            this.ActivateAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ActivateAllToolStripButton.Name = "ActivateAllToolStripButton";
            this.ActivateAllToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.ActivateAllToolStripButton.Click += new System.EventHandler(this.ActivateAllToolStripButton_Click);
            // 
            // ExportToolStripButton
            // 
            this.ExportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportToolStripButton.Image")));
            this.ExportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportToolStripButton.Name = "ExportToolStripButton";
            this.ExportToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.ExportToolStripButton.Text = "Esporta dati";
            this.ExportToolStripButton.Click += new System.EventHandler(this.ExportToolStripButton_Click);
            // 
            // UpToolStripButton
            // 
            this.UpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.UpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("UpToolStripButton.Image")));
            this.UpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UpToolStripButton.Name = "UpToolStripButton";
            this.UpToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.UpToolStripButton.ToolTipText = "Sposta su";
            this.UpToolStripButton.Click += new System.EventHandler(this.UpToolStripButton_Click);
            // 
            // DownToolStripButton
            // 
            this.DownToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DownToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DownToolStripButton.Image")));
            this.DownToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownToolStripButton.Name = "DownToolStripButton";
            this.DownToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.DownToolStripButton.ToolTipText = "Sposta giù";
            this.DownToolStripButton.Click += new System.EventHandler(this.DownToolStripButton_Click);
            // 
            // ReloadToolStripButton
            // 
            this.ReloadToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReloadToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ReloadToolStripButton.Image")));
            this.ReloadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReloadToolStripButton.Name = "ReloadToolStripButton";
            this.ReloadToolStripButton.Size = new System.Drawing.Size(24, 24);
            this.ReloadToolStripButton.ToolTipText = "Ricarica la tabella";
            this.ReloadToolStripButton.Click += new System.EventHandler(this.ReloadToolStripButton_Click);
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExportExcel.Image = ((System.Drawing.Image)(resources.GetObject("btnExportExcel.Image")));
            this.btnExportExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new System.Drawing.Size(24, 24);
            this.btnExportExcel.ToolTipText = "Esporta in Excel";
            this.btnExportExcel.Visible = false;
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertyToolStripMenuItem,
            this.ModifyToolStripMenuItem,
            this.NewObjectToolStripMenuItem,
            this.toolStripMenuItem2,
            this.PasteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.associaStripMenuItem,
            this.filtroToolStripMenuItem,
            this.TagsToolStripMenuItem,
            this.CopyLinkToolStripMenuItem,
            this.statisticheToolStripMenuItem,
            this.impostaComeCorrenteToolStripMenuItem,
            this.UpdateToolStripMenuItem,
            this.toolStripMenuItem3,
            this.azioniToolStripMenuItem,
            this.toolStripMenuItem4,
            this.elementiToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(198, 330);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // propertyToolStripMenuItem
            // 
            this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
            this.propertyToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.propertyToolStripMenuItem.Text = "Proprietà...";
            this.propertyToolStripMenuItem.Click += new System.EventHandler(this.propertyToolStripMenuItem_Click);
            // 
            // ModifyToolStripMenuItem
            // 
            this.ModifyToolStripMenuItem.Name = "ModifyToolStripMenuItem";
            this.ModifyToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.ModifyToolStripMenuItem.Text = "Modifica multipla...";
            this.ModifyToolStripMenuItem.Click += new System.EventHandler(this.ModifyToolStripMenuItem_Click);
            // 
            // NewObjectToolStripMenuItem
            // 
            this.NewObjectToolStripMenuItem.Name = "NewObjectToolStripMenuItem";
            this.NewObjectToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.NewObjectToolStripMenuItem.Text = "Nuovo...";
            this.NewObjectToolStripMenuItem.Click += new System.EventHandler(this.NewToolStripButton_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyToolStripMenuItem,
            this.CopyToClipboardToolStripMenuItem,
            this.DuplicateElementsToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(197, 22);
            this.toolStripMenuItem2.Text = "Copia";
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.CopyToolStripMenuItem.Text = "Copia elemento/i";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click_1);
            // 
            // CopyToClipboardToolStripMenuItem
            // 
            this.CopyToClipboardToolStripMenuItem.Name = "CopyToClipboardToolStripMenuItem";
            this.CopyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.CopyToClipboardToolStripMenuItem.Text = "Copia come testo in appunti";
            this.CopyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.CopyToClipboardToolStripMenuItem_Click);
            // 
            // DuplicateElementsToolStripMenuItem
            // 
            this.DuplicateElementsToolStripMenuItem.Name = "DuplicateElementsToolStripMenuItem";
            this.DuplicateElementsToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.DuplicateElementsToolStripMenuItem.Text = "Duplica elemento/i...";
            this.DuplicateElementsToolStripMenuItem.Visible = false;
            this.DuplicateElementsToolStripMenuItem.Click += new System.EventHandler(this.DuplicateElementsToolStripMenuItem_Click);
            // 
            // PasteToolStripMenuItem
            // 
            this.PasteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PasteElementToolStripMenuItem,
            this.incollaFormatoToolStripMenuItem,
            this.incollaComeGruppoToolStripMenuItem});
            this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            this.PasteToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.PasteToolStripMenuItem.Text = "Incolla";
            // 
            // PasteElementToolStripMenuItem
            // 
            this.PasteElementToolStripMenuItem.Name = "PasteElementToolStripMenuItem";
            this.PasteElementToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.PasteElementToolStripMenuItem.Text = "Incolla elemento";
            this.PasteElementToolStripMenuItem.Click += new System.EventHandler(this.PasteElementToolStripMenuItem_Click);
            // 
            // incollaFormatoToolStripMenuItem
            // 
            this.incollaFormatoToolStripMenuItem.Name = "incollaFormatoToolStripMenuItem";
            this.incollaFormatoToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.incollaFormatoToolStripMenuItem.Text = "Incolla formato";
            this.incollaFormatoToolStripMenuItem.Click += new System.EventHandler(this.incollaFormatoToolStripMenuItem_Click);
            // 
            // incollaComeGruppoToolStripMenuItem
            // 
            this.incollaComeGruppoToolStripMenuItem.Name = "incollaComeGruppoToolStripMenuItem";
            this.incollaComeGruppoToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.incollaComeGruppoToolStripMenuItem.Text = "Incolla come gruppo";
            this.incollaComeGruppoToolStripMenuItem.Visible = false;
            this.incollaComeGruppoToolStripMenuItem.Click += new System.EventHandler(this.incollaComeGruppoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(194, 6);
            // 
            // associaStripMenuItem
            // 
            this.associaStripMenuItem.Name = "associaStripMenuItem";
            this.associaStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.associaStripMenuItem.Text = "Associa";
            // 
            // filtroToolStripMenuItem
            // 
            this.filtroToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disattivaFiltroToolStripMenuItem,
            this.attivaFiltroToolStripMenuItem,
            this.FiltroUEToolStripMenuItem1,
            this.FiltroUToolStripMenuItem1,
            this.filtroLEToolStripMenuItem1,
            this.filtroLToolStripMenuItem});
            this.filtroToolStripMenuItem.Name = "filtroToolStripMenuItem";
            this.filtroToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.filtroToolStripMenuItem.Text = "Filtro";
            this.filtroToolStripMenuItem.DropDownOpening += new System.EventHandler(this.filtroToolStripMenuItem_DropDownOpening);
            // 
            // disattivaFiltroToolStripMenuItem
            // 
            this.disattivaFiltroToolStripMenuItem.Name = "disattivaFiltroToolStripMenuItem";
            this.disattivaFiltroToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.disattivaFiltroToolStripMenuItem.Text = "Disattiva";
            this.disattivaFiltroToolStripMenuItem.Click += new System.EventHandler(this.disattivaFiltroToolStripMenuItem_Click);
            // 
            // attivaFiltroToolStripMenuItem
            // 
            this.attivaFiltroToolStripMenuItem.Name = "attivaFiltroToolStripMenuItem";
            this.attivaFiltroToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.attivaFiltroToolStripMenuItem.Text = "Filtro =";
            this.attivaFiltroToolStripMenuItem.Click += new System.EventHandler(this.attivaFiltroToolStripMenuItem_Click);
            // 
            // FiltroUEToolStripMenuItem1
            // 
            this.FiltroUEToolStripMenuItem1.Name = "FiltroUEToolStripMenuItem1";
            this.FiltroUEToolStripMenuItem1.Size = new System.Drawing.Size(120, 22);
            this.FiltroUEToolStripMenuItem1.Text = "Filtro >=";
            this.FiltroUEToolStripMenuItem1.Click += new System.EventHandler(this.FiltroUEToolStripMenuItem1_Click);
            // 
            // FiltroUToolStripMenuItem1
            // 
            this.FiltroUToolStripMenuItem1.Name = "FiltroUToolStripMenuItem1";
            this.FiltroUToolStripMenuItem1.Size = new System.Drawing.Size(120, 22);
            this.FiltroUToolStripMenuItem1.Text = "Filtro >";
            this.FiltroUToolStripMenuItem1.Click += new System.EventHandler(this.FiltroUToolStripMenuItem1_Click);
            // 
            // filtroLEToolStripMenuItem1
            // 
            this.filtroLEToolStripMenuItem1.Name = "filtroLEToolStripMenuItem1";
            this.filtroLEToolStripMenuItem1.Size = new System.Drawing.Size(120, 22);
            this.filtroLEToolStripMenuItem1.Text = "Filtro <=";
            this.filtroLEToolStripMenuItem1.Click += new System.EventHandler(this.filtroLEToolStripMenuItem1_Click);
            // 
            // filtroLToolStripMenuItem
            // 
            this.filtroLToolStripMenuItem.Name = "filtroLToolStripMenuItem";
            this.filtroLToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.filtroLToolStripMenuItem.Text = "Filtro <";
            this.filtroLToolStripMenuItem.Click += new System.EventHandler(this.filtroLToolStripMenuItem_Click);
            // 
            // TagsToolStripMenuItem
            // 
            this.TagsToolStripMenuItem.Name = "TagsToolStripMenuItem";
            this.TagsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.TagsToolStripMenuItem.Text = "Tags";
            this.TagsToolStripMenuItem.Click += new System.EventHandler(this.TagsToolStripMenuItem_Click);
            // 
            // CopyLinkToolStripMenuItem
            // 
            this.CopyLinkToolStripMenuItem.Name = "CopyLinkToolStripMenuItem";
            this.CopyLinkToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.CopyLinkToolStripMenuItem.Text = "Copia Link";
            this.CopyLinkToolStripMenuItem.Click += new System.EventHandler(this.CopyLinkToolStripMenuItem_Click);
            // 
            // statisticheToolStripMenuItem
            // 
            this.statisticheToolStripMenuItem.Name = "statisticheToolStripMenuItem";
            this.statisticheToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.statisticheToolStripMenuItem.Text = "Statistiche";
            this.statisticheToolStripMenuItem.Click += new System.EventHandler(this.statisticheToolStripMenuItem_Click);
            // 
            // impostaComeCorrenteToolStripMenuItem
            // 
            this.impostaComeCorrenteToolStripMenuItem.Name = "impostaComeCorrenteToolStripMenuItem";
            this.impostaComeCorrenteToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.impostaComeCorrenteToolStripMenuItem.Text = "Imposta come corrente";
            this.impostaComeCorrenteToolStripMenuItem.Visible = false;
            this.impostaComeCorrenteToolStripMenuItem.Click += new System.EventHandler(this.impostaComeCorrenteToolStripMenuItem_Click);
            // 
            // UpdateToolStripMenuItem
            // 
            this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
            this.UpdateToolStripMenuItem.ShortcutKeyDisplayString = "F5";
            this.UpdateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.UpdateToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.UpdateToolStripMenuItem.Text = "Aggiorna";
            this.UpdateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(194, 6);
            // 
            // azioniToolStripMenuItem
            // 
            this.azioniToolStripMenuItem.Name = "azioniToolStripMenuItem";
            this.azioniToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.azioniToolStripMenuItem.Text = "Azioni";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(194, 6);
            // 
            // elementiToolStripMenuItem
            // 
            this.elementiToolStripMenuItem.Name = "elementiToolStripMenuItem";
            this.elementiToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.elementiToolStripMenuItem.Text = "Elementi";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.BottomToolStripPanel
            // 
            this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.ActionToolStrip);
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.AllowDrop = true;
            this.toolStripContainer.ContentPanel.Controls.Add(this.dataGridView);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(1028, 411);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new System.Drawing.Size(1028, 463);
            this.toolStripContainer.TabIndex = 1;
            this.toolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.bindingNavigator);
            // 
            // ActionToolStrip
            // 
            this.ActionToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.ActionToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ActionToolStrip.Location = new System.Drawing.Point(3, 0);
            this.ActionToolStrip.Name = "ActionToolStrip";
            this.ActionToolStrip.Size = new System.Drawing.Size(111, 25);
            this.ActionToolStrip.TabIndex = 1;
            this.ActionToolStrip.Text = "toolStrip1";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowDrop = true;
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(1028, 411);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView_RowsRemoved);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.Click += new System.EventHandler(this.dataGridView_Click);
            this.dataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            this.dataGridView.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragOver);
            this.dataGridView.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.dataGridView_HelpRequested);
            this.dataGridView.DoubleClick += new System.EventHandler(this.dataGridView_DoubleClick);
            this.dataGridView.Enter += new System.EventHandler(this.dataGridView_Enter);
            this.dataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDown);
            this.dataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseMove);
            // 
            // frmDataGridEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 463);
            this.Controls.Add(this.toolStripContainer);
            this.Name = "frmDataGridEditor";
            this.ShowIcon = false;
            this.Text = "frmDataGridEditor";
            this.Activated += new System.EventHandler(this.frmDataGridEditor_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataGridEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDataGridEditor_FormClosed);
            this.Load += new System.EventHandler(this.frmDataGridEditor_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmDataGridEditor_HelpRequested);
            this.Enter += new System.EventHandler(this.frmDataGridEditor_Enter);
            this.Move += new System.EventHandler(this.frmDataGridEditor_Move);
            this.Resize += new System.EventHandler(this.frmDataGridEditor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
            this.bindingNavigator.ResumeLayout(false);
            this.bindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.BindingNavigator bindingNavigator;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem propertyToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton PrintToolStripButton;
        private System.Windows.Forms.ToolStripComboBox ParentToolStripComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem impostaComeCorrenteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewObjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DuplicateElementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton NewToolStripButton;
        private System.Windows.Forms.ToolStripButton HelpToolStripButton;
        private System.Windows.Forms.ToolStripButton OptionToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem UpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton RemoveToolStripButton;
        private System.Windows.Forms.ToolStripButton LoadToolStripButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem ModifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem azioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem elementiToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton changeDefaultToolStripButton;
        private System.Windows.Forms.ToolStripButton OpenFTPToolStripButton;
        private System.Windows.Forms.ToolStripButton CHelpToolStripButton;
        private System.Windows.Forms.ToolStripButton viewOptionToolStripButton;
        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.ToolStrip ActionToolStrip;
        private System.Windows.Forms.ToolStripMenuItem statisticheToolStripMenuItem;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ToolStripButton FindToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem filtroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disattivaFiltroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attivaFiltroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FiltroUEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem filtroLEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton XmlWriteToolStripButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripButton XMLDataEditToolStripButton;
        private System.Windows.Forms.ToolStripButton ActivateAllToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem FiltroUToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem filtroLToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton ExportToolStripButton;
        private System.Windows.Forms.ToolStripButton UpToolStripButton;
        private System.Windows.Forms.ToolStripButton DownToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem associaStripMenuItem;
        private System.Windows.Forms.ToolStripButton ReloadToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem TagsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnExportExcel;
        private System.Windows.Forms.ToolStripMenuItem PasteElementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem incollaFormatoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem incollaComeGruppoToolStripMenuItem;
    }
}
