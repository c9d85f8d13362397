/*
 * Defines a signal with a name, type, description, origin, model reference and a current value
 * that remembers the one before it. Signals can also be imported in bulk. loadExternalData reads a
 * delimited text file and skips its first line. It builds one signal for each row with at least
 * two fields, adds it to the component and updates the component's progress value and label.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    /// <summary>
    /// Signal (type 375). Tipo "analogico" or "digitale" feeds the counts in csiRTManager.
    /// </summary>
    public class csiSignal : csiObject
    {
        /// <summary>
        /// The first entry is the default Tipo passed to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "analogico", "digitale" };
       public csiSignal(csiComponent component) : base(component, 0) { }
        public csiSignal(csiComponent component, int index) : base(component, index) { init(); }
       
        #region inherited
 
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
         }
        
        public override string objectName() { return "Signal"; }
        public override string objectListName() { return "Signals"; }
        public override int csiType() { return 375; }
        public override int getIcon(int mode) { return 463; }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
             return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Segnali (Nome,Tipo,[Descrizione],[Valore])|*.csv;*.dat;*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;

             // The file size in bytes is the denominator of the progress percentage. done
             // approximates the bytes read by adding each line's length plus 2 for a two-character
             // line ending.
             FileInfo info =new FileInfo(filename);
            long size = info.Length;
            long done = 0;


            StreamReader reader = new StreamReader(filename);
           // The first line is read and thrown away as a header; processing starts from the second
           // line.
           string line = reader.ReadLine();
            line = reader.ReadLine();
            if (!object.Equals(line, null))
                done += line.Length + 2;
            int lenProcess =0;
            while (!object.Equals(line,null))
            {
                done += line.Length + 2;
                
                // Commas and semicolons both split fields, so 'T1;A;Temperatura;21.5' gives Nome
                // T1, Tipo analogico, Descrizione Temperatura and Valore 21.5. Rows with fewer
                // than two fields are skipped and not counted.
                string[] str = line.Split(new char[]{',',';'});
                if (str.Length >= 2)
                {
                    // createDataRow and setDefault run before any field is set, and addNewObject
                    // comes only after every field has been assigned.
                    csiSignal sig =(csiSignal)component.getObject(375, 0);
                    sig.createDataRow();
                    sig.setDefault();
                    sig.Nome = str[0].Trim();

                    // A and D are shorthand for the two list values; any other text is stored as
                    // written, after trimming.
                    if (str[1].Trim().Equals("A"))
                        sig.Tipo = "analogico";
                    else if (str[1].Trim().Equals("D"))
                        sig.Tipo = "digitale";
                    else
                        sig.Tipo = str[1].Trim();

                    if (str.Length >2)
                        sig.Descrizione = str[2].Trim();

                    if (str.Length > 3)
                        sig.Valore = str[3].Trim();

                    component.addNewObject(sig);

                    // Percentage of the file consumed, so 250 of 1000 bytes gives 25. The label
                    // shows how many signals have been added so far, including this one.
                    component.executeProcess =   (int)((double)done/(double)size*100);
                    component.executeProcessLabel = (lenProcess+1).ToString();
 
                    lenProcess++;
                }

 
                line = reader.ReadLine();
            }
            reader.Close();
             return true;

        }
        #endregion
        [Description("Nome del segnale Es: T1,P1,T4"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Description("Tipo di segnale"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo",_ListofTipo[0]); } set { setVar("Tipo", value); } }
        [Description("Indica il significato della grandezza misurata"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Origine"), Category("A) Generale")]
        public string Origine { get { return getVarS("Origine"); } set { setVar("Origine", value); } }
        [Description("Riferimento al modello"), Category("A) Generale")]
        public string Modello { get { return getVarS("Modello"); } set { setVar("Modello", value); } }
        /// <summary>
        /// Setting Valore first copies the current value into ValorePrec, so after setting 5 and
        /// then 7, ValorePrec holds 5. The import also goes through this setter, so whatever value
        /// setDefault left moves into ValorePrec.
        /// </summary>
        [Description("Valore corrente del segnale: dipende dal tipo e dalla udm"), Category("A) Generale")]
        public string Valore { get { return getVarS("Valore"); } set { setVar("ValorePrec", this.Valore); setVar("Valore", value); } }
        [Description("Valore precedente del segnale"), Category("A) Generale")]
        [Browsable(false)]
        public string ValorePrec { get { return getVarS("ValorePrec"); } set { setVar("ValorePrec", value); } }

        #region TypeConverter
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);

                return null;
            }
        }

        #endregion
  }
}
