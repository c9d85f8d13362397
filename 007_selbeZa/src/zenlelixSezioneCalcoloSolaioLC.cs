/*
 * Holds the stored results of one calculation point on a type 439 slab section, with each property
 * read and written through the keyed getVar/setVar store of csiObject. ViewOption picks a load
 * combination and a condition. ExecuteAction recalculates the parent section and asks it for
 * results with those choices, showing a message if retrieval throws. checkActionCommand sets the
 * title, column list and mode of the result table from the parent's combination code, splitting
 * ultimate codes (4, 5) from service ones. draw puts a circle at Progressiva on its own layer and
 * then restores the caller's layer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Each instance is a child of a type 439 section, linked by matching its Sezione value against
    /// the parent's Nome.
    /// </summary>
    public class csiSezioneCalcoloSolaioLC : csiObject
    {
        /// <summary>
        /// Public aliases of the category names declared at the bottom of the class; a const
        /// initializer may refer to constants declared later in the class.
        /// </summary>
        public const string catGenerale = A_Calcolo;
        public const string catCalcolo = C_Calcolo;
        public const string catInviluppo = I_Inviluppo;

        #region ViewOption
        /// <summary>
        /// Option object passed to ExecuteAction; its constructor rebuilds the shared static lists
        /// on csiSezioneSolaio before choosing its own starting values from them.
        /// </summary>
        public class ViewOption
        {
            #region sezioneconverter

            #region objStringConverter
            /// <summary>
            /// Marks Combinazione and Condizione as values edited from a standard set, with both
            /// the supported and the exclusive flags returning true.
            /// </summary>
            class objStringConverter : StringConverter
            {
                public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
                {
                    return true;
                }
                public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
                {
                    return true;
                }

                public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
                {
                    return null;
                }
            }
            #endregion
            #endregion
            #region static
            private csiComponent component;
            #endregion

            public ViewOption(csiComponent component)
            {
                this.component = component;

                // The DM96 branch offers only "Ultima". Either branch replaces the combination and
                // condition lists on csiSezioneSolaio, so each new ViewOption overwrites the
                // lists every other ViewOption reads.
                if (csiParser.resolve(component, "Progetto.Normativa").StartsWith("DM96"))
                {
                    csiSezioneSolaio._ListofCombinazioni = new string[] { "Ultima" };
                }
                else
                {
                    csiSezioneSolaio._ListofCombinazioni = new string[] { "Quasi permanente", "Frequente", "Rara", "Ultima", "Ultima sismica" };
                }

                // Builds three conditions, "1", "2" and "3": the loop runs j from 1 up to Length
                // inclusive and writes index j - 1, so each slot is filled exactly once.
                csiSezioneSolaio._ListofCondizioni = new string[2 + 1];
                for (int j = 1; j <= csiSezioneSolaio._ListofCondizioni.Length; j++)
                {
                    csiSezioneSolaio._ListofCondizioni[j - 1] = j.ToString();
                }


                // inizializzazione
                Combinazione = csiSezioneSolaio._ListofCombinazioni[0];
                // Both defaults come from the lists just built, so Combinazione starts as "Ultima"
                // under a DM96 norm and as "Quasi permanente" otherwise, and Condizione starts as
                // "1".
                Condizione = csiSezioneSolaio._ListofCondizioni[0];
            }

            /// <summary>
            /// Combinazione
            /// </summary>
            [System.ComponentModel.Category("D) Calcolo")]
            [System.ComponentModel.Description("Combinazione")]
            [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
            public string Combinazione { get; set; }

            /// <summary>
            /// Condizione
            /// </summary>
            [System.ComponentModel.Category("D) Calcolo")]
            [System.ComponentModel.Description("Condizione")]
            [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
            public string Condizione { get; set; }

            [System.ComponentModel.Browsable(false)]
            public int comb
            {
                get
                {
                    // Position of Combinazione in the shared list as returned by
                    // ExtStrings.indexOf; a result of 0 is reported as 1, so comb is never 0 and
                    // ExecuteAction never passes 0 as the combination code.
                    int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
                    return (i == 0 ? 1 : i);
                }
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Builds the object without calling init, unlike the two index overloads below.
        /// </summary>
        public csiSezioneCalcoloSolaioLC(csiComponent component)
            : base(component)
        {
        }
        public csiSezioneCalcoloSolaioLC(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit true this behaves like the two-argument index constructor; with false it sets
        /// the index but skips init.
        /// </summary>
        public csiSezioneCalcoloSolaioLC(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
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
        #endregion

        #region name:override
        /// <summary>
        /// objectName also names the drawing layer that draw creates and switches to.
        /// </summary>
        public override string objectName() { return "SezioneCalcoloSolaioLC"; }
        public override string objectListName() { return "SezioniCalcoloSolaiLC"; }
        #endregion

        #region type:csi
        public const int ot_type = 440;
        /// <summary>
        /// 440 identifies this type; getSezione and csiParent refer to its parent as 439.
        /// </summary>
        public override int csiType() { return 440; }
        public override int getIcon(int mode)
        {
            return 181;
        }
        #endregion

        #region csi:override
        public override int csiParent() { return 439; }
        /// <summary>
        /// The parent relation matches this object's Sezione to the parent's Nome, the same pairing
        /// getSezione uses.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }
        /// <summary>
        /// Looks up the type 439 object whose Nome equals Sezione; if none matches, it falls back
        /// to the component's current 439 object, so a blank or unmatched Sezione can still resolve
        /// to a section.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC s = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
            if (!Equals(s, null)) return s;
            return (csiSezioneSolaioLC)component.getCurrentObject2(439);
        }
        #endregion

        #region action
        /// <summary>
        /// Only command 1 is altered; any other command, or a missing section, returns ac
        /// unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaioLC s = getSezione();
                if (!Equals(s, null))
                {
                    // Codes 4 and 5 are the ultimate combinations: their table adds translated and
                    // ultimate moments and uses mode 1.
                    if (s.Combinazione == 4 /* S.L.U. */ || s.Combinazione == 5 /* S.L.U.-SISMICA */)
                    {
                        if (s.Combinazione == 4) ac.title = "Inviluppo SLU-U"; else if (s.Combinazione == 5) ac.title = "Inviluppo SLU-Us";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else
                    {
                        // Codes 1 to 3 get service titles; any other code, such as 0, still gets
                        // the service columns and mode 2 but keeps the title ac arrived with.
                        if (s.Combinazione == 1 /* quasi permanente */) ac.title = "Inviluppo SLE-Qp"; else if (s.Combinazione == 2 /* frequente */) ac.title = "Inviluppo SLE-F"; else if (s.Combinazione == 3 /* rara */) ac.title = "Inviluppo SLE-R";
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;
                    }
                }
            }
            return ac;
        }

        /// <summary>
        /// csiViewOptionObject must be a ViewOption, since the cast throws otherwise. The method
        /// returns true whether or not a section was found or the results were retrieved.
        /// </summary>
        public override Boolean ExecuteAction(Object csiViewOptionObject)
        {
            ViewOption vo = (ViewOption)csiViewOptionObject;

            csiSezioneSolaioLC s = getSezione();
            if (!Equals(s, null))
            {
                // calculate runs before and outside the try, so an exception it throws is not
                // caught here and reaches the caller.
                s.calculate();
                try
                {
                    // Condizione holds "1" to "3" from the ViewOption constructor, so
                    // Convert.ToInt16 turns "2" into 2 and null into 0, while non-numeric text
                    // throws FormatException, which the catch reports like any other retrieval
                    // failure.
                    s.getRisultatiDiCalcolo(
                        vo.comb,
                        Convert.ToInt16(vo.Condizione));
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }
            return true;
        }


        #endregion

        #region var
        /// <summary>
        /// Sezione
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [System.ComponentModel.Category(A_Calcolo)]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public String Sezione
        {
            // Holds the parent's Nome; getSezione and the RefKey attribute use it to tie this
            // point to its section.
            get => getVarS("Sezione");
            set => setVar("Sezione", value);
        }

        /// <summary>
        /// Progressiva
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Progressiva")]
        [System.ComponentModel.Category(C_Calcolo)]
        [Position(2, -1)]
        public Double Progressiva
        {
            // X position used by draw: taken as-is in View mode and multiplied by 100 in Prospect
            // mode.
            get => getVarD("Progressiva");
            set => setVar("Progressiva", value);
        }

        /// <summary>
        /// Tratto
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category(C_Calcolo)]
        public int Tratto
        {
            get => getVarI("Tratto");
            set => setVar("Tratto", value);
        }

        /// <summary>
        /// Ascissa
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa")]
        [System.ComponentModel.Category(C_Calcolo)]
        public Double Ascissa
        {
            // Shown after Progressiva, separated by "/", in the Prospect tooltip.
            get => getVarD("Ascissa");
            set => setVar("Ascissa", value);
        }

        /// <summary>
        /// Posizione
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category(C_Calcolo)]
        [Position(0, -1)]
        public int Posizione
        {
            get => getVarI("Posizione");
            set => setVar("Posizione", value);
        }

        /// <summary>
        /// Momento
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento")]
        [System.ComponentModel.Category(C_Calcolo)]
        [Position(0, -1)]
        public Double Momento
        {
            // Momento and Taglio appear in the Prospect tooltip with two decimals; neither is a
            // column of the result tables in checkActionCommand.
            get => getVarD("Momento");
            set => setVar("Momento", value);
        }

        /// <summary>
        /// Taglio
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Taglio")]
        [System.ComponentModel.Category(C_Calcolo)]
        [Position(0, -1)]
        public Double Taglio
        {
            get => getVarD("Taglio");
            set => setVar("Taglio", value);
        }

        /// <summary>
        /// Area di ferro inferiore
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.Description("Area di ferro inferiore")]
        [System.ComponentModel.Category(C_Calcolo)]
        public Double Afi
        {
            // Afi, Afs, InvInf and InvSup are columns of both result tables that
            // checkActionCommand can build.
            get => getVarD("Afi");
            set => setVar("Afi", value);
        }

        /// <summary>
        /// Inviluppo inferiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Inviluppo inferiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double InvInf
        {
            get => getVarD("InvInf");
            set => setVar("InvInf", value);
        }

        /// <summary>
        /// Momento resistente del cls inferiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento resistente del cls inferiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MrcInf
        {
            // MrcInf, MrfInf, MrcSup, MrfSup, InvInfTU and InvSupTU are columns of neither table
            // built in checkActionCommand.
            get => getVarD("MrcInf");
            set => setVar("MrcInf", value);
        }

        /// <summary>
        /// Momento resistente del ferro inferiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento resistente del ferro inferiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MrfInf
        {
            get => getVarD("MrfInf");
            set => setVar("MrfInf", value);
        }

        /// <summary>
        /// Momento ultimo inferiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento ultimo inferiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MuInf
        {
            // MuInf and MuSup are columns of the ultimate table (codes 4 and 5) only.
            get => getVarD("MuInf");
            set => setVar("MuInf", value);
        }

        /// <summary>
        /// Area di ferro superiore
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [System.ComponentModel.Description("Area di ferro superiore")]
        [System.ComponentModel.Category(C_Calcolo)]
        public Double Afs
        {
            get => getVarD("Afs");
            set => setVar("Afs", value);
        }

        /// <summary>
        /// Inviluppo superiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Inviluppo superiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double InvSup
        {
            get => getVarD("InvSup");
            set => setVar("InvSup", value);
        }

        /// <summary>
        /// Momento resistente del cls superiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento resistente del cls superiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MrcSup
        {
            get => getVarD("MrcSup");
            set => setVar("MrcSup", value);
        }

        /// <summary>
        /// Momento resistente del ferro superiore
        /// </summary>
        [SdMAttribute(uSdM.kN_mq, uSdM.kNm)]
        [System.ComponentModel.Description("Momento resistente del ferro superiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MrfSup
        {
            get => getVarD("MrfSup");
            set => setVar("MrfSup", value);
        }

        /// <summary>
        /// Momento ultimo superiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento ultimo superiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MuSup
        {
            get => getVarD("MuSup");
            set => setVar("MuSup", value);
        }

        /// <summary>
        /// Momento traslato inferiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento traslato inferiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public double InvInfTU
        {
            // Stored under its own key, separate from MomTraslInf, though both carry the same
            // description.
            get => getVarD("InvInfTU");
            set => setVar("InvInfTU", value);
        }

        /// <summary>
        /// Momento traslato superiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento traslato superiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public double InvSupTU
        {
            get => getVarD("InvSupTU");
            set => setVar("InvSupTU", value);
        }

        /// <summary>
        /// Momento traslato inferiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento traslato inferiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MomTraslInf
        {
            // MomTraslInf and MomTraslSup are columns of the ultimate table only.
            get => getVarD("MomTraslInf");
            set => setVar("MomTraslInf", value);
        }

        /// <summary>
        /// Momento traslato superiore
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento traslato superiore")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double MomTraslSup
        {
            get => getVarD("MomTraslSup");
            set => setVar("MomTraslSup", value);
        }

        /// <summary>
        /// Taglio massimo
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Taglio massimo")]
        [System.ComponentModel.Category(I_Inviluppo)]
        public Double TMax
        {
            // Column of the service table (codes other than 4 and 5) only.
            get => getVarD("TMax");
            set => setVar("TMax", value);
        }
        #endregion

        #region drawing
        /// <summary>
        /// Draws on a layer named after objectName, saving the previous layer and restoring it at
        /// the end so the caller keeps drawing on its own layer.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(objectName());
            switch (mode.drawmode)
            {
                case (int)csiDrawModeOption.View:
                    mode.view.setLink(csiType(), ID);
                    // Format "0.##" keeps up to two decimals and drops trailing zeros: 2.5 gives
                    // "X=2.5" and 3 gives "X=3".
                    mode.view.setTooltip("X=" + Progressiva.ToString("0.##"));
                    mode.cadView().addCircle(Progressiva, 0.0, 1.0);
                    break;
                // Plan mode and any unlisted mode draw nothing; default can sit before the
                // Prospect case because case order does not affect which label matches in C#.
                case (int)csiDrawModeOption.Plan:
                default:
                    // nothing
                    break;
                case (int)csiDrawModeOption.Prospect:
                    // Drawn only when children are shown; the x position is scaled by 100, so
                    // Progressiva 2.5 puts the circle at 250 here, where View mode puts it at 2.5.
                    if (mode.bShowChildreen)
                    {
                        mode.view.setLink(csiType(), ID);
                        mode.view.setTooltip("X=" + ExtStrings.ToString(this.Progressiva, 2) + "/" + ExtStrings.ToString(this.Ascissa, 2) + " M=" + ExtStrings.ToString(this.Momento, 2) + " T=" + ExtStrings.ToString(this.Taglio, 2));
                        mode.cadView().addCircle(Progressiva * 100, 0.0, 1.0);
                    }
                    break;
            }
            mode.view.changeLayer(oldlayer);
        }
        #endregion
        #region const
        /// <summary>
        /// Nome della categoria 'Calcolo'
        /// </summary>
        public const string A_Calcolo = "A) Calcolo";
        /// <summary>
        /// Nome della categoria 'Calcolo'
        /// </summary>
        public const string C_Calcolo = "C) Calcolo";
        /// <summary>
        /// Nome della categoria 'Inviluppo'
        /// </summary>
        public const string I_Inviluppo = "I) Inviluppo";
        #endregion
    }
}
