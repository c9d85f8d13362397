/*
 * Classifies a project and sizes its minimum storage volume from the area objects on the
 * component. It derives total surface and mean runoff coefficient, then an intervention class, a
 * proposed procedure, the maximum discharge and the minimum volume, storing each as a variable.
 * update runs this chain in a fixed order, and within this class it is called by init and the
 * Livello setter. The object can also print an annex document from a template through
 * csiActionCommand and csiPrintDocument.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVerificaInvarianzaLombardia : csiObject
    {
        /// <summary>
        /// These texts are matched elsewhere in the class: Classe by prefix such as "Classe 2",
        /// Livello by exact text or by "Area A"/"Area B" substrings. Editing an entry therefore
        /// changes results.
        /// </summary>
        public static string[] _ListofLivelloCriticità = { "Area A - criticità alta", "Area B - criticità media", "Area C - criticità bassa" };
        public static string[] _ListofClasseIntervento = { "Classe 0 - Impermeabilizzazione potenziale qualsiasi", "Classe 1 - Impermeabilizzazione potenziale bassa", "Classe 2 - Impermeabilizzazione potenziale media", "Classe 3 - Impermeabilizzazione potenziale alta" };
        public static string[] _ListofProcedura = { "Requisiti minimi (art.12 c.1)", "Requisiti minimi (art.12 c.2)", "Metodo delle sole piogge (art.11 c.2d)", "Procedura dettagliata (art.11 c.2d)" };
        private const string catGenerale = "A) Generale";

        public csiVerificaInvarianzaLombardia(csiComponent component) : base(component, 0)
        {

        }
        public csiVerificaInvarianzaLombardia(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiVerificaInvarianzaLombardia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Cp defaults to 1 when unset, so Area A volumes are not multiplied by zero. Stot and Phi
        /// are reset before update recomputes them, and stay 0 if getObjects returns null.
        /// </summary>
        public override void init()
        {
            base.init();
            if (Cp == 0.0)
            {
                Cp = 1;
            }
            setVar("Stot", 0);
            setVar("Phi", 0);
            setVar("Qmax", getQmax());
            update();
        }
        public override string objectName()
        {
            return "VerificaInvarianzaLombardia";
        }
        public override int csiType()
        {
            return 607;
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// The template path is the output folder plus inv\object.Template.&lt;index&gt;.docx; for
        /// example, index 4 gives ...inv\object.Template.4.docx. Only indexes 4 and 5 print,
        /// through printAllegato. Indexes 1 to 3 and any other index do nothing, and the return
        /// value is always empty.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string template = this.component.getOutputPath() + "inv\\" + "object.Template." + index.ToString() + ".docx";
            csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);

            switch (index)
            {
                case 1:
                case 2:
                case 3:
                    break;
                case 4:
                case 5:
                    csiActionCommand.PrintProcess(title, new csiPrintDocument.printDocDelegate(printAllegato), template, mode);
                    break;
            }
            return "";
        }

        /// <summary>
        /// Needs the objects of types 608, 609 and 610 at index 1 and returns an empty string if
        /// any of them is missing; the document is named after the first. Mode 0 picks the
        /// configured view format (default pdf), and any other mode picks the edit format (default
        /// docx). The processing steps run in a fixed order with progress from 30 to 100, and any
        /// exception yields an empty string instead of the output.
        /// </summary>
        public string printAllegato(string template, int mode)
        {
            this.component.printProcess = 15;
            csiObject[] array = new csiObject[3];
            array[0] = this.component.getObject(608, 1);
            array[1] = this.component.getObject(609, 1);
            array[2] = this.component.getObject(610, 1);
            if (array[0] == null || array[1] == null || array[2] == null)
            {
                return "";
            }
            try
            {
                csiPrintDocument csiPrintDocument = new csiPrintDocument(this.component, array[0].objectName(), 1);
                if (mode == 0)
                {
                    csiPrintDocument.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
                }
                else
                {
                    csiPrintDocument.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                }

                csiPrintDocument.open(template);
                csiPrintDocument.setProcess(30);
                csiPrintDocument.testConditionalBlocks();
                csiPrintDocument.setProcess(50);
                csiPrintDocument.expandBlocks();
                csiPrintDocument.setProcess(60);
                csiPrintDocument.expandTables(true);
                csiPrintDocument.setProcess(80);
                csiPrintDocument.convertText();
                csiPrintDocument.trim();
                csiPrintDocument.setProcess(100);
                csiPrintDocument.close();
                return csiPrintDocument.getOutput();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Serves two properties: ProceduraAdottata gets _ListofProcedura and Livello gets the
        /// criticality list. Any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("ProceduraAdottata"))
                {
                    return new StandardValuesCollection(csiVerificaInvarianzaLombardia._ListofProcedura);
                }
                else if (context.PropertyDescriptor.Name.Equals("Livello"))
                {
                    return new StandardValuesCollection(csiVerificaInvarianzaLombardia._ListofLivelloCriticità);
                }
                return null;
            }
        }

        /// <summary>
        /// Setting the level reruns update, because Qmax, Vmin_spec, Vmin and the proposed
        /// procedure all depend on it.
        /// </summary>
        [DisplayName("Livello di criticità"), Description("Livello di criticità"), Category("A) Generale"), TypeConverter(typeof(csiVerificaInvarianzaLombardia.objStringConverter)), Position(0, 0, 0)]
        public string Livello
        {
            get
            {
                return getVarS("Livello");
            }
            set
            {
                this.setVar("Livello", value);
                this.update();
            }
        }
        public void checkCriticità()
        {
        }
        /// <summary>
        /// Thresholds on Stot, with Phi 0.4 splitting two bands: up to 300 is class 0; up to 1000
        /// is class 1 if Phi &lt;= 0.4, else class 2; up to 10000 is class 2 for any Phi; up to
        /// 100000 is class 2 if Phi &lt;= 0.4, else class 3; above that is class 3. Example: Stot
        /// 50000 gives class 3 with Phi 0.5 and class 2 with Phi 0.3.
        /// </summary>
        public void checkClasseIntervento()
        {
            if (this.Stot <= 300.0)
            {
                this.setVar("Classe", _ListofClasseIntervento[0]);
                return;
            }
            if (this.Stot <= 1000.0 && this.Phi <= 0.4)
            {
                this.setVar("Classe", _ListofClasseIntervento[1]);
                return;
            }
            if (this.Stot <= 1000.0)
            {
                this.setVar("Classe", _ListofClasseIntervento[2]);
                return;
            }
            if (this.Stot <= 10000.0)
            {
                this.setVar("Classe", _ListofClasseIntervento[2]);
                return;
            }
            if (this.Stot <= 100000.0 && this.Phi <= 0.4)
            {
                this.setVar("Classe", _ListofClasseIntervento[2]);
                return;
            }
            if (this.Stot <= 100000.0)
            {
                this.setVar("Classe", _ListofClasseIntervento[3]);
                return;
            }
            if (this.Stot > 100000.0)
            {
                this.setVar("Classe", _ListofClasseIntervento[3]);
            }
        }
        /// <summary>
        /// Reads Classe, so checkClasseIntervento must run first. Classes 2 and 3 get the art.11
        /// procedures only when Livello exactly equals the Area A or Area B entry; otherwise they
        /// fall back to the art.12 c.2 minimum. If Classe matches no prefix, the previous proposal
        /// stays.
        /// </summary>
        public void checkProceduraProposta()
        {
            if (Classe.StartsWith("Classe 0"))
            {
                setVar("ProceduraProposta", _ListofProcedura[0]);
                return;
            }
            if (Classe.StartsWith("Classe 1"))
            {
                setVar("ProceduraProposta", _ListofProcedura[1]);
                return;
            }
            if (Classe.StartsWith("Classe 2"))
            {
                if (Livello.Equals(_ListofLivelloCriticità[0]) || Livello.Equals(_ListofLivelloCriticità[1]))
                {
                    setVar("ProceduraProposta", _ListofProcedura[2]);
                    return;
                }
                setVar("ProceduraProposta", _ListofProcedura[1]);
                return;
            }
            else if (Classe.StartsWith("Classe 3"))
            {
                if (Livello.Equals(_ListofLivelloCriticità[0]) || Livello.Equals(_ListofLivelloCriticità[1]))
                {
                    setVar("ProceduraProposta", _ListofProcedura[3]);
                    return;
                }
                setVar("ProceduraProposta", _ListofProcedura[1]);
            }
        }
        /// <summary>
        /// Cp multiplies Vmin only in Area A. Its setter does not call update, so a new Cp shows in
        /// Vmin only after the next update.
        /// </summary>
        [DisplayName("Coefficiente P"), Description("Coefficiente P"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cp
        {
            get
            {
                return getVarD("Cp");
            }
            set
            {
                setVar("Cp", value);
            }
        }
        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha), DisplayName("Q.massima scaricabile"), Description("Portata massima scaricabile"), Category("A) Generale")]
        public double Qmax
        {
            get
            {
                return getVarD("Qmax");
            }
        }
        /// <summary>
        /// Any Livello whose text lacks "Area A" gets 20.
        /// </summary>
        public double getQmax()
        {
            if (Livello.Contains("Area A"))
            {
                return 10;
            }
            else
                return 20;
        }
        [SdM(uSdM.mc_ha, uSdM.mc_ha), DisplayName("Volume minimo specifico"), Description("Volume minimo specifica"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin_spec
        {
            get
            {
                return getVarD("Vmin_spec");
            }
        }
        /// <summary>
        /// Area A gives 800, Area B gives 500 and anything else gives 400, each tested by
        /// substring.
        /// </summary>
        public double getVminSpecifico()
        {
            if (Livello.Contains("Area A"))
            {
                return 800;
            }
            else if (Livello.Contains("Area B"))
            {
                return 500;
            }
            else
                return 400;
        }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume minimo"), Description("Volume minimo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin
        {
            get
            {
                return getVarD("Vmin");
            }
        }
        /// <summary>
        /// Example: Stot 20000 and Phi 0.5 in Area B give 20000/10000 * 0.5 * 500 = 500. In Area A
        /// with Cp 1.2 they give 2 * 0.5 * 800 * 1.2 = 960. The specific volume comes from
        /// getVminSpecifico, not from the stored Vmin_spec.
        /// </summary>
        public double getVmin()
        {
            if (Livello.Contains("Area A"))
            {
                return Stot / 10000 * Phi * getVminSpecifico() * Cp;
            }
            else
                return Stot / 10000 * Phi * getVminSpecifico();
        }
        [SdM(uSdM.mq, uSdM.mq), DisplayName("Superficie totale"), Description("Superficie totale"), Category("A) Generale")]
        public double Stot
        {
            get
            {
                return getVarD("Stot");
            }
        }
        [DisplayName("Coefficiente di afflusso medio"), Description("Coefficiente di afflusso medio"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Phi
        {
            get
            {
                return getVarD("Phi");
            }
        }
        [SdM(uSdM.min, uSdM.min), DisplayName("Tempo di corrivazione medio"), Description("Tempo di corrivazione medio"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tc
        {
            get
            {
                return getVarD("Tc");
            }
            set
            {
                setVar("Tc", value);
            }
        }
        /// <summary>
        /// Written only through setVar in checkClasseIntervento within this class.
        /// </summary>
        [DisplayName("Classe di intervento"), Description("Classe di intervento"), Category("A) Generale")]
        public string Classe
        {
            get
            {
                return getVarS("Classe");
            }
        }
        [DisplayName("Procedura proposta"), Description("Procedura di calcolo suggerita dal regolamento in base alla classe di intervento e all'ambito territoriale"), Category("A) Generale")]
        public string ProceduraProposta
        {
            get
            {
                return getVarS("ProceduraProposta");
            }
        }
        /// <summary>
        /// The user's own choice, independent of ProceduraProposta, with the first procedure passed
        /// to getCheckString as default.
        /// </summary>
        [DisplayName("Procedura adottata"), Description("Procedura di calcolo adottata"), Category("A) Generale"), TypeConverter(typeof(csiVerificaInvarianzaLombardia.objStringConverter))]
        public string ProceduraAdottata
        {
            get
            {
                return getCheckString("ProceduraAdottata", _ListofProcedura[0]);
            }
            set
            {
                setVar("ProceduraAdottata", value);
            }
        }
        /// <summary>
        /// Stot is the sum of Superficie over objects of type 530, and Phi is their area-weighted
        /// mean. For example, areas of 1000 at 0.9 and 3000 at 0.3 give Stot 4000 and Phi
        /// (900+900)/4000 = 0.45. When getObjects returns null, the previous Stot and Phi are kept.
        /// </summary>
        public void update()
        {
            double dS = 0;
            double dPhi = 0;

            csiObject[] areas = component.getObjects(530);
            if(areas != null)
            {
                foreach(csiObject obj in areas)
                {
                    dS += obj.getVarD("Superficie");
                    dPhi += obj.getVarD("Superficie") * obj.getVarD("Phi");
                }
                setVar("Stot", dS);
                setVar("Phi", dPhi/dS);
            }

            checkCriticità();
            checkClasseIntervento();
            checkProceduraProposta();

            // Stored last, once Stot, Phi and Livello-based checks are final.
            setVar("Qmax", getQmax());
            setVar("Vmin_spec", getVminSpecifico());
            setVar("Vmin", getVmin());
        }
    }
}
