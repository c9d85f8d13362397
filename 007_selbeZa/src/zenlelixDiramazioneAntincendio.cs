/*
 * Models a fire-fighting branch pipe (type 564) drawn on interior floor views and connected by
 * link name from an Origine to a Recapito. checkOrigini and checkRecapiti build the pick lists of
 * valid link names, and getNearestElemento snaps a drawn end to the closest candidate within a
 * tolerance. getImpiantoProperty computes head loss from calcJ and the segment length, and
 * getVerifica checks flow against a velocity limit. Qo, HIni, HEnd and La are kept in named object
 * variables, and DH is derived from the two heads and stored back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using EpanetClassLibrary;
using libf;

namespace selbeZa
{
    public class csiDiramazioneAntincendio : csiFlowSegment
    {
        /// <summary>
        /// Builds the object without calling init, so csiEdificio.checkPiani is not run here; the
        /// indexed constructors run init unless bInit is false.
        /// </summary>
        public csiDiramazioneAntincendio(csiComponent component)
            : base(component)
        {
        }
        public csiDiramazioneAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDiramazioneAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #region init
        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);
        }
        #endregion

        #region virtual Set
        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion
        #region Gestori
        public override string objectName()
        { return @"DiramazioneAntincendio"; }
        public override string objectListName()
        { return @"Diramazioni antincendio"; }
        public override int csiType()
        { return 564; }
        public override int csiParent()
        { return 400; }
        public override string getTooltip(csiDrawMode mode)
        {
            string rr =
                "Diramazione " + Nome + "\r\n" +
                Tipologia + "\r\n" +
                Origine + "-->" + Recapito +
                "\r\nL=" + getLunghezza(mode.drawmode).ToString(@"0.##") + " m";

            // Qo is stored in l/s, so it is multiplied by 60 for l/min, e.g. Qo = 1.5 shows "Q=90
            // l/min".
            rr += "\r\nQ=" + ((Qo * 60).ToString(@"0.##")) +
                " l/min V=" + V.ToString(@"0.##") + " m/s";

            double jr = Math.Round(DH / getLunghezza(mode.drawmode), 0);
            rr += "\r\nDH=" + DH.ToString(@"0.##") + " mca";
            return rr;
        }
        #endregion
        #region Copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneAntincendio csiObjfrom = (csiDiramazioneAntincendio)csiObj;
        }
        #endregion
        #region virtual res
        public override bool isEnabledInView(csiObject view)
        {
            // The && short-circuits, so the view is cast to csiPiano only when its type is 400;
            // any other view disables the branch.
            return ((view.csiType() == 400) && ((csiPiano)view).bInterno);
        }
        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>(base.getHideProperties());
            ls.AddRange(new string[] { "Tipo", "Verifica", "DN"});
            return ls.ToArray();
        }
        #region Origini/Recapiti
        public override List<int> getTipiOrigine()
        {
            // These origin types match the lists checkOrigini builds, though type 143 only appears
            // there for branches on a floor at level 0; recipients are limited to types 570 and
            // 568.
            return new List<int>() { 567, 570, 143, 568 };
        }
        public override List<int> getTipiRecapito()
        {
            return new List<int>() { 570, 568 };
        }
        #endregion
        #region ElementiInterni
        public override List<int> getTipoElementiInterni()
        {
            return new List<int> { };
        }
        #endregion

        #endregion
        #region ActionCommand
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if ((ac.cmd == (int)csiActionCommand.commandTipe.cmdReportGrid) && (ac.mode == (int)csiActionCommand.reportGridMode.onCreate))
            {
                // The grid columns are set only while the report grid is being created; other
                // commands pass through unchanged.
                ac.columns = "Nome;Tipologia;Lunghezza;Qo;HIni;HEnd;DH";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null, so an empty dictionary is substituted and callers can
            // always enumerate the result.
            Dictionary<string, csiActionCommand> cc = base.getCommands();
            if (Equals(cc, null))
                cc = new Dictionary<string, csiActionCommand>();
            return cc;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = this.component.getCommandKey(this.getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region virtual Disegno
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // A new branch always gets this drawing style, but the default Tipologia is
                // applied only when none was set, so a preset value is kept.
                req.ac.csiObj.setVar("Stile", "DiramazioneAntincendio");
                if (req.ac.csiObj.getVarS("Tipologia").Equals(""))
                    req.ac.csiObj.setVar("Tipologia", "DA-AZ25");
            }
        }
        #endregion

        #region virtual FindLink

        /// <summary>
        /// Scans type 570 fittings and type 568 hydrants on this branch's Piano, plus all risers
        /// with no floor filter, and keeps the closest. Because of the strict &lt; test, the first
        /// candidate wins a tie. The link is returned only if the best distance is within prec,
        /// e.g. a fitting at 0.3 and a riser at 0.2 with prec 0.5 give the riser's link, and prec
        /// 0.1 gives null.
        /// </summary>
        public override string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            double d;
            // The large starting value ensures the first candidate scanned always replaces it.
            double dmin = 1e9;
            string link = null;

            for (int a = 1; a <= this.component.getDataCount(570); a++)
            {
                csiFlowFitting pt = (csiFlowFitting)this.component.getObject(570, a, false);
                if (!(pt.Piano.Equals(this.Piano)))
                    continue;
                d = geometry.calcDist(x, y, pt.getX(drawmode), pt.getY(drawmode));

                if (d < dmin)
                {
                    dmin = d;
                    link = pt.getLinkName();
                }
            }

            for (int a = 1; a <= this.component.getDataCount(567); a++)
            {
                csiColonnaMontanteAntincendio pt = (csiColonnaMontanteAntincendio)this.component.getObject(567, a, false);
                d = geometry.calcDist(x, y, pt.getX(drawmode), pt.getY(drawmode));

                if (d < dmin)
                {
                    dmin = d;
                    link = pt.getLinkName();
               }
            }

            for (int a = 1; a <= this.component.getDataCount(568); a++)
            {
                csiIdranteAntincendioInterno pt = (csiIdranteAntincendioInterno)this.component.getObject(568, a, false);
                if (!(pt.Piano.Equals(this.Piano)))
                    continue;

                d = geometry.calcDist(x, y, pt.X, pt.Y);

                if (d < dmin)
                {
                    dmin = d;
                    link = pt.getLinkName();
                }

            }



            return (dmin <= prec) ? link : null;
        }
        #endregion

        /// <summary>
        /// The list always starts with the "(non assegnato)" placeholder, followed by link names of
        /// types 567, 570 and 568. Type 143 objects are added only when the branch's floor resolves
        /// and its quota_pc is exactly 0; with no floor they are left out.
        /// </summary>
        public override void checkOrigini()
        {
            csiObject[] oo = null;

            List<string> ls = new List<string>();

            ls.Add("(non assegnato)");

            oo = this.component.getObjects(567, false);
            if (!Equals(oo, null))
                foreach (csiObject o in oo)
                    ls.Add(((csiElement)o).getLinkName());

            oo = this.component.getObjects(570, false);
            if (!Equals(oo, null))
                foreach (csiObject o in oo)
                    ls.Add(((csiElement)o).getLinkName());

            oo = this.component.getObjects(568, false);
            if (!Equals(oo, null))
                foreach (csiObject o in oo)
                    ls.Add(((csiElement)o).getLinkName());


            csiPiano ppartenza = (csiPiano)getObjPiano();
            if (!Equals(ppartenza, null) && ppartenza.quota_pc == 0)
            {
                oo = this.component.getObjects(143, false);
                if (!Equals(oo, null))
                    foreach (csiObject o in oo)
                        ls.Add(((csiElement)o).getLinkName());
            }


            _ListofOrigini = ls.ToArray();
        }

        /// <summary>
        /// Recipients are the placeholder followed by link names of types 570 and 568, matching
        /// getTipiRecapito.
        /// </summary>
        public override void checkRecapiti()
        {
            csiObject[] oo = null;

            List<string> ls = new List<string>();

            ls.Add("(non assegnato)");

            oo = this.component.getObjects(570);
            if (!Equals(oo, null))
                foreach (csiObject o in oo)
                    ls.Add(((csiElement)o).getLinkName());

            oo = this.component.getObjects(568);
            if (!Equals(oo, null))
                foreach (csiObject o in oo)
                    ls.Add(((csiElement)o).getLinkName());

            _ListofRecapiti = ls.ToArray();
        }
        #region Impianto
        /// <summary>
        /// Only the name "DH" is computed: J from calcJ, with the diameter, Kcw and Qo each divided
        /// by 1000, times getLunghezza(0). Every other name returns 0, and dir and end are not
        /// read.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result = 0;
            if(Name.Equals("DH"))
            {
                double Kcw = getTipologia().getParameter(@"Kcw");
                // A zero Kcw parameter falls back to 1 so calcJ never receives zero for it.
                if (Kcw == 0) Kcw = 1;
                return libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Qo / 1000) * getLunghezza(0);
            }

            return result;
        }
        public override csiObject getImpianto()
        {
            // Returns the first object of type 820 in the component.
            return this.component.getObject(820, 1);
        }



        #endregion
        #region Nuove funzioni
        /// <summary>
        /// Design flow in litres per second; getVerifica fails when it is zero and the tooltip
        /// shows it in l/min.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata di progetto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica iniziale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("D) Calcolo")]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica finale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("D) Calcolo")]
        public double HEnd
        {
            get { return getVarD("HEnd"); }
            set { setVar("HEnd", value); }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Perdita di carico totale nel tratto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("D) Calcolo")]
        public double DH 
        {
            // The getter computes |HEnd − HIni|, stores it in "DH" through setVarD and returns
            // what that call returns; e.g. HIni = 30 and HEnd = 27.5 give 2.5 whichever end is
            // higher.
            get { return setVarD("DH",Math.Abs(HEnd - HIni)); }
        }

        #region parametri accessori di linea
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza aggiuntiva")]
        [Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea")]

        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("D) Calcolo")]
        public double La
        {
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }
        #endregion
        #endregion


        #region Attributi Calcolati
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica rr = new csiVerificaIdraulica();
            // The limit is read from the expression ImpiantoIdrico.VmaxDir; a value of zero or
            // less turns the velocity test off. Zero flow fails before velocity is checked, and
            // the status is also written to "Verifica".
            double vmax = csiParser.resolveD(component, @"ImpiantoIdrico.VmaxDir");

            if (Qo == 0)
            {
                rr.bResult = false;
                rr.status = "Portata nulla";
            }
            else
            {
                if ((vmax > 0) && (V > vmax))
                {
                    rr.bResult = false;
                    rr.status = "Velocità fuori limite";
                }
                else
                {
                    rr.bResult = true;
                    rr.status = "Verifica soddisfatta";
                }
            }
            setVar("Verifica", rr.status);
            return rr;
        }

        #endregion
    }
}
