/*
 * Computes the invariance check figures for a project. update sums the area and the area-weighted
 * runoff coefficient over all tBacino objects, then derives the intervention class, the proposed
 * procedure, the discharge limit and the minimum storage volume. Each result is stored as a
 * variable that the read-only properties expose. The order inside update matters: the procedure is
 * chosen from the class just computed, and the volume from Stot, Phi and Livello. Changing Livello
 * reruns update, and printDocument turns templates 4 and 5 into a report through printAllegato.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVerificaInvarianzaLombardia : csiObject
    {
        //-------------------- Categorie delle proprietà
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
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Cp defaults to 1 when zero. Stot and Phi are reset to 0 so that, without any basin,
            // the class and volume follow from a zero area.
            if (Cp==0) Cp = 1;
            setVar("Stot",0);
            setVar("Phi",0);
            setVar("Qmax", getQmax());
            update();
        }

        public override string objectName() { return "VerificaInvarianzaLombardia"; }
        public override int csiType() { return ObjectType.tVerificaInvarianzaLombardia; }

        public override int getIcon(int mode) { return PellerixIconsEnum.inv_Lombardia; }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// The template path is the output path plus "inv\object.Template.&lt;index&gt;.docx". Only
        /// indices 4 and 5 start a print process, the others do nothing, and the method returns an
        /// empty string in every case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string template = component.getOutputPath() + @"inv\" + "object.Template." + index + ".docx";
            csiActionCommand ac = new csiActionCommand(component, this);
            switch (index) {
                case 1:
                case 2:
                case 3:
                    break;
                case 4:
                case 5:
                    ac.PrintProcess(title, this.printAllegato, template, mode);
                    break;
            }
            return "";
        }

        /// <summary>
        /// Needs the three objects fetched for types 608, 609 and 610, and prints nothing if any is
        /// missing. The document is opened, its conditional blocks tested, blocks and tables
        /// expanded and text converted, in that order, with progress reported between steps. Mode 0
        /// uses the view format (pdf by default), other modes the edit format (docx by default),
        /// and any exception yields an empty string.
        /// </summary>
        public string printAllegato(string template, int mode)
        {
            component.printProcess = 15;
            csiObject[] o = { component.getObject(608, 1), component.getObject(609, 1), component.getObject(610, 1) };
            if ((o[0] == null) || (o[1] == null) || (o[2] == null)) return "";
            try
            {
                csiPrintDocument pd = new csiPrintDocument(component, o[0].objectName(), 1);
                if (mode == 0) pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
                else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                pd.open(template);
                pd.setProcess(30);
                pd.testConditionalBlocks();
                pd.setProcess(50);
                pd.expandBlocks();
                pd.setProcess(60);
                pd.expandTables(true);
                pd.setProcess(80);
                pd.convertText();
                pd.trim();
                pd.setProcess(100);
                pd.close();
                return pd.getOutput();
            } catch { return ""; }
        }

        public void checkCriticità() {
        }

        /// <summary>
        /// Picks the class from total area Stot in m² and mean coefficient Phi. Up to 300 m² gives
        /// Classe 0. At 500 m², Phi 0.3 gives Classe 1 and Phi 0.5 gives Classe 2. 5000 m² gives
        /// Classe 2 whatever Phi is. 50000 m² gives Classe 2 with Phi ≤ 0.4 and Classe 3 above it,
        /// and over 100000 m² gives Classe 3.
        /// </summary>
        public void checkClasseIntervento()
        {
            if (Stot <= 300)
                setVar("Classe", _ListofClasseIntervento[0]);
            else if ((Stot <= 1000) && (Phi <= 0.4))
                setVar("Classe", _ListofClasseIntervento[1]);
            else if (Stot <= 1000)
                setVar("Classe", _ListofClasseIntervento[2]);
            else if (Stot <= 10000)
                setVar("Classe", _ListofClasseIntervento[2]);
            else if ((Stot <= 100000) && (Phi <= 0.4))
                setVar("Classe", _ListofClasseIntervento[2]);
            else if (Stot <= 100000)
                setVar("Classe", _ListofClasseIntervento[3]);
            else if (Stot > 100000)
                setVar("Classe", _ListofClasseIntervento[3]);
        }

        /// <summary>
        /// Matches on the class prefix. For classes 2 and 3, the first two levels (Area A and B)
        /// get procedure entry 2 or entry 3 respectively, and every other level gets entry 1. A
        /// class matching none of the prefixes leaves the previous value in place.
        /// </summary>
        public void checkProceduraProposta() {
            if (Classe.StartsWith("Classe 0")) {
                setVar("ProceduraProposta", _ListofProcedura[0]);
            } else if (Classe.StartsWith("Classe 1"))
            {
                setVar("ProceduraProposta", _ListofProcedura[1]);
            } else if (Classe.StartsWith("Classe 2"))
            {
                if (Livello.Equals(_ListofLivelloCriticità[0]) || Livello.Equals(_ListofLivelloCriticità[1]))
                    setVar("ProceduraProposta", _ListofProcedura[2]);
                else setVar("ProceduraProposta", _ListofProcedura[1]);
            } else if (Classe.StartsWith("Classe 3"))
            {
                if (Livello.Equals(_ListofLivelloCriticità[0]) || Livello.Equals(_ListofLivelloCriticità[1]))
                    setVar("ProceduraProposta", _ListofProcedura[3]);
                else setVar("ProceduraProposta", _ListofProcedura[1]);
            }
        }

        /// <summary>
        /// Specific volume per hectare: 800 for Area A, 500 for Area B and 400 for anything else,
        /// including an empty level.
        /// </summary>
        public double getVminSpecifico()
        {
            if (Livello.Contains("Area A"))
                return 800;
            else if (Livello.Contains("Area B"))
                return 500;
            else return 400;
        }
        public double getVmin()
        {
            // Stot/10000 turns m² into hectares. Example: Area B, 20000 m², Phi 0.5 gives 2 × 0.5
            // × 500 = 500. Only Area A also multiplies by Cp.
            if (Livello.Contains("Area A"))
                return Stot / 10000 * Phi * getVminSpecifico() * Cp;
            else
                return Stot / 10000 * Phi * getVminSpecifico();
        }
        public double getQmax()
        {
            // 10 for Area A and 20 for any other level.
            if (Livello.Contains("Area A"))
                return 10;
            else if (Livello.Contains("Area B"))
                return 20;
            else return 20;
        }
        public void update() {
            // These locals shadow the Stot property while summing; the results reach the object
            // only through setVar.
            double Stot = 0, StP = 0;
            csiObject[] objs = component.getObjects(ObjectType.tBacino);
            if (objs != null) {
                foreach(csiObject obj in objs)
                {
                    Stot += obj.getVarD("Superficie");
                    // StP accumulates area × Phi, so Phi becomes an area-weighted mean: 1000 m² at
                    // 0.8 plus 3000 m² at 0.4 gives 2000/4000 = 0.5.
                    StP += obj.getVarD("Superficie") * obj.getVarD("Phi");
                }
                setVar("Stot", Stot);
                setVar("Phi", StP / Stot);
            }
            // Stot and Phi are stored before the class is derived because checkClasseIntervento
            // reads them through the properties, and the class is set before the procedure, which
            // reads Classe.
            checkCriticità();
            checkClasseIntervento();
            checkProceduraProposta();
            setVar("Qmax", getQmax());
            setVar("Vmin_spec", getVminSpecifico());
            setVar("Vmin", getVmin());
        }

        //------------------ Parametri elementi generale
        public static string[] _ListofLivelloCriticità = new string[] { "Area A - criticità alta", "Area B - criticità media", "Area C - criticità bassa" };
        public static string[] _ListofClasseIntervento = new string[] { "Classe 0 - Impermeabilizzazione potenziale qualsiasi",
            "Classe 1 - Impermeabilizzazione potenziale bassa", "Classe 2 - Impermeabilizzazione potenziale media", "Classe 3 - Impermeabilizzazione potenziale alta" };
        public static string[] _ListofProcedura = new string[] { "Requisiti minimi (art.12 c.1)", "Requisiti minimi (art.12 c.2)", "Metodo delle sole piogge (art.11 c.2d)",
            "Procedura dettagliata (art.11 c.2d)" };
        /// <summary>
        /// Drop-down lists for ProceduraAdottata and Livello; they are exclusive, so only listed
        /// entries can be chosen.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                //true means show a combobox
                //false makes it an editable textbox with a dropdown
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("ProceduraAdottata"))
                    return new StandardValuesCollection(_ListofProcedura);
                else if (context.PropertyDescriptor.Name.Equals("Livello"))
                    return new StandardValuesCollection(_ListofLivelloCriticità);
                else
                    return null;
            }
        }

        [DisplayName("Livello di criticità")]
        [Description("Livello di criticità")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(0,0,0)]
        public string Livello
        {
            get { return (getVarS("Livello")); }
            // Setting the level reruns update, since the class procedure, Qmax and both volumes
            // depend on it.
            set { setVar("Livello", value); update(); }
        }

        [DisplayName("Coefficiente P")]
        [Description("Coefficiente P")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cp
        {
            get { return (getVarD("Cp")); }
            set { setVar("Cp", value); }
        }
        [SdM(uSdM.litri_sec_ha, uTypeOf.litri_sec_ha)]
        [DisplayName("Q.massima scaricabile")]
        [Description("Portata massima scaricabile")]
        [Category(catGenerale)]
        public double Qmax
        {
            // Read-only; in this class its variable is written only by init and update, from
            // getQmax.
            get { return (getVarD("Qmax")); }
        }
        [SdM(uSdM.mc_ha, uTypeOf.mc_ha)]
        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifica")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin_spec
        {
            get { return (getVarD("Vmin_spec")); }
        }
        [SdM(uSdM.mc, uTypeOf.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin
        {
            get { return (getVarD("Vmin")); }
        }
        [SdM(uSdM.mq, uTypeOf.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale")]
        [Category(catGenerale)]
        public double Stot
        {
            get { return (getVarD("Stot")); }
        }
        [DisplayName("Coefficiente di afflusso medio")]
        [Description("Coefficiente di afflusso medio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi
        {
            get { return (getVarD("Phi")); }
        }
        [SdM(uSdM.min, uTypeOf.min)]
        [DisplayName("Tempo di corrivazione medio")]
        [Description("Tempo di corrivazione medio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc
        {
            get { return (getVarD("Tc")); }
            set { setVar("Tc", value); }
        }
        [DisplayName("Classe di intervento")]
        [Description("Classe di intervento")]
        [Category(catGenerale)]
        public string Classe
        {
            get { return (getVarS("Classe")); }
        }

        [DisplayName("Procedura proposta")]
        [Description("Procedura di calcolo suggerita dal regolamento in base alla classe di intervento e all'ambito territoriale")]
        [Category(catGenerale)]
        public string ProceduraProposta
        {
            get { return (getVarS("ProceduraProposta")); }
        }

        [DisplayName("Procedura adottata")]
        [Description("Procedura di calcolo adottata")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string ProceduraAdottata
        {
            // The first procedure is passed to getCheckString as the default value.
            get { return (getCheckString("ProceduraAdottata", _ListofProcedura[0])); }
            set { setVar("ProceduraAdottata", value); }
        }
    }
}
