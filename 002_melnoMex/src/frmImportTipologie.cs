/*
 * Converts a delimited text file of types into an XML archive for the category chosen in the form.
 * Loading the form fills the category list, and selecting a category rebuilds the output-field
 * list and the shape list. LoadFile reads the file and lists each header column in INListBox, with
 * a conversion factor of "1" at the same index in FattConvListBox. Link and UnLink tag input
 * columns with "header->field" and keep 1-based column indices for the standard fields. convert
 * then writes one Tipologia per data line, reading each value through getValueStandard or
 * getValueParameter, which scale it by that column's factor. LoadFile must run before linking or
 * converting, because those steps read the header and lines it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace melnoMex
{
    public partial class frmImportTipologie : Form
    {
        /// <summary>
        /// Used together with tab to split every line into columns; for example "IPE100 10 5.5"
        /// splits into three columns.
        /// </summary>
        private char separator = ' ';

        /// <summary>
        /// Header row split into columns. Link and UnLink rebuild INListBox text from it, and its
        /// length bounds the parameter loop in convert.
        /// </summary>
        private String[] columnIn0;
        /// <summary>
        /// Columns of the data row currently being written. convert sets it before calling
        /// getValueStandard and getValueParameter, which read it instead of taking the row as an
        /// argument.
        /// </summary>
        private String[] columnIn;

        /// <summary>
        /// 1-based indices of the input columns linked to each standard field; 0 means not linked,
        /// so every use checks &gt; 0 and then subtracts 1.
        /// </summary>
        private int cNome = 0;
        private int cDescrizione = 0;
        private int cBase = 0;
        private int cAltezza = 0;
        private int cDiametro = 0;
        private int cSpessore = 0;
        private int cPeso = 0;

        /// <summary>
        /// Semicolon-separated parameter list of the selected category, rebuilt by InitOutput.
        /// </summary>
        private String parameters = "";
        private String[] parameters_list;

        /// <summary>
        /// Every line of the loaded file; element 0 is the header.
        /// </summary>
        private String[] linesIn = null;

        selbeZa.csiComponent component;

        public frmImportTipologie()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the column linked to a standard field and returns the current row's value scaled
        /// by that column's factor. An unknown or unlinked name gives "".
        /// </summary>
        private String getValueStandard(String name)
        {
            int cCol = 0;

            if (name.Equals("Peso")) cCol = cPeso;
            else if (name.Equals("Base")) cCol = cBase;
            else if (name.Equals("Altezza")) cCol = cAltezza;
            else if (name.Equals("Diametro")) cCol = cDiametro;
            else if (name.Equals("Spessore")) cCol = cSpessore;

            if (cCol > 0)
            {
                // FattConvListBox holds one factor per input column in INListBox order, so cCol -
                // 1 indexes both lists and columnIn.
                String fattConv = (String)FattConvListBox.Items[cCol - 1];

                if (fattConv.Equals("1")) return columnIn[cCol - 1];
                else
                {
                    double a = Convert.ToDouble(columnIn[cCol - 1]);
                    a *= Convert.ToDouble(fattConv);
                    return a.ToString();
                }
            }
            else return "";
        }

        /// <summary>
        /// Applies the same scaling as getValueStandard, but to a column index given directly; name
        /// plays no part in the result.
        /// </summary>
        private String getValueParameter(String name, int cCol)
        {
            String fattConv = (String)FattConvListBox.Items[cCol - 1];

            if (fattConv.Equals("1")) return columnIn[cCol - 1];
            else
            {
                double a = Convert.ToDouble(columnIn[cCol - 1]);
                a *= Convert.ToDouble(fattConv);
                return a.ToString();
            }
        }

        /// <summary>
        /// Clears the info label and both lists before reading, so reloading replaces the previous
        /// file. An empty file returns early, leaving the lists empty.
        /// </summary>
        private void LoadFile(String filename)
        {
            FileInputInfoLabel.Text = "";
            INListBox.Items.Clear();
            FattConvListBox.Items.Clear();

            linesIn = System.IO.File.ReadAllLines(filename);

            if (linesIn.Length == 0)
                return;

            // Only the header is split here; convert splits the data rows later.
            columnIn0 = linesIn[0].Split(new Char[] { separator, '\t' });
            if (Object.Equals(columnIn0, null) || columnIn0.Length == 0)
                return;

            FileInputInfoLabel.Text = "righe caricate: " + linesIn.Length.ToString() + " colonne: " + columnIn0.Length.ToString();

            // Adding to both lists in the same loop keeps them index-aligned, which the factor
            // lookups rely on.
            for (int iCol = 1; iCol <= columnIn0.Length; iCol++)
            {
                INListBox.Items.Add(columnIn0[iCol - 1]);
                FattConvListBox.Items.Add("1");
            }
        }

        /// <summary>
        /// Rebuilds the output fields: eight fixed entries, then the category's parameters with any
        /// unit shown as "[unit]". LinkButton_Click and isParam compare against these exact texts,
        /// such as "Base[cm]", so changing them changes the mapping.
        /// </summary>
        private void InitOutput()
        {
            OUTListBox.Items.Clear();
            OUTListBox.Items.Add("Nome");
            OUTListBox.Items.Add("Descrizione");
            OUTListBox.Items.Add("Costo");
            OUTListBox.Items.Add("Peso");
            OUTListBox.Items.Add("Base[cm]");
            OUTListBox.Items.Add("Altezza[cm]");
            OUTListBox.Items.Add("Diametro[cm]");
            OUTListBox.Items.Add("Spessore[cm]");

            parameters = selbeZa.csiComponent.getTipologiaParameters((String)CategoriaComboBox.SelectedItem);

            parameters_list = parameters.Split(new Char[] { ';' });

            if (Object.Equals(parameters_list, null) == false)
            {
                for (int iPar = 1; iPar <= parameters_list.Length; iPar++)
                {
                    String par = parameters_list[iPar - 1];

                    // Entries starting with '[' are expanded: extractParametersFromCategoria
                    // returns another semicolon list, and each name is added with its unit suffix.
                    if (par[0] != '[')
                    {
                        //è un parametro e non la categoria di replicabilità
                        String udm = component.getParameterUdM(par);
                        if (udm.Equals("") == false)
                            OUTListBox.Items.Add(par + "[" + udm + "]");
                        else
                            OUTListBox.Items.Add(par);
                    }
                    else
                    {
                        //è la categoria di replicabilità
                        String pars = component.extractParametersFromCategoria(par);
                        String[] pars_list = pars.Split(new Char[] { ';' });

                        if (Object.Equals(parameters_list, null) == false)
                        {
                            for (int iPars = 1; iPars <= pars_list.Length; iPars++)
                            {
                                String values = pars_list[iPars - 1];
                                String udm = component.getParameterUdM(values);
                                if (udm.Equals("") == false)
                                    OUTListBox.Items.Add(values + "[" + udm + "]");
                                else
                                    OUTListBox.Items.Add(values);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the shape list with the "(non assegnato)" entry at index 0, followed by the
        /// category's shapes. An empty shape string adds only that entry, and the selection is
        /// always reset to it.
        /// </summary>
        private void InitTipologieShapes()
        {
            String[] shape_list;

            ShapeComboBox.Items.Clear();
            ShapeComboBox.Items.Add("(non assegnato)");

            String shapes = selbeZa.csiComponent.getTipologiaShapes((String)CategoriaComboBox.SelectedItem);
            if (shapes.Equals("") == false)
            {
                shape_list = shapes.Split(new Char[] { ';' });
                if (Object.Equals(shape_list, null) == false)
                {
                    for (int iShape = 1; iShape <= shape_list.Length; iShape++)
                    {
                        ShapeComboBox.Items.Add(shape_list[iShape - 1]);
                    }
                }
            }

            ShapeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Tells whether a linked output field becomes a Parametro element. Nome and Descrizione
        /// match by prefix, the dimensions and Peso exactly. Because "Costo" is not listed, a
        /// column linked to Costo is written as a parameter.
        /// </summary>
        private bool isParam(String varName)
        {
            if (varName.StartsWith("Nome")) return false;
            else if (varName.StartsWith("Descrizione")) return false;
            else if (varName.Equals("Base[cm]")) return false;
            else if (varName.Equals("Altezza[cm]")) return false;
            else if (varName.Equals("Diametro[cm]")) return false;
            else if (varName.Equals("Spessore[cm]")) return false;
            else if (varName.Equals("Peso")) return false;
            return true;
        }

        /// <summary>
        /// Writes the root ArchivioTipologie with four fixed Set elements, then one Tipologia per
        /// data line. Each Tipologia holds Name, Description and Peso attributes, a Geometria
        /// element and Parametro elements for the other linked columns.
        /// </summary>
        private void convert(String outfilename)
        {
            // Crea la configurazione per il file di output
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.CheckCharacters = false;

            // Crea il documento di output e scrive il contenuto
            System.Xml.XmlWriter output = System.Xml.XmlWriter.Create(outfilename, settings);
            output.WriteStartDocument();
            output.WriteStartElement("ArchivioTipologie");

            output.WriteStartElement("Set");
            output.WriteAttributeString("Var", "Categoria");
            output.WriteAttributeString("Value", (String)CategoriaComboBox.SelectedItem);
            output.WriteEndElement();
            output.WriteStartElement("Set");
            output.WriteAttributeString("Var", "Materiale");
            output.WriteAttributeString("Value", "acciaio");
            output.WriteEndElement();
            output.WriteStartElement("Set");
            output.WriteAttributeString("Var", "Layer");
            output.WriteAttributeString("Value", (String)CategoriaComboBox.SelectedItem);
            output.WriteEndElement();
            output.WriteStartElement("Set");
            output.WriteAttributeString("Var", "Costo.Udm");
            output.WriteAttributeString("Value", "kg");
            output.WriteEndElement();

            // Starting at 2 skips the header at linesIn[0].
            for (int i = 2; i <= linesIn.Length; i++)
            {
                // Must come before the getValue calls below, which read columnIn.
                columnIn = linesIn[i - 1].Split(new Char[] { separator, '\t' });
                if (Object.Equals(columnIn, null) || columnIn.Length == 0)
                    continue;

                output.WriteStartElement("Tipologia");

                if (cNome > 0)
                    output.WriteAttributeString("Name", columnIn[cNome - 1]);
                // When no description column is linked, the name column is reused as the
                // description.
                if (cDescrizione > 0)
                    output.WriteAttributeString("Description", columnIn[cDescrizione - 1]);
                else
                    if (cNome > 0)
                        output.WriteAttributeString("Description", columnIn[cNome-1]);
                if (cPeso > 0)
                    output.WriteAttributeString("Peso", getValueStandard("Peso"));

                output.WriteStartElement("Geometria");
                // Forma is always written as the placeholder text.
                output.WriteAttributeString("Forma", "(non assegnato)");
                if (cBase > 0)
                    output.WriteAttributeString("B", getValueStandard("Base"));
                if (cAltezza > 0)
                    output.WriteAttributeString("H", getValueStandard("Altezza"));
                if (cDiametro > 0)
                    output.WriteAttributeString("D", getValueStandard("Diametro"));
                if (cSpessore > 0)
                    output.WriteAttributeString("Spessore", getValueStandard("Spessore"));
                output.WriteEndElement();

                // A column is linked when its INListBox text holds "->", and the text after the
                // arrow is the output field. For "SPESS->t[mm]" varName becomes "t[mm]", then "t"
                // once the unit is cut.
                for (int iCol = 1; iCol <= columnIn0.Length; iCol++)
                {
                    String par = (String) INListBox.Items[iCol - 1];
                    int k = par.IndexOf("->");
                    if (k > -1)
                    {
                        String varName = par.Substring(k + 2, par.Length - k - 2);

                        if (isParam(varName))
                        {
                            k = varName.IndexOf("[");//se contiene l'unità di misura
                            if (k > -1)
                                varName = varName.Substring(0, k);

                            output.WriteStartElement("Parametro");
                            output.WriteAttributeString("Nome", varName);
                            output.WriteAttributeString("Valore", getValueParameter(varName, iCol));
                            output.WriteEndElement();
                        }
                    }
                }

                output.WriteEndElement();
            }
            output.WriteEndElement();
            output.WriteEndDocument();

            // Scrive il nuovo file
            output.Flush();
            // Chiude il file
            output.Close();

            MessageBox.Show("Importazione effettuata con successo");
        }

        private void frmImportTipologie_Load(object sender, EventArgs e)
        {
            // Setting CategoriaComboBox.SelectedIndex raises SelectedIndexChanged, which builds
            // the output and shape lists, so the categories must be added first.
            FileFormatComboBox.SelectedIndex = 0;
            CategoriaComboBox.Items.AddRange(selbeZa.csiComponent.getTipologiaCategorieStandard());
            CategoriaComboBox.SelectedIndex = 0;
        }

        private void SelectFileButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "";
            openFileDialog1.DefaultExt = "txt";
            openFileDialog1.Filter = "File di testo|*.txt";
            // On a chosen file, the XML path defaults to the same path with the extension changed
            // to "xml".
            if (openFileDialog1.ShowDialog() != DialogResult.None)
            {
                if (openFileDialog1.FileName != "")
                {
                    InputFileTextBox.Text = openFileDialog1.FileName;
                    XMLFileTextBox.Text = Path.ChangeExtension(openFileDialog1.FileName, "xml");
                }
            }
        }

        private void LoadFileButton_Click(object sender, EventArgs e)
        {
            LoadFile(InputFileTextBox.Text);
        }

        /// <summary>
        /// Needs a selection in both lists, and stores the input position + 1 in the matching
        /// standard-field index.
        /// </summary>
        private void LinkButton_Click(object sender, EventArgs e)
        {
            if (INListBox.SelectedIndex == -1)
                return;
            if (OUTListBox.SelectedIndex == -1)
                return;

            String sOut = (String)OUTListBox.Items[OUTListBox.SelectedIndex];

            // The header text from columnIn0 is the base, so linking the same column again
            // replaces the arrow suffix instead of stacking it.
            INListBox.Items[INListBox.SelectedIndex] = columnIn0[INListBox.SelectedIndex] + "->" + OUTListBox.Items[OUTListBox.SelectedIndex];

            //mappa del foglio di calcolo con xml
            if (sOut.StartsWith("Nome")) cNome = INListBox.SelectedIndex + 1;
            if (sOut.StartsWith("Descrizione")) cDescrizione = INListBox.SelectedIndex + 1;
            if (sOut.Equals("Base[cm]")) cBase = INListBox.SelectedIndex + 1;
            if (sOut.Equals("Altezza[cm]")) cAltezza = INListBox.SelectedIndex + 1;
            if (sOut.Equals("Diametro[cm]")) cDiametro = INListBox.SelectedIndex + 1;
            if (sOut.Equals("Spessore[cm]")) cSpessore = INListBox.SelectedIndex + 1;
            if (sOut.Equals("Peso")) cPeso = INListBox.SelectedIndex + 1;
        }

        /// <summary>
        /// Restores the plain header text and clears every standard-field index that pointed at
        /// this column.
        /// </summary>
        private void UnLinkButton_Click(object sender, EventArgs e)
        {
            if (INListBox.SelectedIndex == -1)
                return;

            INListBox.Items[INListBox.SelectedIndex] = columnIn0[INListBox.SelectedIndex];

            //mappa del foglio di calcolo con xml
            if (cNome == INListBox.SelectedIndex + 1) cNome = 0;
            if (cDescrizione == INListBox.SelectedIndex + 1) cDescrizione = 0;
            if (cBase == INListBox.SelectedIndex + 1) cBase = 0;
            if (cAltezza == INListBox.SelectedIndex + 1) cAltezza = 0;
            if (cDiametro == INListBox.SelectedIndex + 1) cDiametro = 0;
            if (cSpessore == INListBox.SelectedIndex + 1) cSpessore = 0;
            if (cPeso == INListBox.SelectedIndex + 1) cPeso = 0;
        }

        private void CategoriaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitOutput();
            InitTipologieShapes();
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            convert(XMLFileTextBox.Text);
        }

        /// <summary>
        /// Edits the factor of the clicked row in an input box captioned with the INListBox text at
        /// the same index. The text is stored as typed and only parsed during conversion.
        /// </summary>
        private void FattConvListBox_DoubleClick(object sender, EventArgs e)
        {
            if (FattConvListBox.SelectedIndex > -1)
            {
                String s = (String)FattConvListBox.Items[FattConvListBox.SelectedIndex];
                if (edsUtility.InputBox("Modifica fattore di conversione", (String)INListBox.Items[FattConvListBox.SelectedIndex], ref s) == DialogResult.OK)
                    FattConvListBox.Items[FattConvListBox.SelectedIndex] = s;
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
