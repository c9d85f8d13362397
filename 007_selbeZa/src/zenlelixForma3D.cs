/*
 * Stores a simple 3D shape (cube, cylinder or sphere) as named variables of a component data row,
 * with sizes kept in metres. The shape kind in Tipo decides which size properties the grid hides,
 * how ToString describes the shape, and which fields set and get exchange in a semicolon string
 * such as "Cubo;2;3;1". A separate Punti variable holds a flat x;y;z list, which loadCoords and
 * saveCoords turn into point3D arrays and back. New shapes come from add, which creates the row,
 * applies defaults and registers the object with the component.
 */
using System;

using System.Collections.Generic;

namespace selbeZa
{
    public class csiForma3D : csiObject
    {
        /// <summary>
        /// The index-0 constructor passes 0 to the base and does not call init, unlike the index
        /// constructor.
        /// </summary>
        public csiForma3D(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Builds the object, then parses a shape string through set, so parameters must not be
        /// null; see set for the layouts it accepts.
        /// </summary>
        public csiForma3D(csiComponent component, string parameters) : base(component, 0)
        {
            set(parameters);
        }

        public csiForma3D(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
       public override string objectName() { return "Forma3D"; }
        public override string objectListName() { return "Forme3D"; }

        public override int csiType() { return 265; }

        public override bool isSingle() { return true; }

        /// <summary>
        /// Returns the property names to hide for the current Tipo. A cube hides Raggio and Punti,
        /// a cylinder hides Lunghezza, Larghezza and Punti, and a sphere hides all three box sizes
        /// and Punti. Any other Tipo hides nothing and yields an empty array.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>();
            if (Tipo.Equals("Cubo"))
            {
                hp.AddRange(new string[] { "Raggio","Punti" });
            }
            else if (Tipo.Equals("Cilindro"))
            {
                hp.AddRange(new string[] { "Lunghezza", "Larghezza","Punti" });
            }
            else if (Tipo.Equals("Sfera"))
            {
                hp.AddRange(new string[] { "Lunghezza", "Larghezza", "Altezza","Punti" });
            }
            return hp.ToArray();
        }

        /// <summary>
        /// Describes the shape with each size followed by "m". A cube shows three sizes, a cylinder
        /// shows radius then height, and a sphere shows only the radius; an unknown Tipo returns
        /// the bare name.
        /// </summary>
        public override string ToString()
        {
            if (Tipo.Equals("Cubo"))
            {
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            }
            else if (Tipo.Equals("Cilindro"))
            {
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            }
            else if (Tipo.Equals("Sfera"))
            {
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m)";
            }
            else
                return Tipo;
        }

        /// <summary>
        /// Parses the Punti variable, a flat semicolon list read three fields at a time into x, y
        /// and z; drawmode is not used. A null or empty variable, or fewer than nine fields (three
        /// points), gives null. For example, "0;0;0;1;0;0;1;1;0" splits into nine fields, i takes
        /// the values 1, 4 and 7, and three points result.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            string str = getVarS("Punti");
            if (str == null) return null;
            if (str.Equals("")) return null;

            string[] qt = str.Split(';');
            if (qt.Length < 9) return null;

            // Integer division gives one point per triple, and j is the 1-based slot filled on
            // each pass.
            point3D[] coords = new point3D[qt.Length / 3];
            int j = 1;
            for (int i = 1; i <= qt.Length; i += 3)
            {
                coords[j - 1] = new point3D(ToDouble(qt[i - 1]), ToDouble(qt[i]), ToDouble(qt[i + 1]));
                j++;
            }

            return coords;

        }

        /// <summary>
        /// Writes points in the layout loadCoords reads: x;y;z per point with a ";" between points,
        /// so two points give six fields. Nothing is stored when there is no data row or the array
        /// is null. An empty array stores an empty string, which loadCoords reads back as null.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (row == null || coords == null) return;

