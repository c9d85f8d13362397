/*
 * Describes a pipe or channel cross-section as one semicolon-separated string, "Tipo;values",
 * whose parts are kept as separate object variables. set parses the string into typed properties
 * and get rebuilds it; both pick the layout by prefix tests on Tipo, tried in a fixed order. The
 * static get(tipo) gives a default string for each type. The dimension getters derive sizes from
 * those properties, with lengths stored in metres and thickness in millimetres, and convert them
 * to the requested unit through SdM. getHideProperties and the Tipo dropdown fit the property
 * editor to the chosen shape.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Forma di una sezione trasversale, scritta come "Tipo;valori" (la colonna Forma2D delle
    /// tipologie). Valori per tipo, come li scrive l'importazione delle tipologie:
    /// Circolare cava;D;s - Circolare piena;D - Coassiale;D;Dint;s - Ovoidale;D;s -
    /// Scatolare;L;H;pendenza;s - Scatolare con fondello ...;L;H;D;pendenza;s -
    /// Rettangolare...;L;H;s - Trapezia...;L;H;inclinazione;s - HE/IPE/UPN/Lu/Ld/2C/2U;B;H;s -
    /// Triangolo...;B;H - Poligonale...;x#y#x#y...;s.
    /// Le lunghezze sono in metri, lo spessore in mm; D è il diametro esterno, L la larghezza di
    /// base e H l'altezza (interna per scatolari e canali).
    /// </summary>
    public class csiForma2D : csiObject
    {
        public csiForma2D(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Parses the string at once through set; set returns immediately on null, so a null string
        /// parses nothing.
        /// </summary>
        public csiForma2D(csiComponent component, string parameters) : base(component, 0)
        {
            set(parameters);
        }
        /// <summary>
        /// Unlike the other two constructors, this one calls init after the base constructor has
        /// received the index.
        /// </summary>
        public csiForma2D(csiComponent component, int index) : base(component, index) { init(); }

        public override string objectName() { return "Forma2D"; }
        public override string objectListName() { return "Forme2D"; }
        public override int csiType() { return 264; }
        public override bool isSingle() { return true; }

        /// <summary>
        /// The Tipo dropdown offers these names through objStringConverter, and the first entry is
        /// Tipo's fallback. Names not listed here, such as Svizzera, Ribassata, HE or IPE, are
        /// still recognised by prefix in set, get and the getters.
        /// </summary>
        public static string[] _ListofForme = { "Circolare cava", "Circolare piena", "Coassiale", "Ovoidale", "Rettangolare", "Scatolare", "Trapezia", "Triangolo", "Poligonale", "Poligonale aperta" };

        /// <summary>
        /// Stringa "Tipo;valori" di default per il tipo indicato.
        /// </summary>
        public static string get(string tipo)
        {
            // The tests run in order, so "Circolare piena" and "Scatolare con fondello" must come
            // before "Circolare" and "Scatolare", which they also start with. Any unmatched type
            // gets the profile layout: "IPE" gives "IPE;1;1;10". tipo must not be null.
            if (tipo.StartsWith("Circolare piena")) return tipo + ";1";
            if (tipo.StartsWith("Circolare") || tipo.StartsWith("Ovoidale") || tipo.StartsWith("Svizzera") || tipo.StartsWith("Ribassata")) return tipo + ";1;10";
            if (tipo.StartsWith("Coassiale")) return tipo + ";1;0.5;10";
            if (tipo.StartsWith("Scatolare con fondello")) return tipo + ";1;1;0.2;0;100";
            if (tipo.StartsWith("Scatolare")) return tipo + ";1;1;0;100";
            if (tipo.StartsWith("Rettangolare")) return tipo + ";1;1;0";
            if (tipo.StartsWith("Trapezia")) return tipo + ";1;1;45;0";
            if (tipo.StartsWith("Triangolo")) return tipo + ";1;1";
            if (tipo.StartsWith("Poligonale")) return tipo + ";0#1#0#0#1#0#1#1;0";
            return tipo + ";1;1;10";
        }

        /// <summary>
        /// Legge "Tipo;valori" (vedi la classe); i valori mancanti restano a zero.
        /// </summary>
        public void set(string parameters)
        {
            // A null string leaves every property unchanged; any other string, even an empty one,
            // resets them below.
            if (parameters == null) return;
            string[] p = parameters.Split(';');
            Tipo = p[0];
            // Everything is cleared first, so a change of type carries over no numbers from the
            // previous layout, and fields the new layout does not read stay zero.
            Lunghezza = 0; Larghezza = 0; Altezza = 0; Diametro = 0; DiametroInterno = 0;
            Pendenza = 0; Inclinazione = 0; Spessore = 0;
            setVar("Punti", "");
            // Uses the same prefix order as the static get. Example: "Coassiale;0.5;0.4;10" gives
            // Diametro 0.5, DiametroInterno 0.4 and Spessore 10 mm.
            if (Tipo.StartsWith("Circolare piena"))
                Diametro = val(p, 1);
            else if (Tipo.StartsWith("Circolare") || Tipo.StartsWith("Ovoidale") || Tipo.StartsWith("Svizzera") || Tipo.StartsWith("Ribassata"))
            {
                Diametro = val(p, 1);
                Spessore = val(p, 2);
            }
            else if (Tipo.StartsWith("Coassiale"))
            {
                Diametro = val(p, 1);
                DiametroInterno = val(p, 2);
                Spessore = val(p, 3);
            }
            else if (Tipo.StartsWith("Scatolare con fondello"))
            {
                Lunghezza = val(p, 1);
                Larghezza = val(p, 2);
                Diametro = val(p, 3);
                Pendenza = val(p, 4);
                Spessore = val(p, 5);
            }
            else if (Tipo.StartsWith("Scatolare"))
            {
                Lunghezza = val(p, 1);
                Larghezza = val(p, 2);
                Pendenza = val(p, 3);
                Spessore = val(p, 4);
            }
            else if (Tipo.StartsWith("Rettangolare"))
            {
                Lunghezza = val(p, 1);
                Larghezza = val(p, 2);
                Spessore = val(p, 3);
            }
            else if (Tipo.StartsWith("Trapezia"))
            {
                Lunghezza = val(p, 1);
                Larghezza = val(p, 2);
                Inclinazione = val(p, 3);
                Spessore = val(p, 4);
            }
            else if (Tipo.StartsWith("Poligonale"))
            {
                // The points text is stored as written (x#y#...) without parsing; the Punti getter
                // parses it on read.
                if (p.Length > 1) setVar("Punti", p[1]);
                Spessore = val(p, 2);
            }
            else
            {
                // profilati (HE, IPE, UPN ...) e triangoli: base, altezza, spessore
                Larghezza = val(p, 1);
                // Triangolo also lands in this branch with three values, while get writes it back
                // with only base and height.
                Altezza = val(p, 2);
                Spessore = val(p, 3);
            }
        }

        /// <summary>
        /// Inversa di set.
        /// </summary>
        public string get()
        {
            // Mirrors set branch by branch so that set(get()) restores the same properties. Here
            // the Circolare test covers Circolare cava, because Circolare piena has already been
            // handled.
            string t = Tipo;
            if (t.StartsWith("Circolare piena"))
                return t + ";" + s(Diametro);
            if (t.StartsWith("Circolare") || t.StartsWith("Ovoidale") || t.StartsWith("Svizzera") || t.StartsWith("Ribassata"))
                return t + ";" + s(Diametro) + ";" + s(Spessore);
            if (t.StartsWith("Coassiale"))
                return t + ";" + s(Diametro) + ";" + s(DiametroInterno) + ";" + s(Spessore);
            if (t.StartsWith("Scatolare con fondello"))
                return t + ";" + s(Lunghezza) + ";" + s(Larghezza) + ";" + s(Diametro) + ";" + s(Pendenza) + ";" + s(Spessore);
            if (t.StartsWith("Scatolare"))
                return t + ";" + s(Lunghezza) + ";" + s(Larghezza) + ";" + s(Pendenza) + ";" + s(Spessore);
            if (t.StartsWith("Rettangolare"))
                return t + ";" + s(Lunghezza) + ";" + s(Larghezza) + ";" + s(Spessore);
            if (t.StartsWith("Trapezia"))
                return t + ";" + s(Lunghezza) + ";" + s(Larghezza) + ";" + s(Inclinazione) + ";" + s(Spessore);
            if (t.StartsWith("Poligonale"))
                return t + ";" + getVarS("Punti") + ";" + s(Spessore);
            if (t.StartsWith("Triangolo"))
                return t + ";" + s(Larghezza) + ";" + s(Altezza);
            // Profiles and any unrecognised type are written as base, height and thickness.
            return t + ";" + s(Larghezza) + ";" + s(Altezza) + ";" + s(Spessore);
        }

        public override string ToString()
        {
            return get();
        }

        private static double val(string[] p, int i)
        {
            // A missing or empty field reads as 0. For example, "Scatolare;2;1.5" has three
            // fields, so Pendenza (index 3) and Spessore (index 4) both become 0.
            if (p.Length <= i || p[i].Equals("")) return 0.0;
            return ExtConvert.ToDouble(p[i]);
        }
        private static string s(double v)
        {
            return ExtConvert.ToString(v, 15); // the digits entered, not ToString's two decimals
        }

        /// <summary>
        /// Coassiale counts as circular, so the circular rules in the getters and in
        /// getHideProperties apply to it too.
        /// </summary>
        private bool isCircolare()
        {
            return Tipo.StartsWith("Circolare") || Tipo.StartsWith("Coassiale");
        }
        private bool isOvoidale()
        {
            return Tipo.StartsWith("Ovoidale") || Tipo.StartsWith("Svizzera") || Tipo.StartsWith("Ribassata");
        }
        private bool isCanale()
        {
            // The prefix test also includes Scatolare con fondello. For all of these shapes
            // Larghezza holds the inner height.
            return Tipo.StartsWith("Rettangolare") || Tipo.StartsWith("Trapezia") || Tipo.StartsWith("Scatolare");
        }
        /// <summary>
        /// altezza esterna in metri delle forme ovoidali: ovoidale e svizzera 3/2 della larghezza,
        /// ribassata 3/4
        /// </summary>
        private double altezzaOvoidale()
        {
            if (Tipo.StartsWith("Ribassata")) return Diametro * 0.75;
            return Diametro * 1.5;
        }
        /// <summary>
        /// Spessore is kept in millimetres, and dividing by 1000 gives metres for sums with the
        /// other dimensions: 100 mm becomes 0.1 m.
        /// </summary>
        private double spessoreM()
        {
            return Spessore / 1000.0;
        }

        public double getDiametro(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Diametro);
        }
        /// <summary>
        /// Coassiale: il diametro interno dato; le altre forme: diametro esterno meno due spessori.
        /// </summary>
        public double getDiametroInterno(uSdM_L u)
        {
            // Example: Diametro 1 m and Spessore 100 mm give 1 - 2 × 0.1 = 0.8 m.
            double d = Tipo.StartsWith("Coassiale") ? DiametroInterno : Diametro - 2.0 * spessoreM();
            return SdM.Convert(uSdM_L.m, u, d);
        }
        public double getRaggio(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Diametro / 2.0);
        }
        public double getSpessore(uSdM_L u)
        {
            // The source unit here is mm, not m, because Spessore is stored in millimetres.
            return SdM.Convert(uSdM_L.mm, u, Spessore);
        }
        /// <summary>
        /// Larghezza di base; per le forme circolari e ovoidali il diametro.
        /// </summary>
        public double getLunghezza(uSdM_L u)
        {
            double l = Lunghezza;
            // Circular and oval shapes keep their width in Diametro and leave Lunghezza at zero.
            if (isCircolare() || isOvoidale()) l = Diametro;
            return SdM.Convert(uSdM_L.m, u, l);
        }
        /// <summary>
        /// Seconda dimensione della sezione (l'altezza per canali e scatolari, la base per i
        /// profilati); per le forme circolari e ovoidali il diametro.
        /// </summary>
        public double getLarghezza(uSdM_L u)
        {
            double l = Larghezza;
            if (isCircolare() || isOvoidale()) l = Diametro;
            return SdM.Convert(uSdM_L.m, u, l);
        }
        /// <summary>
        /// Altezza della sezione: diametro esterno per le circolari, 3/2 (3/4 la ribassata) del
        /// diametro per le ovoidali, altezza interna per canali e scatolari, altezza per profilati,
        /// triangoli e poligonali.
        /// </summary>
        public double getAltezza(uSdM_L u)
        {
            double h;
            // The shape tests run in this order: circular, then oval, then channel. Example for an
            // oval with Diametro 0.8: 1.2 m, or 0.6 m if Ribassata.
            if (isCircolare()) h = Diametro;
            else if (isOvoidale()) h = altezzaOvoidale();
            else if (isCanale()) h = Larghezza;
            else if (Tipo.StartsWith("Poligonale"))
            {
                // For a polygon the height is the spread of the y coordinates, and 0 when there
                // are no points. The default points 0#1#0#0#1#0#1#1 have y values 1, 0, 0 and 1,
                // so h = 1.
                h = 0;
                point3D[] pp = Punti;
                if (pp != null && pp.Length > 0)
                {
                    double ymin = pp[0].y, ymax = pp[0].y;
                    foreach (point3D p in pp)
                    {
                        ymin = Math.Min(ymin, p.y);
                        ymax = Math.Max(ymax, p.y);
                    }
                    h = ymax - ymin;
                }
            }
            else h = Altezza;
            return SdM.Convert(uSdM_L.m, u, h);
        }
        /// <summary>
        /// Altezza utile interna: diametro interno per le circolari, altezza meno due spessori per
        /// le ovoidali, l'altezza negli altri casi.
        /// </summary>
        public double getAltezzaNetta(uSdM_L u)
        {
            if (isCircolare()) return getDiametroInterno(u);
            // Example: an oval with Diametro 1 m and Spessore 100 mm gives 1.5 - 0.2 = 1.3 m.
            if (isOvoidale()) return SdM.Convert(uSdM_L.m, u, altezzaOvoidale() - 2.0 * spessoreM());
            return getAltezza(u);
        }
        /// <summary>
        /// Altezza esterna: per scatolari e canali l'altezza più due spessori, per le altre forme
        /// l'altezza.
        /// </summary>
        public double getAltezzaLorda(uSdM_L u)
        {
            // Larghezza is a channel's inner height, so the walls add two thicknesses: 1 m with
            // 100 mm walls gives 1.2 m.
            if (isCanale()) return SdM.Convert(uSdM_L.m, u, Larghezza + 2.0 * spessoreM());
            return getAltezza(u);
        }
        /// <summary>
        /// inclinazione delle sponde in gradi (sezioni trapezie)
        /// </summary>
        public double getInclinazione()
        {
            return Inclinazione;
        }
        /// <summary>
        /// pendenza del fondo (scatolari)
        /// </summary>
        public double getPendenza()
        {
            return Pendenza;
        }
        /// <summary>
        /// Sezione aperta in superficie: i canali rettangolari e trapezi e le poligonali aperte.
        /// </summary>
        public bool isAperta()
        {
            // The lower-cased "aperta" test catches Poligonale aperta. Scatolare counts as a
            // channel for isCanale but is not open here.
            return Tipo.ToLower().Contains("aperta") || Tipo.StartsWith("Rettangolare") || Tipo.StartsWith("Trapezia");
        }
        /// <summary>
        /// punti della poligonale nell'unità richiesta
        /// </summary>
        public point2D[] getPoints(uSdM_L u)
        {
            // Returns null when Punti is null, that is, when fewer than two points are stored. z
            // is dropped, and x and y are converted from metres.
            point3D[] pp = Punti;
            if (pp == null) return null;
            point2D[] r = new point2D[pp.Length];
            for (int i = 1; i <= pp.Length; i++)
                r[i - 1] = new point2D(SdM.Convert(uSdM_L.m, u, pp[i - 1].x), SdM.Convert(uSdM_L.m, u, pp[i - 1].y));
            return r;
        }

        public static csiForma2D add(csiComponent component, int ID)
        {
            // The steps run in this order: data row, defaults, optional ID, then registration with
            // the component. An ID of 0 or less keeps whatever ID the object already has.
            csiForma2D OT = new csiForma2D(component);
            OT.createDataRow();
            OT.setDefault();
            if (ID > 0) OT.ID = ID;
            component.addNewObject(OT);
            return OT;
        }

        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>();
            // Hides the fields the current type does not use. Circular and oval shapes keep
            // Diametro and Spessore, polygons keep Punti and Spessore, and the other shapes keep
            // the rectangular dimensions.
            if (isCircolare() || isOvoidale())
                hp.AddRange(new string[] { "Lunghezza", "Larghezza", "Altezza", "Pendenza", "Inclinazione", "Punti" });
            else if (Tipo.StartsWith("Poligonale"))
                hp.AddRange(new string[] { "Lunghezza", "Larghezza", "Altezza", "Diametro", "DiametroInterno", "Pendenza", "Inclinazione" });
            else
                hp.AddRange(new string[] { "Diametro", "DiametroInterno", "Punti" });
            // Only Coassiale leaves DiametroInterno visible.
            if (!Tipo.StartsWith("Coassiale")) hp.Add("DiametroInterno");
            return hp.ToArray();
        }

        /// <summary>
        /// The standard values are offered but not exclusive, so the editor also accepts a typed
        /// name that is not in _ListofForme.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return false; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiForma2D._ListofForme);
            }
        }

        [System.ComponentModel.Description("Tipo di forma della sezione")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            // The first list entry, Circolare cava, is passed as the fallback value.
            get { return getCheckString("Tipo", _ListofForme[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza di base")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }

        /// <summary>
        /// Holds the height for channels and box sections and the base for profiles and triangles;
        /// getAltezza and getAltezzaLorda read it as a height for channels.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza (altezza per canali e scatolari)")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Larghezza { get { return getVarD("Larghezza"); } set { setVar("Larghezza", value); } }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Altezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Altezza { get { return getVarD("Altezza"); } set { setVar("Altezza", value); } }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Diametro esterno")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Diametro { get { return getVarD("Diametro"); } set { setVar("Diametro", value); } }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Diametro interno")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double DiametroInterno { get { return getVarD("DiametroInterno"); } set { setVar("DiametroInterno", value); } }

        /// <summary>
        /// The only dimension stored in millimetres; the getters either divide it by 1000 through
        /// spessoreM or convert it from mm.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.Description("Spessore")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(2)]
        public double Spessore { get { return getVarD("Spessore"); } set { setVar("Spessore", value); } }

        [System.ComponentModel.Description("Pendenza del fondo")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Pendenza { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }

        [System.ComponentModel.Description("Inclinazione delle sponde in gradi")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Inclinazione { get { return getVarD("Inclinazione"); } set { setVar("Inclinazione", value); } }

        /// <summary>
        /// Punti della poligonale in metri, scritti "x#y#x#y..."
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Editor(typeof(edsCoordsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Punti")]
        [System.ComponentModel.Category("C) Geometria")]
        public point3D[] Punti
        {
            get
            {
                // Splits on '#' into x,y pairs. Fewer than four tokens (two points) give null, and
                // with an odd count the last token is dropped by the integer division. Example: 8
                // tokens give 4 points, each with z = 0.
                string str = getVarS("Punti");
                if (str == null || str.Equals("")) return null;
                string[] qt = str.Split('#');
                if (qt.Length < 4) return null;
                point3D[] pp = new point3D[qt.Length / 2];
                for (int i = 1; i <= pp.Length; i++)
                    pp[i - 1] = new point3D(ExtConvert.ToDouble(qt[2 * i - 2]), ExtConvert.ToDouble(qt[2 * i - 1]), 0);
                return pp;
            }
            set
            {
                // Writes the x#y pairs joined by '#'. A null array stores an empty string, which
                // the getter reads back as null.
                string str = "";
                if (value != null)
                    for (int i = 1; i <= value.Length; i++)
                    {
                        if (i > 1) str += "#";
                        str += ExtConvert.ToString(value[i - 1].x) + "#" + ExtConvert.ToString(value[i - 1].y);
                    }
                setVar("Punti", str);
            }
        }
    }
}
