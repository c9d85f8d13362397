/*
 * Defines two survey classes. csiDatiSondaggio is a single-instance data object with a description
 * that always passes its check. csiSondaggio is a borehole placed as a point under the territory;
 * its placement, moving, shape and drawing are all handed to csiRappresentazionePunto. A borehole
 * records whether groundwater is present and at what depth, offers a command listing its soil
 * layers, and can return the layer holding a given elevation. Its static territorio is filled by
 * the first init and shared by every borehole.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// classe stratigrafia terreno
    /// </summary>
    public class csiDatiSondaggio : csiObject
    {
        public csiDatiSondaggio(csiComponent component)
            : base(component, 0)
        {
        }
        public csiDatiSondaggio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDatiSondaggio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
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
            return "DatiSondaggio";
        }
        public override string objectListName()
        {
            return "DatiSondaggio";
        }
        public override int csiType()
        {
            return (int)csiDefine.csiOText.OT_DATISONDAGGIO;
        }
        /// <summary>
        /// The check always reports true, so this object is never flagged by validation.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// Reporting true marks this type as single-instance in the component.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        [DescriptionAttribute("Descrizione")]
        [CategoryAttribute(csiPropertiesTextUI._catObjGENERALI_Nome)]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }

            set { setVar("Descrizione", value); }
        }
    }

    public class csiSondaggio : csiAnnotation
    {
        public static csiTerritorio territorio;
        public static csiRifInfo rif;

        public csiSondaggio(csiComponent component)
            : base(component, 0)
        {
        }
        public csiSondaggio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiSondaggio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// The values of the object the component returns for this type are copied first. A name
        /// with the "Sondaggio" prefix is then generated, and Tipologia is cleared.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
            setVar("Nome", component.getNextName(csiType(), "Sondaggio"));
            Tipologia = "";
        }

        public override void init()
        {
            base.init();

            // Static, so only the first init asks the component for the territory, and every
            // borehole reuses it.
            if (territorio == null)
                territorio = (csiTerritorio)component.getTerritorio();
        }

        public override string objectName()
        {
            return "Sondaggio";
        }
        public override string objectListName()
        {
            return "Sondaggi";
        }
        public override int csiType()
        {
            return (int)csiDefine.csiOText.OT_SONDAGGIO;
        }
        public override int getIcon(int mode)
        {
            return 1075;
        }
        public override int csiParent()
        {
            return (int)csiDefine.csiOText.OT_TERRITORIO;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        /// <summary>
        /// The shown elevation is the territory ground height at X and Y, requested in uSdM.cm,
        /// plus Z. A second line gives the groundwater depth Zw, or says groundwater is absent when
        /// Falda is false.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string tip = Nome + " (" + ExtConvert.ToString(territorio.getZ(X, Y, uSdM.cm, false) + Z) + ")";

            if (!Falda)
                tip += "\nFalda non presente";
            else
                tip += "\nFalda a quota " + ExtConvert.ToString(Zw);

            return tip;
        }
        /// <summary>
        /// Zw is hidden while Falda is false. The Refresh attribute on Falda reloads the grid, so
        /// Zw appears or disappears as soon as Falda is toggled.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lista = new List<string>(base.getHideProperties());
            lista.AddRange(new string[] {"Tipologia", "Piano", "rotZ" }   );

            if (!Falda)
            {
                lista.AddRange(new string[] { "Zw" });
            }

            return lista.ToArray();
        }
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> menu = base.getCommands();
            // Guards against a null base menu, so the soil-layer command can always be added.
            if (menu == null) menu = new Dictionary<string, csiActionCommand>();

            // Command 1 lists soil-layer objects read-only, in both the data edit view and the CAD
            // view. checkActionCommand fills in its columns.
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = (int)csiDefine.csiOText.OT_STRATOTERRENO;
            ac.icon = 1074;
            ac.title = "Strati terreno";
            ac.bRO = true;
            ac.bDataEditView = true;
            ac.bCADView = true;
            menu.Add(ac.title, ac);

            return menu;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                // The layer list shows only the Nome and Falda columns.
                ac.columns = defs.CP_Nome + ";" + "Falda";
            }
            return ac;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
                return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }

        /// <summary>
        /// The object attached to the request gets the "Sondaggio" style before its graphic is
        /// created. Nothing happens when no object is attached.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "Sondaggio");
            }
        }

        /// <summary>
        /// Layers are matched by the Sondaggio field equal to this Nome, in the order the component
        /// returns them. The first layer matches when z is below its s; each later layer matches
        /// when z lies between the previous layer's hf and its own hf, both inclusive. For example,
        /// with A.s = 2, A.hf = 2 and B.hf = 5: z = 1 gives A, z = 3 gives B, and z = 6 gives null.
        /// </summary>
        public csiStratoTerreno getStratoByZ(double z)
        {
            csiStratoTerreno strato = null;
            csiObject[] objs = component.getObjects(csiDefine.OT_STRATOTERRENO, "Sondaggio", this.Nome);
            if (objs != null)
            {
                foreach (csiStratoTerreno csiobj in objs)
                {
                    if (strato != null)
                    {
                        if (z >= strato.hf && z <= csiobj.hf)
                        {
                            return csiobj;
                        }
                    }
                    else
                    {
                        if (z < csiobj.s)
                        {
                            return csiobj;
                        }
                    }
                    strato = csiobj;
                }
            }

            return null;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode)
        {
            csiRappresentazionePunto.draw2D(this, mode);          
        }

        [DescriptionAttribute("Presenza di falda")]
        [CategoryAttribute(csiPropertiesTextUI._catObjGENERALI_Nome)]
        [Refresh(true, false, false)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Falda
        {
            get
            {
                return getVarB("Falda"); ;
            }
            set { setVar("Falda", value); }
        }
        /// <summary>
        /// Depth of the water table below ground level, in metres, with feet as the alternate unit.
        /// It is read directly by the tooltip.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayNameAttribute("Profondità della falda")]
        [DescriptionAttribute("Profondità della falda dal piano di campagna")]
        [CategoryAttribute(csiPropertiesTextUI._catObjGENERALI_Nome)]
        public double Zw
        {
            get
            {
                return getVarD("Zw"); ;
            }
            set { setVar("Zw", value); }
        }
    }
}