            string str = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) str += ";";
                str += coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString();
            }
            setVar("Punti", str);
        }

        /// <summary>
        /// Creates the data row before setDefault. It overrides the ID only when a positive one is
        /// passed, then registers the object with the component and returns that same instance.
        /// </summary>
        public static csiForma3D add(csiComponent component, int ID)
        {
            csiForma3D OT = new csiForma3D(component);
            OT.createDataRow();
            OT.setDefault();
            if (ID > 0) OT.ID = ID;
            component.addNewObject(OT);
            return OT;
        }

        /// <summary>
        /// Splits on ";" and needs at least two fields; the first field becomes Tipo even when too
        /// few sizes follow. "Cubo;2;3;1" sets three sizes, "Cilindro;0.5;2" sets radius and
        /// height, and "Sfera;1" sets the radius. "Cubo;2" changes only Tipo, and "Cono;1" stores
        /// Cono as Tipo with no sizes.
        /// </summary>
        public void set(string parameters)
        {
            string[] strP = parameters.Split(';');
            if (strP != null && strP.Length >= 2)
            {
                Tipo = strP[0];
                if (Tipo.Equals("Cubo") && strP.Length >= 4)
                {
                    Lunghezza = ExtConvert.ToDouble(strP[1]);
                    Larghezza = ExtConvert.ToDouble(strP[2]);
                    Altezza = ExtConvert.ToDouble(strP[3]);
                }
                else if (Tipo.Equals("Cilindro") && strP.Length >= 3)
                {
                    Raggio = ExtConvert.ToDouble(strP[1]);
                    Altezza = ExtConvert.ToDouble(strP[2]);
                }
                else if (Tipo.Equals("Sfera") && strP.Length >= 2)
                {
                    Raggio = ExtConvert.ToDouble(strP[1]);
                }
           }
        }

        /// <summary>
        /// Inverse of set: it emits the same layout for the current Tipo, and an unrecognised Tipo
        /// falls back to a unit-cube string.
        /// </summary>
        public string get()
        {
            if (Tipo.Equals("Cubo"))
            {
                return Tipo + ";" + ExtConvert.ToString(Lunghezza) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Altezza);
            }
            else if (Tipo.Equals("Cilindro"))
            {
                return Tipo + ";" + ExtConvert.ToString(Raggio) + ";" + ExtConvert.ToString(Altezza);
            }
            else if (Tipo.Equals("Sfera"))
            {
                return Tipo + ";" + ExtConvert.ToString(Raggio);
            }

            return "Cubo;1;1;1";
        }

        /// <summary>
        /// All four sizes are stored in metres, and each getter converts from metres to the
        /// requested unit.
        /// </summary>
        public double getLunghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Lunghezza);
        }
        public double getLarghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Larghezza);
        }
        public double getAltezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Altezza);
        }
        public double getRaggio(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, Raggio);
        }

        /// <summary>
        /// Offers one action, keyed by its title "Disegna 3D". The action carries this object's
        /// type and ID, with command code 5 and drawmode 1.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> d = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 5;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.drawmode = 1;
            cmd.title = "Disegna 3D";
            cmd.icon = 1058;
            d.Add(cmd.title, cmd);

            return d;
        }

        /// <summary>
        /// Supplies an exclusive drop-down for the Tipo property from _ListofForme; any other
        /// property gets null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {


            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {


                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiForma3D._ListofForme);
                }
                return null;
            }

        }

        /// <summary>
        /// Order matters here: the first entry is the fallback used by the Tipo getter.
        /// </summary>
        public static string[] _ListofForme = { "Cubo", "Cilindro", "Sfera" };
        [System.ComponentModel.Description("Tipo di geometria della forma")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            // getCheckString receives "Cubo" as its fallback value.
            get { return getCheckString("Tipo", _ListofForme[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Lunghezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Altezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Raggio")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }

        /// <summary>
        /// Punti is exposed as a point3D array through loadCoords and saveCoords with drawmode 0,
        /// so an edit rewrites the whole flat string.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Editor(typeof(edsCoordsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Punti")]
        [System.ComponentModel.Category("C) Geometria")]
        [Decimal(4)]
        public point3D[] Punti
        {
            get
            {
                string str = getVarS("Punti");
                return loadCoords(0);
            }
            set
            {
                saveCoords(0, value);
            }
        }


    }

}
