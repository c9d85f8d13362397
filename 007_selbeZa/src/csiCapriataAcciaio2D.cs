/*
 * Handles material data and report printing for a structure object. The Acciaio property holds a
 * steel name picked through find from the 'Acciai.carpenteria' list, and that pick also copies the
 * steel's fyk and Es into this object's variables. getEs and getfyk look the name up again on
 * every call and return fixed fallbacks when nothing matches, while getGammaM returns the stored
 * gammaM. printDocument builds a template path and, for index 1, hands printRelazioneCalcolo to
 * the print process, which fills the template and moves the result to a name built from the active
 * file.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Capriata piana in acciaio
    /// </summary>
    public class csiCapriataAcciaio2D : csiTravaturaReticolare2D
    {
        #region Costruttori

        /// <summary>
        /// Passes index 0 and, unlike the other two constructors, never calls init.
        /// </summary>
        public csiCapriataAcciaio2D(csiComponent component) : base(component, 0)
        {

        }

        public csiCapriataAcciaio2D(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true; otherwise the object keeps just the state set up by
        /// the base constructor.
        /// </summary>
        public csiCapriataAcciaio2D(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        #endregion

        #region Standard
        override public void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CapriataAcciaio2D";
        }

        public override int csiType()
        {
            return 3240;
        }

        public override int getIcon(int mode)
        {
            return csiIcons.csiStrutturaTypeIndex;
        }

        /// <summary>
        /// Selezione del valore della proprietà da lista
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            // Only the Acciaio variable gets a list picker, and any other variable returns the
            // incoming value unchanged. On a selection, fyk and Es are copied from the chosen type
            // and its name becomes the new value. Closing the list without a choice returns an
            // empty string.
            if (varname.Equals("Acciaio"))
            {
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.getCmpBase("tipi"), this, "Seleziona da lista", 262, "Categoria='Acciai.carpenteria'", false);
                if (tipo != null)
                {
                    setVar("fyk", tipo.getParameter("fyk"));
                    setVar("Es", tipo.getParameter("Es"));
                    return tipo.Nome;
                }
                return "";
            }
            return value;
        }
        #endregion

        #region Metodi
        public override double getEs()
        {
            // The type is looked up by the current Acciaio name on each call rather than read from
            // the stored Es variable, and the constant is used only when the lookup returns null.
            double es = 210000;
            csiTipo tipo = component.getTipo("Acciai.carpenteria", Acciaio);
            if (tipo != null)
                es = tipo.getParameter("Es");
            return es;
        }

        public override double getfyk()
        {
            // Uses the same lookup as getEs, with the constant applying when Acciaio names no type
            // in the category.
            double fy = 275;
            csiTipo tipo = component.getTipo("Acciai.carpenteria", Acciaio);
            if (tipo != null)
                fy = tipo.getParameter("fyk");
            return fy;
        }

        public override double getGammaM()
        {
            // Returns the gammaM property as stored, with no default applied here.
            return gammaM;
        }
        #endregion

        #region Proprietà

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Acciaio")]
        [Category(catMateriali)]
        public string Acciaio
        {
            get { return getVarS("Acciaio"); }
            set { setVar("Acciaio", value); }
        }

        /// <summary>
        /// fyk and Es are read-only properties, and in this class they are written by find when a
        /// steel is picked.
        /// </summary>
        [Description("fyk")]
        [Category(catMateriali)]
        public double fyk
        {
            get { return getVarD("fyk"); }
        }

        [Description("Es")]
        [Category(catMateriali)]
        public double Es
        {
            get { return getVarD("Es"); }
        }

        [DisplayName("Coeff. gamma")]
        [Description("Coefficiente gamma del materiale")]
        [Category(catMateriali)]
        public double gammaM
        {
            get { return getVarD("gammaM"); }
            set { setVar("gammaM", value); }
        }

        #endregion

        #region Stampa

        public override string printDocument(int index, string title, int mode)
        {
            string outputPath = component.getOutputPath();
            // The path joins the output folder, the model extension without its first character,
            // and object.Template.<index>.docx. For example, extension '.abc' and index 1 give
            // <output>abc\object.Template.1.docx.
            string template = outputPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand ac = new csiActionCommand(component, this);
            // Only index 1 starts a print, and the method returns an empty string in every case.
            if (index == 1)
                ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode);
            return "";
        }

        /// <summary>
        /// Creazione della relazione di calcolo
        /// </summary>
        /// <param name="template">Modello del documento</param>
        /// <param name="mode">0: formato di visualizzazione, altrimenti formato di modifica</param>
        /// <returns>Percorso del documento creato</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(component, "CapriataAcciaio2D", 1);
            // Mode 0 uses the configured view format, defaulting to pdf, and any other mode uses
            // the edit format, defaulting to docx.
            if (mode == 0)
                doc.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            else
                doc.formatExt = csiConfig.getValue("Document.EditFormat", "docx");
            string fileName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;
            string result;
            if (doc.open(template))
            {
                // The template is processed in a fixed order: conditional blocks, block expansion,
                // tables, then text conversion. It is closed before its output file is copied.
                doc.testConditionalBlocks(2);
                doc.expandBlocks();
                doc.expandTables(true);
                doc.convertText();
                doc.close();
                try
                {
                    // Copying and then deleting moves the output onto the target, overwriting an
                    // existing file. If either step throws, the generated file's own path is
                    // returned instead.
                    File.Copy(doc.getOutput(), fileName, true);
                    File.Delete(doc.getOutput());
                    result = fileName;
                }
                catch
                {
                    result = doc.getOutput();
                }
            }
            else
            {
                // When the template cannot be opened, progress is set to 100 with an error label
                // and an empty path is returned.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            return result;
        }

        #endregion
    }
}
