/*
 * Two hydraulic check objects for uniform flow with a free surface, each tied to one section
 * shape: a compound section made of a main channel (savanella) and a berm (banchina), and a
 * circular pipe. Each class supplies its defaults, type code, icon and list-view columns. Its
 * createSez builds the matching section object into sez from the values stored by name through
 * getVarD/setVar. The circular class can also take its diameter and roughness from a catalogue
 * tipologia. When its diameter changes, it resets the water depth to the full section height and
 * recomputes as if the depth had been edited. Both classes check each roughness setter through
 * DefNet.checkScabrezza; a rejected value is shown as a message and not stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using csiUtil;
using csiUtil.controls;
using csiIconsRes;

namespace selbeZa
{
    /// <summary>
    /// Compound channel section: a main channel of base Bs, height Hs and side slope ScarpaS, with
    /// berms of width Lb and side slope ScarpaB, up to total height H, each part with its own
    /// roughness (Ks, Kb).
    /// </summary>
    public class csiVerIdrUniformePeloLiberoBanc : csiVerIdrUniformePeloLibero
    {

        public csiVerIdrUniformePeloLiberoBanc(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index) : base(component, index) { }

        public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index,bool bInit) : base (component,index) {
        }

        /// <summary>
        /// Runs the inherited defaults first, then sets a 0.5 water depth and side slopes of 1. A
        /// side slope is the tangent of the bank angle to the vertical, so 1 gives 45° banks.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            h = 0.5;
            ScarpaS = 1;
            ScarpaB = 1;
        }

        public override string objectName() { return "VerIdrUniformePeloLiberoBanc"; }

        public override int csiType() { return 3264; }

        public override int getIcon(int mode) { return (int)icons.verUniformePeloLiberoBanc; }

        /// <summary>
        /// Returns a new list holding only Htot, so Htot is hidden in the grid; this class adds
        /// nothing from any base list.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            list.AddRange(new string[] { "Htot" });
            return list.ToArray();
        }

        /// <summary>
        /// Sets the list-view columns only for command 1: modes 0 and 1 show geometry, roughness,
        /// slope and Qmax, and mode 2 adds the "Q,h" column. Any other command or mode passes
        /// through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if(ac.cmd==1)
            {
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax;Q,h";
            }
            return ac;
        }

        public override void createSez()
        {
            // The section constructor receives H before Lb, the reverse of the property order, and
            // the formula name is first turned into a formula type by DefNet.getTipoFormula.
            sez = new sezBanc(Nome, Bs, Hs, ScarpaS, H, Lb, ScarpaB, DefNet.getTipoFormula(Formula), Ks, Kb);
        }

        /// <summary>
        /// Geometry values are kept in the object's variable store under the property name. SdM
        /// pairs metres with yards for unit display.
        /// </summary>
        [SdM(uSdM.m, uSdM.yd), DisplayName("Base savanella"), Description("Base savanella")]
        [Category(catSezione)]
        public double Bs
        {
            get { return getVarD("Bs"); }
            set { setVar("Bs", value); }
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Altezza savanella"), Description("Altezza savanella")]
        [Category(catSezione)]
        public double Hs
        {
            get { return getVarD("Hs"); }
            set { setVar("Hs", value); }
        }

        [DisplayName("Scarpa savanella"), Description("Tangente dell'angolo della sponda savanella con la verticale [m/m]")]
        [Category(catSezione)]
        public double ScarpaS
        {
            get { return getVarD("ScarpaS"); }
            set { setVar("ScarpaS", value); }
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Larghezza Banchina"), Description("Larghezza banchina")]
        [Category(catSezione)]
        public double Lb
        {
            get { return getVarD("Lb"); }
            set { setVar("Lb", value); }
        }

        [DisplayName("Scarpa banchina"), Description("Tangente dell'angolo della sponda banchina con la verticale [m/m]")]
        [Category(catSezione)]
        public double ScarpaB
        {
            get { return getVarD("ScarpaB"); }
            set { setVar("ScarpaB", value); }
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Altezza totale"), Description("Altezza totale")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [DisplayName("Scabrezza savanella"), Description("Coefficiente di scabrezza")]
        [Category(catTratto)]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set {
                // A non-empty message from DefNet.checkScabrezza rejects the value for the current
                // Formula: the message is shown and Ks keeps its old value.
                string errmsg = DefNet.checkScabrezza(Formula,value);
                if (!errmsg.Equals(""))
                    csiActionCommand.ShowMessage(component, this, errmsg);
                else
                    setVar("Ks", value); }
        }

        [DisplayName("Scabrezza banchina"), Description("Coefficiente di scabrezza")]
        [Category(catTratto)]
        public double Kb
        {
            get { return getVarD("Kb"); }
            set {
                // Same validation as Ks, applied to the berm roughness.
                string errmsg = DefNet.checkScabrezza(Formula, value);
                if (!errmsg.Equals(""))
                    csiActionCommand.ShowMessage(component, this, errmsg);
                else
                    setVar("Kb", value); }
        }

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }

    }

    //--------------------------------------------------------------------------------------------------------
    public class csiVerIdrUniformePeloLiberoCirc : csiVerIdrUniformePeloLibero
    {

        /// <summary>
        /// Circular pipe section defined by diameter D and roughness K. The (component, index)
        /// constructor always calls init, the single-argument one never does, and the
        /// three-argument one calls it only when bInit is true.
        /// </summary>
        public csiVerIdrUniformePeloLiberoCirc(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index) : base(component, index) { init(); }

        public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index,bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// After the inherited defaults, copies the values of the component's object of this type
        /// and takes the next free name. It then fills any field still zero: slope 1, D 0.6, K 70,
        /// and h at 80% of D (for example 0.8 × 0.6 = 0.48).
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if(Pendenza==0)
                Pendenza = 1;
            if (D == 0)
                setVar("D", 0.6);
            if (K == 0)
                setVar("K", 70);
            if (h == 0)
            {
                setVar("h", 0.8 * D);
            }
        }

        /// <summary>
        /// Fills D, K and h only where they are zero. h falls back to 0.1 when D is not positive,
        /// so the depth never stays zero after init.
        /// </summary>
        public override void init()
        {
            base.init();
            if(D==0)
                setVar("D", 0.6);
            if (K == 0)
                setVar("K", 70);
            if (h == 0)
            {
                if (D > 0)
                    setVar("h", 0.8 * D);
                else
                    setVar("h", 0.1);
            }
        }

        public override string objectName() { return "VerIdrUniformePeloLiberoCirc"; }

        public override int csiType() { return 3259; }

        public override int getIcon(int mode) { return (int)icons.verUniformePeloLiberoCirc; }

        /// <summary>
        /// The cast throws InvalidCastException if the source is not a circular section. K and D
        /// are copied only when non-zero, so an empty source keeps this object's own values.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiVerIdrUniformePeloLiberoCirc obj = (csiVerIdrUniformePeloLiberoCirc)csiObj;
            if(obj.K!=0)
                K = obj.K;
            if (obj.D != 0)
                D = obj.D;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0 || ac.mode == 1)
                    ac.columns = "Nome;Diametro;K;Pendenza;Qmax";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Diametro;K;Pendenza;Qmax;Q,h";
            }
            return ac;
        }

        public override void createSez()
        {
            sez = new sezCirc(Nome, D, DefNet.getTipoFormula(Formula), K);
        }

        /// <summary>
        /// Accepts a tipologia only if it exists, has a 2D shape with a positive inner diameter in
        /// metres, and has a positive Kgs parameter. Any other case shows "Tipologia non corretta"
        /// and returns false, so the Tipologia setter will not store it.
        /// </summary>
        public override bool checkChangeTipologia(string NewTipologia)
        {
            csiTipologia tipologia = component.getTipologia(NewTipologia, true);
            if (tipologia != null)
                if (tipologia.Forma2D != null)
                    if (tipologia.Forma2D.getDiametroInterno(uSdM_L.m) > 0)
                        if (tipologia.Forma2D.getDiametroInterno(uSdM_L.m) > 0 && tipologia.getParameter("Kgs") > 0)
                        {
                            return true;
                        }
            csiActionCommand.ShowMessage(component, this, "Tipologia non corretta");
            return false;
        }

        public override void onChangeTipologia()
        {
            csiTipologia p = component.getTipologia(Tipologia, true);
            // The diameter is rounded to 4 decimals, and K is written through setVar, which skips
            // the roughness check in the K setter. The depth and flow are then cleared because the
            // old results no longer match the new pipe.
            setVar("D", Math.Round(p.Forma2D.getDiametroInterno(uSdM_L.m),4));
            setVar("K", p.getParameter("Kgs"));
            h = 0;
            Q = 0;
        }

        public override void onChangeScabrezza()
        {
            // Resets K to the default roughness for the newly chosen formula.
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }

        public override bool recalc(string name)
        {
            // A diameter change rebuilds the section and sets h to its full height, then
            // recomputes through the depth branch, so Q becomes the flow of the full pipe.
            if (name.Equals("D"))
            {
                createSez();
                h =  sez.getHTot();
                return base.recalc("h");
            }
            else
                return base.recalc(name);
        }

        [SdM(uSdM.m, uSdM.yd), DisplayName("Diametro"), Description("Diametro")]
        [Category(catSezione)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Scabrezza"), Description("Coefficiente di scabrezza")]
        [Category(catTratto)]
        public double K
        {
            get { return getVarD("K"); }
            set {
                // Validated like the compound section's roughness: a rejected value is shown as a
                // message and not stored.
                string errmsg = DefNet.checkScabrezza(Formula, value);
                if (!errmsg.Equals(""))
                    csiActionCommand.ShowMessage(component, this, errmsg);
                else
                    setVar("K", value); }
        }

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }

    }
}
