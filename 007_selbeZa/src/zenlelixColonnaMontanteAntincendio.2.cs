/*
 * Models a fire-protection riser as a vertical flow segment of type 567 that runs from Z up to
 * Zend, with its origin looked up among type 143 objects cast to zenlelixPozzettoAcquedotto. init
 * fills the origin list and, while Zend still equals Z, raises Zend to the highest floor
 * elevation. Branches of type 564 whose Origine is this riser's link name are reshaped by
 * updateDiramazioni. calcQi sums the Qo of attached branches, and calcQpPiano subtracts the
 * resulting head losses from HIni floor by floor. Zend, Qo, HIni and the Verifica status are held
 * in the object's variable store through getVarD and setVar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class zenlelixColonnaMontanteAntincendio : zenlelixFlowSegment
    {
        public override void init()
        {
            base.init();
            
            // The loop starts at i = 2, so entry 0 keeps the value fillStringList gave it and
            // every later name gets the "PozzettoAcquedotto." prefix, turning {e0, "P1"} into {e0,
            // "PozzettoAcquedotto.P1"}.
            _ListofOrigini = component.fillStringList(_ListofOrigini, 143, "Nome", true);
            if (_ListofOrigini != null)
                for (int i = 2; i <= _ListofOrigini.Length; i++) 
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];

            // Zend equal to Z is treated as not yet set. Only then is it replaced by the maximum
            // of component.getQuotePiani(), and it stays unchanged when no floor elevations are
            // returned.
            if (Zend == Z)
            {
                double[] quote_piani = component.getQuotePiani();
                if (quote_piani != null)
                {
                    // Zend indica la quota finale della colonna montante per la quale viene effettuato il calcolo della pressione di testa in base
                    // alle portate derivanti dalle diramazioni con quote inferiori
                    // bydefault corrisponde alla quota del piano piu' alto
                    Zend = ExtMath.Max(quote_piani);
                }
 
            }


        }

        public override void setDefault()
        {
            base.setDefault();
            // Asks the component for the next name for this type (567), passing an empty string as
            // the second argument.
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteAntincendio";
        }
        public override string objectListName()
        {
            return "ColonneMontantiAntincendio";
        }
        public override int zenlelixType()
        {
            return 567;
        }
        public override int getIcon(int mode)
        {
            return 1024;
        }


        public override string getLinkName()
        {
            // Branches refer to the riser by this "Montante." + Nome string in their Origine, and
            // updateDiramazioni and calcQi compare against it.
            return "Montante."+Nome;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string sTip = "Montante " + Nome;
            sTip += "\r\n" + Tipologia;
            sTip += "\r\nOrigine: " + Origine;
            sTip += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // Qo is held in litres per second, so it is multiplied by 60 for the l/min line: Qo =
            // 2.5 shows as "Q=150 l/min".
            sTip += "\r\nQ=" + (Qo * 60).ToString("0.##") + " l/min";
            return sTip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // il nome non va copiato !!!
            base.copyFrom(zenlelixObj);
        }
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        // check
        //-------------------------------------------------------------------------------------------
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Verify mode checks only the origin and returns before the name rules run. Both the
            // "(non assegnato)" placeholder and an Origine that getOrigine cannot resolve fail.
            if (mode == checkMode.verify)
            {
                if (Origine.Equals("(non assegnato)")) return zenlelixCheck.getFalse("Origine non assegnata");
                var origine = getOrigine();
                if (origine is null) return zenlelixCheck.getFalse("Origine '" + Origine + "' inesistente!");
                return zenlelixCheck.getTrue();
            }
            if (mode == checkMode.insert)
            {
                // On insert, a name already counted among type 567 records rejects the riser. The
                // empty-name test below then applies in every mode except verify.
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
            }
            if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }
        public override bool isInPiano(zenlelixObject piano)
        {

            // A floor counts as crossed when its quota_pc lies in the closed range Z to Zend; with
            // Z = 0 and Zend = 9, floors at 0, 3, 6 and 9 all qualify.
            return ((piano as zenlelixPiano).quota_pc >= Z) && ((piano as zenlelixPiano).quota_pc <= Zend);
        }
        public override bool IsVertical()
        {
            return true;
        }
        //-------------------------------------------------------------------------------------------
        public override string[] getHideProperties()
        {
            List<string> hideProps = new List<string>(base.getHideProperties());

            // Tipo, Verifica, DN, Recapito and V are appended to the hidden properties the base
            // already reports.
            hideProps.AddRange(new String[] { "Tipo", "Verifica", "DN", "Recapito", "V" });

            return hideProps.ToArray();
        }
        //-------------------------------------------------------------------------------------------
        public override string getDefaultTipologia()
        {
            return "M-AZ15";
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 is changed, by setting the columns for the cache; any other
            // command is returned untouched.
            switch (ac.cmd)
            {
                case 1: // list fields
                    switch (ac.mode)
                    {
                        case 0:  // Riempi cache
                            ac.columns = "Nome;Tipologia;Lunghezza;Zend;Qo;Hini";
                            break;
                    }
                    break;
            }
            return ac;
        }

        #region Origine/recapiti
        public zenlelixPozzettoAcquedotto getOrigine()
        {
          // Resolves Origine by link name among type 143 objects; getCheck treats a null result as
          // an origin that does not exist.
          return (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(new int[]{143}, Origine, false);
        }
        //  restituisce l'impianto a monte
        public virtual IZenlelixElementoImpianto getImpiantoPrevious()
        {
            // The upstream element is the type 479 object whose Recapito equals this riser's link
            // name.
            return (IZenlelixElementoImpianto)component.getObject(479, "Recapito", this.getLinkName());
        }

        public zenlelixImpianto getImpianto()
        {
            // Returns the first object of type 820, cast to zenlelixImpianto.
            return (zenlelixImpianto)component.getObject(820, 1);
        }

        public double getImpiantoProperty(string Name)
        {
            double val = 0;

            return val;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }

        public string getNomePiano()
        {
            return "";
        }
        /// <summary>
        /// Restituisce l'impianto a valle
        /// </summary>
        /// <returns></returns>
        public virtual IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }
        #endregion

        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moving the riser moves the matching ends of type 564 branches through
            // zenlelixFlowSegment.updateEstremi; a redraw is flagged only when that call reports a
            // change.
            if (zenlelixFlowSegment.updateEstremi(component, mode, 564, this, fromPt, toPt)) UpdateDraw = true;
        }

        //------------------------------------------------------------------------------------------------------------
        public bool updateDiramazioni(zenlelixDrawMode mode)
        {
            // Scans every type 564 branch by 1-based index and rebuilds the ones starting at this
            // riser as two-point lines. The method returns true when at least one branch was
            // rewritten.
            point3D pt1 = null;
            point3D pt2 = null;
            int diramazione_type = 564;
            bool bModified = false;
            for (int k = 1; k <= component.getDataCount(diramazione_type); k++)
            {
                bool bFound = false;
                zenlelixFlowSegment segment = (zenlelixFlowSegment)component.getObject(diramazione_type, k, false);

                // drawing mode
                segment.loadCoords(mode.drawmode);
                if (segment.Origine.Equals(this.getLinkName()))
                {

                    if (segment.coords != null)
                    {

                        // devo cambiare solo le prime coordinate
                        // l'origine rispetto al colonnetta locale di riferimento
                        zenlelixRifInfo riffit = segment.getRif(this);
                        // The new start is the riser's position in this draw mode shifted back by
                        // the branch's offset from getRif, and the end keeps the old last vertex.
                        // With the riser at (10, 5), offset (2, 1) and last vertex (20, 8), the
                        // branch becomes (8, 4) to (20, 8).
                        pt1 = new point3D(this.getX(mode.drawmode) - riffit.x, this.getY(mode.drawmode) - riffit.y);
                        pt2 = new point3D(segment.coords[segment.coords.Length - 1].x, segment.coords[segment.coords.Length - 1].y);
                        bFound = true;
                    }
                }

                if (bFound)
                {
                    // Intermediate vertices are dropped here. The two-point line is saved for the
                    // draw mode before expandVertex and redraw act on it.
                    segment.coords = new point3D[2];
                    segment.coords[0] = pt1;
                    segment.coords[1] = pt2;
                    segment.saveCoords(mode.drawmode, segment.coords);

                    zenlelixRappresentazioneMultiLinea.expandVertex(segment);
                    segment.redraw(mode);
                    bModified = true;

                }
            }


            return bModified;
        }
        public override zenlelixVerifica getVerifica(int mode)
        {
            zenlelixVerificaIdraulica _currentVerifica = new zenlelixVerificaIdraulica();

            // verifica se la velocità nelle colonne montanti è ammissibile (in realtà in normativa sono descritte solo le verifiche per le colonne montanti)
            double v_max = zenlelixParser.resolveD(component, "ImpiantoAntincendio.VmaxCol");

            // Zero flow fails outright before velocity is considered. Otherwise V is compared with
            // v_max, and a v_max of zero or less disables the limit. With v_max = 2 and V = 2.5
            // the status is "Velocità fuori limite".
            if (Qo == 0)
            {
                _currentVerifica.bResult = false;
                _currentVerifica.status = "Portata nulla";
                
            }
            else
            {
                if((v_max>0)&&(V > v_max))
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
           

            // The status text is also stored in the Verifica variable, which getHideProperties
            // hides.
            setVar("Verifica", _currentVerifica.status);
            return _currentVerifica;
        }
        
        /// <summary>
        /// Portata derivata dai piani di quota inferiore - quota_pc
        /// </summary>
        /// <param name="quota_pc"></param>
        /// <returns></returns>
        public double calcQi(double quota_pc)
        {
            // Sums Qo over the type 479 objects whose Origine is this riser, each cast to
            // zenlelixDiramazioneAntincendio. Only branches whose floor has quota_pc at or above
            // the argument count, and those with no floor are skipped. Branches on floors 0, 3 and
            // 6 with Qo = 2 each give calcQi(3) = 4.
            double Q = 0;
            zenlelixObject[] objs = component.getObjects(479, "Origine", getLinkName());

            if (objs == null || objs.Length == 0) return Q;

            foreach (zenlelixObject obj in objs)
            {
                zenlelixPiano objPiano = null;
                zenlelixDiramazioneAntincendio pipe = (zenlelixDiramazioneAntincendio)obj;
                objPiano = (zenlelixPiano)pipe.getObjPiano();
                if (objPiano == null)
                {
                    continue;
                }
                if(objPiano.quota_pc>= quota_pc)
                    Q += pipe.Qo;
            }

            return Q;
        }
        /// <summary>
        /// Restituisce il valore della quota piezometrica ad un determinato piano, calcolata in base ai diametri delle colonne montanti ed alle portate delle diramazioni
        /// </summary>
        /// <param name="quota_pc"></param>
        /// <returns></returns>
        public double calcQpPiano(double quota_pc)
        {
            double Hp = 0;
            double Hm, Kcw, JDelta, Delta, Qt;

            //  Specificare la perdita di carico installata per ogni colonna montante 
            // (basta dichiararne uno nell impianto (ex C3) ed utilizzarne il parametro Kcw



            Kcw = this.getTipologia().getParameter("Kcw");
            // A missing or zero Kcw parameter on the tipologia falls back to 1.0.
            if (Kcw == 0) Kcw = 1.0;

            double[] quote_piani = component.getQuotePiani();

            // Without floor elevations the method returns 0, not a value derived from HIni.
            if (quote_piani == null) return Hp;
            // Walks the floors upward from index 1, each step covering the rise from the previous
            // level. The break at the first level above quota_pc relies on quote_piani being in
            // ascending order.
            for (int k = 1; k < quote_piani.Length; k++)
            {

                if (quote_piani[k] <= quota_pc)
                {
                    // Each rise carries the flow calcQi reports for branches at or above its upper
                    // level. Diameter, Kcw and flow are each divided by 1000 before calcJ, and the
                    // result is scaled by the rise divided by 100.
                    Qt = calcQi(quote_piani[k]);
                    Hm = libf_QBianche.calcJ( diametro / 1000, Kcw / 1000, Qt / 1000);
                    Delta = System.Math.Abs(quote_piani[k] - quote_piani[k-1]);
                    JDelta = Hm * Delta / 100;
                    Hp += JDelta;
                }
                else break;
            }

            // For floors [0, 3, 6] and quota_pc = 6, two rises of 3 are added and HIni less both
            // losses is returned. With quota_pc below 3, no rise is added and HIni comes back
            // unchanged.
            return HIni - Hp; ;
        }
    


        [SdM(uSdM.m, uSdM.m),
       DisplayNameAttribute("Quota finale"),
       Description("Quota finale della montante"),
       CategoryAttribute("B) Posizione"),
       TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Zend
        {
            // init replaces this value with the top floor elevation while it still equals Z, and
            // isInPiano uses it as the upper bound.
            get { return getVarD("Zend"); }
            set { setVar("Zend", value); }
        }


        [SdM(uSdM.litri_sec, uSdM.litri_sec),
        Description("Capacità idraulica richiesta"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.mca,uSdM.mca),
        Description("Quota piezometrica alla base della colonna"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }



        /// <summary>
        /// This constructor skips init, unlike the index overload, which always calls it, and the
        /// bInit overload, which calls it on request.
        /// </summary>
        public zenlelixColonnaMontanteAntincendio(zenlelixComponent component)
            : base(component)
        {


        }
        public zenlelixColonnaMontanteAntincendio(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixColonnaMontanteAntincendio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();

        }
    }
}
