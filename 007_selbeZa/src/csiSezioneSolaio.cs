/*
 * Models a cut line from (X,Y) to (X2,Y2) across walls, beams and floor fields on a Piano, and
 * turns what it crosses into a continuous-beam calculation model. Elementi holds the crossed
 * objects in order. creaSchemaDiCalcolo reads them into the static Solaio, adding an appoggio for
 * each support-type element and a luce for each getTipoCampo element. generaTratti then rebuilds
 * the csiTrattoSezioneSolaio records named after this section. draw refreshes the model through
 * checkGeometry whenever the drawing mode is uTav, and then draws the load schema, the
 * longitudinal section or the result diagrams. Because solaio is static, every instance reads
 * results from the model built last, whichever section built it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Text;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Extends csiSection with the Solaio model, the drawing routines and the commands for one cut
    /// line. Subclasses supply the model and the element types through createSolaio, getTipoCampo,
    /// getTipoAppoggio and the other virtual hooks.
    /// </summary>
    public class csiSezioneSolaio : csiSection
    {
        /// <summary>
        /// Option lists are static, so all instances share them and the last init call overwrites
        /// them. The constructors set _ListofPiani to null before init, and init passes the old
        /// array back into fillStringList.
        /// </summary>
        public static string[] _ListofPiani = null;
        public static string[] _ListofCombinazioni = null;
        public static string[] _ListofCondizioni = null;
        public static string[] _ListofMateriali = null;

        #region Variabili

        /// <summary>
        /// Project options object found by checkProgetto through getProjectOptions with index 1. It
        /// stays null when nothing is found, yet drawSchema and drawSollecitazioni call getVarS on
        /// it without a check.
        /// </summary>
        public csiObject progetto;
        public csiObject[] tratti;

        /// <summary>
        /// Divisors that turn result values into drawing offsets; drawDiagrammi recomputes them.
        /// With a largest moment of 50 and scalaM*X0 = 100, rInvM is 0.5, so 50 is drawn 100 units
        /// from the baseline.
        /// </summary>
        public double rInvM = 1.0;
        public double rInvT = 1.0;
        public double rDef = 1.0;

        /// <summary>
        /// Shared by every instance and replaced each time creaSchemaDiCalcolo runs. Combinazione,
        /// Condizione and the two Max properties, and the result methods, read this single model,
        /// so they can reflect another section's calculation.
        /// </summary>
        public static Solaio solaio = null;
        public static string NomeSchema = "(non assegnato)";
        #endregion

        #region Inizializzazione
        /// <summary>
        /// Builds the object without init, so the static lists and progetto are left as they were.
        /// </summary>
        public csiSezioneSolaio(csiComponent component) : base(component) { }
        /// <summary>
        /// Clears the Piani list first so that init rebuilds it for the current component.
        /// </summary>
        public csiSezioneSolaio(csiComponent component, int index) : base(component, index)
        {
            _ListofPiani = null;
            init();
        }

        /// <summary>
        /// bInit lets a caller skip init, for example to avoid creating loads or rescanning lists.
        /// The Piani list is still cleared.
        /// </summary>
        public csiSezioneSolaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            _ListofPiani = null;
            if (bInit)
                init();
        }

        /// <summary>
        /// After the base defaults, takes the Piano name from the component's current Piano object.
        /// Only a positive current index is used, and a lookup that returns null leaves Piano
        /// unchanged.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            int _current = component.getCurrentObject((int)csiTypes.ot_Piano);
            if (_current > 0)
            {
                csiPiano item = (csiPiano)component.getObject((int)csiTypes.ot_Piano, _current);
                if (!Object.Equals(item, null))
                    this.Piano = item.Nome;
            }
        }

        /// <summary>
        /// The order of steps matters: checkProgetto must run before the combination list is
        /// chosen, because the choice reads Normativa from progetto.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome",false);

            checkProgetto();
            checkMateriali();
            checkOpzioniSL();
            checkOpzioniStampa();
            // A Normativa value that starts with "NTC" selects the SL combination list. A null
            // progetto or any other value selects the TA list.
            if(!Object.Equals(progetto,null) && progetto.getVarS("Normativa").StartsWith("NTC"))
                _ListofCombinazioni = selbeZa.Solaio._ListofCombinazioniSL;
            else
                _ListofCombinazioni = selbeZa.Solaio._ListofCombinazioniTA;

            // Loads are keyed by getLink(), so they are only created once the object has a nonzero
            // ID.
            if (ID != 0)
                checkCarichi();

            _ListofMateriali = component.fillStringList(_ListofMateriali, (int)csiTypes.ot_Materiale, "Nome",false);
        }

        #endregion

        #region Proprietà
        [Description("Piano")]
        [Category("A) Generale")]
        public string Piano
        {
            // Returns "(non assegnato)" when no Piano has been stored. getPiano then finds no
            // Piano under that name.
            get { return getCheckString("Piano", "(non assegnato)"); }
            set { setVar("Piano", value); }
        }

        [DisplayName("Visualizza area")]
        [Description("Visualizza l'area di pertinenza della sezione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VisualizzaArea
        {
            // Only stored and read here. Nothing shown in this class uses it when drawing.
            get { return getVarB("VisualizzaArea"); }
            set { setVar("VisualizzaArea", value); }
        }

        [Description("Sbalzo a sinistra")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SbalzoSx
        {
            // The getter also writes the result into the stored data through setVarB. The value is
            // true when the first element in Elementi is of the getTipoCampo type, so the row
            // starts without a support. An empty Elementi gives false.
            get
            {
                if (Elementi.Length > 0 && Elementi[0].ot_type == (int)getTipoCampo())
                    return setVarB("SbalzoSx", true);
                return setVarB("SbalzoSx", false);
            }
        }
        
        [Description("Numero di tratti")]
        [Category("D) Calcolo")]
        public int Tratti
        {
            get
            {
                // Counts the elements of the getTipoCampo type and stores the count. For example,
                // [trave, campo, trave, campo, trave] gives 2.
                int cnt = 0;
                for (int i = 1; i <= Elementi.Length; i++)
                {
                    if (Elementi[i - 1].ot_type == (int)getTipoCampo())
                        cnt++;
                }
                return setVarI("Tratti", cnt);
            }
        }
        
        [Description("Numero di campate")]
        [Category("D) Calcolo")]
        public int Campate
        {
            get {
                // Subtracts one for each end element of the campo type. For example, [campo,
                // trave, campo, trave, campo] has Tratti 3 and both end flags true, so Campate is
                // 1.
                int _campate = Tratti;
                if (SbalzoSx) _campate--;
                if (SbalzoDx) _campate--;
                return setVarI("Campate", _campate);
            }
        }
        
        [Description("Sbalzo a destra")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SbalzoDx
        {
            get
            {
                // Same test as SbalzoSx, applied to the last element.
                if (Elementi.Length > 0 && Elementi[Elementi.Length - 1].ot_type == (int)getTipoCampo())
                    return setVarB("SbalzoDx", true);
                return setVarB("SbalzoDx", false);
            }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.DisplayName("Lunghezza totale")]
        [Description("Lunghezza totale del solaio")]
        [Category("D) Calcolo")]
        public double Ltot 
        {
            // Read-only. Only creaSchemaDiCalcolo writes Ltot, as the model total rounded to two
            // decimals, so the value is stale until the model is rebuilt.
            get { return getVarD("Ltot"); } 
        }
        [Description("Calcolato")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Calcolato
        {
            // Stores and returns isCalcolato(). The base class always returns false, so only an
            // override can make drawDiagrammi or drawSollecitazioni draw anything.
            get { return setVarB("Calcolato", isCalcolato()); }
        }
        [Description("Combinazione")]
        [Category("D) Calcolo")]
        [Position(0, 0, 0)]
        public int Combinazione
        {
            get {
                // When a model exists, the live value is read from solaio and written back to the
                // stored data. Otherwise the stored value is returned. The setter only stores the
                // value and does not pass it to solaio.
                if (!Object.Equals(solaio, null))
                    return setVarI("Combinazione",solaio.getCombinazione());
                return getVarI("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }

        [Description("Combinazione")]
        [Category("D) Calcolo")]
        [Position(0, 0, 0)]
        public string NomeCombinazione
        {
            // Recomputed on every read from Combinazione. The base getNomeCombinazione returns an
            // empty string, so the text comes from subclasses.
            get { return setVarS("NomeCombinazione",getNomeCombinazione(Combinazione)); }
        }

        [Description("Condizione")]
        [Category("D) Calcolo")]
        [Position(0, 0, 0)]
        public int Condizione
        {
            get
            {
                // Same pattern as Combinazione: solaio is read when present, and the stored value
                // is used otherwise.
                if (!Object.Equals(solaio, null))
                    return setVarI("Condizione",solaio.getCondizione());
                return getVarI("Condizione");
            }
            set { setVar("Condizione", value); }
        }
        [DisplayName("Max combinazioni")]
        [Description("Numero massimo di combinazione")]
        [Category("D) Calcolo")]
        [Position(0, 0, 0)]
        public int MaxCombinazioni
        {
            get
            {
                // Read from the shared solaio when it exists, otherwise from the stored value.
                if (!Object.Equals(solaio, null))
                    return setVarI("MaxCombinazioni",solaio.getMaxCombinazione());
                return getVarI("MaxCombinazioni");
            }
            set { setVar("MaxCombinazioni", value); }
        }
        [DisplayName("Max condizioni")]
        [Description("Numero massimo di condizione")]
        [Category("D) Calcolo")]
        [Position(0, 0, 0)]
        public int MaxCondizioni
        {
            get
            {
                // Read from the shared solaio when it exists, otherwise from the stored value.
                if (!Object.Equals(solaio, null))
                    return setVarI("MaxCondizioni", solaio.getMaxCondizione());
                return getVarI("MaxCondizioni");
            }
            set { setVar("MaxCondizioni", value); }
        }

        [Description("Se attivo allora gli elementi sono stati creati in automatico")]
        [Browsable(false)]
        public bool bAuto
        {
            // When true, onRemoving deletes every object listed in Elementi together with this
            // section.
            get { return getVarB("bAuto"); }
            set { setVar("bAuto", value); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Inclinazione")]
        [Description("Inclinazione in gradi del solaio")]
        [Category("C) Geometria")]
        public double Inclinazione
        {
            // Degrees. drawSezione, drawSchema and draw rotate the span geometry by this value
            // after converting it to radians (angle * PI / 180).
            get { return getVarD("Inclinazione"); }
            set { setVar("Inclinazione", value); }
        }
        #endregion

        #region Metodi Virtuali
        public override string getName()
        {
            return Nome;
        }

        public override int csiType()
        {
            return (int)csiTypes.ot_SezioneSolaio;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcons.sezioneSolaio;
        }

        /// <summary>
        /// Declares Piano as the parent type. csiParentRelation links this object's Piano property
        /// to the parent's Nome.
        /// </summary>
        public override int csiParent()
        {
            return (int)csiTypes.ot_Piano;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }

        public override bool includiInTavola()
        {
            return true;
        }

        /// <summary>
        /// Casts csiObj to csiSezioneSolaio, so passing any other type throws InvalidCastException.
        /// ToArray gives this object its own array, but the csiObjectInSelection entries in it are
        /// the same instances as the source's. When the source has no Elementi, the current list is
        /// kept.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            if (!Object.Equals(((csiSezioneSolaio)csiObj).Elementi, null))
                this.Elementi = ((csiSezioneSolaio)csiObj).Elementi.ToArray<csiObjectInSelection>();

            this.Inclinazione = ((csiSezioneSolaio)csiObj).Inclinazione;

            this.X = ((csiSezioneSolaio)csiObj).X;
            this.Y = ((csiSezioneSolaio)csiObj).Y;
            this.X2 = ((csiSezioneSolaio)csiObj).X2;
            this.Y2 = ((csiSezioneSolaio)csiObj).Y2;
        }

        public override csiTypes getPrintOptions()
        {
            return csiTypes.ot_OpzioniStampaSolaio;
        }

        /// <summary>
        /// The base returns 0. checkProgetto passes that value to getObject, so subclasses override
        /// this to name their project options type.
        /// </summary>
        public virtual csiTypes getProjectOptions()
        {
            return 0;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Sez."+Nome;
        }

        /// <summary>
        /// Adds six entries keyed by title to the base dictionary. A title already used by the base
        /// would make Add throw ArgumentException. Aggiorna, Verifica and Campate take
        /// commands.Count + 1 as their number at the moment they are added. With an empty base,
        /// Aggiorna gets 3 and Verifica gets 5.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;

            cmd = new csiActionCommand(component, (object)this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, (object)this);
            cmd.cmd = 5;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.drawmode = (int)csiDrawMode.drawModeValue.uTav;
            cmd.title = "Disegna schema";
            cmd.icon = (int)csiIcons.sezioneSolaio_Disegna;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            // bSend2obj with a cmd that depends on position marks this as an action routed back to
            // the object. ExecuteAction finds such actions by title through getCommandKey.
            cmd = new csiActionCommand(component, (object)this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bCADView = true;
            cmd.icon = (int)csiIcons.view_update;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Aggiorna";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, (object)this);
            cmd.cmd = 39;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Visualizza elementi";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, (object)this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bCADView = true;
            cmd.icon = (int)csiIcons.elementoStrutturale_Verifica;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.bRefreshView = false;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmd.title = "Verifica";
            commands.Add(cmd.title, cmd);

            // No objID is set here, unlike the other entries. ExecuteAction handles this title
            // itself.
            cmd = new csiActionCommand(component, (object)this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.icon = (int)csiIcons.campoSolaio;
            cmd.title = "Campate";
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        /// <summary>
        /// Only "Campate" is handled here; every other key goes to the base. The commands are
        /// rebuilt on each call so that the numbers match the ones shown to the user.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if(cmd.Equals("Campate"))
            {
                csiObjectInSelection[] list = component.getObjectsInSelection(Elementi, (int)getTipoCampo());
                if (!Object.Equals(list, null))
                {
                    // With more than one element of the campo type, they are all selected and
                    // opened in a list editor. Otherwise the data editor opens on the first one.
                    if (list.Length > 1)
                    {
                        component.clearObjectSelected((int)getTipoCampo());
                        component.setObjectsSelected(Elementi, (int)getTipoCampo(), true);
                        csiActionCommand.ShowListEditorSelected(component, (object)this, (int)getTipoCampo(), "Campate");
                    }
                    else
                        csiActionCommand.ShowDataEdit(this.component, (object)this, (int)getTipoCampo(), list[0].objID);
                }


                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public virtual void prepareForDiagrammi()
        {
            return;
        }
        public virtual double[] getGammaMatSLU()
        {
            return null;
        }
        public virtual double[] getGammaMatSLE()
        {
            return null;
        }
        /// <summary>
        /// Default value for subclasses that do not override it.
        /// </summary>
        public virtual double getKmod()
        {
            return 0.6;
        }
        public csiPiano getPiano()
        {
            // Looks up the parent Piano by name. It returns null when Piano holds the unassigned
            // placeholder or a name that no longer exists.
            return (csiPiano)component.getObject(csiParent(), "Nome", this.Piano);
        }
        /// <summary>
        /// Keeps only the elements whose outline the cut line crosses with a positive length. The
        /// loop stops at the first element whose checkSection fails, so that element and every
        /// later one are dropped. Each entry must resolve to a csiProduct, or the cast throws.
        /// </summary>
        public override void saveElements(csiObjectInSelection[] list)
        {
            List<csiObjectInSelection> objs = new List<csiObjectInSelection>();

            foreach (csiObjectInSelection obj in list)
            {
                csiProduct elemento = (csiProduct)obj.getCsiObject(component);
                if (!elemento.checkSection(this))
                    break;

                if (getDist(elemento) > 0)
                    objs.Add(obj);
            }

            base.saveElements(objs.ToArray<csiObjectInSelection>());
        }
        /// <summary>
        /// Gives the length of the chord the cut line makes through obj's outline. The local
        /// coordinates are shifted by obj's reference offset before the intersection. The length is
        /// returned only when the intersection gives exactly two points, for example (0,0) and
        /// (3,4) give 5. Anything else, or a null outline, returns 0.
        /// </summary>
        public double getDist(csiObject obj)
        {
            retta retta1 = new retta(this.X, this.Y, this.X2, this.Y2, true);

            csiRifInfo rifTrave = obj.getRif();
            point3D[] list = obj.loadCoords(0);
            if (Object.Equals(list, null))
                return 0.0;

            // Moves each vertex of the returned list in place, adding the reference offset so the
            // outline is compared with the line in the same coordinates.
            foreach (point3D p in list)
            {
                p.x = p.x + rifTrave.x;
                p.y = p.y + rifTrave.y;
            }
            point3D[] result = geometry.intersecaPoly(list, retta1);
            if (Object.Equals(result, null))
                return 0.0;

            if (result.Length == 2)
            {
                double h = Math.Sqrt(Math.Pow(result[1].x - result[0].x, 2.0) + Math.Pow(result[1].y - result[0].y, 2.0));
                return h;
            }
            return 0.0;
        }
        /// <summary>
        /// Finds where the cut line enters the first element: of the two intersection points, the
        /// one closer to the start point (X,Y). For example, distances 2 and 7 return the first
        /// point, and a tie also returns the first point. It returns null when the list is empty,
        /// the object is missing, or the intersection does not give two points.
        /// </summary>
        public point3D getFirstPoint()
        {
            if (Object.Equals(Elementi, null))
                return null;
            if (Elementi.Length == 0)
                return null;

            csiObject obj = Elementi[0].getCsiObject(component);
            if (Object.Equals(obj, null))
                return null;

            // Unlike getDist, the line is built with false as the last argument.
            retta retta1 = new retta(this.X, this.Y, this.X2, this.Y2, false);
            csiRifInfo rif = obj.getRif();
            point3D[] list = obj.loadCoords(0);
            if (Object.Equals(list, null))
                return null;

            foreach (point3D p in list)
            {
                p.x = p.x + rif.x;
                p.y = p.y + rif.y;
            }

            point3D[] result = geometry.intersecaPoly(list, retta1);
            if (Object.Equals(result, null))
                return null;


            if (result.Length == 2)
            {
                double d1 = Math.Sqrt(Math.Pow(result[0].x - this.X, 2.0) + Math.Pow(result[0].y - this.Y, 2.0));
                double d2 = Math.Sqrt(Math.Pow(result[1].x - this.X, 2.0) + Math.Pow(result[1].y - this.Y, 2.0));
                if (d1 <= d2)
                    return result[0];
                else
                    return result[1];
            }


            return null;
        }

        /// <summary>
        /// Converts rotZ from degrees to radians and passes it, with the offset (prog, dy), to
        /// trasformCoords.
        /// </summary>
        public point3D getGlobalPoint(point3D pto, double prog, double dy)
        {
            if (Object.Equals(pto, null))
                return null;

            return geometry.trasformCoords(pto, rotZ / 180 * Math.PI, new point3D(prog, dy, 0));
        }

        /// <summary>
        /// Negates the x and y of pto before applying the same rotation, with gpt as the offset.
        /// </summary>
        public point3D getLocalPoint(point3D pto, point3D gpt)
        {
            if (Object.Equals(pto, null))
                return null;

            return geometry.trasformCoords(new point3D(-pto.x, -pto.y, pto.z), rotZ / 180 * Math.PI, gpt);
        }

        public virtual string[] getPosizioni()
        {
            return null;
        }
        public virtual string[] getAppoggi()
        {
            return null;
        }
        /// <summary>
        /// Creates the four end loads (Fy and Mz for each end) only when no ot_CaricoVarSolaio
        /// exists for this link. Repeated calls therefore add no duplicates, and loads edited later
        /// are left alone.
        /// </summary>
        public void checkCarichi()
        {
            if (component.getDataCount((int)csiTypes.ot_CaricoVarSolaio, "Link", getLink()) == 0)
            {
                csiCarico.add(component, "ForzaSbalzoSx", "Q", "Fy", getLink(), "VAR", "SbalzoSx", 0);
                csiCarico.add(component, "MomentoSbalzoSx", "Q", "Mz", getLink(), "VAR", "SbalzoSx", 0);
                csiCarico.add(component, "ForzaSbalzoDx", "Q", "Fy", getLink(), "VAR", "SbalzoDx", 0);
                csiCarico.add(component, "MomentoSbalzoDx", "Q", "Mz", getLink(), "VAR", "SbalzoDx", 0);
            }

        }
        public virtual int getNumCondizioni()
        {
            return 0;
        }
        public virtual csiTypes getTipoAppoggio()
        {
            return csiTypes.ot_Trave;
        }
        /// <summary>
        /// Decides which element type counts as a campo in SbalzoSx, SbalzoDx, Tratti,
        /// ExecuteAction and creaSchemaDiCalcolo. drawSezione also branches on it to choose the LC,
        /// steel or wood drawing.
        /// </summary>
        public virtual csiTypes getTipoCampo()
        {
            return csiTypes.ot_CampoSolaioLC;
        }

        public virtual csiTypes getTipoTrattoSezione()
        {
            return csiTypes.ot_TrattoSezioneSolaio;
        }

        public virtual void checkNormativa()
        {
        }

        /// <summary>
        /// True when any listed object has UpdateDraw set, and also when an entry in Elementi is
        /// null. A null Elementi counts as not modified.
        /// </summary>
        public bool isModified()
        {
            if (Object.Equals(Elementi, null))
                return false;

            foreach(csiObjectInSelection s in Elementi)
            {
                if (!Object.Equals(s, null))
                {
                    if (s.getCsiObject(component).UpdateDraw)
                        return true;
                }
                else
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sets UpdateDraw on every listed object that is not null. checkGeometry calls it with
        /// false after rebuilding, so isModified then returns false until an element changes.
        /// </summary>
        public void setModified(bool active)
        {
            if (!Object.Equals(Elementi, null))
            {
                foreach (csiObjectInSelection s in Elementi)
                {
                    if (!Object.Equals(s, null))
                    {
                        s.getCsiObject(component).UpdateDraw = active;
                    }
                }
            }
        }
        public virtual string getNomeCombinazione(int cc)
        {
            return "";
        }
        /// <summary>
        /// Looks up object index 1 of the getProjectOptions type and reports whether it was found.
        /// progetto is overwritten on every call, including with null.
        /// </summary>
        public virtual bool checkProgetto()
        {
            progetto = component.getObject((int)getProjectOptions(), 1);
            return !Object.Equals(progetto, null);
        }

        public virtual bool checkMateriali()
        {
            return true;
        }
        public virtual bool checkOpzioniSL()
        {
            return true;
        }
        public virtual bool checkOpzioniStampa()
        {
            return true;
        }

        /// <summary>
        /// Needs a built solaio, and throws NullReferenceException when there is none. It first
        /// deletes every existing tratto whose Sezione equals Nome, then adds one per luce. Names
        /// and support names depend on the end flags. With bSbalzoSx set and three luci, luce 1 is
        /// "Sbalzo a sinistra" with Trave2 taken from appoggio 1, and luce 2 is "Campata 1" between
        /// appoggi 1 and 2.
        /// </summary>
        public virtual void generaTratti()
        {
            component.clearData((int)csiTypes.ot_TrattoSezioneSolaio, "Sezione", Nome);

            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                csiTrattoSezioneSolaio trattoNew = new csiTrattoSezioneSolaio(component);
                // campoLink is the field at this luce. It supplies the load values copied further
                // down, so a link that does not resolve makes those lines throw.
                csiCampoSolaio campoLink = (csiCampoSolaio)csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i));
                trattoNew.createDataRow();
                trattoNew.setDefault();
                trattoNew.Sezione = this.Nome;
                trattoNew.setVar("CampoSolaio", csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i)).getName());

                // The first luce is tested before the last, so a model with a single luce is named
                // and linked only by this branch.
                if (i == 1)
                {
                    if (solaio.bSbalzoSx)
                    {
                        trattoNew.Nome = "Sbalzo a sinistra";
                        trattoNew.setVar("Trave1", "");
                        string link = solaio.getLinkAppoggio(1);
                        csiObject appoggio = csiObjectLink.getCsiObject(component, link);
                        if (!Object.Equals(appoggio, null))
                            trattoNew.setVar("Trave2", appoggio.getVarS("Nome"));
                    }
                    else
                    {
                        trattoNew.Nome = "Campata 1";
                        string link = solaio.getLinkAppoggio(1);
                        csiObject appoggio = csiObjectLink.getCsiObject(component, link);
                        if (!Object.Equals(appoggio, null))
                            trattoNew.setVar("Trave1", appoggio.getVarS("Nome"));
                        link = solaio.getLinkAppoggio(2);
                        appoggio = csiObjectLink.getCsiObject(component, link);
                        if (!Object.Equals(appoggio, null))
                            trattoNew.setVar("Trave2", appoggio.getVarS("Nome"));
                    }
                }
                else if (i == solaio.getNumLuci())
                {
                    if (solaio.bSbalzoDx)
                    {
                        // The last appoggio index is one lower when a left overhang exists. For
                        // example, four luci with both overhangs give three appoggi, and pos
                        // becomes 3.
                        int pos = i;
                        if (solaio.bSbalzoSx)
                            pos = i - 1;
                        trattoNew.Nome = "Sbalzo a destra";
                        trattoNew.setVar("Trave1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(pos)).getVarS("Nome"));
                        trattoNew.setVar("Trave2", "");
                    }
                    else
                    {
                        // With a left overhang, the appoggio numbering lags the luce index by one.
                        // Luce i then sits between appoggi i-1 and i, and is named "Campata i-1".
                        if (solaio.bSbalzoSx)
                        {
                            trattoNew.Nome = "Campata " + (i - 1).ToString();
                            trattoNew.setVar("Trave1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                            trattoNew.setVar("Trave2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                        }
                        else
                        {
                            trattoNew.Nome = "Campata " + i.ToString();
                            trattoNew.setVar("Trave1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                            trattoNew.setVar("Trave2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
                        }
                    }
                }
                else
                {
                    if (solaio.bSbalzoSx)
                    {
                        trattoNew.Nome = "Campata " + (i - 1).ToString();
                        trattoNew.setVar("Trave1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                        trattoNew.setVar("Trave2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    }
                    else
                    {
                        trattoNew.Nome = "Campata " + i.ToString();
                        trattoNew.setVar("Trave1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                        trattoNew.setVar("Trave2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
                    }
                }
                // Geometry per luce comes straight from the model through the index i, which
                // starts at 1.
                trattoNew.Luce = solaio.getLuceTratto(i);
                trattoNew.H = solaio.getHTratto(i);
                trattoNew.Lt = solaio.getLtTratto(i);
                trattoNew.It = solaio.getItTratto(i);

                // The load inputs are copied from the linked field so that drawSchema and the
                // tratto show the values used to build the model.
                trattoNew.setVar("G1", campoLink.G1);
                trattoNew.setVar("G2", campoLink.G2);
                trattoNew.setVar("Qk", campoLink.Qk);
                trattoNew.setVar("TipoQk", campoLink.TipoQk);
                trattoNew.setVar("Qneve", campoLink.Qneve);
                trattoNew.setVar("Qvento", campoLink.Qvento);

                // Results from the model are stored divided by 100 here. getRisultatiDiCalcolo
                // later overwrites them with the unscaled values, rounded.
                trattoNew.Q = solaio.getQ(i) / 100;
                trattoNew.M1 = solaio.getM1(i) / 100;
                trattoNew.M2 = solaio.getM2(i) / 100;
                trattoNew.T1 = solaio.getT1(i) / 100;
                trattoNew.T2 = solaio.getT2(i) / 100;
                trattoNew.M12 = solaio.getM12(i) / 100;

                this.component.addNewObject(trattoNew);


            }
        }
        /// <summary>
        /// The base returns null, and creaSchemaDiCalcolo then stops without building anything. The
        /// calculation only works through a subclass.
        /// </summary>
        public virtual Solaio createSolaio()
        {
            return null;
        }
        public virtual void fillTratto(Tratto tratto, csiTipologia tipologia)
        {
        }

        /// <summary>
        /// No 2D or 3D shape in the base, so the uSolido branch of draw draws nothing unless a
        /// subclass overrides getShape3D.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return null;
        }

        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return null;
        }

        /// <summary>
        /// Switches to this object's layer and restores the previous one at the end. It refreshes
        /// the options on every draw and marks this section as the current object. What it draws
        /// depends on mode.drawmode: uPiano draws the cut line, uSolido draws the 3D shape, and
        /// uTav draws the schema.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject drawTavola = this.component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string layer = mode.view.changeLayer(getLayerName(mode));

            checkProgetto();
            checkMateriali();
            checkOpzioniSL();

            this.component.setCurrentObject(csiType(), index);

            if (mode.drawmode == (int)csiDrawMode.drawModeValue.uPiano)
            {
                // The plan view draws only for viewmode 0 or 1: the cut line, with the name
                // written at both ends.
                if (mode.viewmode <= 1)
                {
                    csiRifInfo rif = getRif(drawTavola);
                    mode.view.setLink(csiType(), ID);
                    mode.view.setTooltip(getTooltip(mode));

                    mode.cadView().addLine(X, Y, X2, Y2);
                    mode.cadView().addText(X, Y, Nome, 10);
                    mode.cadView().addText(X2, Y2, Nome, 10);
                }
            }
            else if (mode.drawmode == (int)csiDrawMode.drawModeValue.uSolido)
            {
                csiShape3D shape = this.getShape3D(mode, getRif(drawTavola));
                if (!Object.Equals(shape, null))
                    shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == (int)csiDrawMode.drawModeValue.uTav)
            {
                // Drawing children needs a non-null Elementi. checkGeometry rebuilds solaio and
                // all tratti before any view. It runs outside the try, so its exceptions (such as
                // too few elements) are not caught here.
                if (mode.bShowChildreen && !Object.Equals(Elementi, null))
                {
                    checkGeometry();

                    try
                    {
                        this.component.clearMessages();

                        // "Default" is rewritten on mode itself, so later readers of
                        // mode.viewmodeName see "Schema".
                        if (mode.viewmodeName.Equals("Default"))
                            mode.viewmodeName = "Schema";

                        if (mode.viewmodeName.Equals("Schema"))
                        {
                            drawSchema(mode);
                        }
                        else if (mode.viewmodeName.Equals("Sezione"))
                        {
                            drawSezione(mode);
                        }
                        else if (mode.viewmodeName.Equals("Diagrammi"))
                        {
                            // The base prepareForDiagrammi does nothing. Subclasses can prepare
                            // the model before drawDiagrammi reads its results.
                            prepareForDiagrammi();
                            drawDiagrammi(mode);
                        }

                        // Messages are cleared before drawing, so this check only reports log
                        // entries produced by this draw.
                        if (component.getCountMessages(csiObjectMsgLink.Tipo.log) > 0)
                            component.checkMessages("Log.Draw");

                    }
                    catch (Exception ex)
                    {
                        csiActionCommand.ShowMessage(component, this, ex.Message);
                    }

                }

            }

            mode.view.changeLayer(layer);
        }

        public virtual void drawSezioneTravetto(csiDrawMode mode)
        {

        }

        /// <summary>
        /// Draws a longitudinal section in centimetres along the tratti of this section. X is the
        /// running abscissa. For each tratto it draws the previous support as a block below 0, then
        /// the field outline rotated by the inclination, and a cross-section detail above the
        /// midpoint. The last support is drawn after the loop. Tratti whose field or tipologia is
        /// missing, or that have no support, are skipped and do not advance X.
        /// </summary>
        public void drawSezione(csiDrawMode mode)
        {
            bool bDrawTravi = true;
            bool bDrawSection = true;
            double angolo = this.Inclinazione * Math.PI / 180;
            double X = 0;
            double H = 0;
            double Lcampo = 0;

            csiProduct travePrev = null;
            csiProduct traveNext = null;
            double[] misura = new double[1];
            IEdsCADView view = mode.cadView();
            view.setMisure(1, 0);
            view.setTextHeight(5);

            csiObject[] list = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaio, "Sezione", Nome);
            if (Object.Equals(list, null) || list.Length == 0)
                return;

            for (int i = 1; i <= list.Length; i++)
            {
                double m1 = 0.0;
                double m2 = 0.0;
                csiTrattoSezioneSolaio tratto = (csiTrattoSezioneSolaio)list[i - 1];
                if (!Object.Equals(tratto, null))
                {
                    csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tratto.CampoSolaio);
                    if (!Object.Equals(campo, null))
                    {
                        csiTipologia tipologia = campo.getTipologia();
                        if (!Object.Equals(tipologia, null))
                        {
                            travePrev = null;
                            if (!tratto.Appoggio1.Equals(""))
                                travePrev = (csiProduct)(csiObject)component.getObject((int)getTipoAppoggio(), "Nome", tratto.Appoggio1);

                            traveNext = null;
                            if (!tratto.Appoggio2.Equals(""))
                                traveNext = (csiProduct)(csiObject)component.getObject((int)getTipoAppoggio(), "Nome", tratto.Appoggio2);


                            if (!Object.Equals(travePrev, null) || !Object.Equals(traveNext, null))
                            {

                                if (!Object.Equals(travePrev, null))
                                {
                                    csiTipologia TipologiaTrave1 = travePrev.getTipologia();
                                    double larghezzaTrave1 = TipologiaTrave1.Forma3D.getLarghezza(uSdM_L.cm);
                                    double altezzaTrave1 = TipologiaTrave1.Forma3D.getAltezza(uSdM_L.cm);
                                    // Shifts the start left by half the first beam width so the
                                    // first support is centred on 0. For example, a 30 cm beam
                                    // starts at -15.
                                    if (i == 1)
                                        X = X - (larghezzaTrave1 / 2);
                                    view.setTooltip(travePrev.objectName() + travePrev.Nome);
                                    view.setLink(travePrev.csiType(), travePrev.ID);

                                    if (bDrawTravi)
                                        view.polyline3DStart(csiColor.byLayer, "//", 4);
                                    else
                                        view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);

                                    view.polyline3DAdd((X + 0), -altezzaTrave1, 0);
                                    view.polyline3DAdd((X + larghezzaTrave1), -altezzaTrave1, 0);
                                    view.polyline3DAdd((X + larghezzaTrave1), 0, 0);
                                    view.polyline3DAdd((X + 0), 0, 0);
                                    view.polyline3DEnd(true);
                                    misura[0] = larghezzaTrave1;
                                    view.misureH(X + 0, -altezzaTrave1, -30, misura);
                                    X = X + larghezzaTrave1;
                                    // m1 and m2 are half beam widths. They extend the field
                                    // outline into the supports at both ends.
                                    m1 = larghezzaTrave1 / 2;
                                }

                                if (!Object.Equals(traveNext, null))
                                {
                                    csiTipologia TipologiaTrave2 = traveNext.getTipologia();
                                    double larghezzaTrave2 = TipologiaTrave2.Forma3D.getLarghezza(uSdM_L.cm);

                                    m2 = larghezzaTrave2 / 2;
                                }

                                // Rotates the drawing frame by the inclination for the field
                                // outline. The frame is reset after the measurement.
                                view.setGlobal(0, 0, 1, angolo);

                                // LuceNetta is multiplied by 100 to match the centimetre beam
                                // widths. H is the rise of this tratto: for example, 400 cm at 10°
                                // gives about 69.5.
                                Lcampo = tratto.LuceNetta * 100;
                                H = Lcampo * Math.Sin(angolo);

                                // Positions in data used here: [0] thickness, [1] spacing, [2] rib
                                // width, [3] top layer, and [4] to [6] for the steel and wood
                                // cases. A null array stops the drawing with a message.
                                double[] data = campo.getDimDrawSezione();
                                if (Object.Equals(data, null))
                                {
                                    csiActionCommand.ShowMessage(component, this, "Parametri della sezione non corretti");
                                    return;
                                }
                                double sPignatta = data[2];
                                double sGetto = data[0];
                                double intGetti = data[1];
                                double hMassetto = data[3];
                                if (sGetto == 0)
                                    sGetto = tipologia.Forma2D.getLarghezza(uSdM_L.m);

                                view.setTooltip(campo.objectName() + campo.Nome);
                                view.setLink(campo.csiType(), campo.ID);

                                // Steel and wood fields are raised so that their top sits at
                                // sGetto + hMassetto and their bottom at 0. LC fields keep 0, so
                                // they hang below the axis. For example, 20 and 4 place steel at
                                // 0..24 and LC at -24..0.
                                double hGeometrica = 0;
                                if (getTipoCampo() == csiTypes.ot_CampoSolaioAcciaio || getTipoCampo() == csiTypes.ot_CampoSolaioLegno)
                                    hGeometrica = sGetto + hMassetto;

                                view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                                view.polyline3DAdd((X + 0)-m1, (hGeometrica)-(sGetto + hMassetto), 0);
                                view.polyline3DAdd((X + Lcampo) + m2, (hGeometrica)-(sGetto + hMassetto), 0);
                                view.polyline3DAdd((X + Lcampo) + m2, (hGeometrica), 0);
                                view.polyline3DAdd((X + 0)-m1, (hGeometrica), 0);
                                view.polyline3DEnd(true);

                                view.setTooltip(campo.objectName() + campo.Nome);
                                view.setLink(campo.csiType(), campo.ID);

                                // LC fields also get an inner outline that leaves out the top
                                // layer (hMassetto).
                                if (this.getTipoCampo() == csiTypes.ot_CampoSolaioLC)
                                {
                                    if (bDrawTravi)
                                        view.polyline3DStart(csiColor.byLayer, "-", 4);
                                    else
                                        view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                                    view.polyline3DAdd((X + 0)-m1, (hGeometrica)-(sGetto + hMassetto), 0);
                                    view.polyline3DAdd((X + Lcampo) + m2, (hGeometrica)-(sGetto + hMassetto), 0);
                                    view.polyline3DAdd((X + Lcampo) + m2, (hGeometrica)-(hMassetto), 0);
                                    view.polyline3DAdd((X + 0)-m1, (hGeometrica)-(hMassetto), 0);
                                    view.polyline3DEnd(true);
                                }

                                if (this.getTipoCampo() == csiTypes.ot_CampoSolaioAcciaio)
                                {
                                    double spessoreTexParete = 2;
                                    view.addLine((X + 0)-m1, (hGeometrica)-(sGetto + hMassetto) + spessoreTexParete, (X + Lcampo) + m2, (hGeometrica)-(sGetto + hMassetto) + spessoreTexParete);
                                    view.addLine((X + 0)-m1, (hGeometrica)-(spessoreTexParete), (X + Lcampo) + m2, (hGeometrica)-(spessoreTexParete));
                                }


                                misura[0] = Lcampo;
                                view.misureH(X + 0, -sGetto, -30, misura);
                                view.setGlobal(0, 0, 1, 0);

                                // The detail is placed above the span midpoint, lifted by 30 and
                                // by the rise H, so it clears the inclined field.
                                double x = X + Lcampo / 2;
                                double y = hGeometrica + 30 + H;
                                // Draws one LC joist as an inverted T: a rib of width sPignatta,
                                // then a flange of width intGetti centred on it. For example, rib
                                // 10 and spacing 50 give an overhang of (50 - 10) / 2 = 20 on each
                                // side.
                                if (this.getTipoCampo() == csiTypes.ot_CampoSolaioLC && bDrawSection)
                                {
                                    view.setTooltip("Sezione travetto");
                                    view.polyline3DStart(csiColor.byLayer, "VUOTO", 8);
                                    view.polyline3DAdd(x, y, 0);
                                    view.polyline3DAdd(x + sPignatta, y, 0);
                                    view.polyline3DAdd(x + sPignatta, y + sGetto, 0);
                                    view.polyline3DAdd(x + sPignatta + (intGetti - sPignatta) / 2, y + sGetto, 0);
                                    view.polyline3DAdd(x + sPignatta + (intGetti - sPignatta) / 2, y + sGetto + hMassetto, 0);
                                    view.polyline3DAdd(x - (intGetti - sPignatta) / 2, y + sGetto + hMassetto, 0);
                                    view.polyline3DAdd(x - (intGetti - sPignatta) / 2, y + sGetto, 0);
                                    view.polyline3DAdd(x, y + sGetto, 0);
                                    view.polyline3DEnd(true);
                                    misura[0] = sPignatta;
                                    view.misureH(x, y, -10, misura);
                                    misura[0] = intGetti;
                                    view.misureH(x - (intGetti - sPignatta) / 2, y + sGetto + hMassetto, 5, misura);
                                    misura[0] = hMassetto;
                                    view.misureV(x - (intGetti - sPignatta) / 2, y + sGetto, -5, misura);
                                    misura[0] = sGetto;
                                    view.misureV(x - (intGetti - sPignatta) / 2, y, -5, misura);
                                }
                                else if (this.getTipoCampo() == csiTypes.ot_CampoSolaioAcciaio)
                                {
                                    // Draws the profile named by the tipologia three times at
                                    // spacing intGetti, centred on the midpoint. The frame origin
                                    // is then left at (x, y), so the following measurements at 0,0
                                    // are local to the detail, and the frame is reset afterwards.
                                    csiTipologia tpAcciaio = component.getTipologia(tipologia.getParameterS("profilato"), true);
                                    if (!Object.Equals(tpAcciaio, null))
                                    {
                                        double spTexParete = 2;
                                        double hTexTotale = data[4];
                                        x = x - (sPignatta + 2 * intGetti) / 2;
                                        csiShape2D shape = tpAcciaio.getShape2D(mode, getRif());
                                        if (!Object.Equals(shape, null))
                                        {
                                            view.setGlobal(x, y, 1, 0);
                                            shape.draw(mode.cadView());

                                            view.setGlobal(x + intGetti, y, 1, 0);
                                            shape.draw(mode.cadView());

                                            view.setGlobal(x + 2 * intGetti, y, 1, 0);
                                            shape.draw(mode.cadView());

                                            view.setGlobal(x, y, 1, 0);
                                        }
                                        misura[0] = sPignatta;
                                        view.misureH(0, 0, -10, misura);
                                        misura[0] = intGetti;
                                        view.misureH(intGetti + (sPignatta / 2), 0, -10, misura);
                                        misura[0] = sGetto;
                                        view.misureV(0, 0, -10, misura);
                                        view.addLine(0, 0, sPignatta + 2 * intGetti, 0);
                                        view.addLine(0, sGetto, sPignatta + 2 * intGetti, sGetto);

                                        // Rectangles are drawn only when data[4] is positive: a
                                        // hatched infill between the profiles above that height,
                                        // and the outlines below.
                                        if (hTexTotale > 0)
                                        {
                                            view.addRectangle(csiColor.byLayer, "-", ((sPignatta - (sPignatta / 2)) + (spTexParete / 2)), spTexParete, intGetti - spTexParete, hTexTotale, 0);
                                            view.addRectangle(csiColor.byLayer, "-", ((sPignatta - (sPignatta / 2)) + (spTexParete / 2)) + intGetti, spTexParete, intGetti - spTexParete, hTexTotale, 0);

                                            view.setHatch("USER:AR-CONC", 0.05, 0);
                                            view.addRectangle(csiColor.byLayer, "USER:AR-CONC", ((sPignatta - (sPignatta / 2)) + (spTexParete / 2)), spTexParete + hTexTotale, intGetti - spTexParete, sGetto - hTexTotale - (2 * spTexParete), 0);
                                            view.addRectangle(csiColor.byLayer, "USER:AR-CONC", ((sPignatta - (sPignatta / 2)) + (spTexParete / 2)) + intGetti, spTexParete + hTexTotale, intGetti - spTexParete, sGetto - hTexTotale - (2 * spTexParete), 0);
                                        }

                                        if (hMassetto > 0)
                                        {
                                            view.addRectangle(csiColor.byLayer, "//", 0, sGetto, (sPignatta + 2 * intGetti), hMassetto, 0);
                                            misura[0] = hMassetto;
                                            view.misureV(0, sGetto, -10, misura);
                                        }
                                        view.setGlobal(0, 0, 1, 0);
                                    }
                                }
                                else if (this.getTipoCampo() == csiTypes.ot_CampoSolaioLegno)
                                {
                                    // Wood fields draw three rectangles of width sPignatta at
                                    // spacing intGetti. On top goes either only the top layer
                                    // (hMassetto) or, when hSolettaLegno is nonzero, a slab and
                                    // then the top layer.
                                    double hSolettaLegno = data[4];
                                    double spTexParete = data[5];
                                    double spTexPignatta = data[6];
                                    x = x - (sPignatta + 2 * intGetti) / 2;
                                    view.addRectangle(csiColor.byLayer, "", x, y, sPignatta, sGetto, 0);
                                    view.addRectangle(csiColor.byLayer, "", x + intGetti, y, sPignatta, sGetto, 0);
                                    view.addRectangle(csiColor.byLayer, "", x + 2 * intGetti, y, sPignatta, sGetto, 0);
                                    misura[0] = sPignatta;
                                    view.misureH(x, y, -10, misura);
                                    misura[0] = intGetti;
                                    view.misureH(x + intGetti + sPignatta / 2, y, -10, misura);
                                    misura[0] = sGetto;
                                    view.misureV(x, y, -10, misura);

                                    if (hSolettaLegno == 0)
                                    {
                                        view.addRectangle(csiColor.byLayer, "//", x, y + sGetto, (sPignatta + 2 * intGetti), hMassetto, 0);
                                        misura[0] = hMassetto;
                                        view.misureV(x, y + sGetto, -10, misura);
                                    }
                                    else
                                    {
                                        view.addRectangle(csiColor.byLayer, "//", x, y + sGetto, (sPignatta + 2 * intGetti), hSolettaLegno, 0);
                                        view.addRectangle(csiColor.byLayer, "//", x, y + sGetto + hSolettaLegno, (sPignatta + 2 * intGetti), hMassetto, 0);
                                        misura[0] = hSolettaLegno;
                                        view.misureV(x, y + sGetto, -10, misura);
                                        misura[0] = hMassetto;
                                        view.misureV(x, y + sGetto + hSolettaLegno, -10, misura);
                                    }
                                }
                                // X grows by the start beam width and the span length, so the next
                                // tratto's support begins where this field ends.
                                X = X + Lcampo;
                            }
                        }
                    }
                }
            }

            // traveNext still holds the end support of the last tratto drawn. It is drawn raised
            // by H, the rise of that tratto, so it meets the inclined end.
            if (!Object.Equals(traveNext, null))
            {
                double Xsin = H;
                csiTipologia TipologiaTrave1 = traveNext.getTipologia();
                double larghezzaTrave1 = TipologiaTrave1.Forma3D.getLarghezza(uSdM_L.cm);
                double altezzaTrave1 = TipologiaTrave1.Forma3D.getAltezza(uSdM_L.cm);

                view.setTooltip(travePrev.objectName() + traveNext.Nome);
                view.setLink(traveNext.csiType(), traveNext.ID);
                if (bDrawTravi)
                    view.polyline3DStart(csiColor.byLayer, "//", 4);
                else
                    view.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                view.polyline3DAdd((X + 0), Xsin - altezzaTrave1, 0);
                view.polyline3DAdd((X + larghezzaTrave1), Xsin - altezzaTrave1, 0);
                view.polyline3DAdd((X + larghezzaTrave1), Xsin, 0);
                view.polyline3DAdd((X + 0), Xsin, 0);
                view.polyline3DEnd(true);
                misura[0] = larghezzaTrave1;
                view.misureH(X + 0, Xsin - altezzaTrave1, -30, misura);
            }
        }

        /// <summary>
        /// Draws the span lines with their supports and, for each field, load bars scaled to the
        /// largest load found. The labels are drawn once, left of the start. For Normativa starting
        /// with "NTC" the rows are G1, G2 and Q; otherwise they are G and Q. The load rows are
        /// lifted by Hprog*kScale, the total rise, so they clear an inclined line.
        /// </summary>
        public void drawSchema(csiDrawMode mode)
        {
            int dec = 2;
            double[] misura = new double[1];
            double angolo = this.Inclinazione * Math.PI / 180;
            // Ltot is in metres; kScale 100 converts the rise into drawing units. For example, 5 m
            // at 10° gives a lift of about 86.8.
            double Hprog = Ltot * Math.Sin(angolo);
            IEdsCADView view = mode.cadView();

            view.setMisure(0.01, 2);

            double X = 0.0;
            double X0 = 10;
            double tScale = 7;
            double Y = 0.0;
            double kScale = 100;

            view.setGlobal(0, Hprog * kScale, 1, 0);
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                view.addText(X - (3 * X0), Y + 1.0 * X0, "G1", tScale);
                view.addText(X - (3 * X0), Y + 3.0 * X0, "G2", tScale);
                view.addText(X - (3 * X0), Y + 5.0 * X0, "Q", tScale);
            }
            else
            {
                view.addText(X - (3 * X0), Y + 1.0 * X0, "G", tScale);
                view.addText(X - (3 * X0), Y + 5.0 * X0, "Q", tScale);
            }



            view.setGlobal(0, 0, 1, 0);

            // hMax is the largest of G1, G2 and Qk+Qneve+Qvento over all fields. A bar of value v
            // is X0*v/hMax high, so the largest is 10 units tall. Bars are drawn only for positive
            // values, so hMax cannot be 0 when one is drawn.
            double hMax = 0.0;
            csiObject[] list = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaio, "Sezione", Nome);
            if (Object.Equals(list, null))
                return;

            for (int i = 1; i <= list.Length; i++)
            {
                csiTrattoSezioneSolaio tratto = (csiTrattoSezioneSolaio)list[i - 1];
                csiCampoSolaio temp = (csiCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tratto.CampoSolaio);
                if (!Object.Equals(temp, null))
                {
                    if (hMax < temp.G1)
                        hMax = temp.G1;
                    if (hMax < temp.G2)
                        hMax = temp.G2;
                    if (hMax < (temp.Qk + temp.Qneve + temp.Qvento))
                        hMax = temp.Qk + temp.Qneve + temp.Qvento;
                }
            }

            double Lcampo = 0;
            for (int i = 1; i <= list.Length; i++)
            {
                csiTrattoSezioneSolaio tratto = (csiTrattoSezioneSolaio)list[i - 1];
                csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tratto.CampoSolaio);
                if (!Object.Equals(tratto, null) && !Object.Equals(campo, null))
                {
                    Lcampo = tratto.Luce * 100;
                    bool SX = this.SbalzoSx;
                    // A support block is drawn at the start of each span, except before the first
                    // one when there is a left overhang.
                    if (i > 1 || SX == false)
                    {
                        view.setTooltip("Appoggio");
                        view.addBlock3d(X, Y - X0, 0, component.getBlocksPath() + "appoggio.dwg", X0, X0, 0, "", false);
                    }


                    StringBuilder tooltip = new StringBuilder();
                    tooltip.AppendLine("Campata " + i.ToString() + " L=" + ExtStrings.ToString(tratto.Luce, dec));
                    tooltip.AppendLine(campo.getTipologia().Nome);
                    view.setTooltip(tooltip.ToString());
                    view.setLink(campo.getLink());
                    // Only the span line is rotated; the span measurement and the load rows use
                    // the unrotated frame.
                    view.setGlobal(0, 0, 1, angolo);
                    view.addLine(X, Y, X + Lcampo, Y);
                    view.setGlobal(0, 0, 1, 0);

                    misura[0] = Lcampo;
                    view.misureH(X, Y, -50, misura);

                    view.setGlobal(0, Hprog * kScale, 1, 0);
                    if (progetto.getVarS("Normativa").StartsWith("NTC"))
                    {
                        double vG1 = campo.G1;
                        double vG2 = campo.G2;
                        double vQ = campo.Qk + campo.Qneve + campo.Qvento;
                        if (vG1 > 0)
                        {
                            view.setTooltip("G1=" + ExtStrings.ToString(vG1, dec));
                            view.addRectangle(csiColor.byLayer, "VUOTO", X, Y + 1.0 * X0, Lcampo, X0 * vG1 / hMax, 0);
                            view.addText((X + Lcampo / 2), Y + 1.0 * X0, ExtStrings.ToString(vG1, dec), tScale);
                        }
                        if (vG2 > 0)
                        {
                            view.setTooltip("G2=" + ExtStrings.ToString(vG2, dec));
                            view.addRectangle(csiColor.byLayer, "VUOTO", X, Y + 3.0 * X0, Lcampo, X0 * vG2 / hMax, 0);
                            view.addText((X + Lcampo / 2), Y + 3.0 * X0, ExtStrings.ToString(vG2, dec), tScale);
                        }
                        if (vQ > 0)
                        {
                            view.setTooltip("Q=" + vQ.ToString());
                            view.addRectangle(csiColor.byLayer, "VUOTO", X, Y + 5.0 * X0, Lcampo, X0 * vQ / hMax, 0);
                            view.addText((X + Lcampo / 2), Y + 5.0 * X0, ExtStrings.ToString(vQ, dec), tScale);
                        }
                    }
                    else
                    {
                        // Outside NTC, G is the sum of G1 and G2, and Q is Qk alone, while hMax
                        // also includes Qneve and Qvento.
                        double vG = campo.G1 + campo.G2;
                        double vQ = campo.Qk;
                        if (vG > 0)
                        {
                            view.setTooltip("G=" + vG.ToString());
                            view.addRectangle(csiColor.byLayer, "VUOTO", X, Y + 1.0 * X0, Lcampo, X0 * vG / hMax, 0);
                            view.addText((X + Lcampo / 2), Y + 1.0 * X0, ExtStrings.ToString(vG, dec), tScale);
                        }
                        if (vQ > 0)
                        {
                            view.setTooltip("Q=" + vQ.ToString());
                            view.addRectangle(csiColor.byLayer, "VUOTO", X, Y + 5.0 * X0, Lcampo, X0 * vQ / hMax, 0);
                            view.addText((X + Lcampo / 2), Y + 5.0 * X0, ExtStrings.ToString(vQ, dec), tScale);
                        }


                    }

                    view.setGlobal(0, 0, 1, 0);


                    view.setGlobal(0, 0, 1, angolo);
                    X = X + Lcampo;

                    // The closing support is placed at the advanced X in the rotated frame, and
                    // only when there is no right overhang.
                    if (i == list.Length && this.SbalzoDx == false)
                    {
                        view.setTooltip("Appoggio");
                        view.addBlock3d(X, Y - X0, 0, component.getBlocksPath() + "appoggio.dwg", X0, X0, 0, "", false);
                    }
                    view.setGlobal(0, 0, 1, 0);
                }
            }
        }

        /// <summary>
        /// Draws per-span load bars, span lines and supports from the stored tratto results of
        /// condition "1". It needs solaio, a progetto whose Schema equals Nome, and Calcolato true;
        /// otherwise it shows an error and returns. getRisultatiDiCalcolo throws when the tratti no
        /// longer match the model.
        /// </summary>
        public void drawSollecitazioni(csiDrawMode mode)
        {
            string _comb = "1";
            string _cond = "1";
            int _oldMode = 1;

            if (Object.Equals(solaio, null) || (!progetto.getVarS("Schema").Equals(Nome) || Calcolato == false))
            {
                csiActionCommand cmdClass = new csiActionCommand(component, this);
                cmdClass.ShowError("Schema non ancora calcolato");
                return;
            }

            csiObject[] list = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaio, "Sezione", Nome);
            if (Object.Equals(list, null))
                return;

            double height = 10;
            IEdsCADView view = mode.cadView();
            view.setMisure(1, 0);
            double[] misura = new double[1];

            int dec = 2;
            int cMode = 1;
            if (progetto.getVarS("Normativa").StartsWith("NTC08"))
                cMode = _oldMode;

            getRisultatiDiCalcolo(cMode, Convert.ToInt16(_cond));

            double X = 0.0;
            double Y = 0.0;
            double X0 = 10;
            double Ys = X0 * 10;
            double Ym = 25 * X0;
            double tScale = 0;
            double qMax = 0;
            // Starting sentinels: m1Max and t1Max track minima from 1e9, while m2Max and t2Max
            // track maxima from -1e9.
            double m1Max = 1000000000, m2Max = -1000000000, t1Max = 1000000000, t2Max = -1000000000;
            double minORmax = 0;


            for (int i = 1; i <= list.Length; i++)
            {
                csiTrattoSezioneSolaio tratto = (csiTrattoSezioneSolaio)list[i - 1];

                if (qMax < tratto.Q) qMax = tratto.Q;

                if (m1Max > tratto.M1) m1Max = tratto.M1;
                if (m1Max > tratto.M2) m1Max = tratto.M2;
                if (m2Max < tratto.M12) m2Max = tratto.M12;
                if (m2Max < tratto.M12) m2Max = tratto.M12;

                if (t1Max > tratto.T1) t1Max = tratto.T1;
                if (t1Max > tratto.T2) t1Max = tratto.T2;
                if (t2Max < tratto.T1) t2Max = tratto.T1;
                if (t2Max < tratto.T2) t2Max = tratto.T2;
                // tScale here is the total length in drawing units (Luce * 100). It is used to
                // centre the titles.
                tScale += tratto.Luce * 100;
            }

            // The larger magnitude divided by 5*X0 gives a scale divisor. The method throws when
            // either scale is zero, since the diagrams divide by these values.
            minORmax = Math.Max(Math.Abs(m2Max) / (5.0 * X0), Math.Abs(m1Max) / (5.0 * X0));
            t1Max = Math.Max(Math.Abs(t2Max) / (5.0 * X0), Math.Abs(t1Max) / (5.0 * X0));
            if (minORmax == 0 || t1Max == 0)
                throw new Exception("Impossibile disegnare il grafico (Max/Min=0)");


            if (progetto.getVarS("Normativa").StartsWith("NTC08"))
                mode.cadView().addText(X + tScale / 2 - 60, Y + (11) * X0, "COMBINAZIONE " + _comb, height);
            mode.cadView().addText(X + tScale / 2 - 60, Y + (10) * X0, "CONDIZIONE " + _cond, height);


            for (int i = 1; i <= list.Length; i++)
            {
                csiTrattoSezioneSolaio tratto = (csiTrattoSezioneSolaio)list[i - 1];
                csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", tratto.CampoSolaio);
                if (!Object.Equals(campo, null))
                {
                    double Lcampo = tratto.Luce * 100;
                    double vQ = tratto.Q;
                    bool SX = this.SbalzoSx;

                    misura[0] = Lcampo;
                    view.setMisure(0.01, 2);
                    view.misureH(X, Y, -20, misura);

                    if (i > 1 || SX == false)
                    {
                        mode.view.setTooltip("Trave");
                        mode.cadView().addBlock3d(X, Y - X0, 0, component.getBlocksPath() + "appoggio.dwg", X0, X0, 0, "", false);
                    }


                    mode.view.setTooltip("Campata " + i.ToString() + ": M1=" + ExtStrings.ToString(tratto.M1, dec) + " M12=" + ExtStrings.ToString(tratto.M12, dec) + " M2=" + ExtStrings.ToString(tratto.M2, dec));
                    mode.view.setLink(campo.getLink());
                    mode.cadView().addLine(X, Y, X + Lcampo, Y);
                    mode.cadView().addLine(X, Y - Ym, X + Lcampo, Y - Ym);
                    mode.cadView().addLine(X, Y - Ys, X + Lcampo, Y - Ys);


                    if (vQ > 0)
                    {
                        mode.view.setTooltip("Q=" + ExtStrings.ToString(tratto.Q, dec));
                        // The bar height is X0*Q/qMax, so the largest load is drawn 10 units tall.
                        mode.cadView().addRectangle(csiColor.byLayer, "|", X, Y + 5.0 * X0, Lcampo, X0 * vQ / qMax, 0);
                        view.addText((X + Lcampo / 2), Y + 5.0 * X0 + X0 * vQ / qMax + 1, ExtStrings.ToString(tratto.Q, dec), height);
                    }

                    X = X + Lcampo;

                    if (i == list.Length && this.SbalzoDx == false)
                    {
                        mode.view.setTooltip("Trave");
                        mode.cadView().addBlock3d(X, Y - X0, 0, component.getBlocksPath() + "appoggio.dwg", X0, X0, 0, "", false);
                    }
                }
            }
        }

        /// <summary>
        /// Samples the model every 0.1 m along each luce. It draws the moment envelope (red), the
        /// shear envelope 500 units lower (green) and the resisting moment as steps (orange).
        /// Deflection (blue) is drawn only when bComputeDef is set. Lengths are in metres and are
        /// multiplied by 100 for drawing. Each segment joins the previous sample, stored in the
        /// *Old variables, to the current one.
        /// </summary>
        public void drawDiagrammi(csiDrawMode mode)
        {
            if (Object.Equals(solaio, null) || Calcolato == false)
            {
                csiActionCommand cmdClass = new csiActionCommand(component, this);
                cmdClass.ShowError("Schema non ancora calcolato");
                return;
            }

            IEdsCADView view = mode.cadView();

            int scalaM = 10;
            int scalaV = 3;
            double X = 0.0;
            double Y = 0.0;
            double X0 = 10;
            double tScale = 0;
            double H = 500;
            double H2 = 700;
            bool bComputeDef = false;

            string block = component.getBlocksPath() + "appoggio.dwg";

            // Each divisor maps the largest envelope magnitude to scalaM*X0 (100 units) for
            // moments and scalaV*X0 (30 units) for shear.
            rInvM = Math.Max(solaio.getMaxInvSupM() / (scalaM * X0), solaio.getMaxInvInfM() / (scalaM * X0));
            rInvT = Math.Max(solaio.getMaxInvSupT() / (scalaV * X0), solaio.getMaxInvInfT() / (scalaV * X0));
            rDef = 0.00001;

            view.setLTScale(20);




            double Xold = 0.0;
            double deltaX = 0.1;
            double fOld = 0;
            double Lprog = 0;
            double invSomOld = 0;
            double invInfOld = 0;
            double tSupOld = 0;
            double tInfOld = 0;
            double mPOld = 0;
            double mNOld = 0;
            double rmSomOld = 0;
            double rmInfOld = 0;

            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                double L = solaio.getLuceTratto(i);
                bool SX = this.SbalzoSx;
                // Support blocks are drawn on both diagram baselines. tScale is 0 here, so the
                // moment baseline is Y.
                if (i > 1 || SX == false)
                {
                    view.setTooltip("Trave");
                    view.addBlock3d(X, Y - tScale - X0, 0, block, X0, X0, 0, "", false);
                    view.addBlock3d(X, Y - H - X0, 0, block, X0, X0, 0, "", false);
                }
                if (i == solaio.getNumLuci() && this.SbalzoDx == false)
                {
                    view.setTooltip("Trave");
                    view.addBlock3d(X + L * 100, Y - tScale - X0, 0, block, X0, X0, 0, "", false);
                    view.addBlock3d(X + L * 100, Y - H - X0, 0, block, X0, X0, 0, "", false);
                }
                view.setLink("");

                // Convert.ToInt16 rounds half to even, so L = 4.25 gives 42 + 1 = 43 samples, the
                // last at 4.2. A luce above about 3276 m overflows Int16 and throws
                // OverflowException.
                int ncampi = Convert.ToInt16(L / deltaX) + 1;
                for (int j = 1; j <= ncampi; j++)
                {
                    double fi = 0.0;
                    double invSomUltima = 0.0;
                    double invInfUltima = 0.0;
                    double invSomT = 0.0;
                    double invInfT = 0.0;
                    double mP = 0.0;
                    double mN = 0.0;
                    double mPfs = 0.0;
                    double mNfs = 0.0;

                    // The local position is rounded to avoid drift from repeated 0.1 steps. XXprog
                    // adds the length of the previous luci and converts to drawing units.
                    double XX = Math.Round((j - 1) * deltaX, 2);
                    double XXprog = (Lprog + XX) * 100;

                    invSomUltima = Math.Round(solaio.getInvSupM(i, XX, tCombinazione.ultima), 2);
                    invInfUltima = Math.Round(solaio.getInvInfM(i, XX, tCombinazione.ultima), 2);
                    invSomT = Math.Round(solaio.getInvSupT(i, XX, tCombinazione.ultima), 2);
                    invInfT = Math.Round(solaio.getInvInfT(i, XX, tCombinazione.ultima), 2);
                    mP = Math.Round(solaio.getMrSup(i, XX), 2);
                    mN = Math.Round(solaio.getMrInf(i, XX), 2);
                    mPfs = Math.Round(solaio.getInvSupMtrasl(i, XX, tCombinazione.ultima), 2);
                    mNfs = Math.Round(solaio.getInvInfMtrasl(i, XX, tCombinazione.ultima), 2);
                    fi = Math.Round(solaio.getFreccia(i, XX, tCombinazione.rara), 6);



                    view.setColor(csiColor.red);
                    view.setTooltip("X: " + XX.ToString("0.##") + " Inv (" + invSomUltima.ToString() + ")");
                    // Both envelope branches are drawn downward for positive values, as a vertical
                    // tick plus a segment from the previous sample.
                    view.addLine(XXprog, Y - tScale, XXprog, Y - tScale - invSomUltima / rInvM);
                    view.addLine(Xold, Y - tScale - invSomOld / rInvM, XXprog, Y - tScale - invSomUltima / rInvM);
                    view.setTooltip("X: " + XX.ToString("0.##") + " Inv (" + invInfUltima.ToString() + ")");
                    view.addLine(XXprog, Y - tScale, XXprog, Y - tScale - invInfUltima / rInvM);
                    view.addLine(Xold, Y - tScale + invInfOld / rInvM, XXprog, Y - tScale - invInfUltima / rInvM);

                    view.setPenStyle(PenStyle.dot);
                    view.addLine(Xold, Y - tScale - rmSomOld / rInvM, XXprog, Y - tScale - mPfs / rInvM);
                    view.addLine(Xold, Y - tScale + rmInfOld / rInvM, XXprog, Y - tScale - mNfs / rInvM);
                    view.setPenStyle(PenStyle.solid);

                    view.setColor(csiColor.green);
                    view.setTooltip("X: " + XX.ToString("0.##") + " Inv (" + invSomT.ToString() + ")");
                    view.addLine(XXprog, Y - H, XXprog, Y - H + invSomT / rInvT);
                    view.addLine(Xold, Y - H + tSupOld / rInvT, XXprog, Y - H + invSomT / rInvT);
                    view.setTooltip("X: " + XX.ToString("0.##") + " Inv (" + invInfT.ToString() + ")");
                    view.addLine(XXprog, Y - H, XXprog, Y - H + invInfT / rInvT);
                    view.addLine(Xold, Y - H + tInfOld / rInvT, XXprog, Y - H + invInfT / rInvT);

                    view.setColor(csiColor.orange);
                    view.setTooltip("X: " + XX.ToString("0.##") + " Mr (" + mP.ToString() + ")");
                    // The resisting moment is drawn as a step: a horizontal line at the previous
                    // value, then a vertical line to the new value.
                    view.addLine(Xold, Y - tScale + mPOld / rInvM, XXprog, Y - tScale + mPOld / rInvM);
                    view.addLine(XXprog, Y - tScale + mPOld / rInvM, XXprog, Y - tScale + mP / rInvM);
                    view.setTooltip("X: " + XX.ToString("0.##") + "Mr (" + mN.ToString() + ")");
                    view.addLine(Xold, Y - tScale - mNOld / rInvM, XXprog, Y - tScale - mNOld / rInvM);
                    view.addLine(XXprog, Y - tScale - mNOld / rInvM, XXprog, Y - tScale - mN / rInvM);


                    if (bComputeDef)
                    {
                        view.setColor(csiColor.blue);
                        view.setTooltip("X: " + XX.ToString("0.##") + " f: " + (fi * 1000).ToString() + " mm");
                        view.addLine(XXprog, Y - H2, XXprog, Y - H2 - fi / rDef);
                        view.addLine(Xold, Y - H2 - fOld / rDef, XXprog, Y - H2 - fi / rDef);
                    }


                    mode.cadView().setColor(csiColor.byLayer);

                    invSomOld = invSomUltima;
                    // The lower branches are stored negated, so Y - tScale + invInfOld at the next
                    // sample equals the Y - tScale - invInfUltima just drawn, and the polyline
                    // stays joined.
                    invInfOld = -invInfUltima;
                    tSupOld = invSomT;
                    tInfOld = invInfT;
                    mPOld = mP;
                    mNOld = mN;
                    Xold = XXprog;
                    rmSomOld = mPfs;
                    rmInfOld = -mNfs;
                    fOld = fi;
                }

                // Baselines for each luce. X advances in drawing units while Lprog advances in
                // metres.
                view.addLine(X, Y - tScale, X + L * 100, Y - tScale);
                view.addLine(X, Y - H, X + L * 100, Y - H);
                if (bComputeDef)
                    view.addLine(X, Y - H2, X + L * 100, Y - H2);

                Lprog = Lprog + L;
                X = X + L * 100;
            }

            double Xtot = X;
            view.setPenStyle(PenStyle.dashdot);
            // Dash-dot verticals mark the two ends of the whole row, reaching 150 units past both
            // diagrams.
            view.addLine(0, Y - H - 150, 0, Y - tScale + 150);
            view.addLine(Xtot, Y - H - 150, Xtot, Y - tScale + 150);
            view.setPenStyle(PenStyle.solid);
        }

        /// <summary>
        /// Stores the new end points relative to this object's reference point. The change is
        /// bracketed by syncronize(false) and syncronize(true).
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
            csiRifInfo rifMuro = getRif();
            this.syncronize(false);

            this.X = X1 - rifMuro.x;
            this.Y = Y1 - rifMuro.y;
            this.X2 = X2 - rifMuro.x;
            this.Y2 = Y2 - rifMuro.y;

            this.syncronize(true);
        }

        /// <summary>
        /// Moves both end points by the same offset, bracketed by syncronize like the absolute
        /// overload.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            this.syncronize(false);

            this.X = this.X + dx;
            this.Y = this.Y + dy;
            this.X2 = this.X2 + dx;
            this.Y2 = this.Y2 + dy;

            this.syncronize(true);
        }
        /// <summary>
        /// Removes every listed child only when bAuto is set, and returns how many were removed;
        /// otherwise 0.
        /// </summary>
        public override int onRemoving()
        {
            int cnt = 0;
            if (bAuto)
            {
                foreach (csiObjectInSelection s in Elementi)
                {
                    csiObject child = s.getCsiObject(component);
                    component.removeObject(child.csiType(), child.ID);
                    cnt++;
                }
            }
            return cnt;
        }
        /// <summary>
        /// Rebuilds the model with no angle reduction, no armature and no messages, then clears the
        /// modified flags.
        /// </summary>
        public void checkGeometry()
        {
            this.creaSchemaDiCalcolo(0, false, false);
            setModified(false);
        }
        #endregion

        public virtual bool isCalcolato()
        {
            return false;
        }

        public virtual bool calculate()
        {
            return false;
        }
        /// <summary>
        /// Sets output units and the requested combination and condition, then copies the results
        /// of each luce into the tratto at the same position, rounded to 2 decimals. It throws when
        /// the tratti count differs from the luci count. Unlike generaTratti, the values are stored
        /// without dividing by 100.
        /// </summary>
        public virtual void getRisultatiDiCalcolo(int comb, int cond)
        {
            if (Object.Equals(solaio, null))
                return;

            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            solaio.setCombinazione(comb);
            solaio.setCondizione(cond);
            csiObject[] tratti = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaio, "Sezione", Nome);
            if (Object.Equals(tratti, null) || tratti.Length != solaio.getNumLuci())
                throw new Exception("Impossibile recuperare dei risultati");

            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                csiTrattoSezioneSolaio tratto = (csiTrattoSezioneSolaio)tratti[i - 1];
                tratto.Q = Math.Round(solaio.getQ(i), 2);
                tratto.M1 = Math.Round(solaio.getM1(i), 2);
                tratto.M2 = Math.Round(solaio.getM2(i), 2);
                tratto.T1 = Math.Round(solaio.getT1(i), 2);
                tratto.T2 = Math.Round(solaio.getT2(i), 2);
                tratto.M12 = Math.Round(solaio.getM12(i), 2);
                tratto.fmax = Math.Round(solaio.getFMax(i), 2);
            }
        }

        /// <summary>
        /// Builds a new shared solaio from Elementi in order and then regenerates the tratti. alfa
        /// reduces the field loads by F = cos(alfa); for example, 30° gives F ≈ 0.866, and alfa ≤ 0
        /// leaves F at 1. Any invalid element records an error and throws, which leaves solaio
        /// partly built.
        /// </summary>
        public virtual void creaSchemaDiCalcolo(double alfa, bool bArmature, bool bMessage)
        {
            double F = 1.0;
            if (alfa > 0)
                F = Math.Cos((alfa * Math.PI) / 180);

            if (bMessage)
            {
                component.addMessage("#Creazione modello di calcolo");
                component.addMessage("Calcolo schema: " + Nome);
            }

            solaio = createSolaio();
            if (Object.Equals(solaio, null))
                return;

            solaio.setInputSdM(uSdM.cm, uSdM.kN_mq, uSdM.kN);
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            if (Object.Equals(Elementi, null))
            {
                component.addError("Non esistono elementi");
                throw new Exception("Non esistono elementi");
            }
            // At least three elements are required, for example appoggio, campo, appoggio.
            if (Elementi.Length < 3)
            {
                component.addError("Elementi insufficienti");
                throw new Exception("Elementi insufficienti");
            }

            checkCarichi();

            // The overhang flags depend on whether the end elements are of the getTipoAppoggio
            // type, while the SbalzoSx and SbalzoDx properties test for the getTipoCampo type.
            if (Elementi[0].getCsiObject(component).csiType() == (int)getTipoAppoggio())
                solaio.setSbalzoSx(false);
            else
                solaio.setSbalzoSx(true);

            if (Elementi[Elementi.Length - 1].getCsiObject(component).csiType() == (int)getTipoAppoggio())
                solaio.setSbalzoDx(false);
            else
                solaio.setSbalzoDx(true);

            for (int i = 1; i <= Elementi.Length; i++)
            {
                csiObject obj = Elementi[i - 1].getCsiObject(component);
                if (Object.Equals(obj, null))
                {
                    component.addError("Sezione non più valida");
                    throw new Exception("Sezione non più valida");
                }


                // L is in centimetres: wall thickness, beam width or field span. An element of any
                // other kind keeps 0 and causes an exception.
                double L = 0.0;
                if (obj.csiType() == (int)csiTypes.ot_Muro)
                    L = ((csiMuro)obj).getSpessore(uSdM_L.cm);
                else if (obj.isSubClassOf("selbeZa.csiTrave"))
                    L = ((csiTrave)obj).getlarghezza(uSdM_L.cm);
                else if (obj.isSubClassOf("selbeZa.csiCampoSolaio"))
                    L = ((csiCampoSolaio)obj).getLuce(uSdM_L.cm);

                if (L == 0)
                {
                    component.addError("Elemento sezionato non valido: " + obj.objectName() + "." + obj.getName());
                    throw new Exception("Elemento sezionato non valido: " + obj.objectName() + "." + obj.getName());
                }

                // Supports whose Ripartitore flag is true are skipped. If reading the flag fails,
                // the support is added as usual.
                if (obj.csiType() == (int)getTipoAppoggio())
                {
                    try
                    {
                        if (obj.getVarB("Ripartitore"))
                            continue;
                    }
                    catch
                    {
                    }

                    solaio.addAppoggio(obj.csiType() + "." + obj.ID, L);
                }
                else if (obj.csiType() == (int)getTipoCampo())
                {
                    csiCampoSolaio campo = (csiCampoSolaio)obj;
                    csiTipologia tipologia = campo.getTipologia();
                    if (Object.Equals(tipologia, null))
                    {
                        component.addError("Tipologia non presente");
                        throw new Exception("Tipologia non presente");
                    }

                    // posQacc is one less than the position ExtStrings.indexOf returns for TipoQk
                    // in _ListofQacc.
                    int posQacc = ExtStrings.indexOf(campo.TipoQk, csiComponent._ListofQacc) - 1;

                    double[] data = campo.getDimCalcSezione();
                    // H is the sum of data[0] and data[3]; a height of 0 or less throws.
                    double H = data[0] + data[3];
                    double dy = data[1];
                    double intGetti = data[2];
                    double hHaunch = data[3];
                    if (H <= 0)
                    {
                        component.addError("Campo: " + campo.Nome + " ->Altezza del solaio errata: H=" + H.ToString());
                        throw new Exception("Campo: " + campo.Nome + " ->Altezza del solaio errata: H=" + H.ToString());
                    }

                    double pesoPignatta = 0;

                    // G1, G2 and Qk are multiplied by dy/100 and by F; for example, G1 = 4, dy =
                    // 50, F = 1 gives 2. Qneve and Qvento are multiplied by F only.
                    Tratto tratto = solaio.addLuce(obj.csiType() + "." + obj.ID, L, campo.G1 * dy / 100 * F,
                     campo.G2 * dy / 100 * F, campo.Qk * dy / 100 * F, posQacc,
                     campo.Qneve * F, campo.Qvento * F, pesoPignatta * F, H, hHaunch, intGetti, dy);

                    if (bMessage)
                        component.addMessage("Tratto: L=" + L.ToString("0.##") + " H=" + H.ToString("0.##"));

                    fillTratto(tratto, tipologia);
                }
                else
                {
                    component.addError("Impossibile generare il modello");
                    throw new Exception("Impossibile generare il modello");
                }
            }
            // Ltot is rounded to 2 decimals. A failing setVar is ignored, which leaves the
            // previous Ltot.
            solaio.updateLuci();
            try { this.setVar("Ltot", Math.Round(solaio.getLtot(), 2)); }
            catch { }

            if (bMessage)
            {
                component.addMessage("Luci: " + solaio.getNumLuci().ToString());
                component.addMessage("Sbalzo a sinistra: " + solaio.bSbalzoSx.ToString());
                component.addMessage("Sbalzo a destra: " + solaio.bSbalzoDx.ToString());
                component.addMessage("Lunghezza totale del solaio: " + Ltot.ToString("0.##") + " m");
            }

            // Regenerates the tratti only after the model is complete, since generaTratti reads
            // the number of luci and the appoggio links from solaio.
            generaTratti();
        }
    }
}
