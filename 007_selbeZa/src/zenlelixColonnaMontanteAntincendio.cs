/*
 * Models a vertical fire-fighting riser as a flow segment running from height Z up to Zend, fed
 * from an origin object of type 143 that is chosen by link name. Branch segments of type 564
 * attach to the riser by storing its link name "Montante." + Nome in their Origine. When the riser
 * moves, their start points are re-anchored to it. calcQi adds up the design flow of attached
 * objects by floor level, and getVerifica checks flow and velocity. All properties live in the
 * object's named variables through getVarD and setVar, so they persist with the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

using EpanetClassLibrary;
using libf;

namespace selbeZa
{
    public class csiColonnaMontanteAntincendio: csiFlowSegment
    {
        #region Costruttori
        /// <summary>
        /// Builds the object without running init, so the origin list and the Zend default are not
        /// prepared here; the indexed constructors run init, or skip it when bInit is false.
        /// </summary>
        public csiColonnaMontanteAntincendio(csiComponent component)
            : base(component)
        { }
        public csiColonnaMontanteAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiColonnaMontanteAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        #endregion


        #region Init
        public override void init()
        {
            base.init();
            // Origin choices are the names of type 143 objects, which getOrigine casts to
            // csiPozzettoAcquedotto.
            _ListofOrigini = component.fillStringList(_ListofOrigini, 143, "Nome", true);

            // The loop starts at i = 2, so the first entry is kept as it is and every later name
            // gets the prefix, e.g. ["x", "P1"] becomes ["x", "PozzettoAcquedotto.P1"], matching
            // the link names getOrigine looks up.
            if (!Equals(_ListofOrigini, null))
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];

            // A riser with no height yet gets Zend raised to the highest floor level, e.g. floors
            // at 0, 3 and 6 give Zend = 6; if getQuotePiani returns null, Zend stays equal to Z.
            if (Zend == Z)
            {
                double[] aa = component.getQuotePiani();
                if (aa != null)
                    Zend = ExtMath.Max(aa);
            }

        }
        #endregion
        #region Classi Virtuali
        public override void setDefault()
        {
            base.setDefault();
            // The default name comes from the component's name sequence for type 567, the type
            // getCheck later tests for duplicates.
            Nome = component.getNextName(csiType(), "");
        }
        #endregion
        #region Gestori
        public override string objectName()
        {
            return @"ColonnaMontanteAntincendio";
        }
        public override string objectListName()
        {
            return @"ColonneMontantiAntincendio";
        }
        public override int csiType()
        { return 567; }
        public override int getIcon(int mode)
        {
            return 1024;
        }
        public override string getLinkName()
        {
            // This string is the key that branches store in Origine; calcQi, updateDiramazioni and
            // getImpiantoPrevious all match on it, so changing its format detaches existing
            // connections.
            return "Montante." + Nome;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Qo is in litres per second per its unit attribute, so it is multiplied by 60 for
            // l/min, e.g. Qo = 2 shows "Q=120 l/min".
            return "Montante " + Nome + "\r\n" +
                    Tipologia + "\r\n" +
                    "Origine: " + Origine
                    + "\r\n" + "L=" + lunghezza_calc.ToString(@"0.##") + " m"
                    + "\r\n" + "Q=" + (Qo * 60).ToString(@"0.##") + " l/min";
        }


        #endregion
        #region Copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }
        #endregion
        #region Verifiche

        /// <summary>
        /// In verify mode only the origin decides the result, returning before the name test. In
        /// insert mode a name already used by a type 567 object is rejected before the empty-name
        /// test. Other modes only test for an empty name.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                if (Origine.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Origine non assegnata");

                // getOrigine returns null when no type 143 object has the link name in Origine, so
                // a name left over from a deleted origin fails here.
                if (Equals(getOrigine(), null)) return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");

                return csiCheck.getTrue();
            }
            else if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            }

            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }
        #endregion
        #region Funzioni Virtuali
        /// <summary>
        /// piano must be a csiPiano. The riser belongs to every floor with Z &lt;= quota_pc
        /// &lt;= Zend, e.g. Z=0 and Zend=9 take the floors at 0, 3, 6 and 9.
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            return ((piano as csiPiano).quota_pc >= Z) && ((piano as csiPiano).quota_pc <= Zend);
        }
        public override bool IsVertical()
        { return true; }
        public override string[] getHideProperties()
        {
            // The base list is copied first so properties hidden by the base class stay hidden,
            // and this riser adds its own five.
            List<string> ls = new List<string>(base.getHideProperties());
            ls.AddRange(new string[] { "Tipo", "Verifica", "DN" ,"Recapito","V"});
            return ls.ToArray();
        }
        public override string getDefaultTipologia()
        {
            return "M-AZ15";
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if ((ac.cmd == (int)csiActionCommand.commandTipe.cmdReportGrid) && (ac.mode == (int)csiActionCommand.reportGridMode.onCreate))
            {
                // The report grid columns are set only when the grid is being created; every other
                // command passes through unchanged.
                ac.columns = "Nome;Tipologia;Lunghezza;Zend;Qo;Hini";
            }
            return ac;
        }
        #endregion
        #region Nuove Funzioni

        public csiPozzettoAcquedotto getOrigine()
        {
            // The search is limited to type 143 objects, and the name must match Origine exactly,
            // prefix included.
            return (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, Origine, false);
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            // Looks up the type 479 object whose Recapito holds this riser's link name.
            return (ICsiElementoImpianto)component.getObject(479, "Recapito", getLinkName());
        }

        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(820, 1);
        }


        public double getImpiantoProperty(string Name)
        {
            double result = 0;

            return result;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result = 0;

            return result;
        }

        public string getNomePiano()
        {
            return "";
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moving the riser re-anchors the ends of attached type 564 segments; a redraw is
            // flagged only when updateEstremi reports a change.
            if (updateEstremi(component, mode, 564, this, fromPt, toPt))
                UpdateDraw = true;
        }
        /// <summary>
        /// Returns true if at least one attached segment was rewritten, and false when none has
        /// this riser as Origine or none has coordinates.
        /// </summary>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D prevpt = null, nextpt = null;
            int type = 564;
            bool bResult = false;

            for (int a = 1; a <= component.getDataCount(type); a++)
            {
                bool bchanged = false;
                csiFlowSegment rr = (csiFlowSegment)component.getObject(type, a, false);

                // Coordinates must be loaded for the current draw mode before the null test and
                // before the last vertex is read.
                rr.loadCoords(mode.drawmode);

                if (rr.Origine.Equals(this.getLinkName()) && (!Equals(rr.coords, null)))
                {
                    csiRifInfo rf = rr.getRif(this);
                    // The new start point is the riser's position minus the offset that getRif
                    // reports for this riser, e.g. riser at (10, 5) with offset (2, 1) gives (8,
                    // 4).
                    prevpt = new point3D(getX(mode.drawmode) - rf.x, getY(mode.drawmode) - rf.y);
                    // The old last vertex is kept, so only the start moves and any intermediate
                    // vertices are dropped from the two-point line.
                    nextpt = new point3D(rr.coords[rr.coords.Length - 1].x, rr.coords[rr.coords.Length - 1].y);
                    bchanged = true;
                }

                if (bchanged)
                {
                    rr.coords = new point3D[2];
                    rr.coords[0] = prevpt;
                    rr.coords[1] = nextpt;

                    rr.saveCoords(mode.drawmode, rr.coords);

                    csiRappresentazioneMultiLinea.expandVertex(rr);

                    rr.redraw(mode);
                    bResult = true;
                }
            }

            return bResult;
        }
        #region Attributi Calcolati

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica rr = new csiVerificaIdraulica();
            // A vmax of zero or less turns the velocity test off. Zero flow fails before velocity
            // is looked at, e.g. vmax = 2 and V = 2.5 gives "Velocità fuori limite", while V = 1.8
            // passes.
            double vmax = csiParser.resolveD(component, @"ImpiantoAntincendio.VmaxCol");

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

        /// <summary>
        /// funzione che dato in input il piano (quota_pc) ritorna la portata idraulica al piano richiesto
        /// </summary>
        /// <param name="quota_pc"></param>
        /// <returns></returns>
        public double calcQi(double quota_pc)
        {
            double result = 0;
            // Adds the Qo of each type 479 object whose Origine is this riser and whose floor is
            // at or above quota_pc. For example, objects on floors at 0, 3 and 6 with Qo = 2 each,
            // asked at 3, give 4. Objects without a floor are skipped.
            csiObject[] oo = component.getObjects(479, "Origine", this.getLinkName());

            if (Equals(oo, null) || oo.Length == 0)
                return result;

            foreach (csiObject f in oo)
            {
                csiPiano piano_tmp = null;
                csiDiramazioneAntincendio dir = (csiDiramazioneAntincendio)f;

                piano_tmp = (csiPiano)dir.getObjPiano();

                if ((!Equals(piano_tmp, null)) && (piano_tmp.quota_pc >= quota_pc))
                    result += dir.Qo;
            }
            return result;
        }

      
         
        public double calcQpPiano(double quota_pc)
        {
            double result = 0;
            double  Qinst, J, L;
            // A missing Kcw parameter (0) falls back to 1, so calcJ never receives zero for it.
            double Kcw = getTipologia().getParameter(@"Kcw");
            if (Kcw == 0) Kcw = 1;

            double[] _qq = null;
            if (Equals(_qq, null))
                return result;

            for (int a = 1; a < _qq.Length; a++)
            {
                if (_qq[a] > quota_pc) break;
                Qinst = calcQi(_qq[a]);
                J = libf_QBianche.calcJ(diametro / 1000, Kcw / 1000, Qinst / 1000);
                L = Math.Abs(_qq[a] - _qq[a - 1]);
                double dh = J * L / 100;
                result += dh;
            }

            return HIni - result;
        }

        #endregion
        #endregion
        #region Proprietà
        /// <summary>
        /// Top level of the riser in metres; isInPiano and init compare it with Z.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota finale")]
        [Description("Quota finale della montante")]

        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]

        public double Zend
        {
            get { return getVarD("Zend"); }
            set { setVar("Zend", value); }
        }
        /// <summary>
        /// Design flow in litres per second; the tooltip converts it to l/min and getVerifica fails
        /// when it is zero.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica alla base della colonna")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }
        #endregion
    }
}
