/*
 * Models an outdoor zone for lightning risk assessment and keeps each property as a named variable
 * through the base class's getVar/setVar helpers. add turns a string parameter array into a new
 * zone and registers it with the component. Figures that depend on the building come from the
 * structure object the component holds as type 560, index 1. calcRa multiplies the structure's Nd
 * by PA (the product of the protection-measure factors times the structure's Pb) and by a loss
 * term for either human life (R1) or animals (R4). init stores the derived crt and PTA, and the
 * result properties recompute their values each time they are read.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// This class represents a zone (area) as defined in CEI EN 62305-2. Reference data are set when the zone is created with current structure.
    /// </summary>
    public class csiZonaEsternaRF : csiObject
    {
        /// <summary>
        /// Shared by the Category attributes on the properties below, so the property grid groups
        /// zone data, R1 and R4 inputs, protection measures and results.
        /// </summary>
        public const string catZona = "A) Zona";
        public const string catRischio1 = "R1) Rischio perdita di vite umane";
        public const string catRischio4 = "R4) Rischio perdita economica";
        public const string catMisure = "S) Misure di prevenzione";
        public const string catRisultati = "T) Risultati";

        /// <summary>
        /// Holds the last structure fetched. getPb, getR1nt and getR4ct overwrite it on every call,
        /// so it is not a lasting cache.
        /// </summary>
        private csiStrutturaRF _str;

        /// <summary>
        /// The floor types offered for rt. add picks one by index from parameters[7], and getRt
        /// looks one up against the reduction values in _Rt. Both arrays have four entries in the
        /// same order, so position i of one corresponds to position i of the other.
        /// </summary>
        public static string[] _ListofTipoPavimento =
        {
            "Terreno vegetale,cemento",
            "Marmo,ceramica",
            "Ghiaia,moquette,tappeti",
            "Asfalto,linoleum,legno"
        };

        //Riduzione per suolo Ratf=10 b
        //istantanee 0.01 0.001 0.0001 0.00001
        private double[] _Rt = {0.01, 0.001, 0.0001, 0.00001};

        /// <summary>
        /// Expects parameters in this order: [0] RAL, [1]-[4] PTA0-PTA3, [5] R1nz, [6] R1tz, [7]
        /// floor-type index, [8] R4ca. Any conversion failure, a too-short array or an index
        /// outside 0-3 is rethrown as a generic Exception, and the zone is then never added.
        /// </summary>
        public static void add(csiComponent component, string[] parameters)
        {
            csiZonaEsternaRF sections = new csiZonaEsternaRF(component);
            sections.createDataRow();
            // Must run before the assignments below, because it copies values onto the new object
            // and sets Num, which would otherwise overwrite the parsed inputs.
            sections.setDefault(); //Chiama init
            try
            {
                // Replaces the Num chosen in setDefault with the count of existing zones plus one.
                // With 3 zones already present, the new one gets 4.
                sections.Num = component.getDataCount(sections.csiType()) + 1;
                sections.RAL = Convert.ToBoolean(parameters[0]);
                sections.PTA0 = Convert.ToBoolean(parameters[1]);
                sections.PTA1 = Convert.ToBoolean(parameters[2]);
                sections.PTA2 = Convert.ToBoolean(parameters[3]);
                sections.PTA3 = Convert.ToBoolean(parameters[4]);
                sections.R1nz = Convert.ToInt32(parameters[5]);
                sections.R1tz = Convert.ToInt32(parameters[6]);
                // The index selects the floor label itself, so "2" stores
                // "Ghiaia,moquette,tappeti". "4" or a negative value throws and is caught below.
                sections.rt = _ListofTipoPavimento[Convert.ToInt16(parameters[7])];
                sections.R4ca = Convert.ToInt32(parameters[8]);

            }
            catch
            {
                throw (new Exception("formato zona esterna errata"));
            }

            // Reached only when every parameter parsed, so a malformed zone is never registered.
            component.addNewObject(sections);
        }

        public csiZonaEsternaRF(csiComponent component) : base(component)
        {
        }

        public csiZonaEsternaRF(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Passing false skips init, so the stored crt and PTA are not refreshed from the current
        /// inputs.
        /// </summary>
        public csiZonaEsternaRF(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
            //Inserisco le variabili dopo l'inizializazione d'altrimenti mi viene sovrascritto il valore
            setVar("crt", getRt());
            setVar("PTA", calcPTA());
        }

        public override void setDefault()
        {
            base.setDefault();
            // Converts getNextName's result with Convert.ToInt32, so a non-numeric name throws
            // FormatException here.
            copyFrom(component.getObject(csiType()));
            Num = System.Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
        }

        //Identifica la struttura all'interno del database
        public override string objectName()
        {
            return "ZonaEsternaRF";
        }

        public override int csiType()
        {
            // Type id used with getDataCount, getNextName and getObject to find zones of this
            // kind. The structure uses 560.
            return 562;
        }

        public csiStrutturaRF getStruttura()
        {
            // Always the structure at index 1 of type 560. The cast throws if that object is of
            // another type.
            return (csiStrutturaRF)component.getObject(560, 1);
        }

        /// <summary>
        /// This method, getR1nt and getR4ct all return 0 when there is no structure. A 0 from
        /// getR1nt or getR4ct then becomes the divisor in percPersone and calcR4LA.
        /// </summary>
        public double getPb()
        {
            _str = getStruttura();
            if (_str == null) return (0);
            return (_str.getPB());
        }

        public int getR1nt()
        {
            _str = getStruttura();
            if (_str != null) return (_str.R1nt);
            return (0);
        }

        public int getR4ct()
        {
            _str = getStruttura();
            if (_str == null) return (0);
            return (_str.R4ct);
        }

        public double getRt()
        {
            // Matches rt against the floor list and gets back the matching entry of _Rt. For
            // example, "Marmo,ceramica" sits at position 1 and pairs with 0.001.
            return (ExtStrings.lookup(rt, _ListofTipoPavimento, _Rt));

        }

        /// <summary>
        /// Each enabled measure gives a reduction factor, and a disabled one gives the neutral 1.0,
        /// so measures combine by multiplication in calcPTA.
        /// </summary>
        public double calcPTA0()
        {
            if (PTA0) return 0.1;
            return 1.0;
        }

        public double calcPTA1()
        {
            if (PTA1) return 0.01;
            return 1.0;
        }

        public double calcPTA2()
        {
            if (PTA2) return 0.01;
            return 1.0;
        }

        public double calcPTA3()
        {
            // An enabled PTA3 gives 0, which zeroes PTA, PA and therefore both nonzero branches of
            // calcRa.
            if (PTA3) return 0.0;
            return 1.0;
        }

        public double calcPTA()
        {
            // With PTA0 and PTA1 enabled only, the result is 0.1*0.01*1*1 = 0.001.
            return (calcPTA0()*calcPTA1()*calcPTA2()*calcPTA3());
        }

        public double getNd()
        {
            // Unlike getPb, this does not check for null, so a missing structure raises
            // NullReferenceException.
            csiStrutturaRF str = getStruttura();
            return (str.Nd);
        }

        public double percPersone()
        {
            // The cast avoids integer division, so 5 people out of 20 gives 0.25. If getR1nt
            // returns 0, the result is Infinity, or NaN when R1nz is also 0.
            return ((double)R1nz/getR1nt());
        }
        
        public double percPresenza()
        {
            // 8760 is the number of hours in a year, so 2190 h of presence gives 0.25.
            return (R1tz/8760.0);
        }

        public double calcPA()
        {
            return (calcPTA()*getPb());
        }

        public double calcR1LA()
        {
            // Only zero presence is short-circuited. A zero structure head-count still reaches
            // percPersone.
            if (percPresenza()==0) return 0.0;
            // For example, crt 0.01, R1LT 0.01, 0.25 of the people and 0.25 presence give
            // 0.01*0.01*0.25*0.25 = 6.25e-6.
            return (getRt()*R1LT*percPersone()*percPresenza());
        }

        public double calcR4LA()
        {
            // Animal loss counts only when RAL is set. Otherwise R4 is zero whatever the other
            // inputs are.
            if (!RAL)
            {
                return (0.0);// no RISK is computed
            }
            // R4ca over the structure's R4ct is the zone's share of value. For example,
            // 0.01*0.01*(50/200) = 2.5e-5.
            return (getRt()*R4LT*((double)R4ca/getR4ct()));

        }

        //R1=1 -> Danni/Foltogorazioni esseri umani
        public double calcRa(int R)
        {
            // Nd and PA are computed before the switch, so even R values 2 and 3, which return 0,
            // still need a structure for getNd.
            double Nd = getNd();
            double PA = calcPA();
            // Only risk types 1 and 4 have a nonzero component here. Any other value falls through
            // to 0.
            switch (R)
            {
                case 1:
                    return (Nd*PA*calcR1LA());
                case 2:
                    return 0.0;
                case 3:
                    return 0.0;
                case 4:
                    return (Nd*PA*calcR4LA());
            }
            return (0);
        }

        [System.ComponentModel.DisplayName("Numero"),
        System.ComponentModel.Description("Numero di zona"),
        System.ComponentModel.Category(catZona)]
        public int Num
        {
            get
            {
                // Each property wraps a named variable in the base object, and the string key is
                // what is stored, so renaming a key orphans existing data.
                return getVarI("Num");
            }
            set
            {
                setVar("Num", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter)),
        System.ComponentModel.Description("Descrizione"),
        System.ComponentModel.Category(catZona)]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }

        }

        ////////////////R1 Rischio lesioni esseri umani//////
        //if a or d1
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.DisplayName("Presenza di cartelli"),
        System.ComponentModel.Description("Presenza di cartelli monitori"),
        System.ComponentModel.Category(catMisure)]
        public bool PTA0
        {
            get
            {
                return getVarB("PTA0");
            }
            set
            {
                setVar("PTA0", value);
            }
        }

        //if a or d1
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.DisplayName("Isolamento elettrico"),
        System.ComponentModel.Description("Isolamento elettrico delle parti pericolose"),
        System.ComponentModel.Category(catMisure)]
        public bool PTA1
        {
            get
            {
                return getVarB("PTA1");
            }
            set
            {
                setVar("PTA1", value);
            }
        }

        //if a or d1 
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.DisplayName("Equipotenzializzazione"),
        System.ComponentModel.Description("Equipotenzializzazione del suolo"),
        System.ComponentModel.Category(catMisure)]
        public bool PTA2
        {
            get
            {
                return getVarB("PTA2");
            }
            set
            {
                setVar("PTA2", value);
            }
        }

        //if a or d3 
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.DisplayName("Barriere e/o calate"),
        System.ComponentModel.Description("Barriere e/o calate: ferri d'armatura"),
        System.ComponentModel.Category(catMisure)]
        public bool PTA3
        {
            get
            {
                return getVarB("PTA3");
            }
            set
            {
                setVar("PTA3", value);
            }
        }

        /// <summary>
        /// Returns the value written by init. The PTA0-PTA3 setters do not store a new PTA, whereas
        /// the rt setter does refresh crt.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.Category(catZona)]
        public double PTA
        {
            get
            {
                return getVarD("PTA");
            }
        }


        [System.ComponentModel.DisplayName("Numero di persone"),
        System.ComponentModel.Description("Numero di persone nella zona"),
        System.ComponentModel.Category(catRischio1)]
        public int R1nz
        {
            get
            {
                return getVarI("R1nz");
            }
            set
            {
                setVar("R1nz", value);
            }
        }

        [System.ComponentModel.DisplayName("Tempo di presenza"),
        System.ComponentModel.Description("Tempo di presenza di persone nella zona [h/anno]"),
        System.ComponentModel.Category(catRischio1)]
        public int R1tz
        {
            get
            {
                return getVarI("R1tz");
            }
            set
            {
                setVar("R1tz", value);
            }

        }

        [System.ComponentModel.DisplayName("Danno per contatto o passo"),
        System.ComponentModel.Description("D1 dovuto a tensione di contatto o passo"),
        System.ComponentModel.Category(catRischio1)]
        public double R1LT
        {
            get
            {
                // Read-only in the grid. The value comes from setVarD with 1.0e-2 supplied, the
                // same as R4LT.
                return setVarD("R1LT", 1.0e-2);
            }
        }

        [System.ComponentModel.TypeConverter(typeof(csiZonaEsternaRF.objStringConverter)),
        System.ComponentModel.DisplayName("Riduzione per suolo"),
        System.ComponentModel.Description("Coefficiente di riduzione relativo al tipo di suolo/pavimento"),
        System.ComponentModel.Category(catRischio1)]
        public string rt
        {
            get
            {
                // Falls back to the first floor type when no valid value is stored.
                return getCheckString("rt", _ListofTipoPavimento[0]);
            }
            set
            {
                // Updating crt together with rt keeps the stored coefficient in step with the
                // chosen floor.
                setVar("rt", value);
                setVar("crt", getRt());
            }
        }

        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.Category(catRischio1)]
        public double crt
        {
            get
            {
                return getVarD("crt");
            }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.DisplayName("Rischio di perdita animali"),
        System.ComponentModel.Description("Rischio di perdita animali"),
        System.ComponentModel.Category(catRischio4)]
        public bool RAL
        {
            get
            {
                return getVarB("RAL");
            }
            set
            {
                setVar("RAL", value);

            }
        }

        [System.ComponentModel.DisplayName("Valore animali"),
        System.ComponentModel.Description("Valore degli animali nella zona"),
        System.ComponentModel.Category(catRischio4)]
        public int R4ca
        {
            get
            {
                return getVarI("R4ca");
            }
            set
            {
                setVar("R4ca", value);
            }
        }
        [System.ComponentModel.DisplayName("Danno per contatto o passo"),
    System.ComponentModel.Description("D1 dovuto a tensione di contatto o passo"),
    System.ComponentModel.Category(catRischio4)]
        public double R4LT
        {
            get
            {
                return (setVarD("R4LT", 1.0e-2));
            }
        }

        [System.ComponentModel.DisplayName("Probabilità di folgorazione"),
        System.ComponentModel.Description("S1 D1: Probabilità di folgorazione dovuta a tensioni di contatto e passo"),
        System.ComponentModel.Category(catRisultati),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        Decimal(100)]
        public double Pa
        {
            get
            {
                // Each result is recomputed from its calc method on every read and passed to
                // setVarD, so the grid shows current values without calling init.
                return (setVarD("Pa", calcPA()));
            }
        }

        [System.ComponentModel.DisplayName("Perdita di vita umana"),
        System.ComponentModel.Description("L1: lesioni o perdita di vita umana dovute a folgorazione"),
        System.ComponentModel.Category(catRisultati),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        Decimal(100)]
        public double R1La
        {
            get
            {
                // Depends on the structure through getPb and percPersone, so its value changes
                // when the structure's Pb or head count changes.
                return (setVarD("R1La", calcR1LA()));
            }
        }

        [System.ComponentModel.DisplayName("Perdita economica"),
        System.ComponentModel.Description("L4: perdita economica dovuta a folgorazione"),
        System.ComponentModel.Category(catRisultati),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        Decimal(100)]
        public double R4La
        {
            get
            {
                // Zero while RAL is off. It also depends on the structure's R4ct and Pb.
                return (setVarD("R4La", calcR4LA()));
            }
        }

        //identifica lo standard check
        public override csiCheck getCheck(checkMode mode)
        {
            // No check is made on the zone's inputs. It always reports getTrue.
            return (csiCheck.getTrue());
        }

        //identifica l'icona che descrive la struttura
        public override int getIcon(int mode)
        {
            // Fixed icon id, the same for every zone.
            return (1063);
        }

        /// <summary>
        /// Turns rt into a closed drop-down of the floor types, so the grid cannot accept free
        /// text.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(
                System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(
                System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.
                StandardValuesCollection GetStandardValues(
                System.ComponentModel.ITypeDescriptorContext context)
            {
                // Returns the list only for the property named rt and null for anything else.
                if (context.PropertyDescriptor.Name.Equals("rt"))
                    return new System.ComponentModel.TypeConverter.
                        StandardValuesCollection(_ListofTipoPavimento);
                else return null;
            }
        }
    }
}
