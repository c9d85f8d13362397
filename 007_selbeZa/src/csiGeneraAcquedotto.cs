/*
 * Generates up to five straight pipe segments (csiCondotta objects) laid end to end along one
 * direction, starting from a stored point X, Y. Every setting is kept as a named variable through
 * setVar and getVar, so each property is a thin wrapper over that store. getCommands exposes
 * "Genera" and "Reset" as action codes 1 and 2, which ExecuteAction sends to generaSchema or
 * reset. generaSchema asks getPunto for each segment's start point and passes it to makeTratto,
 * which builds and adds one pipe. The pipe-type list is static and filled in init, and the
 * Condotta getters and the drop-down converter both read it, so init must have run first.
 */
using System;

namespace selbeZa
{
    public class csiGeneraAcquedotto : csiObject
    {
        /// <summary>
        /// Shared by every instance; starts null and is filled by init. The Condotta getters use
        /// element 0 as their fallback, and objStringConverter offers the whole array as choices.
        /// </summary>
        public static string[] _ListofTipoCondotta = null;
        /// <summary>
        /// Index 0 is the Posizione fallback and selects forward generation in generaSchema; index
        /// 1 selects reversed generation.
        /// </summary>
        public static string[] _ListofPosizione = { "Origine", "Destinazione" };

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so it leaves the static
        /// pipe-type list as it is.
        /// </summary>
        public csiGeneraAcquedotto(csiComponent component) : base(component, 0)
        {
        }
        public csiGeneraAcquedotto(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // The current array is passed in and the result replaces it, so each init call
            // refreshes the list shared by every instance.
            _ListofTipoCondotta = component.fillStringList(_ListofTipoCondotta, 208, "Nome", "Categoria", "Materiali.Tubazioni", false);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Takes its values from the component's object for type 3123, which copyFrom then
            // reads, including X and Y.
            copyFrom(component.getObject(csiType()));
        }

        public override string objectName()
        {
            return "GeneraAcquedotto";
        }
        public override int csiType()
        {
            return 3123;
        }
        public override bool isSingle()
        {
            return true;
        }


        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The direct cast throws InvalidCastException if csiObj is any other csiObject
            // subclass.
            var obj = (csiGeneraAcquedotto)csiObj;
            // Besides whatever base.copyFrom copies, this override copies only X and Y explicitly.
            X = obj.X;
            Y = obj.Y;
        }



        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // Keyed by title, so two commands with the same title would make Add throw.
            var ListOfCmd = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            {
                var cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                // The cmd value is the action code ExecuteAction receives: 1 generates, 2 resets.
                cmd.cmd = 1;
                cmd.bDataEditView = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = 1056;
                cmd.title = "Genera";
                ListOfCmd.Add(cmd.title, cmd);
            }
            {
                var cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = 2;
                cmd.bDataEditView = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = 1087;
                cmd.title = "Reset";
                ListOfCmd.Add(cmd.title, cmd);
            }
            return ListOfCmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // param1, param2 and param3 are not read. Any action other than 1 or 2 returns false,
            // which reports the action as not handled.
            switch (action)
            {
                case 1:
                    {
                        generaSchema();
                        // After the pipes are added, the view whose index is stored in Vista is
                        // requested from the component.
                        component.getView(Vista);
                    }
                    return true;
                case 2:
                    {
                        reset();
                    }
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Point 1 is X, Y; each later point adds the previous segments' lengths, times 100, along
        /// Direzione in degrees. Example: X=0, Y=0, Direzione=0, Lunghezza1=2, Lunghezza2=3 gives
        /// point 1 (0,0), point 2 (200,0), point 3 (500,0). Non-positive lengths add nothing. Any i
        /// outside 1 to 5 falls through to the end of segment 5.
        /// </summary>
        public point3D getPunto(int i)
        {
            var pto = new point3D(X, Y);
            if (i == 1) return pto;
            //In coordinate
            if (Lunghezza1 > 0)
            {
                // The factor 100 matches the one generaSchema applies to each length, so the end
                // of one segment lands on the start of the next.
                pto.x += Lunghezza1 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y += Lunghezza1 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 2) return pto;
            if (Lunghezza2 > 0)
            {
                pto.x += Lunghezza2 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y += Lunghezza2 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 3) return pto;
            if (Lunghezza3 > 0)
            {
                pto.x += Lunghezza3 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y += Lunghezza3 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 4) return pto;
            if (Lunghezza4 > 0)
            {
                pto.x += Lunghezza4 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y += Lunghezza4 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            if (i == 5) return pto;
            if (Lunghezza5 > 0)
            {
                pto.x += Lunghezza5 * 100 * Math.Cos(Direzione * Math.PI / 180.0);
                pto.y += Lunghezza5 * 100 * Math.Sin(Direzione * Math.PI / 180.0);
            }
            return pto;
        }


        /// <summary>
        /// Creates one pipe: data row, defaults, then type, endpoints and name, and finally hands
        /// it to the component. The straight segment runs from pto for lunghezza units at angle
        /// degrees.
        /// </summary>
        public void makeTratto(point3D pto,
                                 double angle,
                                 string Nome,
                                 double lunghezza,
                                 string tipo,
                                 double Utenze,
                                 bool bInverse)
        {
            var condotta = new csiCondotta(component);
            condotta.createDataRow();
            //assegna nome e livello
            condotta.setDefault();
            condotta.setVar("Tipologia", tipo);
            point3D[] pto_partenza = new point3D[2];
            // Forward keeps pto as the first coordinate. Inverse swaps the ends, so the pipe runs
            // from the far end back to pto. Example: pto (0,0), angle 90, length 200 gives
            // (0,0)->(0,200) forward and (0,200)->(0,0) inverse.
            if (!bInverse)
            {
                pto_partenza[0] = new point3D(pto.x, pto.y, 0);

                pto_partenza[1] = new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180.0),
                    pto.y + lunghezza * Math.Sin(angle * Math.PI / 180.0), 0);
            }
            else
            {
                pto_partenza[0] = new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180.0),
                    pto.y + lunghezza * Math.Sin(angle * Math.PI / 180.0), 0);

