/*
 * Describes a 3D shape that is a cube, cylinder or sphere ("Cubo", "Cilindro", "Sfera"). Its
 * dimensions and point list are stored as named variables through the base object's getVar/setVar
 * accessors. Tipo decides which dimensions matter: getHideProperties hides the others in the
 * property grid, and ToString, get and set read or write only the fields of the current shape. set
 * and get exchange a compact semicolon string such as "Cilindro;0.5;2", while loadCoords and
 * saveCoords keep Punti as a flat semicolon string of x;y;z triples. The static add builds an
 * initialised object and registers it with the owning component.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ComponentModel = System.ComponentModel;

    public class csiForma3D : csiObject
    {
        /// <summary>
        /// Shape names offered by objStringConverter in the Tipo drop-down. The first entry is the
        /// fallback used when reading Tipo, and every shape comparison in this class uses these
        /// exact spellings.
        /// </summary>
        public static string[] _ListofForme = new string[] { "Cubo","Cilindro","Sfera"};

        public csiForma3D(csiComponent component)
          : base(component, 0)
        {
        }

        /// <summary>
        /// Applies the semicolon parameter string right after base construction; see set for the
        /// accepted layouts.
        /// </summary>
        public csiForma3D(csiComponent component , string parameters)
            : base(component, 0)
        {
            set(parameters);
        }

        /// <summary>
        /// Of the three constructors, only this one calls init.
        /// </summary>
        public csiForma3D(csiComponent component, int index)
          : base(component, index)
        {
            this.init();
        }


        /// <summary>
        /// Changing the type changes which dimension properties getHideProperties hides. The value
        /// is read through getCheckString with "Cubo" as the fallback argument.
        /// </summary>
        [Description("Tipo di geometria della forma")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                return this.getCheckString("Tipo",_ListofForme[0]);
            }
            set
            {
                this.setVar("Tipo",value);
            }
        }


        /// <summary>
        /// Dimensions are held in metres: getLunghezza and the other getters convert from uSdM_L.m,
        /// and ToString appends "m". Lunghezza and Larghezza matter only for the cube.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [ComponentModel.Description("Lunghezza"), ComponentModel.Category("C) Geometria"), ComponentModel.TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Lunghezza
        {
            get
            {
                return this.getVarD("Lunghezza");
            }
            set
            {
                this.setVar("Lunghezza", value);
            }
        }


        [SdM(uSdM.m, uSdM.ft)]
        [ComponentModel.Description("Larghezza"), ComponentModel.Category("C) Geometria"), ComponentModel.TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Larghezza
        {
            get
            {
                return this.getVarD("Larghezza");
            }
            set
            {
                this.setVar("Larghezza", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [ComponentModel.Description("Altezza"), ComponentModel.Category("C) Geometria"), ComponentModel.TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Altezza
        {
            get
            {
                return this.getVarD("Altezza");
            }
            set
            {
                this.setVar("Altezza", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [ComponentModel.Description("Raggio"), ComponentModel.Category("C) Geometria"), ComponentModel.TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Raggio
        {
            get
            {
                return this.getVarD("Raggio");
            }
            set
            {
                this.setVar("Raggio", value);
            }
        }

        /// <summary>
        /// Punti is hidden for all three shapes. Its value round-trips through loadCoords(0) and
        /// saveCoords(0, …), neither of which reads the drawmode argument.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [ComponentModel.Editor(typeof(edsCoordsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [ComponentModel.Description("Punti"), ComponentModel.Category("C) Geometria")]
        [DecimalAttribute(4)]
        public point3D[] Punti
        {
            get
            {
                string sVal = this.getVarS("Punti");
                return this.loadCoords(0);
            }
            set
            {
                this.saveCoords( 0, value);
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "Forma3D";
        }

        public override string objectListName()
        {
            return "Forme3D";
        }


        public override int csiType()
        {
            return 265;
        }

        public override bool isSingle()
        {
            return true;
        }


        /// <summary>
        /// Lists the properties to hide for the current Tipo. A cube hides Raggio and Punti, a
        /// cylinder hides Lunghezza, Larghezza and Punti, and a sphere hides everything except
        /// Raggio. Any other Tipo gives an empty array, so everything stays visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lstRet = new List<string>();
            if (Tipo.Equals("Cubo"))
                lstRet.AddRange(new string[] { "Raggio", "Punti" });
            else if (Tipo.Equals("Cilindro"))
                lstRet.AddRange(new string[] { "Lunghezza","Larghezza", "Punti" });
            else if (Tipo.Equals("Sfera"))
                lstRet.AddRange(new string[] { "Lunghezza","Larghezza", "Altezza", "Punti" });

            return lstRet.ToArray();
        }

        /// <summary>
        /// Builds a label such as Cubo(Lm xWm xHm) from the dimensions that apply to the shape. An
        /// unrecognised Tipo is returned on its own.
        /// </summary>
        public override string ToString()
        {
            if( Tipo.Equals( "Cubo" ))
                return Tipo + "(" + ExtConvert.ToString(Lunghezza) + "m x" + ExtConvert.ToString(Larghezza) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            if (Tipo.Equals("Cilindro"))
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m x" + ExtConvert.ToString(Altezza) + "m)";
            if (Tipo.Equals("Sfera"))
                return Tipo + "(" + ExtConvert.ToString(Raggio) + "m)";

            return Tipo;
        }

        /// <summary>
        /// Parses Punti, stored as x;y;z;x;y;z…, into points. A null or empty value, or fewer than
        /// nine fields (three points), gives null.
        /// </summary>
        public override point3D[] loadCoords( int drawmode )
        {
            string sVal = this.getVarS("Punti");
            if (Object.Equals(sVal, null)) return null;
            if (sVal.Equals("")) return null;
            string[] saPoints = sVal.Split(new char[] { ';' });
            if (saPoints.Length < 9) return null;

            point3D[] ptCoords = new point3D[saPoints.Length / 3];
            // iPt is a 1-based index to the first field of each triple (1, 4, 7 …) and iCoord
            // counts points. For example, "0;0;0;1;0;0;1;1;0" yields (0,0,0), (1,0,0) and (1,1,0).
            for (int iPt = 1, iCoord = 1; iPt <= saPoints.Length; iPt += 3, iCoord++)
            {
                ptCoords[iCoord - 1] = new point3D(this.ToDouble(saPoints[iPt - 1]), this.ToDouble(saPoints[iPt]), this.ToDouble(saPoints[iPt + 1]));
            }
            return ptCoords;
        }

        /// <summary>
        /// Writes points in the format loadCoords reads. Nothing is stored when the object has no
        /// row or coords is null. An empty array stores "", which loadCoords returns as null.
        /// </summary>
        public override void saveCoords(  int drawmode, point3D[] coords )
        {
            if (Object.Equals(this.row, null)) return;
            if (coords == null) return;

            string sData = "";
            for (int iPt = 1; iPt <= coords.Length; iPt++)
            {
                // The separator goes before every triple except the first, so two points give six
                // fields with no trailing semicolon.
                if (iPt > 1) sData += ";";
                sData += coords[iPt-1].x.ToString() + ";" + coords[iPt-1].y.ToString() + ";" + coords[iPt-1].z.ToString();
            }
            this.setVar("Punti", sData);
        }

        /// <summary>
        /// The row is created before setDefault and before any property is set, and the object is
        /// registered last. A zero or negative ID leaves the ID as it is.
        /// </summary>
        public static csiForma3D add(csiComponent component, int ID)
        {
            csiForma3D obj = new csiForma3D(component);
            obj.createDataRow();
            obj.setDefault();
            if (ID > 0) obj.ID = ID;
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// Accepts "Cubo;2;3;4" (Lunghezza 2, Larghezza 3, Altezza 4), "Cilindro;0.5;2" (Raggio
        /// 0.5, Altezza 2) or "Sfera;1.5" (Raggio 1.5). A string with fewer than two fields changes
        /// nothing.
        /// </summary>
        public void set(  string parameters )
        {
            string[] sSource = parameters.Split(new char[] { ';' });
            if (sSource == null) return;
            if (sSource.Length < 2) return;

            // Tipo is written before the field count is checked, so "Cubo;2;3" switches to a cube
            // but keeps the old dimensions. Fields beyond those a shape needs are ignored.
            this.Tipo = sSource[0];

            if (this.Tipo.Equals("Cubo") && !(sSource.Length < 4))
            {
                this.Lunghezza = ExtConvert.ToDouble(sSource[1]);
                this.Larghezza = ExtConvert.ToDouble(sSource[2]);
                this.Altezza = ExtConvert.ToDouble(sSource[3]);
            }
            else if (this.Tipo.Equals("Cilindro") && !(sSource.Length < 3))
            {
                this.Raggio = ExtConvert.ToDouble(sSource[1]);
                this.Altezza = ExtConvert.ToDouble(sSource[2]);
            }
            else if (this.Tipo.Equals("Sfera") && !(sSource.Length < 2))
            {
                this.Raggio = ExtConvert.ToDouble(sSource[1]);
            }


            return;
        }

        /// <summary>
        /// Produces the layout that set reads for the current shape. Any other Tipo yields the
        /// fixed string "Cubo;1;1;1".
        /// </summary>
        public string get()
        {
            if (Tipo.Equals("Cubo") )
                return Tipo + ";" + ExtConvert.ToString(Lunghezza) + ";" + ExtConvert.ToString(Larghezza) + ";" + ExtConvert.ToString(Altezza) ;
            if (Tipo.Equals("Cilindro"  ))
                return Tipo + ";" + ExtConvert.ToString(Raggio) + ";" + ExtConvert.ToString(Altezza);
            if (Tipo.Equals("Sfera"))
                return Tipo + ";" + ExtConvert.ToString(Raggio);
            return "Cubo;1;1;1";

        }


        /// <summary>
        /// Treats the stored value as metres and converts it to unit u; the three getters below
        /// work the same way.
        /// </summary>
        public double getLunghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, this.Lunghezza);
        }

        public double getLarghezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, this.Larghezza);
        }

        public double getAltezza(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, this.Altezza);
        }
 
        public double getRaggio(uSdM_L u)
        {
            return SdM.Convert(uSdM_L.m, u, this.Raggio);
        }


        /// <summary>
        /// Offers one draw command, keyed by its title "Disegna 3D", that carries this object's
        /// type code and ID with drawmode 1.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiComponent.ActionCommand.Disegna;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.drawmode = 1;
            cmd.title = "Disegna 3D"; cmd.icon = (int)csiComponent.Icone.Disegna3D;
            cmds.Add(cmd.title, cmd);


            return cmds;
        }


        /// <summary>
        /// Turns Tipo into a drop-down. Standard values are supported and exclusive, so only
        /// entries of _ListofForme can be picked. Any other property gets null.
        /// </summary>
        private class objStringConverter : ComponentModel.StringConverter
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

                if (context.PropertyDescriptor.Name.Equals("Tipo") )
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiForma3D._ListofForme);

                return null;
            }



        }
    }
}
