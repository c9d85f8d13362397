/*
 * Models a fire-protection branch pipe, a flow segment of type 564 drawn on floors (parent type
 * 400), running from an origin to a recipient named by link name. checkOrigini and checkRecapiti
 * rebuild the choice lists from risers (567), nodes (570) and hydrants (568), adding type 143
 * objects on the floor at quota_pc 0. getNearestElemento snaps a point to the closest of those
 * candidates. getImpiantoProperty derives the head loss "DH" from diameter, the tipologia's Kcw,
 * Qo and length, and getVerifica checks Qo and velocity against "ImpiantoIdrico.VmaxDir".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class zenlelixDiramazioneAntincendio : zenlelixFlowSegment
    {
        
        public override void init()
        {
            base.init();
            zenlelixEdificio.checkPiani(component);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "DiramazioneAntincendio";
        }

        public override string objectListName()
        {
            return "Diramazioni antincendio";
        }

        public override int zenlelixType()
        {
            return 564;
        }
        public override int zenlelixParent()
        {
            return 400;
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Flow is stored in l/s and shown in l/min (Qo × 60). Length comes from getLunghezza
            // for the current draw mode, and DH is read through its property, which also stores
            // it.
            string sTip = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito + "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            sTip += "\r\nQ=" + (Qo * 60).ToString("0.##") + " l/min V=" + V.ToString("0.##") + " m/s";

            double val = Math.Round(DH / getLunghezza(mode.drawmode), 0);
            sTip += "\r\nDH=" + DH.ToString("0.##") + " mca";


            return sTip;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {

            base.copyFrom(zenlelixObj);
            zenlelixDiramazioneAntincendio obj = (zenlelixDiramazioneAntincendio)zenlelixObj;

        }
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        // visibilità
        //-------------------------------------------------------------------------------------------
        public override bool isEnabledInView(zenlelixObject view)
        {
            // Branches show only in floor views (type 400) whose bInterno flag is set; every other
            // view hides them.
            if (view.zenlelixType() == 400) return ((zenlelixPiano)view).bInterno;
            return false;
        }
        //-------------------------------------------------------------------------------------------
        public override string[] getHideProperties()
        {
            List<string> hideProps = new List<string>(base.getHideProperties());

            hideProps.AddRange(new String[] { "Tipo", "Verifica", "DN" });

            return hideProps.ToArray();
        }
        //-------------------------------------------------------------------------------------------
        #region Origine/Recapiti
        public override List<int> getTipiOrigine()
        {
            // Risers, nodes, type 143 objects and hydrants may start a branch, while
            // getTipiRecapito lets only nodes and hydrants end one.
            List<int> Tipi = new List<int>();
            Tipi.Add(567);
            Tipi.Add(570);
            Tipi.Add(143);
            Tipi.Add(568);
                    
            return Tipi;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> Tipi = new List<int>();

            Tipi.Add(570);
            Tipi.Add(568);
            return Tipi;
        }

        #endregion

        public override List<int> getTipoElementiInterni()
        {
            // An empty list: a branch declares no internal element types.
            List<int> Tipi = new List<int>();
            return Tipi;
        }
        //-------------------------------------------------------------------------------------------
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 is answered, by naming the cache columns including HEnd and
            // DH; other commands pass through unchanged.
            switch (ac.cmd)
            {
                case 1: // list fields
                    switch (ac.mode)
                    {
                        case 0:  // Riempi cache
                            ac.columns = "Nome;Tipologia;Lunghezza;Qo;HIni;HEnd;DH";
                            break;
                    }
                    break;
            }
            return ac;
        }
        public override Dictionary<String, zenlelixActionCommand> getCommands()
        {
            Dictionary<String, zenlelixActionCommand> cmdList = base.getCommands();
            // Guarantees callers a non-null dictionary even when the base supplies none.
            if (cmdList == null) cmdList = new Dictionary<string, zenlelixActionCommand>();
            return cmdList;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sKey = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)
            {
                // The style is always forced to DiramazioneAntincendio. The tipologia "DA-AZ25" is
                // applied only when none is set, so an existing choice survives.
                req.ac.zenlelixObj.setVar("Stile", "DiramazioneAntincendio");
                if (req.ac.zenlelixObj.getVarS("Tipologia").Equals("")) req.ac.zenlelixObj.setVar("Tipologia", "DA-AZ25");
            }
        }

        public override string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            // Keeps the smallest distance found across three scans, starting at 1e9 so any
            // candidate wins the first comparison. Because the test is strict, a tie keeps the
            // earlier candidate.
            double dist;
            double lato = 1e9;
            string name=null;
            for (int k = 1; k <= component.getDataCount(570); k++)
            {

                zenlelixFlowFitting pipe = (zenlelixFlowFitting)component.getObject(570, k, false);
                // Nodes of type 570 count only when they are on this branch's Piano.
                if (pipe.Piano.Equals(this.Piano))
                {
                    dist = geometry.calcDist(x, y, pipe.getX(drawmode), pipe.getY(drawmode));
                    if (dist < lato)
                    {
                        lato = dist;
                        name = pipe.getLinkName();
                    }
                }
            }

            for (int k = 1; k <= component.getDataCount(567);k++)
            {

                // Risers are measured without a Piano filter, so one on any floor can be chosen.
                zenlelixColonnaMontanteAntincendio pipe = (zenlelixColonnaMontanteAntincendio)component.getObject(567, k, false);
                dist = geometry.calcDist(x, y, pipe.getX(drawmode), pipe.getY(drawmode));
                if (dist < lato)
                {
                    lato = dist;
                    name = pipe.getLinkName();
                }
            }

            // idrante
            for (int k = 1; k <= component.getDataCount(568); k++)
            {
                zenlelixIdranteAntincendioInterno pipe = (zenlelixIdranteAntincendioInterno)component.getObject(568, k, false);

                // Hydrants are filtered by Piano and measured from their X and Y rather than from
                // getX and getY for the draw mode.
                if(pipe.Piano.Equals(this.Piano))
                {
                dist = geometry.calcDist(x, y, pipe.X, pipe.Y);
                if (dist < lato)
                {
                    lato = dist;
                    name = pipe.getLinkName();
                }
            }  }
            // A name is returned only if the best distance is within prec. With a node 0.3 away, a
            // riser 0.2 away and prec 0.5, the riser's link name wins; with prec 0.1 the result is
            // null.
            if (lato <= prec) return name;
            return null;
        }
        /// <summary>
        ///  Lista dinamica origini
        /// </summary>
        public override void checkOrigini()
        {
            zenlelixObject[] objs = null;
            List<string> lstrecapiti = new List<string>();

            // The list opens with the "(non assegnato)" placeholder, the same string the riser's
            // getCheck rejects as an unassigned origin. The link names of risers, nodes and
            // hydrants follow in that order.
            lstrecapiti.Add("(non assegnato)");

            //  colonne montanti
            objs = component.getObjects(567, false);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs) lstrecapiti.Add(((zenlelixElement)obj).getLinkName());
            }

            objs = component.getObjects(570, false);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs) lstrecapiti.Add(((zenlelixElement)obj).getLinkName());
            }
            //  impianto idrante interno
            objs = component.getObjects(568, false);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs) lstrecapiti.Add(((zenlelixElement)obj).getLinkName());
            }

            zenlelixPiano objPiano = (zenlelixPiano)getObjPiano();

            
            // Type 143 origins are offered only when the branch lies on a floor whose quota_pc is
            // exactly 0; with no floor found they are left out.
            if (objPiano != null && objPiano.quota_pc == 0)
            {
                objs = component.getObjects(143, false);
                if (objs != null)
                {
                    foreach (zenlelixObject obj in objs) lstrecapiti.Add(((zenlelixElement)obj).getLinkName());
                }
            }

            _ListofOrigini = lstrecapiti.ToArray();
        }
        /// <summary>
        ///  Lista dinamica recapiti
        /// </summary>
        public override void checkRecapiti()
        {
            zenlelixObject[] objs = null;
            List<string> lstrecapiti = new List<string>();

            // Recipients are the placeholder plus nodes and hydrants, matching the types in
            // getTipiRecapito.
            lstrecapiti.Add("(non assegnato)");

            //  nodi
            objs = component.getObjects(570);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs) lstrecapiti.Add(((zenlelixElement)obj).getLinkName());
            }

            //  impianto idrante interno
            objs = component.getObjects(568);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs) lstrecapiti.Add(((zenlelixElement)obj).getLinkName());
            }

            _ListofRecapiti = lstrecapiti.ToArray();
        }



        public override double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            double val = 0;
            // Only "DH" is computed; any other name yields 0.
            if (Name.Equals("DH"))
            {
                double Kcw = getTipologia().getParameter("Kcw");
                // A zero Kcw falls back to 1.0, and diameter, Kcw and Qo are each divided by 1000
                // before calcJ.
                if (Kcw == 0) Kcw = 1.0;

                double Jrete= libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Qo / 1000);

                // The gradient is multiplied by the length for draw mode 0, whatever mode the
                // caller is drawing in.
                double DH = Jrete * getLunghezza(0);

              return DH;
            }
            return val;
        }

        public override zenlelixObject getImpianto()
        {
            // Returns the first object of type 820.
            return component.getObject(820, 1);
        }

        //-------------------------------------------------------------------------------------------

        public override zenlelixVerifica getVerifica(int mode)
        {
            zenlelixVerificaIdraulica _currentVerifica = new zenlelixVerificaIdraulica();

            // verifica la velocità nelle diramazioni idranti interne
            double v_max = zenlelixParser.resolveD(component, "ImpiantoIdrico.VmaxDir");

            // Follows the riser check but reads its limit from "ImpiantoIdrico.VmaxDir". Zero Qo
            // fails first, then V above a positive v_max fails, and a v_max of zero or less lets
            // any velocity pass.
            if (Qo == 0)
            {
                _currentVerifica.bResult = false;
                _currentVerifica.status = "Portata nulla";

            }
            else
            {
                if ((v_max > 0) && (V > v_max))
                {
                    _currentVerifica.bResult = false;
                    _currentVerifica.status = "Velocità fuori limite";

                }
                else
                {
                    _currentVerifica.bResult = true;
                    _currentVerifica.status = "Verifica soddisfatta";
                }
            }

            // Stores the status text under Verifica, which getHideProperties hides.
            setVar("Verifica", _currentVerifica.status);

            return _currentVerifica;
        }
        //-------------------------------------------------------------------------------------------
        #region Proprietà
        [SdM(uSdM.litri_sec, uSdM.litri_sec),
       Description("Portata di progetto"),
       CategoryAttribute("D) Calcolo"),
       TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            // Design flow in l/s, read by the tooltip and by the DH calculation in
            // getImpiantoProperty.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }
        [SdM(uSdM.mca, uSdM.mca),
       Description("Quota piezometrica iniziale"),
       CategoryAttribute("D) Calcolo"),
       TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }
        [SdM(uSdM.mca, uSdM.mca),
       Description("Quota piezometrica finale"),
       CategoryAttribute("D) Calcolo"),
       TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HEnd
        {
            get { return getVarD("HEnd"); }
            set { setVar("HEnd", value); }
        }
        [SdM(uSdM.mca, uSdM.mca),
       Description("Perdita di carico totale nel tratto"),
       CategoryAttribute("D) Calcolo"),
       TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            // Reading DH recomputes the absolute difference of HEnd and HIni and stores it through
            // setVarD, returning that call's result; HIni = 40 and HEnd = 37.5 give 2.5.
            get { return setVarD("DH", Math.Abs(HEnd - HIni)); }
        }

        [SdM(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza aggiuntiva"),
        Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double La
        {
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }
        #endregion

        #region Costruttori
        /// <summary>
        /// This constructor skips init, while the index overload always runs it and the bInit
        /// overload runs it on request.
        /// </summary>
        public zenlelixDiramazioneAntincendio(zenlelixComponent component)
            : base(component)
        {


        }
        public zenlelixDiramazioneAntincendio(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixDiramazioneAntincendio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();

        }
        #endregion



    }
}
