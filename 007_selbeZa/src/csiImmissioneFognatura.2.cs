/*
 * Models a sewer inflow attached to a network node, whose peak flow Qp is entered directly,
 * computed with the rational formula from area, runoff coefficient and concentration time, or tied
 * to a network model file and manhole (Modello, Pozzetto). The choice lives in Tipo, whose options
 * come from the static _ListofTipo. init adds a third option only when subnetworks exist, and
 * getHideProperties, recalc and the Tipo drop-down converter all read that same shared list.
 * recalc fills Qp through getQpioggia, which reads the component's rain law object. Geometry is
 * stored as coordinates relative to a reference point and drawn as a multi-line shape on its own
 * layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiImmissioneFognatura : csiElement
    {
        public const string catDatiPioggia = "D) Dati di pioggia";
        public const string catDatiModello = "E) Dati modello";
        public csiImmissioneFognatura(csiComponent component) : base(component, 0) { }
        public csiImmissioneFognatura(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit lets the caller run init right after construction, which refreshes the shared type
        /// list; the other constructors skip it.
        /// </summary>
        public csiImmissioneFognatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the component's stored object of this type, then replaces the name with the
            // next free one so the copied name is not reused; copyFrom casts, so that object must
            // be a csiImmissioneFognatura.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        public override void init()
        {
            base.init();
            // Refills the static subnetwork name list only when the component's
            // Fognatura.sottoreti flag resolves to true; otherwise the list keeps whatever it held
            // before, and it is shared by all instances.
            if (csiParser.resolveB(component, "Fognatura.sottoreti"))
                _ListofSottoreti = component.fillStringList(_ListofSottoreti, (int)GestioneRete.csiIDSiat.Sottorete, "Nome", false);
            // With at least one subnetwork the static type list is replaced by a three-entry list
            // that adds Sottorete; nothing here shrinks it back, so index 2 exists only after such
            // an init.
            if (_ListofSottoreti != null && _ListofSottoreti.Length > 0)
                _ListofTipo = new string[] { "Portata costante", "Portata razionale", "Sottorete" };
        }
        public override string objectName()
        { return "ImmissioneFognatura"; }
        public override string objectListName()
        { return "ImmissioniFognatura"; }
        public override int csiType()
        { return (int)GestioneRete.csiIDIdro.ImmissioneFognatura; }
        public override int csiParent()
        { return (int)SwmmFormat.element.csiIDSatellite.Node; }
        public override string[] csiParentRelation()
        { return new string[] { "$ID", "1" }; }
        public override int getIcon(int mode)
        { return (int)Res.iconGestioneRete.ImmissioneFognatura; }
        public override string getGeometryType(string viewtype)
        {
            // Only the plan view ("pianta") gets a linear geometry; every other view type gets an
            // empty string.
            if (viewtype.Equals("pianta"))
                return "lineare";
            else
                return "";
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            string s = "Immissione " + Nome;
            s += "\r\nAc=" + Ac.ToString("0.##") + " mq Phi=" + Phi.ToString("0.##") + " Tc=" + Tc.ToString("0.##") + " min";
            // Qp above 1 is shown in mc/s, otherwise converted to l/s: Qp 1.5 shows Qmax=1.5 mc/s,
            // Qp 0.25 shows Qmax=250 l/s, and exactly 1.0 shows 1000 l/s.
            if (Qp > 1.0)
                s += "\r\nQmax=" + Qp.ToString("0.##") + " mc/s";
            else
                s += "\r\nQmax=" + (Qp * 1000.0).ToString("0.##") + " l/s";
            return s;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is another type; beyond what
            // base.copyFrom copies, only Ac, Phi and Tc are taken, so Qp, Tipo, Modello and
            // Pozzetto are not copied here.
            csiImmissioneFognatura obj = (csiImmissioneFognatura)csiObj;

            this.Ac = obj.Ac;
            this.Phi = obj.Phi;
            this.Tc = obj.Tc;
        }
        public override string[] getHideProperties()
        {
            List<string> hprop = new List<string>(base.getHideProperties());
            hprop.AddRange(new string[] { "Tipologia", "X", "Y", "Z", "rotZ" });
            // Hides the fields the chosen Tipo does not use: Portata costante leaves Qp, Portata
            // razionale leaves Ac, Phi, Tc and Qp, and Sottorete leaves Modello and Pozzetto while
            // hiding the rain data and Qp.
            if (Tipo.Equals(_ListofTipo[0]))
                hprop.AddRange(new string[] { "Ac", "Phi", "Tc", "Modello", "Pozzetto" });
            else if (Tipo.Equals(_ListofTipo[1]))
                hprop.AddRange(new string[] { "Modello", "Pozzetto" });
            else if (_ListofTipo.Length > 2)
                if (Tipo.Equals(_ListofTipo[2]))
                    hprop.AddRange(new string[] { "Ac", "Phi", "Tc", "Qp" });
            return hprop.ToArray();
        }
        public static csiImmissioneFognatura add(csiComponent component, string Name, point3D[] coords)
        {
            csiImmissioneFognatura obj = new csiImmissioneFognatura(component);
            obj.createDataRow();
            obj.setDefault();
            // The requested name is used only when no object of this type already has it;
            // otherwise the generated name from setDefault stays.
            if (Equals(component.getObject(obj.csiType(), "Nome", Name), null))
                obj.Nome = Name;
            // Coordinates are saved under draw mode 0 before the object is registered with the
            // component.
            obj.saveCoords(0, coords);
            component.addNewObject(obj);
            return obj;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = getRif();
            // Each point is stored relative to the reference point from getRif, e.g. X 105 with
            // rif.x 100 becomes 5. The X length sets the point count, so Y (and Z if given) must
            // be at least as long. When Z is null every z is 0 rather than offset. The method
            // returns true in both branches.
            coords = new point3D[X.Length];
            if (!Equals(Z, null))
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0.0);
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = (int)Icmd.showDialog;
            cmd.target = req.view;
            // The dialog edits the component's object of this type at index 0, reset to defaults
            // and named after its own ID, not this instance.
            cmd.csiObj = component.getObject((int)GestioneRete.csiIDIdro.ImmissioneFognatura, 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.csiObj.setVar("Nome", cmd.csiObj.getVarI("ID"));
            cmd.ot_type = csiType();
            cmd.component = component;

            // A non-null result from switchCommand makes this return false, and a null one true.
            if (!Equals(component.switchCommand(req.view, cmd), null))
                return false;
            else
                return true;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            // base may return null, so an empty dictionary is created to give callers a non-null
            // result.
            if (Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();

            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Recalculation requests are answered with true here and not passed to the base class;
            // every other action goes to base.
            if (action == (int)Icmd.ricalcolo)
            {
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {

            // Only Portata razionale derives Qp; the other types keep the stored Qp. The method
            // returns true in every case.
            if (Tipo.Equals(_ListofTipo[1]))
                Qp = getQpioggia();

            return true;
        }

        public double getQpioggia()
        {
            double Qp = 0.0;
            // The rain law is the component's Pioggia object at index 1; if none exists the
            // returned flow stays 0.
            csiLeggePioggia pioggia = (csiLeggePioggia)component.getObject((int)GestioneRete.csiIDSiat.Pioggia, 1);
            if (pioggia != null)
            {
                // Tc is in minutes and divided by 60 to get hours, so Tc 30 passes 0.5, together
                // with the law's a and n.
                double i = libf_QPioggia.calcIp(pioggia.a, pioggia.n, Tc / 60.0);

                // Ac in mq is divided by 10000 and then by 100, so 50000 mq becomes 0.05, that is
                // square kilometres.
                Qp = libf_QPioggia.calcQBacino_razionale(Ac / 10000.0 / 100.0, Phi, i);
            }

            return Qp;
        }

        #region Parametri

        #region Generale
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            // Reads the stored type through getCheckString, passing the first entry of the shared
            // list as the default.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        #endregion

        #region Dati di pioggia
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("D) Dati di pioggia")]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        public double Ac
        {
            get { return getVarD("Ac"); }
            set { setVarRange("Ac", value); }
        }
        [DisplayName("Coeff. di afflusso")]
        [Description("Coeff. di afflusso")]
        [Category("D) Dati di pioggia")]
        [FilterColor(true)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category("D) Dati di pioggia")]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        public double Tc
        {
            get { return getVarD("Tc"); }
            set { setVarRange("Tc", value); }
        }
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata di pioggia")]
        [Description("Portata massima")]
        [Category("D) Dati di pioggia")]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Qp
        {
            get { return getVarD("Qp"); }
            set { setVarRange("Qp", value); }
        }
        #endregion

        #region Dati modello

        [TypeConverter(typeof(edsReferenceFileNameEditor))]
        [Description("Modello di rete")]
        [Category("E) Dati modello")]
        public string Modello
        {
            get { return getVarS("Modello"); }
            set { setVar("Modello", value); }
        }
        [Description("Pozzetto")]
        [Category("E) Dati modello")]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }
        #endregion




        #endregion

        #region Rappresentazione

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
        }
        public override void draw(csiDrawMode mode)
        {
            // Coordinates are reloaded for the current draw mode; with none stored nothing is
            // drawn and no layer is added or changed.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;


            csiObject drawobj = component.getDrawObject(mode.view);
            // Drawing goes on a layer named after objectName; the previous layer is restored at
            // the end so later drawing does not land on this one.
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(objectName());

            // The shape is drawn only in ShapeDefinition mode, relative to the reference of the
            // view's draw object.
            if (mode.drawmode == (int)GestioneRete.csiDrawMode.ShapeDefinition)
            {
                csiRifInfo rif = getRif(drawobj);
                csiShape2D shape = getShape2D(mode, rif);
                if (!Equals(shape, null))
                    shape.draw(mode.cadView());
            }

            mode.view.changeLayer(oldlayer);
        }
        #endregion

        #region Variables

        /// <summary>
        /// Static, so one type list and one subnetwork list are shared by all instances; the
        /// two-entry default grows to three only in init.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Portata costante", "Portata razionale" };
        public static string[] _ListofSottoreti = null;
    
        #endregion

        #region Converter
        /// <summary>
        /// Exclusive standard values turn Tipo into a drop-down limited to the current shared type
        /// list; other properties get no list.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }
        #endregion
    }
}
