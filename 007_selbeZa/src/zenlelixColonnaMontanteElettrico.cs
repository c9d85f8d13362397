/*
 * Models a vertical electrical riser (type 602) as a flow segment whose link name is "MontanteE."
 * plus Nome. Its list of possible origins is filled from the Nome values of type-502 objects with
 * "CassettaE." in front. Validation in verify mode checks only that an origin is assigned and then
 * defers to the base class; other modes check the name. When the base point moves,
 * OnChangeBasePoint updates type-549 segments through csiFlowSegment.updateEstremi and flags a
 * redraw. updateDiramazioni separately reconnects type-554 segments whose Origine is this riser.
 * Most impianto accessors return fixed values, and only getImpianto, getEdificio and
 * getImpiantoPoint read real data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiColonnaMontanteElettrico : csiFlowSegment
    {
        public csiColonnaMontanteElettrico(csiComponent component) : base(component) { }
        public csiColonnaMontanteElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiColonnaMontanteElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }


        public override void init()
        {
            base.init();

            // The list is rebuilt every time init runs, so it reflects the type-502 objects that
            // exist at that moment.
            _ListofOrigini = component.fillStringList(_ListofOrigini, 502, "Nome", true);

            if (!Object.Equals(_ListofOrigini, null))
            {
                // The loop starts at i = 2, so element 0 keeps its text and only elements 1 onward
                // get the prefix. For a list of three entries, elements 1 and 2 become
                // "CassettaE.<name>".
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                {
                    _ListofOrigini[i - 1] = "CassettaE." + _ListofOrigini[i - 1];
                }
            }
        }

        public override void setDefault()
        {
            base.setDefault();

            // Unlike the circuit and meter classes, the riser does not copy from the component's
            // object for its type before naming itself.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteElettrico";
        }

        public override string objectListName()
        {
            return "ColonneMontantiElettrico";
        }

        public override int csiType()
        {
            return 602;
        }

        public override int getIcon(int mode)
        {
            return 1024;
        }

        public override string getLinkName()
        {
            return "MontanteE." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // The "0.##" format keeps at most two decimals and drops trailing zeros, so 123.456
            // shows as "123.46" and 120 as "120".
            string s = "Montante " + Nome + "\r\n" + Tipologia + "\r\nOrigine: " + Origine + "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##")+" cm";
            return s;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        [DisplayName("Lunghezza equivalente"), Description("Lunghezza equivalente dei pezzi speciali"), Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }


        public override csiCheck getCheck(checkMode mode)
        {

            // Verify mode returns from inside this block, so the name checks further down are
            // never applied during verification.
            if (mode == checkMode.verify)
            {
                if (Origine.Equals("(non assegnato)"))
                {
                    return csiCheck.getFalse("Origine non assegnata");
                }
                return base.getCheck(mode);
            }


            // The duplicate-name test applies only in insert mode, so editing an existing riser
            // does not collide with its own stored name.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
            {
                return csiCheck.getFalse("Nome già utilizzato");
            }

            if (Nome.Equals(""))
            {
                return csiCheck.getFalse("Nome non assegnato");
            }

            return csiCheck.getTrue();
        }


        public override bool IsVertical()
        {
            return true;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia;Origine";
            }

            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // A null dictionary from the base class is replaced by an empty one, so callers always
            // get a dictionary back.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null))
            {
                cmds = new Dictionary<string, csiActionCommand>();
            }

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sSDATO = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public string getNomePiano()
        {
            return "";
        }

        /// <summary>
        /// Takes the first type-814 object as the installation; the cast throws if that object is
        /// not a csiImpianto.
        /// </summary>
        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(814, 1);
        }

        public csiEdificio getEdificio()
        {
            return (csiEdificio)component.getObject(408, 1);
        }

        public double getImpiantoProperty(string Name)
        {
            return 0;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        /// <summary>
        /// Reconnects each type-554 segment whose Origine equals this riser's link name: its start
        /// moves to this riser's position minus the segment's reference offset, and its end stays
        /// put. Returns true if at least one segment was rewritten.
        /// </summary>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D newOrigin = null;
            point3D newEnd = null;

            int tipo_elemento = 554;

            bool bChanged = false;

            // Objects are indexed from 1 up to and including the count.
            for (int i = 1; i <= component.getDataCount(tipo_elemento); i++)
            {
                bool bexe = false;
                // Passes false as the third argument to getObject, and the cast throws if the
                // object is not a csiFlowSegment.
                csiFlowSegment objDin = (csiFlowSegment)component.getObject(tipo_elemento, i,false);
                objDin.loadCoords(mode.drawmode);
                
                // Coordinates are loaded first, so a segment that has no stored coordinates for
                // this draw mode is skipped.
                if (objDin.Origine.Equals(this.getLinkName())&& !Object.Equals(objDin.coords,null))
                {
                    csiRifInfo rif = objDin.getRif(this);
                    // Example: with the riser at (10, 5) and a reference offset of (2, 1), the new
                    // start is (8, 4).
                    newOrigin = new point3D(getX(mode.drawmode) - rif.x, getY(mode.drawmode) - rif.y);
                    newEnd = new point3D(objDin.coords[objDin.coords.Length - 1].x, objDin.coords[objDin.coords.Length - 1].y);
                    bexe = true;
                }

                if (bexe)
                {
                    // The path is cut down to just the new start and the old end, so any
                    // intermediate vertices are dropped before saveCoords and expandVertex run.
                    objDin.coords = new point3D[2];
                    objDin.coords[0] = newOrigin;
                    objDin.coords[1] = newEnd;
                    objDin.saveCoords(mode.drawmode, objDin.coords);
                    csiRappresentazioneMultiLinea.expandVertex(objDin);
                    objDin.redraw(mode);
                    bChanged = true;
                }
            }
            return bChanged;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Only a change reported by updateEstremi sets UpdateDraw, so a move that touches no
            // type-549 segment triggers no redraw from here.
            if(csiFlowSegment.updateEstremi(component, mode, 549, this,fromPt,toPt))
                UpdateDraw = true;
        }      

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return base.getShape2D(mode, rif);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return base.getShape3D(mode, rif);
        }

        public override csiVerifica getVerifica(int mode)
        {
            // Stores the status of a newly created csiVerificaIdraulica under "Verifica" without
            // running any calculation on this riser.
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            setVar("Verifica", verifica.status);
            return verifica;
        }

        /// <summary>
        /// Always returns 0, whatever the value of quota_pc.
        /// </summary>
        public double calcQi(double quota_pc)
        {
            return 0;
        }
    }
}
