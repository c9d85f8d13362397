/*
 * Represents a strip attached to a slab section, made up of the section's name in Sezione, a
 * position from a shared list, a signed length L and a joist width b. The user edits it through
 * four action commands that getCommands registers and ExecuteAction recognises by title. These
 * widen or narrow b in steps of 2 and lengthen or shorten L in steps of 10. In draw mode 2 the
 * strip appears as a horizontal line from the section's global coordinates, with a pen width that
 * grows with b. The static position list is set through setPosizioni and read by Posizione,
 * getAppoggio and the property-grid converter.
 */
using System;

namespace selbeZa
{
    public class csiFasciaSezioneSolaioLC : csiObject
    {
        /// <summary>
        /// Shared by all instances; while it is null or empty, Posizione returns the raw stored
        /// value unchecked.
        /// </summary>
        public static string[] _ListofPosizioni = null;
        /// <summary>
        /// Static default that setDefault copies into Sezione.
        /// </summary>
        public static string _defaultSezione = "";

        public csiFasciaSezioneSolaioLC(csiComponent component) : base(component) { }

        public csiFasciaSezioneSolaioLC(csiComponent component, int index) : base(component, index) { init(); }

        public csiFasciaSezioneSolaioLC(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) { init(); } }

        public override void setDefault()
        {
            base.setDefault();
            // With b=12 and L=100, a new strip draws with pen width 12-12=0 until it is widened.
            this.Sezione = _defaultSezione;
            this.b = 12;
            this.L = 100.0;
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return ("FasciaSezioneSolaioLC");
        }

        public override string objectListName()
        {
            return ("FasceSezioneSolaioLC");
        }

        public const int ot_type = 533;
        public override int csiType()
        {
            return 533;
        }

        public override int getIcon(int mode)
        {
            return 1176;
        }

        public override int csiParent()
        {
            return 439;
        }

