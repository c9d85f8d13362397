/*
 * Defines two kinds of named load combination, one geotechnical and one structural, whose factors
 * live in named slots read with getVarD and written with setVar. In the geotechnical kind, the
 * extension string from getExt decides the defaults, which properties are hidden, and which keys
 * getParameters exports. The "muro" extension gets the full set of resistance factors, "plinto"
 * also exports the block factors, and "blanc" makes the object single. The "Combinazioni default"
 * command from getCommands reaches ExecuteAction, which calls generaCombinazioni. That method
 * clears every type-140 row, then rebuilds preset combinations through add. The structural kind,
 * type 139, only stores action and material factors and creates named rows on demand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace selbeZa
{
    /// <summary>
    /// Each factor property wraps one named slot, and the property name matches the stored key
    /// except for QlimBlk, TauBlk and RibBlk, which read and write the wall keys.
    /// </summary>
    public class csiCombinazioneCaricoGEO : csiCombinazioneCarico
    {
        /// <summary>
        /// The six action factors spell out the category text instead of using catAzioni, so
        /// editing that constant does not move them to another group.
        /// </summary>
        [Category("B) Coefficienti A per le Azioni")]
        [Description("Coefficiente parziale G1 favorevole")]
        [DisplayName("permanenti favorevoli")]
        public double G1_fav
        {
            get { return getVarD("G1_fav"); }
            set { setVar("G1_fav", value); }
        }

        [Category("B) Coefficienti A per le Azioni")]
        [Description("Coefficiente parziale G1 sfavorevole")]
        [DisplayName("permanenti sfavorevoli")]
        public double G1_sfav
        {
            get { return getVarD("G1_sfav"); }
            set { setVar("G1_sfav", value); }
        }

        [Category("B) Coefficienti A per le Azioni")]
        [Description("Coefficiente parziale G2 favorevole")]
        [DisplayName("permanenti non strutt. favorevoli")]
        public double G2_fav
        {
            get { return getVarD("G2_fav"); }
            set { setVar("G2_fav", value); }
        }

        [Category("B) Coefficienti A per le Azioni")]
        [Description("Coefficiente parziale G2 sfavorevole")]
        [DisplayName("permamenti non strutt. sfavorevoli")]
        public double G2_sfav
        {
            get { return getVarD("G2_sfav"); }
            set { setVar("G2_sfav", value); }
        }

        [Category("B) Coefficienti A per le Azioni")]
        [Description("Coefficiente parziale Q favorevole")]
        [DisplayName("variabili favorevoli")]
        public double Q_fav
        {
            get { return getVarD("Q_fav"); }
            set { setVar("Q_fav", value); }
        }

        [Category("B) Coefficienti A per le Azioni")]
        [Description("Coefficiente parziale Q sfavorevole")]
        [DisplayName("variabili sfavorevoli")]
        public double Q_sfav
        {
            get { return getVarD("Q_sfav"); }
            set { setVar("Q_sfav", value); }
        }

        /// <summary>
        /// The soil factors have no DisplayName, so the grid shows the raw property name; they use
        /// a literal that equals catTerreno rather than the constant.
        /// </summary>
        [Category("M) Coefficienti M per il Terreno")]
        [Description("Coefficiente parziale relativo alla tangente dell'angolo di resistenza al taglio")]
        public double tanPhi
        {
            get { return getVarD("tanPhi"); }
            set { setVar("tanPhi", value); }
        }

        [Category("M) Coefficienti M per il Terreno")]
        [Description("Coefficiente parziale relativo alla coesione efficace")]
        public double c
        {
            get { return getVarD("c"); }
            set { setVar("c", value); }
        }

        [Category("M) Coefficienti M per il Terreno")]
        [Description("Coefficiente parziale relativo alla coesione non drenata")]
        public double cu
        {
            get { return getVarD("cu"); }
            set { setVar("cu", value); }
        }

        [Category("M) Coefficienti M per il Terreno")]
        [Description("Coefficiente parziale relativo alla peso nell'unità di volume")]
        public double gamma
        {
            get { return getVarD("gamma"); }
            set { setVar("gamma", value); }
        }

        /// <summary>
        /// Constant fields are allowed as attribute arguments, so these categories follow the
        /// private constants declared further down.
        /// </summary>
        [Category(catFondSup)]
        [Description("Coefficiente parziale Gamma_R relativo alla capacità portante")]
        [DisplayName("capacità portante")]
        public double QlimSup
        {
            get { return getVarD("QlimSup"); }
            set { setVar("QlimSup", value); }
        }

        [Category(catFondSup)]
        [Description("Coefficiente parziale Gamma_R relativo allo scorrimento")]
        [DisplayName("scorrimento")]
        public double TauSup
        {
            get { return getVarD("TauSup"); }
            set { setVar("TauSup", value); }
        }

        /// <summary>
        /// StabPendioFondSup is copied by copyFrom and assigned in generaCombinazioni, but neither
        /// setDefault nor getParameters touches it.
        /// </summary>
        [Category(catFondSup)]
        [Description("Coefficiente parziale relativo alla stabilità del pendio")]
        [DisplayName("stabilità")]
        public double StabPendioFondSup
        {
            get { return getVarD("StabPendioFondSup"); }
            set { setVar("StabPendioFondSup", value); }
        }

        [Category(catPaliTrivAssiale)]
        [Description("Coefficiente parziale relativo alla resistenza alla base")]
        [DisplayName("resistenza alla base")]
        public double QbPaliTriv
        {
            get { return getVarD("QbPaliTriv"); }
            set { setVar("QbPaliTriv", value); }
        }

        [Category(catPaliTrivAssiale)]
        [Description("Coefficiente parziale relativo alla resistenza laterale in compressione")]
        [DisplayName("resistenza laterale in compress.")]
        public double QlcPaliTriv
        {
            get { return getVarD("QlcPaliTriv"); }
            set { setVar("QlcPaliTriv", value); }
        }

        [Category(catPaliTrivAssiale)]
        [Description("Coefficiente parziale relativo alla resistenza laterale in trazione")]
        [DisplayName("resistenza laterale in trazione")]
        public double QltPaliTriv
        {
            get { return getVarD("QltPaliTriv"); }
            set { setVar("QltPaliTriv", value); }
        }

        [Category(catPaliTrivAssiale)]
        [Description("Coefficiente parziale relativo alla stabilità del pendio")]
        [DisplayName("stabilità")]
        public double StabPendioPali
        {
            get { return getVarD("StabPendioPali"); }
            set { setVar("StabPendioPali", value); }
        }

        [Category(catPaliTrivTrasv)]
        [Description("Coefficiente parziale relativo alla resistenza")]
        [DisplayName("resistenza")]
        public double PaliHTrasv
        {
            get { return getVarD("PaliHTrasv"); }
            set { setVar("PaliHTrasv", value); }
        }

        [Category(catMuri)]
        [Description("Coefficiente parziale relativo alla capacità portante")]
        [DisplayName("capacità portante")]
        public double QlimMuro
        {
            get { return getVarD("QlimMuro"); }
            set { setVar("QlimMuro", value); }
        }

        [Category(catMuri)]
        [Description("Coefficiente parziale relativo allo scorrimento")]
        [DisplayName("scorrimento")]
        public double TauMuro
        {
            get { return getVarD("TauMuro"); }
            set { setVar("TauMuro", value); }
        }

        [Category(catMuri)]
        [Description("Coefficiente parziale relativo al ribaltamento")]
        [DisplayName("ribaltamento")]
        public double RibMuro
        {
            get { return getVarD("RibMuro"); }
            set { setVar("RibMuro", value); }
        }

        [Category(catMuri)]
        [Description("Coefficiente parziale relativo al terreno di valle")]
        [DisplayName("resistenza terreno")]
        public double TerValleMuro
        {
            get { return getVarD("TerValleMuro"); }
            set { setVar("TerValleMuro", value); }
        }

        [Category(catMuri)]
        [Description("Coefficiente parziale relativo alla stabilità del pendio")]
        [DisplayName("stabilità")]
        public double StabPendioMuro
        {
            get { return getVarD("StabPendioMuro"); }
            set { setVar("StabPendioMuro", value); }
        }

        [Category(catAncoraggi)]
        [Description("Coefficiente parziale relativo alla resistenza dei sistemi di ancoraggio temporanei")]
        [DisplayName("temporanei")]
        public double AncorTmp
        {
            get { return getVarD("AncorTmp"); }
            set { setVar("AncorTmp", value); }
        }

        [Category(catAncoraggi)]
        [Description("Coefficiente parziale relativo alla resistenza dei sistemi di ancoraggio permanenti")]
        [DisplayName("permanenti")]
        public double AncorPerm
        {
            get { return getVarD("AncorPerm"); }
            set { setVar("AncorPerm", value); }
        }

        /// <summary>
        /// QlimBlk is stored under the "QlimMuro" key, so writing either property changes both; for
        /// example, QlimMuro = 1.4 makes QlimBlk read 1.4.
        /// </summary>
        [Category(catBlocchi)]
        [Description("Coefficiente parziale relativo alla capacità portante")]
        [DisplayName("capacità portante")]
        public double QlimBlk
        {
            get { return getVarD("QlimMuro"); }
            set { setVar("QlimMuro", value); }
        }

        /// <summary>
        /// Shares the "TauMuro" slot with TauMuro, so both properties always return the same value.
        /// </summary>
        [Category(catBlocchi)]
        [Description("Coefficiente parziale relativo allo scorrimento")]
        [DisplayName("scorrimento")]
        public double TauBlk
        {
            get { return getVarD("TauMuro"); }
            set { setVar("TauMuro", value); }
        }

        /// <summary>
        /// Shares the "RibMuro" slot with RibMuro.
        /// </summary>
        [Category(catBlocchi)]
        [Description("Coefficiente parziale relativo al ribaltamento")]
        [DisplayName("ribaltamento")]
        public double RibBlk
        {
            get { return getVarD("RibMuro"); }
            set { setVar("RibMuro", value); }
        }

        /// <summary>
        /// catAzioni and catTerreno repeat the literals used on the action and soil properties
        /// above.
        /// </summary>
        private const string catAzioni = "B) Coefficienti A per le Azioni";
        private const string catTerreno = "M) Coefficienti M per il Terreno";
        private const string catFondSup = "R.1) Fondazioni Superficiali - Coeff. Resistenza";
        private const string catPaliTrivAssiale = "R.2) Pali trivellati (carico assiale) - Coeff. Resistenza";
        private const string catPaliTrivTrasv = "R.3) Pali trivellati (carico trasversale) - Coeff. Resistenza";
        private const string catMuri = "R.4) Muri di sostegno - Coeff. Resistenza";
        private const string catAncoraggi = "R.5) Sistemi di ancoraggio - Coeff. Resistenza";
        private const string catBlocchi = "R) Coeff. Resistenza";

        /// <summary>
        /// The one-argument constructor passes index 0 and skips init(); add and checkExists use it
        /// and then call createDataRow and setDefault themselves.
        /// </summary>
        public csiCombinazioneCaricoGEO (csiComponent component) : base(component, 0)
        {
        }
        public csiCombinazioneCaricoGEO(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing bInit false lets the caller build the object over an existing index without
        /// running init().
        /// </summary>
        public csiCombinazioneCaricoGEO(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            // base.setDefault runs first, so the factor values assigned below win over anything
            // the base sets.
            base.setDefault();

            G1_fav = 1.0;
            G1_sfav = 1.0;
            // G2_fav and Q_fav default to 0.0, and every other factor assigned here defaults to
            // 1.0.
            G2_fav = 0.0;
            G2_sfav = 1.0;
            Q_fav = 0.0;
            Q_sfav = 1.0;

            tanPhi = 1.0;
            c = 1.0;
            cu = 1.0;
            gamma = 1.0;

            // QlimMuro and TauMuro get defaults for every extension, and through the shared keys
            // this also gives QlimBlk and TauBlk a value of 1.0.
            QlimMuro = 1.0;
            TauMuro = 1.0;

            // This is an exact, case-sensitive match, unlike getParameters, which lowercases
            // first. RibMuro and the three StabPendio factors are not assigned in either branch.
            if (getExt().Equals("muro"))
            {
                QlimSup = 1.0;
                TauSup = 1.0;

                QbPaliTriv = 1.0;
                QlcPaliTriv = 1.0;
                QltPaliTriv = 1.0;

                PaliHTrasv = 1.0;

                TerValleMuro = 1.0;

                AncorTmp = 1.0;
                AncorPerm = 1.0;
            }
        }

        public override string objectName()
        {
            return "CombinazioneCaricoGEO";
        }

        public override int csiType()
        {
            // The literal 140 also appears in checkExists, generaCombinazioni and clearData, so a
            // change here has to be made in all of those places.
            return 140;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // A name clash with an existing type-140 row is rejected only when inserting; in
                // other modes, the duplicate check is skipped.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                     return csiCheck.getFalse("Nome già esistente");
            }

            // An empty name is rejected in every mode, after the insert-only duplicate check.
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override bool isSingle()
        {
            // Returns true only when the extension is exactly "blanc".
            if (getExt().Equals("blanc"))
                return true;
            return false;
        }

        public override string[] getHideProperties()
        {
            List<string> props = new List<string>();

            string ext = getExt();
            // For "muro", the list stays empty and every property is shown. For any other
            // extension, 15 resistance properties are hidden, while the action, soil and Blk
            // properties stay visible even though the Blk ones share slots with hidden wall
            // factors.
            if (!ext.Equals("muro"))
            {
                props.AddRange(new string[]{
                    "QbPaliTriv", "QlcPaliTriv", "QltPaliTriv", "StabPendioPali", 
                    "PaliHTrasv", 
                    "QlimMuro", "TauMuro", "TerValleMuro", "StabPendioFondSup",
                    "QlimSup", "RibMuro", "StabPendioMuro", "TauSup",
                    "AncorTmp", "AncorPerm"
                });
            }
            return props.ToArray();
        }

        public override csiParameter.ParametersList getParameters()
        {
            // The extension is lowercased, so "Muro" and "MURO" both select the wall branch here.
            string ext = getExt().ToLower();

            // The list is labelled with Nome, and each key equals the property name it is read
            // from.
            csiParameter.ParametersList p = new csiParameter.ParametersList(Nome);
            p.set("G1_fav", G1_fav);
            p.set("G1_sfav", G1_sfav);
            p.set("G2_fav", G2_fav);
            p.set("G2_sfav", G2_sfav);
            p.set("Q_fav", Q_fav);
            p.set("Q_sfav", Q_sfav);

            p.set("tanPhi", tanPhi);
            p.set("c", c);
            p.set("cu", cu);
            p.set("gamma", gamma);

            // These three wall factors are exported for every extension.
            p.set("QlimMuro", QlimMuro);
            p.set("RibMuro", RibMuro);
            p.set("TauMuro", TauMuro);

            // The wall extension adds ten more keys, including StabPendioMuro; StabPendioFondSup
            // and StabPendioPali are left out.
            if (ext == "muro")
            {
                p.set("QlimSup", QlimSup);
                p.set("TauSup", TauSup);

                p.set("QbPaliTriv", QbPaliTriv);
                p.set("QlcPaliTriv", QlcPaliTriv);
                p.set("QltPaliTriv", QltPaliTriv);

                p.set("PaliHTrasv", PaliHTrasv);

                p.set("StabPendioMuro", StabPendioMuro);

                p.set("TerValleMuro", TerValleMuro);

                p.set("AncorTmp", AncorTmp);
                p.set("AncorPerm", AncorPerm);
            } else if (ext == "plinto")
            {
                p.set("QlimBlk", QlimBlk);
                p.set("TauBlk", TauBlk);
                p.set("RibBlk", RibBlk);
            }

            return p;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the source is not a
        /// csiCombinazioneCaricoGEO. base.copyFrom runs before any factor is copied.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            // The action, soil and resistance factors are copied one by one through the setters.
            // The last three assignments write the same wall slots as the QlimMuro, TauMuro and
            // RibMuro lines above.
            base.copyFrom(csiObj);
            csiCombinazioneCaricoGEO src = (csiCombinazioneCaricoGEO)csiObj;
            G1_fav = src.G1_fav;
            G1_sfav = src.G1_sfav;
            G2_fav = src.G2_fav;
            G2_sfav = src.G2_sfav;
            Q_fav = src.Q_fav;
            Q_sfav = src.Q_sfav;

            tanPhi = src.tanPhi;
            c = src.c;
            cu = src.cu;
            gamma = src.gamma;

            TauSup = src.TauSup;
            StabPendioFondSup = src.StabPendioFondSup;

            QbPaliTriv = src.QbPaliTriv;
            QlcPaliTriv = src.QlcPaliTriv;
            QltPaliTriv = src.QltPaliTriv;
            StabPendioPali = src.StabPendioPali;

            PaliHTrasv = src.PaliHTrasv;

            QlimMuro = src.QlimMuro;
            TauMuro = src.TauMuro;
            RibMuro = src.RibMuro;
            TerValleMuro = src.TerValleMuro;
            StabPendioMuro = src.StabPendioMuro;

            AncorTmp = src.AncorTmp;
            AncorPerm = src.AncorPerm;

            QlimBlk = src.QlimBlk;
            TauBlk = src.TauBlk;
            RibBlk = src.RibBlk;
        }

        public static void checkExists(csiComponent component, string Nome, string Descrizione,
                                    double G1_fav, double G1_sfav,
                                    double Q_fav, double Q_sfav)
        {
            // This looks up an existing type-140 row by name. When one is found, nothing is
            // written, so its current factors are kept.
            csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Nome);
            if (Object.Equals(obj, null))
            {
                obj = new csiCombinazioneCaricoGEO(component);
                // The row is created before setDefault and before the property writes, all of
                // which store through setVar.
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;

                // Only G1 and Q are taken from the arguments; G2 and every soil and resistance
                // factor keep their setDefault values.
                obj.G1_fav = G1_fav;
                obj.G1_sfav = G1_sfav;

                obj.Q_fav = Q_fav;
                obj.Q_sfav = Q_sfav;

                component.addNewObject(obj);
            }
        }

        /// <summary>
        /// Unlike checkExists, add never checks whether the name exists. It returns the object so
        /// the caller can set further factors after addNewObject has run.
        /// </summary>
        public static csiCombinazioneCaricoGEO add(csiComponent component, string Nome, string Descrizione,
                                    double G1_fav, double G1_sfav,
                                    double G2_fav, double G2_sfav,
                                    double Q_fav, double Q_sfav)
        {
            csiCombinazioneCaricoGEO obj = new csiCombinazioneCaricoGEO(component);
            obj.createDataRow();
            // setDefault runs before the six action factors are written, so all six passed values
            // replace the defaults, including the 0.0 defaults of G2_fav and Q_fav.
            obj.setDefault();
            obj.Nome = Nome;
            obj.Descrizione = Descrizione;

            obj.G1_fav = G1_fav;
            obj.G1_sfav = G1_sfav;
            obj.G2_fav = G2_fav;
            obj.G2_sfav = G2_sfav;
            obj.Q_fav = Q_fav;
            obj.Q_sfav = Q_sfav;

            component.addNewObject(obj);

            return obj;
        }

        /// <summary>
        /// The clear uses type 140, the code csiType returns, and runs before any add. Since
        /// add does not check names, the clear is what stops repeated runs from stacking copies of
        /// the same combinations.
        /// </summary>
        public void generaCombinazioni()
        {
            component.clearData(140);

            // The wall extension creates six combinations and any other extension creates one.
            // Factors not assigned here keep what setDefault gave them during add.
            if (getExt().Equals("muro"))
            {
                // Action factors are passed in order G1_fav, G1_sfav, G2_fav, G2_sfav, Q_fav,
                // Q_sfav, so "Base" has all six at 1.0.
                csiCombinazioneCaricoGEO obj0 = add(component, 
                    "Base", "coefficienti unitari",
                    1.0, 1.0, 1.0, 1.0, 1.0, 1.0);

                obj0.StabPendioFondSup = 1.0;
                obj0.StabPendioPali = 1.0;
                obj0.StabPendioMuro = 1.0;
                obj0.RibMuro = 1.0;

                // With the same argument order, this stores G1_fav 1.0, G1_sfav 1.3, G2_fav 0.8,
                // G2_sfav 1.5, Q_fav 0.0 and Q_sfav 1.5.
                csiCombinazioneCaricoGEO obj1 = add(component,
                    "SLU_A1_M1_R3", "SLU A1+M1+R3 statica", 
                    1.0, 1.3, 0.8, 1.5, 0.0, 1.5);

                obj1.QlimSup = 2.3;
                obj1.TauSup = 1.1;

                obj1.QbPaliTriv = 1.35;
                obj1.QlcPaliTriv = 1.15;
                obj1.QltPaliTriv = 1.25;
                obj1.PaliHTrasv = 1.3;

                obj1.QlimMuro = 1.4;
                obj1.TauMuro = 1.1;
                obj1.RibMuro = 1.15;
                obj1.TerValleMuro = 1.4;

                obj1.StabPendioFondSup = 1.0;
                obj1.StabPendioPali = 1.0;
                obj1.StabPendioMuro = 1.0;

                obj1.AncorTmp = 1.1;
                obj1.AncorPerm = 1.2;

                csiCombinazioneCaricoGEO obj2 = add(component,
                    "SLU_A2_M2_R2", "SLU A2+M2+R2 statica",
                    1.0, 1.0, 0.8, 1.3, 0.0, 1.3);

                // Only tanPhi, c and cu change in this combination; gamma keeps the 1.0 default.
                obj2.tanPhi = 1.25;
                obj2.c = 1.25;
                obj2.cu = 1.4;

                obj2.StabPendioFondSup = 1.1;
                obj2.StabPendioPali = 1.1;
                obj2.StabPendioMuro = 1.1;
                obj2.RibMuro = 1.0;

                // Uses the same action factors as SLU_A1_M1_R3, but its resistance factors stay at
                // the setDefault values.
                csiCombinazioneCaricoGEO obj3 = add(component,
                    "SLU_Strutturale", "SLU Strutturale statica",
                    1.0, 1.3, 0.8, 1.5, 0.0, 1.5);

                obj3.StabPendioFondSup = 1.0;
                obj3.StabPendioPali = 1.0;
                obj3.StabPendioMuro = 1.0;
                obj3.RibMuro = 1.0;

                csiCombinazioneCaricoGEO obj4 = add(component,
                    "SLV_R3", "SLV R3",
                    1.0, 1.0, 1.0, 1.0, 1.0, 1.0);

                obj4.QlimSup = 2.3;
                obj4.TauSup = 1.1;

                obj4.QbPaliTriv = 1.35;
                obj4.QlcPaliTriv = 1.15;
                obj4.QltPaliTriv = 1.25;
                obj4.PaliHTrasv = 1.3;

                obj4.QlimMuro = 1.2;
                obj4.TauMuro = 1.0;
                obj4.RibMuro = 1.0;
                obj4.TerValleMuro = 1.2;

                obj4.StabPendioFondSup = 1.0;
                obj4.StabPendioPali = 1.0;
                obj4.StabPendioMuro = 1.0;

                obj4.AncorTmp = 1.1;
                obj4.AncorPerm = 1.2;

                // These assignments come after the 1.0 ones above, so SLV_R3 ends with all three
                // StabPendio factors at 1.2.
                obj4.StabPendioFondSup = 1.2;
                obj4.StabPendioPali = 1.2;
                obj4.StabPendioMuro = 1.2;

                // SLV_R2 keeps the defaults except for the three StabPendio factors.
                csiCombinazioneCaricoGEO obj5 = add(component,
                    "SLV_R2", "SLV R2",
                    1.0, 1.0, 1.0, 1.0, 1.0, 1.0);

                obj5.StabPendioFondSup = 1.2;
                obj5.StabPendioPali = 1.2;
                obj5.StabPendioMuro = 1.2;
            } else
            {
                // With a non-wall extension, only this combination is created. Through the shared
                // slots, a "plinto" extension exports QlimBlk 1.4, TauBlk 1.1 and RibBlk 1.15.
                csiCombinazioneCaricoGEO obj2 = add(component,
                    "SLU_A1_M1_R3", "SLU A1+M1+R3 statica",
                    1.0, 1.3, 0.8, 1.5, 0.0, 1.5);

                obj2.QlimMuro = 1.4;
                obj2.TauMuro = 1.1;
                obj2.RibMuro = 1.15;
            }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = base.getCommands();

            csiActionCommand obj0 = new csiActionCommand(component, this);
            obj0.bSend2obj = true;
            // The number follows the base commands; for example, with two base entries the command
            // becomes 3.
            obj0.cmd = cmd.Count + 1;
            obj0.ot_type = csiType();
            obj0.objID = this.ID;
            obj0.icon = 451;
            obj0.title = "Combinazioni default";
            obj0.bDataListView = true;
            obj0.bNoObjAction = true;
            obj0.bListAction = true;
            // The dictionary is keyed by title, and Dictionary.Add throws ArgumentException if the
            // base already returned a command with the same title.
            cmd.Add(obj0.title, obj0);

            return cmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt on every call, and the match is made on the returned
            // title, so the text must stay identical to the title set in getCommands.
            string cmd = component.getCommandKey(getCommands(), action);

            if (cmd.Equals("Combinazioni default"))
            {
                generaCombinazioni();
                return true;
            }

            // Any action that is not this command goes to the base implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

    /// <summary>
    /// The structural combination is stored as type 139, and its setDefault adds no factor values.
    /// Its eleven factors are set only by checkExists or by the caller.
    /// </summary>
    public class csiCombinazioneCaricoSTR : csiCombinazioneCarico
    {
        [Category("B) Azioni")]
        [Description("Coefficiente parziale G1 favorevole")]
        public double G1_fav
        {
            get { return getVarD("G1_fav"); }
            set { setVar("G1_fav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale G1 sfavorevole")]
        public double G1_sfav
        {
            get { return getVarD("G1_sfav"); }
            set { setVar("G1_sfav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale G2 favorevole")]
        public double G2_fav
        {
            get { return getVarD("G2_fav"); }
            set { setVar("G2_fav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale G2 sfavorevole")]
        public double G2_sfav
        {
            get { return getVarD("G2_sfav"); }
            set { setVar("G2_sfav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale Q favorevole")]
        public double Q_fav
        {
            get { return getVarD("Q_fav"); }
            set { setVar("Q_fav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale Q sfavorevole")]
        public double Q_sfav
        {
            get { return getVarD("Q_sfav"); }
            set { setVar("Q_sfav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale E favorevole")]
        public double E_fav
        {
            get { return getVarD("E_fav"); }
            set { setVar("E_fav", value); }
        }

        [Category("B) Azioni")]
        [Description("Coefficiente parziale E sfavorevole")]
        public double E_sfav
        {
            get { return getVarD("E_sfav"); }
            set { setVar("E_sfav", value); }
        }

        [Category("M) Materiali")]
        [Description("Fattore di resistenza limite sigmac")]
        public double sigmac
        {
            get { return getVarD("sigmac"); }
            set { setVar("sigmac", value); }
        }

        [Category("M) Materiali")]
        [Description("Fattore di resistenza limite tauc")]
        public double tauc
        {
            get { return getVarD("tauc"); }
            set { setVar("tauc", value); }
        }

        [Category("M) Materiali")]
        [Description("Fattore di resistenza limite sigmaf")]
        public double sigmaf
        {
            get { return getVarD("sigmaf"); }
            set { setVar("sigmaf", value); }
        }


        /// <summary>
        /// Like the geotechnical one-argument constructor, this one uses index 0 and does not call
        /// init().
        /// </summary>
        public csiCombinazioneCaricoSTR(csiComponent component) : base (component, 0)
        {

        }

        public csiCombinazioneCaricoSTR(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiCombinazioneCaricoSTR(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // This uses the same name rules as the geotechnical class: duplicates are checked
                // only on insert, and an empty name is always rejected.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già esistente");
            }
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override string objectName()
        {
            return "CombinazioneCaricoSTR";
        }

        public override int csiType()
        {
            return 139;
        }

        public static void checkExists(csiComponent component, string Nome, string Descrizione,
                                    double sigmac, double tauc, double sigmaf,
                                    double G1_fav, double G1_sfav, double G2_fav, double G2_sfav,
                                    double Q_fav, double Q_sfav, double E_fav, double E_sfav)
        {
            // The literal 139 must match csiType. An existing row with this name is left
            // unchanged; otherwise a new one is created with all eleven factors from the
            // arguments.
            csiCombinazioneCaricoSTR obj = (csiCombinazioneCaricoSTR)component.getObject(139, "Nome", Nome);
            if (Object.Equals(obj, null))
            {
                obj = new csiCombinazioneCaricoSTR(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                obj.sigmac = sigmac;
                obj.tauc = tauc;
                obj.sigmaf = sigmaf;
                obj.G1_fav = G1_fav;
                obj.G1_sfav = G1_sfav;
                obj.G2_fav = G2_fav;
                obj.G2_sfav = G2_sfav;
                obj.Q_fav = Q_fav;
                obj.Q_sfav = Q_sfav;
                obj.E_fav = E_fav;
                obj.E_sfav = E_sfav;
                component.addNewObject(obj);
            }
        }
    }
}
