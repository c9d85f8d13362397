/*
 * Models a point of inflow into a sewer network as a drawable element whose discharge Qp is
 * entered directly, computed by the rational method from the rain-law object, or replaced by a
 * model reference. The Tipo choices come from the static list _ListofTipo, shared by all
 * instances, which init extends with a third option when the component yields sub-network names.
 * getHideProperties and recalc compare Tipo against fixed positions in that list, so its order
 * matters. Coordinates are stored relative to the reference point from getRif by setLocation and
 * add, and read back by draw through loadCoords.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa;
using selbeZa.Geometry;
// this is a simple object

namespace selbeZa
{
    public class csiImmissioneFognatura : csiElement
    {
        #region Property categories

        /// <summary>
        /// Letter prefixes place these groups after the earlier lettered categories in the property
        /// grid's alphabetical ordering.
        /// </summary>
        public const string catDatiPioggia = "D) " + "Dati di pioggia";
        public const string catDatiModello = "E) " + "Dati modello";

        #endregion Property categories
        #region static class used for form declarations
        /// <summary>
        /// Exclusive standard values make the property grid show Tipo as a closed drop-down that
        /// accepts only entries of _ListofTipo; any other property using this converter gets no
        /// list.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new TypeConverter.StandardValuesCollection(csiImmissioneFognatura._ListofTipo);
                return null;
            }
        }
        #endregion
        #region static list used for form declarations
        /// <summary>
        /// Static, so a change made by init on one instance is seen by every instance.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Portata costante", "Portata razionale" };
        public static string[] _ListofSottoreti = null;
        #endregion

        public csiImmissioneFognatura(csiComponent component) : base(component, 0)
        { }

        public csiImmissioneFognatura(csiComponent component, int index) : base(component, index)
        { }

        public csiImmissioneFognatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Defaults are copied from the object the component returns for this type, then the name
        /// is replaced with the next free one for this type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");

        }

        public override void init()
        {
            base.init();

            // Sub-network names, taken from the Nome field of objects of type 149, are loaded only
            // when this component setting resolves to true.
            if (csiParser.resolveB(component, "Fognatura.sottoreti"))
            {
                _ListofSottoreti = component.fillStringList(_ListofSottoreti, 149, "Nome", false);
            }

            // The third option is added only when at least one sub-network name exists; init never
            // shrinks the list back.
            if ((_ListofSottoreti != null) && (_ListofSottoreti.Length != 0))
            {
                _ListofTipo = new string[] { "Portata costante", "Portata razionale", "Sottorete" };
            }
        }

        //======================================================================================
        // OBJECT SPECIFICATIONS
        //======================================================================================

        #region CHECK

        public override string objectName()
        {
            return "ImmissioneFognatura";
        }

        public override string objectListName()
        {
            return "ImmissioniFognatura";
        }

        public override int csiType()
        {
            return 650;
        }

        #endregion CHECK

        #region TREEVIEW

        /// <summary>
        /// Parent type and relation the tree view uses to place this element.
        /// </summary>
        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        #endregion TREEVIEW

        #region GRAPHICS

        public override int getIcon(int mode)
        {
            return 1207;
        }

        // influisce sulla definizione delle coordinate (x,y anzichè polyline)
        public override string getGeometryType(string viewtype)
        {
            // Only the plan view treats the element as linear; every other view gets an empty
            // geometry type.
            if (viewtype.Equals("pianta"))
                return "lineare";
            return "";
        }

        #endregion GRAPHICS

        #region CHECK

        // Fondamentale per lancio comando new:
        // - controllo se è corretta area di appartenenza
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // Tooltip shows rain data and peak flow; Qp above 1 stays in m³/s, otherwise it is
            // shown in l/s, so Qp = 0.05 reads "Qmax=50 l/s" and Qp = 1.2 reads "Qmax=1.2 mc/s".
            string sRet = $"Immissione {Nome}";

            sRet = sRet + $"\r\nAc={Ac.ToString("0.##")} mq " + $"Phi={Phi.ToString("0.##")} " + $"Tc={Tc.ToString("0.##")} min";
            if (Qp > 1)
                sRet = sRet + "\r\nQmax=" + Qp.ToString("0.##") + " mc/s";
            else
                sRet = sRet + "\r\nQmax=" + (Qp * 1000).ToString("0.##") + " l/s";

            return sRet;
        }

        #endregion CHECK

        #region CLONE

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast fails with an exception when csiObj is not of this class; after the base
            // copy, only the three rain inputs are copied explicitly.
            csiImmissioneFognatura iobj = (csiImmissioneFognatura)csiObj;

            Ac = iobj.Ac;
            Phi = iobj.Phi;
            Tc = iobj.Tc;
        }

        #endregion CLONE

        public override string[] getHideProperties()
        {
            // Placement fields are always hidden on top of what the base hides, since the position
            // comes from the drawn geometry.
            List<string> lsRet = new List<string>(base.getHideProperties());

            lsRet.AddRange(new string[] {
                "Tipologia", "X", "Y", "Z", "rotZ" });

            // Constant flow leaves only Qp to type in; rational flow shows the rain inputs and Qp;
            // the sub-network option hides rain data and Qp and shows the model and manhole fields
            // instead.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                lsRet.AddRange(new string[] {
                    "Ac", "Phi", "Tc", "Modello", "Pozzetto" });
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                lsRet.AddRange(new string[] {
                    "Modello", "Pozzetto" });
            }
            else if ((_ListofTipo.Length > 2) && Tipo.Equals(_ListofTipo[2]))
            {
                lsRet.AddRange(new string[] {
                    "Ac", "Phi", "Tc","Qp"});
            }

            return lsRet.ToArray();
        }

        //======================================================================================
        // GRAPH 
        //======================================================================================
        public static csiImmissioneFognatura add(csiComponent component, string Name, point3D[] coords)
        {
            // The data row is created before setDefault, which writes variables including the
            // name.
            csiImmissioneFognatura iobj = new csiImmissioneFognatura(component);

            iobj.createDataRow();

            iobj.setDefault();

            // The requested name is applied only if no object of this type already has it;
            // otherwise the generated name from setDefault stays.
            if (Object.Equals(component.getObject(iobj.csiType(), "Nome", Name), null))
                iobj.Nome = Name;

            // Coordinates are saved for draw mode 0, the only mode draw renders.
            iobj.saveCoords(0, coords);

            component.addNewObject(iobj);

            return iobj;
        }

        //======================================================================================
        // SET LOCATION
        //======================================================================================

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = getRif();

            //salva le coordinate
            coords = new point3D[X.Length];

            // Each point is shifted by the reference point so stored coordinates are relative; Y,
            // and Z when given, must have at least as many entries as X. Without Z every point
            // gets z = 0.
            if (Z != null)
            {
                for (int i = 1; i <= X.Length; i++)
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                }
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; i++)
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                }
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // per setLocation
            base.newGraphObject(req);

            // forza continuazione operazioni comando // RICHIEDE UN UNICO INSERIMENTO
            csiActionCommand acmd = new csiActionCommand();
            // Builds a follow-up command for this type carrying a fresh object from the component,
            // defaulted and named after its own ID.
            acmd.cmd = 16;
            acmd.target = req.view;
            acmd.csiObj = component.getObject(csiType(), 0);
            // imposta valore gestione in DB
            acmd.csiObj.createDataRow();
            acmd.csiObj.setDefault();
            acmd.csiObj.setVar("Nome", acmd.csiObj.getVarI("ID"));

            acmd.ot_type = csiType();
            acmd.component = component;

            // A non-null result from switchCommand makes this return false; a null one returns
            // true.
            if (!Object.Equals(component.switchCommand(req.view, acmd), null))
                return false;

            return true;
        }

        //======================================================================================
        //======================================================================================
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dCmd = base.getCommands();

            // A null from the base is replaced by an empty dictionary, so callers always receive a
            // collection.
            if (Object.Equals(dCmd, null)) dCmd = new Dictionary<string, csiActionCommand>();

            return dCmd;
        }

        //======================================================================================
        //======================================================================================
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is accepted here without recalculating; all other actions go to the base.
            if (action == 99) return true;
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            // Only the rational type recomputes Qp from rain data; for the other types the stored
            // Qp is kept.
            if (Tipo.Equals(_ListofTipo[1]))
            {
                Qp = getQpioggia();
            }

            return true;
        }

        public double getQpioggia()
        {
            double qpioggia = 0; //mc/s
            // Rain-law object of type 3122 at index 1; if there is none, the flow stays 0.
            csiLeggePioggia pioggia = (csiLeggePioggia)component.getObject(3122, 1);
            if (pioggia != null)
            {
                // Tc in minutes is converted to hours for the intensity; Ac in m² divided by 10000
                // gives hectares and by another 100 gives km², so 50000 m² becomes 0.05 km².
                double Qx = libf_QPioggia.calcIp(pioggia.a, pioggia.n, Tc / 60);
                qpioggia = libf_QPioggia.calcQBacino_razionale(Ac / 10000 / 100, Phi, Qx);
            }
            return qpioggia;
        }

        //======================================================================================
        // Proprietà VISUALIZZATE
        //======================================================================================
        #region ATTRIBUTES

        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tipo")]
        [Category(catGenerale)]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The first list entry is passed as the default for the stored value, and the setter
            // is not limited to list entries.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [FilterColor(true)]
        [Category(catDatiPioggia)]
        [Position(-1, -1, 0)]
        public double Ac
        {
            get { return getVarD("Ac"); }
            set { setVarRange("Ac", value); }
        }

        [DisplayName("Coeff. di afflusso")]
        [Description("Coeff. di afflusso")]
        [FilterColor(true)]
        [Category(catDatiPioggia)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }

        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [FilterColor(true)]
        [Category(catDatiPioggia)]
        [Position(-1, -1, 0)]
        public double Tc
        {
            get { return getVarD("Tc"); }
            set { setVarRange("Tc", value); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata di pioggia")]
        [Description("Portata massima")]
        [FilterColor(true)]
        [Category(catDatiPioggia)]
        [Position(-1, -1, 0)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qp
        {
            get { return getVarD("Qp"); }
            set { setVarRange("Qp", value); }
        }

        [Category(catDatiModello)]
        [Description("Modello di rete")]
        [TypeConverter(typeof(edsReferenceFileNameEditor))]
        public string Modello
        {
            get { return getVarS("Modello"); }
            set { setVar("Modello", value); }
        }

        [Category(catDatiModello)]
        [Description("Pozzetto")]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }

        #endregion ATTRIBUTES

        /// <summary>
        /// Shape is built by the shared multi-line representation from this object's data, passing
        /// null as the third argument.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // soluzione generica
            return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
        }

        //######################################################################################
        // DRAW 
        // //######################################################################################
        public override void draw(csiDrawMode mode)
        {
            // Nothing is drawn when no coordinates are stored for the current draw mode.
            coords = loadCoords(mode.drawmode);

            if (coords == null) return;

            csiObject aobj = component.getDrawObject(mode.view);
            // posso usare questo costruttore 
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            // The active layer is remembered and restored at the end, so drawing this element does
            // not change the view's layer for later objects.
            string layer = mode.view.changeLayer(objectName());

            // Only draw mode 0 renders the shape, placed relative to the reference of the view's
            // draw object.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(aobj);
                // bisogna definire la shape2D in gradi
                csiShape2D bs = getShape2D(mode, rif);

                if (!Object.Equals(bs, null))
                {
                    bs.draw(mode.cadView());
                }
            }
            mode.view.changeLayer(layer);
        }
    }
}