        /// <summary>
        /// Links this object's Sezione value to the parent's Nome, the same pair that getSezione
        /// looks up against type 439.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return (new string[] { "Sezione", "Nome" });
        }


        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return (csiCheck.getTrue());
        }


        /// <summary>
        /// Uses the absolute length, so L=-100 and L=100 give the same tooltip.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            return ("L" + System.Math.Abs(this.L).ToString("") + "->b" + this.b.ToString(""));
        }


        /// <summary>
        /// Each command is numbered Count+1 at the moment it is added, so the four follow any base
        /// commands. Titles are the dictionary keys, so Dictionary.Add throws if the base set
        /// already holds one of them, and ExecuteAction matches on these exact titles.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> dico = base.getCommands();
            if (Equals(dico, null))
            {
                dico = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            }

            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dico.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 1073;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Aumenta travetto";
            dico.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dico.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.icon = 1072;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Diminuisci travetto";
            dico.Add(ac.title, ac);

            // The two length commands leave bDataEditView and bDataListView unset, unlike the
            // travetto commands.
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dico.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 1092;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Aumenta lunghezza";
            dico.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dico.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 1093;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Diminuisci lunghezza";
            dico.Add(ac.title, ac);

            return (dico);
        }




        /// <summary>
        /// Replaces the list for every instance; Posizione, getAppoggio and the converter read it
        /// on each call.
        /// </summary>
        public static void setPosizioni(string[] _list)
        {
            _ListofPosizioni = _list;
        }



        /// <summary>
        /// Looks up a type 439 object named by Sezione, falls back to the current type 578 object,
        /// and casts either result to csiSezioneSolaioLC.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC cre = (csiSezioneSolaioLC)this.component.getObject(439, "Nome", this.Sezione);
            if (!Equals(cre, null)) return (cre);
            return ((csiSezioneSolaioLC)this.component.getCurrentObject2(578));
        }

        /// <summary>
        /// Returns the number after the eight-character "Appoggio" prefix, so "Appoggio3" gives 3.
        /// Positions outside the list or without the prefix give 0. The suffix must be numeric,
        /// because Convert.ToInt16 throws on anything else, an empty suffix included.
        /// </summary>
        public int getAppoggio()
        {
            if (!ExtStrings.existsString(this.Posizione, _ListofPosizioni)) return (0);
            if (this.Posizione.StartsWith("Appoggio"))
            {
                return (Convert.ToInt16(this.Posizione.Substring(8)));
            }
            return (0);
        }

        /// <summary>
        /// The data row is created before setDefault so the defaults have a row to write into, and
        /// the caller's values then overwrite them before the object is registered.
        /// </summary>
        public static csiFasciaSezioneSolaioLC add(csiComponent component, string Sezione, string Posizione, double L, double b)
        {
            csiFasciaSezioneSolaioLC fascia = new csiFasciaSezioneSolaioLC(component);
            fascia.createDataRow();
            fascia.setDefault();
            fascia.Sezione = Sezione;
            fascia.Posizione = Posizione;
            fascia.L = L;
            fascia.b = b;
            component.addNewObject(fascia);
            return (fascia);
        }



        /// <summary>
        /// Gives the property grid a closed drop-down; only Posizione gets a value list, and other
        /// properties get null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return (true);
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return (true);
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                {
                    return (new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofPosizioni));
                }
                return (null);
            }
        }




        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        [System.ComponentModel.TypeConverter(typeof(csiFasciaSezioneSolaioLC.objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return (this.getVarS("Sezione")); } set { this.setVar("Sezione", value); } }

        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(csiFasciaSezioneSolaioLC.objStringConverter))]
        public string Posizione
        {
            get
            {
                // With a non-empty list, the first entry is passed to getCheckString as the
                // fallback.
                if (!Equals(csiFasciaSezioneSolaioLC._ListofPosizioni, null) && csiFasciaSezioneSolaioLC._ListofPosizioni.Length > 0)
                    return (this.getCheckString("Posizione", csiFasciaSezioneSolaioLC._ListofPosizioni[0]));
                return (getVarS("Posizione"));
            }
            set { this.setVar("Posizione", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Lunghezza della fascia (negativa se a sinistra)")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double L { get { return (this.getVarD("L")); } set { this.setVar("L", value); } }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Larghezza del travetto allargato")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double b { get { return (this.getVarD("b")); } set { this.setVar("b", value); } }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
            {
                return (true);
            }
            // base.ExecuteAction runs first and takes precedence; otherwise the action number is
            // turned back into a command title and matched by substring.
            string smg = this.component.getCommandKey(this.getCommands(), action);
            if (smg.Contains("Aumenta travetto"))
            {
                this.b = this.b + 2;
                // Only the width increase calls sendUpdateCmd with this object's Link; the other
                // three branches change the value and redraw.
                csiObjectLink.sendUpdateCmd(this, this.component, this.Link);
                // Redraw happens only when the sender's runtime type is named edsCADView; other
                // senders still get true.
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return (true);
            }
            else if (smg.Contains("Diminuisci travetto"))
            {
                this.b = this.b - 2;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return (true);
            }
            else if (smg.Contains("Aumenta lunghezza"))
            {
                // Lengthening keeps the sign: 100 becomes 110 and -100 becomes -110, so the step
                // always moves away from zero, and L=0 counts as positive.
                if (this.L >= 0)
                    this.L = this.L + 10;
                else
                    this.L = this.L - 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return (true);
            }
            else if (smg.Contains("Diminuisci lunghezza"))
            {
                // Shortening moves toward zero: 100 becomes 90 and -100 becomes -90, while L=0
                // becomes -10.
                if (this.L >= 0)
                    this.L = this.L - 10;
                else
                    this.L = this.L + 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return (true);
            }
            return (false);
        }

        public override void draw(csiDrawMode mode)
        {
            // A layer named after objectName is added and made current, and the previous layer
            // name is kept in cl and restored at the end.
            this.component.getDrawObject(mode.view);

            mode.view.addLayer(this.objectName(), csiColor.byLayer, 0, true);
            string cl = mode.view.changeLayer(this.objectName());

            // Modes 0 and 1 draw nothing; only mode 2 with bShowChildreen set draws the strip.
            if (mode.drawmode == 0)
                ;
            else if (mode.drawmode == 1)
                ;
            else if (mode.drawmode == 2)
            {
                if (mode.bShowChildreen)
                {
                    IEdsCADView cad = mode.cadView();
                    // The start point is the section's global coordinate for this strip at local
                    // origin; a null result returns at once.
                    point3D coord = this.getSezione().getGlobalCoords(mode, this, new point3D(0, 0, 0));
                    if (Equals(coord, null)) return;
                    // Pen width is b-12, so b=16 draws at width 4. The line runs from x to x+L,
                    // leftwards for a negative L, and colour and pen width are reset afterwards.
                    cad.setPenWidth(this.b - 12.0);
                    cad.setColor(csiColor.acqua);
                    cad.setTooltip(this.getTooltip(mode));
                    cad.setLink(this.csiType(), this.ID);
                    cad.addLine(coord.x, coord.y, coord.x + this.L, coord.y);
                    cad.setColor(csiColor.byLayer);
                    cad.setPenWidth(0.0);
                }
            }
            mode.view.changeLayer(cl);
            return;
        }
    }
}
