/*
 * Checks steady free-surface flow in a conduit section. The base class holds the name, formula,
 * slope, flow and profile inputs, and derives the maximum flow, uniform and critical depths and
 * flow regime from the sezIdr returned by getSez. Because the base getSez returns null, those
 * derived values need a subclass such as csiVerIdrPermanentePeloLiberoCirc, which builds a
 * circular section from diameter D, formula and roughness K. The "Risultati" command runs
 * recalc("@profilo"), which computes a water-surface profile with PrfCor, replaces the component's
 * csiPrfCorData rows with its points and opens them in a list editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVerIdrPermanentePeloLibero : csiObject
    {
        //-------------------- Categorie delle proprietà
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catTratto = "C) Tratto";
        public const string catCondotta = "C) Condotta";
        public const string catCanale = "C) Canale";
        public const string catVerifica = "D) Verifica";
        public const string catProfilo = "E) Profilo";

        /// <summary>
        /// Holds the last section built by getSez in the subclass; the non-profile branch of recalc
        /// refreshes it too.
        /// </summary>
        public sezIdr sez = null;

        public csiVerIdrPermanentePeloLibero(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrPermanentePeloLibero(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Only one such object is allowed when the model extension contains "hydrocalc" or
        /// "mapps".
        /// </summary>
        public override bool isSingle()
        {
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) return true;
            else return false;
        }

        /// <summary>
        /// On insert, a name already used by another object of this type is rejected before an
        /// empty name is; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Builds a single command, "Risultati", numbered 1 because the dictionary is still empty.
        /// It targets tPrfCorData rows and is keyed by its title, which ExecuteAction compares
        /// against.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> coll = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.cmd = coll.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = ObjectType.tPrfCorData;
            ac.icon = PellerixIconsEnum.Preview;
            ac.title = "Risultati";
            ac.bDataEditView = true;
            coll.Add(ac.title, ac);
            return coll;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is handled first and forwards param3 as the recalc name; otherwise the key
            // found for the action decides.
            string key = component.getCommandKey(getCommands(), action);
            if (action == 99) return recalc(param3);
            else if (key.Equals("Risultati"))
            {
                // The list editor opens only when the profile calculation returned true, i.e. when
                // ho is not zero; the action counts as handled either way.
                if (recalc("@profilo")) csiActionCommand.ShowListEditor(component, this, ObjectType.tPrfCorData, key, true);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public virtual sezIdr getSez()
        {
            return null;
        }
        public override bool recalc(string name)
        {
            if (name.Equals("@profilo"))
            {
                // Without an initial depth ho the profile has no starting point, so nothing is
                // calculated and false is returned.
                if (ho == 0) return false;
                PrfCor prf = new PrfCor();
                prf.tipocalcolo = 0;
                prf.ho = ho;
                // Slope is kept in percent and PrfCor takes it as a fraction, so 0.5 % becomes
                // 0.005.
                prf.pend = Pendenza / 100;
                prf.Q = Q;
                prf.sez = getSez();
                prf.L = L;
                prf.Calculate();
                if (prf.results.Count > 0)
                {
                    // Old rows are cleared only when the new calculation produced points, so an
                    // empty result leaves the previous profile in place. The fields map E to H, DE
                    // to DH and Spinta to M.
                    component.clearData(ObjectType.tPrfCorData);
                    foreach (PrfCor.DatiProfilo dp in prf.results)
                    {
                        csiPrfCorData.add(component, dp.h, dp.E, dp.DE, dp.J, dp.Jm, dp.DS, dp.S, dp.Spinta);
                    }
                }
                return true;
            } else {
                sez = getSez();
                setVar("Qmax", sez.getQuMax(Pendenza / 100));
                return true;
            }
        }
        /// <summary>
        /// Closed drop-down for the Formula property, listing DefNet._ListofFormula.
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
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(DefNet._ListofFormula);
                else
                    return null;
            }
        }

        //Generale
        [Description("Nome della verifica")]
        [Category(catGenerale)]
        [Position(1,1)]
        public string Nome
        {
            get { return (getVarS("Nome")); }
            set { setVar("Nome", value); }
        }

        //Tratto
        [Description("Formula di calcolo")]
        [Category(catTratto)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        public string Formula
        {
            get { return (getCheckString("Formula", DefNet._ListofFormula[0])); }
            set { setVar("Formula", value); }
        }

        [Description("Pendenza [%]")]
        [Category(catTratto)]
        [Range("[0.01;100]")]
        [Position(-1, 1)]
        public double Pendenza
        {
            get { return (getVarD("Pendenza")); }
            set
            {
                // A value outside the allowed range (the Range attribute gives 0.01 to 100 %) is
                // not stored; showRange is called instead.
                if (checkRange("Pendenza", value))
                    setVar("Pendenza", value);
                else showRange("Pendenza");
            }
        }

        //Verifica
        [SdM(uSdM.mc_sec, uTypeOf.mc_sec)]
        [Decimal(2)]
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catVerifica)]
        public double Q
        {
            get { return (getVarD("Q")); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.mc_sec, uTypeOf.mc_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            // Each read of Qmax, hu, hc and Alveo builds a fresh section with getSez, computes the
            // value for the current Q and slope, stores it via setVarD or setVarS and returns what
            // that call returns.
            get { return setVarD("Qmax",getSez().getQuMax(Pendenza / 100)); }
        }

        [SdM(uSdM.m, uTypeOf.ft)]
        [DisplayName("Altezza di moto uniforme")]
        [Description("Altezza di moto uniforme")]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hu
        {
            get { return setVarD("hu",getSez().gethu(Q, Pendenza / 100)); }
        }

        [SdM(uSdM.m, uTypeOf.ft)]
        [DisplayName("Altezza di stato critico")]
        [Description("Altezza di stato critico")]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hc
        {
            get { return setVarD("hc",getSez().gethc(Q)); }
        }

        [DisplayName("Tipo di alveo")]
        [Description("Tipo di alveo")]
        [Category(catVerifica)]
        public string Alveo
        {
            get { return setVarS("Alveo",getSez().getTipoAlveo(Q, Pendenza / 100)); }
        }

        //Profilo
        [SdM(uSdM.m, uTypeOf.ft)]
        [DisplayName("Tirante idrico iniziale")]
        [Description("Tirante idrico iniziale")]
        [Category(catProfilo)]
        public double ho
        {
            get { return (getVarD("ho")); }
            set { setVar("ho", value); }
        }

        [SdM(uSdM.m, uTypeOf.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catProfilo)]
        public double L
        {
            get { return (getVarD("L")); }
            set { setVar("L", value); }
        }
    }

    /// <summary>
    /// Circular-section variant that supplies the section, the defaults, the list columns and the
    /// drawing for the generic check.
    /// </summary>
    public class csiVerIdrPermanentePeloLiberoCirc : csiVerIdrPermanentePeloLibero
    {
        public csiVerIdrPermanentePeloLiberoCirc(csiComponent component) : base(component, 0)
        {
        }

        public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }
        /// <summary>
        /// Values are copied from an existing object of this type first, so the defaults below only
        /// fill fields that are still zero. Formula is always reset, and it is set before K because
        /// the K setter validates the roughness against the current Formula.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (D == 0) D = 0.3;
            Formula = AcqNet._ListofFormulaEx[0];
            if (K == 0) K = 90;
            if (L == 0) L = 100;
            if (Q == 0) Q = 5;
        }
        public override string objectName() { return "VerIdrPermanentePeloLiberoCirc"; }
        public override int csiType() { return ObjectType.tVerIdrPPLibCirc; }

        public override int getIcon(int mode)
        {
            return GFunction.iGFrenchDrain;
        }

        public override sezIdr getSez()
        {
            // A new sezCirc is created on every call from D, the formula type and K, and is kept
            // in the inherited sez field.
            sez = new sezCirc("Sez",D,DefNet.getTipoFormula(Formula),K);
            return sez;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Command 1 in mode 0 is the results list, which gets these columns.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Diametro;Pendenza;L;Q;Alveo";
            }
            return ac;
        }

        public override bool recalc(string name)
        {
            return base.recalc(name);
        }

        //Sezione
        [SdM(uSdM.m, uTypeOf.yd)]
        [DisplayName("Diametro")]
        [Description("Diametro")]
        [Category(catSezione)]
        public double D
        {
            get { return (getVarD("D")); }
            set { setVar("D", value); }
        }

        //Tratto
        [DisplayName("Scabrezza")]
        [Description("Coefficiente di scabrezza")]
        [Category(catTratto)]
        public double K
        {
            get { return getVarD("K"); }
            set {
                // checkScabrezza gives an empty string when the roughness suits the formula;
                // otherwise its message is shown and K keeps its old value.
                string s = DefNet.checkScabrezza(Formula, value);
                if (!s.Equals("")) csiActionCommand.ShowMessage(component, this, s); else setVar("K", value);
            }
        }

        /// <summary>
        /// Builds a 2D shape linked to this object by type and ID, with a "Sezione" tooltip, and
        /// draws it in the mode's CAD view.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiShape2D shp = new csiShape2D();
            shp.setLink(csiType(), ID);
            shp.setTooltip("Sezione");
            sezIdr sez = getSez();
            if (shp != null) shp.draw(mode.cadView());
        }
    }
}
