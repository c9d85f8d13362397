/*
 * Models a vertical segment of type 553 (IsVertical returns true) whose origin is a csiPozzettoGas
 * of type 284 and which has no destination. init fills the origin choices with type 284 names
 * prefixed by "PozzettoGas.", and getCheck validates the name in insert or edit modes and the
 * origin in verify mode. addToSchema creates a new riser spanning all type 400 levels.
 * updateDiramazioni and OnChangeBasePoint reattach the connected segments when the riser moves.
 * Most members of the EXTENDED region return fixed zeros, nulls or empty strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    using csiRecordType = Int32;
    using csiApertura = csiComponent.csiApertura;
    using csiFuncCode = Int32;

    public class csiColonnaMontanteGas : csiFlowSegment
    {
        public csiColonnaMontanteGas(csiComponent component) : base(component) { }
        public csiColonnaMontanteGas(csiComponent component, int index) : base(component, index) { this.init(); }
        /// <summary>
        /// Unlike the index-only constructor, this one runs init only when bInit is true.
        /// </summary>
        public csiColonnaMontanteGas(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) this.init(); }

        public override void init()
        {
            base.init();
            // The loop runs from 1-based index 2, so element 0 keeps its text and every later name
            // gets the prefix. For example, [x, P1, P2] becomes [x, PozzettoGas.P1,
            // PozzettoGas.P2].
            _ListofOrigini = this.component.fillStringList(_ListofOrigini, 284, "Nome");
            if (!Object.Equals(_ListofOrigini, null))
            for (int index = 2; index <= _ListofOrigini.Length; index++)
                _ListofOrigini[index - 1] = "PozzettoGas." + _ListofOrigini[index - 1];
        }

        public override void setDefault()
        {
            base.setDefault();
            // The generated name is what getCheck later tests for duplicates among type 553 rows
            // on insert.
            Nome = this.component.getNextName(this.csiType(), "");
        }

        public override string objectName() { return "ColonnaMontanteGas"; }
        public override string objectListName() { return "ColonneMontantiGas"; }
        public override int csiType() { return 553; }
        public override int getIcon(int mode) { return 1024; }

        /// <summary>
        /// The prefix is "MontanteG.", not objectName(). updateDiramazioni compares each branch's
        /// Origine with this exact string, so changing it would stop existing branches from
        /// matching.
        /// </summary>
        public override string getLinkName() { return "MontanteG." + Nome; }

        public override string getTooltip(csiDrawMode mode)
        {
            string s = "Montante " + Nome;
            s += "\r\n" + Tipologia;
            s += "\r\nOrigine: " + Origine;
            s += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            return s;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Outside verify mode only the name is checked. On insert, a duplicate among type 553
            // rows fails first; then an empty name fails in any non-verify mode.
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
            // Verify mode checks only the origin: the placeholder counts as unassigned, and a name
            // that does not resolve through getOrigine is reported as nonexistent.
            if (Origine.Equals("(non assegnato)"))
                return csiCheck.getFalse("Origine non assegnata");
            csiPozzettoGas pozzetto = this.getOrigine();
            if (pozzetto == null)
                return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
            return csiCheck.getTrue();
        }

        public override bool isInPiano(csiObject piano)
        {
            // Returns true for any floor object, so the riser belongs to every floor.
            return true;
        }


        public override bool IsVertical() { return true; }
        public override string[] getHideProperties()
        {
            List<string> strings = new List<string>(base.getHideProperties());
            // Recapito and Tipo are hidden on top of the base list, since getCheck validates only
            // an origin.
            strings.AddRange(new string[]{ "Recapito", "Tipo" });
            return strings.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // In command 1, mode 0, the list view shows three columns. Other commands pass
                // through unchanged.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Origine";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = base.getCommands();
            // A null base result becomes an empty dictionary, so callers always get a dictionary.
            // No commands are added here.
            if (Object.Equals(dic, null)) dic = new Dictionary<string, csiActionCommand>();

            return dic;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string funcName = component.getCommandKey(this.getCommands(), action);
            // Execution is handled entirely by the base class, and its result is returned.
            bool res = base.ExecuteAction(sender, action, param1, param2, param3);

            return res;
        }

        #region EXTENDED
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Returns 0 for any name, direction or end element.
            double res = 0;
            return res;
        }
        /// <summary>
        /// Both neighbour accessors return null, so the riser reports no next or previous plant
        /// element.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        public csiImpianto getImpianto()
        {
            // Fetches the type 811 object at index 1. The cast throws if that object is not a
            // csiImpianto.
            return (csiImpianto)this.component.getObject(811, 1);
        }

        public string getNomePiano()
        {
            return "";
        }
        public double getImpiantoProperty(string Name)
        {
            double res = 0;
            return res;
        }
        public point3D getImpiantoPoint()
        {
            return this.getBasePoint();
        }

        /// <summary>
        /// Same placement as csiCondottoImpiantoFumi.addToSchema, using count*10 with count the
        /// number of type 553 rows. It also returns null after the row is created when there are no
        /// type 400 objects.
        /// </summary>
        public static csiColonnaMontanteGas addToSchema(csiComponent component, string Nome)
        {
            csiColonnaMontanteGas objX = (csiColonnaMontanteGas)component.getObject(553, 0);
            // The new record exists before setDefault and the Nome assignment write into it.
            objX.createDataRow();
            objX.setDefault();
            if (!Nome.Equals(""))
                objX.Nome = Nome;
            int count = component.getDataCount(553);
            csiObject[] objects = component.getObjects(400);
            if (objects == null || objects.Length == 0)
                return null;
            List<point3D> pts = new List<point3D>();
            pts.Add(new point3D(count * 10, objects[objects.Length - 1].getVarD("quota_pc") + 1));
            for (int i = 1; i <= objects.Length; i++)
            {
                double v = objects[i - 1].getVarD("quota_pc");
                pts.Add(new point3D(count * 10, v));
            }
            pts.Add(new point3D(count * 10, objects[0].getVarD("quota_pc") - 1));
            // The polyline is stored for draw mode 4, and Tipologia is then set to "AZ50".
            objX.saveCoords(4, pts.ToArray());
            objX.Tipologia = "AZ50";

            component.addNewObject(objX);

            return objX;
        }


        public csiPozzettoGas getOrigine()
        {
            // Looks up Origine among type 284 objects only. A null result makes getCheck report
            // the origin as nonexistent, and a found object of another class makes the cast throw.
            return (csiPozzettoGas)component.getElementoByLinkName(new int[]{ 284}, Origine);
        }
        /// <summary>
        /// For every type 554 row whose Origine equals this riser's link name and that has
        /// coordinates, the polyline is rewritten to two points. The start is this riser's position
        /// minus the branch's reference offset, and the end is the old last vertex. For example, a
        /// riser at (10,0), rif (2,0) and old end (20,3) give (8,0) and (20,3). Returns true if any
        /// branch was rewritten.
        /// </summary>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D diffPoint = null;
            point3D endPt = null;
            int label = 554;
            bool bChange = false;
            for (int p = 1; p <= component.getDataCount(label); p++)
            {
                bool bAdd = false;
                csiFlowSegment obj = (csiFlowSegment)component.getObject(label, p, false);
                // Coordinates are loaded for the current draw mode before Origine and coords are
                // read.
                obj.loadCoords(mode.drawmode);
                if (obj.Origine.Equals(getLinkName()))
                {
                    if (!Object.Equals(obj.coords, null))
                    {
                        csiRifInfo rif = obj.getRif(this);
                        diffPoint = new point3D((getX(mode.drawmode) - rif.x), (getY(mode.drawmode) - rif.y));
                        endPt = new point3D(obj.coords[obj.coords.Length - 1].x, obj.coords[obj.coords.Length - 1].y);
                        bAdd = true;
                    }
                }

                if (bAdd)
                {
                    // Any intermediate vertices are dropped. Only the new start and the old end
                    // are kept before expandVertex and redraw run.
                    obj.coords = new point3D[2];
                    obj.coords[0] = diffPoint;
                    obj.coords[1] = endPt;
                    obj.saveCoords(mode.drawmode, obj.coords);
                    csiRappresentazioneMultiLinea.expandVertex(obj);
                    obj.redraw(mode);
                    bChange = true;
                }
            }
            return bChange;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // The ends of type 549 segments attached to this riser are moved. UpdateDraw is set
            // only when updateEstremi reports a change.
            if (csiFlowSegment.updateEstremi(component, mode, 549, this, fromPt, toPt))
                UpdateDraw = true;
        }

        public override csiVerifica getVerifica(int mode)
        {
            // A new csiVerificaIdraulica is returned and its status is stored under Verifica.
            // Nothing is computed from this riser's data.
            csiVerificaIdraulica vi = new csiVerificaIdraulica();
            setVar("Verifica", vi.status);
            return vi;
        }

        public double calcQi(double quota_pc){
            // Returns 0 for every quota_pc.
            double res = 0;
            return res;
        }
        #endregion

        [SdM(uSdM.m, uSdM.m), DisplayName("Lunghezza equivalente"), Description("Lunghezza equivalente dei pezzi speciali"), Category("D) Calcolo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq
        {
            // Leq and Qv are stored and read directly under their own keys.
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }
        [SdM(uSdM.mc_h, uSdM.mc_h), Description("Portata volumica"), Category("D) Calcolo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qv
        {
            get { return getVarD("Qv"); }
            set { setVar("Qv", value); }
        }
    }
}