                pto_partenza[1] = new point3D(pto.x,
                    pto.y, 0);
            }
            // Both endpoints are saved together as coordinate set 0.
            condotta.saveCoords(0, pto_partenza);
            // Set after setDefault, so this value wins over any name setDefault assigns.
            condotta.Nome = Nome;
            component.addNewObject(condotta);
        }

        
        //inserire condotte   
        public void generaSchema()
        {
            // Equals is case-sensitive; if Posizione matches neither entry, no segment is created.
            if (Posizione.Equals(_ListofPosizione[0]))
            {
                // A segment is created only if it has both a name and a positive length. Skipped
                // segments still leave the others joined, because getPunto also ignores
                // non-positive lengths.
                if (!Nome1.Equals("") && Lunghezza1 > 0)
                {
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1 * 100, Condotta1, 0, false);
                }
                if (!Nome2.Equals("") && Lunghezza2 > 0)
                {
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2 * 100, Condotta2, 0, false);
                }
                if (!Nome3.Equals("") && Lunghezza3 > 0)
                {
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3 * 100, Condotta3, 0, false);
                }
                if (!Nome4.Equals("") && Lunghezza4 > 0)
                {
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4 * 100, Condotta4, 0, false);
                }
                if (!Nome5.Equals("") && Lunghezza5 > 0)
                {
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5 * 100, Condotta5, 0, false);
                }
            }
            else if (Posizione.Equals(_ListofPosizione[1]))
            {
                // Segments are created from 5 down to 1 with reversed ends, so each pipe starts at
                // its far end and the chain points back toward X, Y.
                if (!Nome5.Equals("") && Lunghezza5 > 0)
                {
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5 * 100, Condotta5, 0, true);
                }
                if (!Nome4.Equals("") && Lunghezza4 > 0)
                {
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4 * 100, Condotta4, 0, true);
                }
                if (!Nome3.Equals("") && Lunghezza3 > 0)
                {
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3 * 100, Condotta3, 0, true);
                }
                if (!Nome2.Equals("") && Lunghezza2 > 0)
                {
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2 * 100, Condotta2, 0, true);
                }
                if (!Nome1.Equals("") && Lunghezza1 > 0)
                {
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1 * 100, Condotta1, 0, true);
                }
            }
        }

        public void reset()
        {
            // The default type comes from the Tipologia variable of the component's default object
            // for type 115, the same variable name makeTratto sets on each pipe.
            string condotta = component.getDefaultObject(115).getVarS("Tipologia");
            // With every length at zero, generaSchema skips all segments until new values are
            // entered. Direzione, Posizione, X, Y and Vista are left unchanged.
            Lunghezza1 = Lunghezza2 = Lunghezza3 = Lunghezza4 = Lunghezza5 = 0;
            Condotta1 = Condotta2 = Condotta3 = Condotta4 = Condotta5 = condotta;
            Nome1 = Nome2 = Nome3 = Nome4 = Nome5 = "";
        }


        #region PROPRIETA

        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.Description("Direzione dei tratti")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Direzione
        {
            set
            {
                setVar("Direzione", value);
            }
            get
            {
                return getVarD("Direzione"); ;
            }
        }

        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.Description("Posizione del punto di generazione")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            set
            {
                setVar("Posizione", value);
            }
            get
            {
                // The fallback passed to getCheckString is "Origine", the first position entry.
                return getCheckString("Posizione", _ListofPosizione[0]);
            }
        }
        [System.ComponentModel.Category("Tratto1")]
        [System.ComponentModel.Description("Nome")]
        public string Nome1
        {
            set
            {
                setVar("Nome1", value);
            }
            get
            {
                return getVarS("Nome1"); ;
            }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Category("Tratto1")]
        [System.ComponentModel.Description("Lunghezza")]
        public double Lunghezza1
        {
            set
            {
                setVarRange("Lunghezza1", value);
            }
            get
            {
                return getVarD("Lunghezza1"); ;
            }
        }
        
        [System.ComponentModel.Category("Tratto1")]
        [System.ComponentModel.Description("Tipologia di condotta")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condotta1
        {
            set
            {
                setVar("Condotta1", value);
            }
            get
            {
                // Indexes the static list on every read, so the list must already hold at least
                // one entry. Otherwise the null array or the empty array makes this getter throw.
                return getCheckString("Condotta1", _ListofTipoCondotta[0]);
            }
        }

        [System.ComponentModel.Category("Tratto2")]
        [System.ComponentModel.Description("Nome")]
        public string Nome2
        {
            set
            {
                setVar("Nome2", value);
            }
            get
            {
                return getVarS("Nome2"); ;
            }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Category("Tratto2")]
        [System.ComponentModel.Description("Lunghezza")]
        public double Lunghezza2
        {
            set
            {
                setVarRange("Lunghezza2", value);
            }
            get
            {
                return getVarD("Lunghezza2"); ;
            }
        }


        [System.ComponentModel.Category("Tratto2")]
        [System.ComponentModel.Description("Tipologia di condotta")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condotta2
        {
            set
            {
                setVar("Condotta2", value);
            }
            get
            {
                return getCheckString("Condotta2", _ListofTipoCondotta[0]);
            }
        }

        [System.ComponentModel.Category("Tratto3")]
        [System.ComponentModel.Description("Nome")]
        public string Nome3
        {
            set
            {
                setVar("Nome3", value);
            }
            get
            {
                return getVarS("Nome3"); ;
            }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Category("Tratto3")]
        [System.ComponentModel.Description("Lunghezza")]
        public double Lunghezza3
        {
            set
            {
                setVarRange("Lunghezza3", value);
            }
            get
            {
                return getVarD("Lunghezza3"); ;
            }
        }


        [System.ComponentModel.Category("Tratto3")]
        [System.ComponentModel.Description("Tipologia di condotta")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condotta3
        {
            set
            {
                setVar("Condotta3", value);
            }
            get
            {
                return getCheckString("Condotta3", _ListofTipoCondotta[0]);
            }
        }

        [System.ComponentModel.Category("Tratto4")]
        [System.ComponentModel.Description("Nome")]
        public string Nome4
        {
            set
            {
                setVar("Nome4", value);
            }
            get
            {
                return getVarS("Nome4"); ;
            }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Category("Tratto4")]
        [System.ComponentModel.Description("Lunghezza")]
        public double Lunghezza4
        {
            set
            {
                setVarRange("Lunghezza4", value);
            }
            get
            {
                return getVarD("Lunghezza4"); ;
            }
        }

        [System.ComponentModel.Category("Tratto4")]
        [System.ComponentModel.Description("Tipologia di condotta")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condotta4
        {
            set
            {
                setVar("Condotta4", value);
            }
            get
            {
                return getCheckString("Condotta4", _ListofTipoCondotta[0]);
            }
        }

        [System.ComponentModel.Category("Tratto5")]
        [System.ComponentModel.Description("Nome")]
        public string Nome5
        {
            set
            {
                setVar("Nome5", value);
            }
            get
            {
                return getVarS("Nome5"); ;
            }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Category("Tratto5")]
        [System.ComponentModel.Description("Lunghezza")]
        public double Lunghezza5
        {
            set
            {
                setVarRange("Lunghezza5", value);
            }
            get
            {
                return getVarD("Lunghezza5"); ;
            }
        }
        [System.ComponentModel.Category("Tratto5")]
        [System.ComponentModel.Description("Tipologia di collettore")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condotta5
        {
            set
            {
                setVar("Condotta5", value);
            }
            get
            {
                return getCheckString("Condotta5", _ListofTipoCondotta[0]);
            }
        }

        /// <summary>
        /// Hidden from the property grid. Together with Y this is the generation point that
        /// getPunto starts from and copyFrom carries over.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double X
        {
            set
            {
                setVar("X", value);
            }
            get
            {
                return getVarD("X"); ;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public double Y
        {
            set
            {
                setVar("Y", value);
            }
            get
            {
                return getVarD("Y"); ;
            }
        }

        /// <summary>
        /// Hidden view index, used by ExecuteAction after generating.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Vista
        {
            set
            {
                setVar("Vista", value);
            }
            get
            {
                return getVarI("Vista"); ;
            }
        }


        #endregion

        /// <summary>
        /// Gives a closed drop-down. Both Supported and Exclusive return true, so the grid allows
        /// only the listed strings.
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
                // The lists are read when the grid asks, so a list refreshed by init shows up.
                // Property names not matched here get null and no standard values. This relies on
                // context and its PropertyDescriptor being non-null.
                if (context.PropertyDescriptor.Name.Equals("TipoCondotta") ||
                         context.PropertyDescriptor.Name.Equals("Condotta1") ||
                         context.PropertyDescriptor.Name.Equals("Condotta2") ||
                         context.PropertyDescriptor.Name.Equals("Condotta3") ||
                         context.PropertyDescriptor.Name.Equals("Condotta4") ||
                         context.PropertyDescriptor.Name.Equals("Condotta5")
                    )
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoCondotta);
                }
                else if (context.PropertyDescriptor.Name.Equals("Posizione"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofPosizione);
                }
                return null;
            }

        }
    }//class
}
