/*
 * Models a lamination tank, a tank variant that adds discharge and level fields, a custom tooltip
 * and a Verifica command. The command finds or creates the zenlelixLaminazioneInvaso with the same
 * Nome and fills its defaults, the first zenlelixLeggePioggia and the tank geometry. In fgn models
 * it also aggregates Stot, Phi and Tc from the linked collectors before opening that object's
 * editor. calcQscar later asks the same object for the outflow at the current Livello. Volume
 * comes from the surface and the span between minimum and maximum level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixVascaLaminazione : zenlelixVasca
    {
        #region Constructor
        public const string catScarico = "H) Scarico";
        public const string catScaricoR = "H.1) Luce rettangolare";
        public const string catScaricoC = "H.2) Luce circolare";
        public const string catCalcolo = "K) Calcolo";

        public zenlelixVascaLaminazione(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixVascaLaminazione(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixVascaLaminazione(zenlelixComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Stile is set after the base defaults, so it replaces any style they assign.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            setVar("Stile", "VascaLaminazione");
        }
        public override void init()
        {
            base.init();
        }
        #endregion

        #region zenlelixPrj
        public override string objectName() { return "VascaLaminazione"; }
        public override string objectListName() { return "VascaLaminazione"; }
        public override int zenlelixType() { return zenlelixViewCode.VascaLaminazione; }
        public override int getIcon(int mode)
        {
            return zenlelixViewIcon.VascaLaminazioneIcon;
        }
        #endregion

        #region CandD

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
            /// <summary>
            /// Only FormaLuce gets a list, taken from _ListofFormaLuce; because the values are
            /// exclusive, only Rettangolare or Circolare can be chosen. Other properties get null.
            /// </summary>
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofFormaLuce);
                }
                return null;
            }
        }
        public static string[] _ListofFormaLuce = new string[] { "Rettangolare", "Circolare" };
        #endregion

        /// <summary>
        /// Example: Nome V1, Volume 12.345 and Qscar 0 give two lines, Vasca V1 and V= 12.35 mc.
        /// The Qscaricata line appears only when Qscar is above 0.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string s = "Vasca " + Nome;
            s += "\r\nV= " + Volume.ToString("0.##") + " mc";
            if (Qscar > 0)
                s += "\r\nQscaricata= " + Qscar.ToString("0.##") + " l/s";
            return s;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipologia", "Piano" });
            return list.ToArray();
        }
        /// <summary>
        /// Views of type 400 are cast to zenlelixPiano and enable the tank only when bEsterno is
        /// true; every other view type enables it.
        /// </summary>
        public override bool isEnabledInView(zenlelixObject view)
        {
            return view.zenlelixType() != 400 || ((zenlelixPiano)view).bEsterno;
        }
        /// <summary>
        /// Verifica is numbered one past the base commands, for example cmd 4 when the base returns
        /// three; Dictionary.Add throws if the base already has a Verifica key.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> actions = base.getCommands();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = actions.Count + 1;
            ac.ot_type = zenlelixType();
            ac.icon = zenlelixViewIcon.ShowIcon;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bCADView = true;
            ac.title = "Verifica";
            actions.Add(ac.title, ac);
            return actions;
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Sets the list columns only for command 1 when mode is at most 1.
            if (ac.cmd == 1 && ac.mode <= 1)
            {
                ac.columns = "Nome;Superficie;Volume;LivelloMax;Qscar";
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (component.getCommandKey(getCommands(), action))
            {
                case "Verifica":
                    zenlelixLaminazioneInvaso li = (zenlelixLaminazioneInvaso)component.getObject(zenlelixViewCode.LaminazioneInvaso, "Nome", Nome);
                    if (li == null)
                        li = zenlelixLaminazioneInvaso.add(component, Nome);
                    if (li != null)
                    {
                        // Defaults replace zero values only, so figures already set on an existing
                        // object are kept.
                        if (li.Ts == 0) li.Ts = 60;
                        if (li.passo == 0) li.passo = 1;
                        if (li.Tp == 0) li.Tp = 10;
                        zenlelixLeggePioggia cp = (zenlelixLeggePioggia)component.getObject(zenlelixViewCode.LeggePioggia, 1);
                        if (cp != null) li.fill(cp);
                        li.FormaInvaso = Forma;
                        li.LungInvaso = Lunghezza;
                        li.LargInvaso = Larghezza;
                        li.HmaxInvaso = LivelloMax;
                        li.Dinvaso = Diametro;
                        // Collector aggregation and the editor run only for the fgn extension;
                        // otherwise the object is updated but not shown, and true is still
                        // returned.
                        if (getExt().Equals("fgn"))
                        {
                            zenlelixObject[] list = getLinks(zenlelixViewCode.CollettoreScarico, 1, 1);
                            if (list.Length == 0)
                            {
                                zenlelixActionCommand.ShowMessage(component, this, "La vasca non è collegata a nessun collettore");
                            }
                            else
                            {
                                // Stot sums each collector's SumAc times 10000, and Phi sums SumAc
                                // times Phi and is then divided by Stot when Stot is nonzero. Tc
                                // starts from the first link's Tc var and takes any smaller tc.
                                // Every link must be a zenlelixCollettoreScarico or the cast
                                // throws.
                                li.Stot = 0;
                                li.Phi = 0;
                                li.Tc = list[0].getVarD("Tc");
                                foreach (zenlelixCollettoreScarico col in list)
                                {
                                    li.Stot += col.SumAc * 10000;
                                    li.Phi += col.SumAc * col.Phi;
                                    if (col.tc < li.Tc) li.Tc = col.tc;
                                }
                                if (li.Stot != 0) li.Phi /= li.Stot;
                                zenlelixActionCommand.ShowDataEdit(component, this, zenlelixViewCode.LaminazioneInvaso, li.ID);
                            }
                        }
                    }
                    return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Always creates a new tank rather than looking one up by name; an empty Nome keeps
        /// whatever name setDefault assigned.
        /// </summary>
        public static zenlelixVascaLaminazione add(zenlelixComponent component, string Nome, double x, double y, double z)
        {
            zenlelixVascaLaminazione st = new zenlelixVascaLaminazione(component, 0);
            st.createDataRow();
            st.setDefault();
            if (!Nome.Equals("")) st.Nome = Nome;
            st.X = x;
            st.Y = y;
            st.Z = z;
            component.addNewObject(st);
            return st;
        }

        /// <summary>
        /// Example: surface 50 with LivelloMax 3 and LivelloMin 1 gives 100; a maximum below the
        /// minimum gives a negative volume.
        /// </summary>
        public override double getVolume()
        {
            return getSuperficie() * (LivelloMax - LivelloMin);
        }
        /// <summary>
        /// Returns 0 unless the model extension is fgn and a zenlelixLaminazioneInvaso with this
        /// Nome exists; otherwise it scales calcQu at the current Livello by 1000.
        /// </summary>
        public double calcQscar() //L/S
        {
            double q = 0;
            if (getExt() == "fgn")
            {
                zenlelixLaminazioneInvaso li = (zenlelixLaminazioneInvaso)component.getObject(zenlelixViewCode.LaminazioneInvaso, "Nome", Nome);
                if (li != null)
                {
                    q = li.calcQu(Livello) * 1000; //mc/s in l/s
                }
            }
            return q;
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Livello della vasca"), Category("G) Geometria")]
        public double Livello
        {
            get { return getVarD("Livello"); }
            set { setVar("Livello", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Livello minimo"), Description("Livello minimo della vasca"), Category("G) Geometria")]
        public double LivelloMin
        {
            get { return getVarD("LivelloMin"); }
            set { setVar("LivelloMin", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Livello massimo"), Description("Livello massimo della vasca"), Category("G) Geometria")]
        public double LivelloMax
        {
            get { return getVarD("LivelloMax"); }
            set { setVar("LivelloMax", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata scaricata"), Description("Portata scaricata"), Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qscar
        {
            get { return getVarD("Qscar"); }
            set { setVar("Qscar", value); }
        }
    }
}
