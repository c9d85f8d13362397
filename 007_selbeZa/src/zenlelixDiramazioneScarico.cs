/*
 * Models a waste branch pipe (type 420) that runs from a fixture or fitting to a stack, fitting or
 * product, and checks it hydraulically. Design flow Qo and slope are stored fields. Qmax is
 * recomputed from the diameter and two plant settings read through csiParser: the drainage system
 * number and whether branches are vented. getCheck and getVerifica use the same settings for
 * diameter bounds and the flow test. checkOrigini and checkRecapiti fill the shared csiFlowSegment
 * endpoint lists, and getNearestElemento snaps a point to the closest candidate endpoint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDiramazioneScarico : csiFlowSegment
    {
        public csiDiramazioneScarico(csiComponent component) : base(component)
        {
        }

        public csiDiramazioneScarico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiDiramazioneScarico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Only a zero slope is replaced, so a slope already set by base.setDefault survives;
            // otherwise the default is 1%.
            if (pendenza == 0) pendenza = 1;
        }
        public override string objectName()
        {
            return "DiramazioneScarico";
        }

        public override string objectListName()
        {
            return "Diramazioni di Scarico";
        }
        /// <summary>
        /// Both constants equal the value csiType returns.
        /// </summary>
        public const int _csiType = 420;
        public const int _CSI_TYPE = 420;
        public override int csiType()
        {
            return 420;
        }

        #region variabili & formule
        [Description("Pendenza [%]")]
        [Category("C) Geometria")]
        public double pendenza
        {
            get { return getVarD("pendenza"); }
            set { setVar("pendenza", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata di progetto")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            // Recomputed from calcQmax on each read and passed through setVarD, whose return value
            // is what the property yields.
            get { return setVarD("Qmax", calcQmax()); }
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is not a csiDiramazioneScarico;
            // Qmax is not copied because it is recomputed on read.
            csiDiramazioneScarico dc = (csiDiramazioneScarico)csiObj;

            this.setVar("Qo", dc.Qo);
            this.pendenza = dc.pendenza;
        }
        #endregion

        #region parametri/geometria
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In verify mode the checks run in this order and the first failure is returned:
            // origin present, destination present, the two distinct, diameter within the
            // libf_QNere bounds for the current system and ventilation, then nonzero slope.
            if (mode == csiObject.checkMode.verify)
            {
                if (this.Origine.Equals("")) return csiCheck.getFalse("Non esiste l'origine della diramazione");
                if (this.Recapito.Equals("")) return csiCheck.getFalse("Non esiste il recapito della diramazione");
                if (this.Origine.Equals(this.Recapito)) return csiCheck.getFalse("Origine e recapito della diramazione coincidono!");
                if (this.diametro < libf_QNere.getDminDiramazione(getSistema(), getVentilazioneDiramazioni()))
                {
                    return csiCheck.getFalse("Diametro inferiore al minimo: " + this.diametro + "<" + (libf_QNere.getDminDiramazione(getSistema(), getVentilazioneDiramazioni())).ToString());
                }
                if (this.diametro > libf_QNere.getDmaxDiramazione(getSistema(), getVentilazioneDiramazioni()))
                {
                    return csiCheck.getFalse("Diametro superiore al massimo: " + this.diametro + ">" + (libf_QNere.getDmaxDiramazione(getSistema(), getVentilazioneDiramazioni())).ToString());
                }
                if (this.pendenza == 0)
                {
                    return csiCheck.getFalse("Pendenza nulla");
                }
            }
            else
            {
                // Outside verify mode only the name is checked: insert mode rejects a Nome that
                // already has a row of type 420, and every non-verify mode rejects an empty Nome.
                if (mode == csiObject.checkMode.insert && component.getDataCount(this.csiType(), "Nome", this.Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (this.Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            }
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            String st = "Diramazione " + this.Nome + "\r\n" + this.Tipologia + "\r\n" + this.Origine + "-->" + this.Recapito;
            // Mode 0 measures the drawn geometry, mode 4 uses the stored lunghezza_calc, and other
            // modes add no length line. Example: in mode 4 with lunghezza_calc 2.5, Qo 0.5 and
            // Qmax 1.234, the text ends with L=2.5 m and Q/Qmax=0.5/1.23 l/s.
            if (mode.drawmode == 0)
            {
                st = st + "\r\nL=" + this.getLunghezza(mode.drawmode).ToString("0.##") + " m";
            }
            else if (mode.drawmode == 4)
            {
                st = st + "\r\nL=" + this.lunghezza_calc.ToString("0.##") + " m";
            }
            st = st + "\r\nQ/Qmax=" + this.Qo.ToString("0.##") + "/" + this.Qmax.ToString("0.##") + " l/s";
            return st;
        }

        public override string getDefaultTipologia()
        {
            return "PE75";
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Nome;Tipologia;Piano;Origine;Recapito;Lunghezza;Qo;Qmax;Stile";
            return ac;
        }

        /// <summary>
        /// Origin types 411 and 456 are the same types checkOrigini lists; type 456 is also
        /// accepted as a destination.
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            return new List<int>() { 411, 456 };
        }

        public override List<int> getTipiRecapito()
        {
            return new List<int>() { 418, 456, 116 };
        }

        public override List<int> getTipoElementiInterni()
        {
            return new List<int>();
        }

        /// <summary>
        /// Rebuilds the shared origin list. A (non assegnato) placeholder comes first, then the
        /// link names of type 411 and type 456 objects on this branch's floor.
        /// </summary>
        public override void checkOrigini()
        {
            csiObject[] elenco = null;
            List<string> lista = new List<string>();
            lista.Add("(non assegnato)");
            elenco = component.getObjects(411, false);
            if (elenco != null)
            {
                foreach (csiIdrosanitario e in elenco)
                {
                    if (e.getNomePiano().Equals(this.getNomePiano())) lista.Add(e.getLinkName());
                }
            }
            elenco = component.getObjects(456, false);
            if (elenco != null)
            {
                foreach (csiRaccordoScarico e in elenco)
                {
                    if (e.getNomePiano().Equals(this.getNomePiano())) lista.Add(e.getLinkName());
                }
            }
            csiFlowSegment._ListofOrigini = lista.ToArray();
        }

        public override void checkRecapiti()
        {
            csiObject[] elenco = null;
            List<string> lista = new List<string>();
            lista.Add("(non assegnato)");
            // Type 418 entries are added from every floor, unlike the type 456 entries below,
            // which are filtered by floor.
            elenco = component.getObjects(418, false);
            if (!Equals(elenco, null))
            {
                foreach (csiColonnaScarico e in elenco)
                {
                    lista.Add(e.getLinkName());
                }
            }
            elenco = component.getObjects(456, false);
            if (!Equals(elenco, null))
            {
                foreach (csiRaccordoScarico e in elenco)
                {
                    if (e.getNomePiano().Equals(this.getNomePiano())) lista.Add(e.getLinkName());
                }
            }
            csiPiano p = (csiPiano)(this.getObjPiano());
            if (!Equals(p, null))
            {
                // Type 116 products are offered only when this branch's floor has quota_pc of 100
                // or less: a floor at 50 gets them and one at 150 does not. With no floor object
                // they are not added.
                if (p.quota_pc <= 100)
                {
                    elenco = component.getObjects(116);
                    if (!Equals(elenco, null))
                    {
                        foreach (csiObject e in elenco)
                        {
                            lista.Add(((csiProduct)e).getLinkName());
                        }
                    }
                }
            }
            csiFlowSegment._ListofRecapiti = lista.ToArray();
        }

        public override string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            // The starting distance is large, so the first candidate closer than it becomes the
            // current best; ties keep the earlier candidate because the test is strict.
            double minDist = 1000000000;
            double dist;
            string minobjName = null;
            for (int k = 1; k <= component.getDataCount(411); k++)
            {
                csiIdrosanitario obj = (csiIdrosanitario)component.getObject(411, k, false);
                dist = geometry.calcDist(x, y, obj.getX(drawmode), obj.getY(drawmode));
                if (dist < minDist)
                {
                    minDist = dist;
                    minobjName = obj.getLinkName();
                }
            }
            for (int k = 1; k <= component.getDataCount(456); k++)
            {
                csiRaccordoScarico obj = (csiRaccordoScarico)component.getObject(456, k, false);
                dist = geometry.calcDist(x, y, obj.getX(drawmode), obj.getY(drawmode));
                if (dist < minDist)
                {
                    minDist = dist;
                    minobjName = obj.getLinkName();
                }
            }
            for (int k = 1; k <= component.getDataCount(418); k++)
            {
                csiColonnaScarico obj = (csiColonnaScarico)component.getObject(418, k, false);
                // For type 418 the point is treated as an offset from this branch's position. In
                // draw mode 4 the distance is measured to the line through the first and last
                // stored coordinates, and it stays 1000 when there are fewer than two.
                if (drawmode != 4)
                    dist = geometry.calcDist(this.getX(drawmode) + x, this.getY(drawmode) + y, obj.getX(drawmode), obj.getY(drawmode));
                else
                {
                    dist = 1000;
                    obj.coords = obj.loadCoords(drawmode);
                    if (obj.coords.Length >= 2)
                    {
                        retta r = new retta(obj.coords[0], obj.coords[obj.coords.Length - 1], false);
                        dist = Math.Abs(r.getDistPunto(this.getX(drawmode) + x, this.getY(drawmode) + y));
                    }
                }
                if (dist < minDist)
                {
                    minDist = dist;
                    minobjName = obj.getLinkName();
                }
            }
            // A match counts only within prec. With prec 0.5, a nearest distance of 0.3 returns
            // that link name and 0.7 returns null; so does a search with no candidates.
            if (minDist <= prec) return minobjName;
            else return null;
        }
        #endregion

        public int getSistema()
        {
            // Any text other than the four exact names, including different casing, leaves the
            // default system 1.
            int sistema = 1;
            string ss = csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.Sistema");
            if (ss.Equals("Sistema I")) sistema = 1;
            if (ss.Equals("Sistema II")) sistema = 2;
            if (ss.Equals("Sistema III")) sistema = 3;
            if (ss.Equals("Sistema IV")) sistema = 4;
            return sistema;
        }

        public Boolean getVentilazioneDiramazioni()
        {
            Boolean vent = false;
            string ss = csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.VentilazioneDiramazioni");
            // Only the exact text con ventilazione turns ventilation on; any other text gives
            // false.
            if (ss.Equals("con ventilazione")) vent = true;
            return vent;
        }

        public override csiObject getImpianto()
        {
            return component.getObject(805, 1);
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (!Equals(req.ac.csiObj, null))
            {
                // Fills fields on the new object before it is drawn: the style, tipologia PE63,
                // and a slope of 1 when none is set.
                req.ac.csiObj.setVar("Stile", "DiramazioneScarico");
                req.ac.csiObj.setVar("Tipologia", "PE63");
                if (req.ac.csiObj.getVarD("Pendenza") == 0) req.ac.csiObj.setVar("Pendenza", 1);
                if (req.ac.csiObj.getVarD("lunghezza_calc") == 0) req.ac.csiObj.setVar("lunghezza_calc", 5); /* valore di default nel caso si inserisca la diramazione al volo */
            }
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica ver = new csiVerificaIdraulica();
            ver.Qp = Qo;
            ver.Qmax = Qmax;
            // Qmax is written back so the stored value matches the one just tested. Example: Qo
            // 1.2 with Qmax 1.0 fails with a status ending 1.20>1.00, while Qo 1.0 with Qmax 1.0
            // passes because equality is allowed.
            this.setVar("Qmax", ver.Qmax);
            ver.bResult = ver.Qp <= ver.Qmax;
            if (ver.bResult)
            {
                ver.status = "Verifica soddisfatta";
            }
            else
            {
                ver.status = "Portata di progetto maggiore della portata Max: " + ver.Qp.ToString("0.00") + ">" + ver.Qmax.ToString("0.00");
            }
            this.setVar("verifica", ver.status);
            return ver;
        }

        public double calcQmax()
        {
            // Delegates to libf_QNere with the current diameter, system number and ventilation
            // flag, so a change to any of them changes Qmax on the next read.
            return libf_QNere.calcQmaxDiramazioneSV(this.diametro, getSistema(), getVentilazioneDiramazioni());
        }

    }
}
