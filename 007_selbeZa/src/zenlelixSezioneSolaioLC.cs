/*
 * Models a floor section cut across beams and floor fields. The section builds a beam calculation
 * model from what it cuts, checks it, pre-sizes bars and bands, and draws plan, section, load,
 * envelope and diagram views. Commands are listed by getCommands and reach ExecuteAction as
 * numbers, which are mapped back to titles. Verifica runs calculate, which goes through
 * creaSchemaDiCalcolo, setParametriDiCalcolo, checkNormativa, solaio.Verifica and generaTratti, in
 * that order. The model lives in the static csiSezioneSolaio.solaio, so the most recently built
 * section's model is the one every later call reads. ViewOption holds the CAD display choices and
 * rewrites static combination and condition lists on csiSezioneSolaio.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using selbeZa;

namespace selbeZa
{
	/// <summary>
	/// Description of csiSezioneSolaioLC.
	/// </summary>
	public class csiSezioneSolaioLC : csiSezioneSolaio
	{
		/// <summary>
		/// Filled by setParametriDiCalcolo from materials-options object 1. predimensionaArmature
		/// reads the steel type from it, so that method must run setParametriDiCalcolo first or the
		/// field may still be null.
		/// </summary>
		public csiOpzioniMateriali opzioniMateriali;
		public csiObject opzioniStampa;
		
		#region property
        /// <summary>
		/// Larghezza della fascia sx/inf
		/// </summary>
        [SdM(uSdM.cm, uSdM.inch),
        Description("Larghezza della fascia sx/inf"),
        Category("B) Posizione")]
        public double L1
        {
            // Stored in the row variable "L1". setDefault sets it to 50. draw adds L1 and L2 to
            // get the height of the hatched band around the section line, and L1 sets how far that
            // band reaches below the line.
            get { return getVarD("L1"); }
            set { setVar("L1", value); }
        }

        /// <summary>
        /// Larghezza della fascia dx/sup
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch),
        Description("Larghezza della fascia dx/sup"),
        Category("B) Posizione")]
        public double L2
        {
            // Stored in the row variable "L2", with a default of 50 from setDefault. In draw it is
            // the part of the hatched band above the section line, added to L1.
            get { return getVarD("L2"); }
            set { setVar("L2", value); }
        }

        /// <summary>
        /// Materiali utilizzati
        /// </summary>
        [Description("Materiali utilizzati"),
        Category("D) Calcolo"),
        TypeConverter(typeof(objStringConverter))
        ]
        public String Materiali
        {
            // getCheckString gets the key and the first entry of
            // csiSezioneSolaio._ListofMateriali. The outer objStringConverter offers that same
            // list in the grid, but getHideProperties hides this property there.
            get { return getCheckString("Materiali", csiSezioneSolaio._ListofMateriali[0]); }
            set { setVar("Materiali", value); }
        }
		#endregion
		#region costruttore/distruttore
		/// <summary>
		/// Used by the static add method, which then calls createDataRow and setDefault itself.
		/// This overload neither clears _ListofPiani nor calls init.
		/// </summary>
		public csiSezioneSolaioLC(csiComponent component) : base(component) {}
		
        /// <summary>
        /// Sets the inherited _ListofPiani to null before init, so init always starts with that
        /// field cleared.
        /// </summary>
        public csiSezioneSolaioLC(csiComponent component, int index): base(component, index)
		{
		  _ListofPiani = null;
          init();
		}

        /// <summary>
        /// Same as the overload above, except that init runs only when bInit is true. A caller that
        /// passes false must call init later if it needs it.
        /// </summary>
        public csiSezioneSolaioLC(csiComponent component, int index, bool bInit): base(component, index)
		{
		  _ListofPiani = null;  
          if (bInit) { init(); }
		}

        /// <summary>
        /// Base defaults are applied first, so the 50 set for L1 and L2 here overrides any value
        /// the base gives them.
        /// </summary>
        public override void setDefault()
		{
		  base.setDefault();
          L1 = 50;
          L2 = 50;
		}
		
        /// <summary>
        /// Adds nothing to the base init. It stays as the override point that the indexed
        /// constructors call.
        /// </summary>
        public override void init()
		{
          base.init();
		}
		
		#endregion
		#region Framework
		/// <summary>
		/// objectName and objectListName give the singular and plural names this type is registered
		/// under.
		/// </summary>
		public override String objectName() { return "SezioneSolaioLC"; }
		public override String objectListName() { return "SezioniSolaiLC"; }
		/// <summary>
		/// ot_type and csiType() both give csiTypes.ot_SezSolaioLC, so either can be compared with
		/// the type codes on other objects and commands.
		/// </summary>
		public const int ot_type = (int)csiTypes.ot_SezSolaioLC;
		public override int csiType() { return (int)csiTypes.ot_SezSolaioLC; }

        /// <summary>
        /// Returns csiCheck.getTrue() for every mode, so checks on this object always pass whatever
        /// the mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

        /// <summary>
		/// Restituisce la stringa CADView per il drag
		/// </summary>
		/// <param name="drawmode"></param>
		/// <returns></returns>
		public override String getTooltip(csiDrawMode drawmode)
		{
			// The draw mode is ignored. For a section named "A" the tooltip is "Sez.A".
			return "Sez." + Nome;
		}
		#endregion
		#region Interfaccia utente
		/// <summary>
		/// Visibilità del comando NUOVO
		/// </summary>
		/// <returns></returns>
		public override bool canNew()
		{
            // The New command is shown unless the component's driver name is exactly "EdiMod".
            return (!component.getDriverName().Equals("EdiMod"));
		}

        /// <summary>
        /// Visibilità del comando NUOVO alternativo
        /// </summary>
        /// <returns></returns>
        public override bool isAlternativeNew()
        {
            // Returning true sends object creation down the alternative path,
            // onAlternativeNewObject, which opens the wizard.
            return true;
        }
		
		/// <summary>
		/// Restituisce la lista delle proprietà nascoste
		/// </summary>
		/// <returns></returns>
		public override String[] getHideProperties()
		{
			// The eight names are hidden from the property list. Materiali is one of them, even
			// though it is declared above with its own converter.
			List<String> ret = new List<String>();
            ret.AddRange(new String[] { "Piano", "X", "Y", "X2", "Y2", "rotZ", "Elementi", "Materiali" });

			return ret.ToArray();
		}
		
		/// <summary>
		/// Restituisce la lista dei comandi
		/// </summary>
		/// <returns></returns>
		public override Dictionary<String,csiActionCommand> getCommands()
		{
			// Base commands come first. The base may return null, so in that case an empty
			// dictionary is made before the section's seven commands are added.
			Dictionary<String,csiActionCommand> cmds = base.getCommands();

			// Each command is keyed by its title. If the base already held one of these titles,
			// Dictionary.Add would throw ArgumentException.
			if (Object.Equals(cmds,null)) { cmds = new Dictionary<String,csiActionCommand>(); }
			csiActionCommand ci;
			
			ci = new csiActionCommand(component,this);
			ci.bSend2obj = true;
            // Numbers follow on from the commands already present. With four base commands the
            // seven added here get the numbers 5 to 11. ExecuteAction rebuilds this dictionary on
            // every call to turn a number back into a title, so the order of the additions must
            // stay fixed.
            ci.cmd = cmds.Count + 1;
            ci.bCADView = true;
            ci.icon = (int)selbeZa.csiIcons.toolscadview.predimensiona_armature;
			ci.ot_type = csiType();ci.objID = ID;
            ci.title = "Predimensiona armature";
			cmds.Add(ci.title, ci);

            ci = new csiActionCommand(component, this);
            ci.bSend2obj = true;
            ci.cmd = cmds.Count + 1;
            ci.bCADView = true;
            ci.icon = (int)selbeZa.csiIcons.toolscadview.predimensiona_fasce;
            ci.ot_type = csiType(); ci.objID = ID;
            ci.title = "Predimensiona fasce";
            cmds.Add(ci.title, ci);

			ci = new csiActionCommand(component,this);
			ci.bSend2obj = true;
			ci.cmd = cmds.Count+1;
            // The two view commands set bRefreshView to false. The other commands leave it unset.
            ci.bRefreshView = false;
            ci.bCADView = true; 
			ci.icon = (int)selbeZa.csiIcons.cmd.pianta;
			ci.ot_type = csiType();ci.objID = ID;
			ci.title = "Visualizza armature";
			cmds.Add(ci.title,ci);

            ci = new csiActionCommand(component, this);
            ci.bSend2obj = true;
            ci.cmd = cmds.Count + 1;
            ci.bRefreshView = false;
            ci.bCADView = true;
            ci.icon = (int)selbeZa.csiIcons.toolscadview.visualizza_fasce;
            ci.ot_type = csiType(); ci.objID = ID;
            ci.title = "Visualizza fasce";
            cmds.Add(ci.title, ci);

            ci = new csiActionCommand(component, this);
            ci.bSend2obj = true;
            ci.cmd = cmds.Count + 1;
            ci.bRefreshView = false;
            ci.ot_type = csiType(); ci.objID = ID;
            ci.icon = (int)selbeZa.csiIcons.cmd.carichi;
            ci.title = "Carichi concentrati";
            ci.bCADView = true;
            cmds.Add(ci.title, ci);

            ci = new csiActionCommand(component, this);
            ci.bSend2obj = true;
            ci.cmd = cmds.Count + 1;
            ci.bCADView = true; 
            ci.icon = (int)selbeZa.csiIcons.cmd.SLU;
            ci.ot_type = csiType(); ci.objID = ID;
            ci.title = "SLU";
            cmds.Add(ci.title, ci);

            ci = new csiActionCommand(component, this);
            ci.bSend2obj = true;
            ci.cmd = cmds.Count + 1;
            ci.bCADView = true; 
            ci.icon = (int)selbeZa.csiIcons.cmd.SLE;
            ci.ot_type = csiType(); ci.objID = ID;
            ci.title = "SLE";
            cmds.Add(ci.title, ci);

            // Holds the base commands plus "Predimensiona armature", "Predimensiona fasce",
            // "Visualizza armature", "Visualizza fasce", "Carichi concentrati", "SLU" and "SLE",
            // in that order.
            return cmds;
		}
		
		/// <summary>
		/// Verifica se il comando è abilitato o meno
		/// </summary>
		/// <param name="title"></param>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override bool isEnabledCommand(String title, csiDrawMode mode)
        {
            // "Salva in relazione" is enabled in every mode. Every other title depends on the draw
            // mode and, in CAD view, on the view-mode name.
            if (title.Equals("Salva in relazione")) { return true; }

            // The data-select list is checked with a mix of Equals and Contains.
            // Contains("Carichi") matches "Carichi concentrati", and Contains("Proprietà") matches
            // any title that includes that word.
            if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeDataSelect)
            {
                if (title.Contains("Proprietà")) { return true; }
                if (title.Equals("Aggiorna")) { return true; }
                if (title.Equals("Visualizza armature")) { return true; }
                if (title.Contains("Carichi")) { return true; }
                if (title.Equals("Visualizza fasce") && isCalcolato()) { return true; }
                if (title.Equals("Disegna")) { return true; }
            }
            else if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeCADView)
            {
                // "Default", "Sezione" and "Schema" share one list. Contains("armature") enables
                // both "Predimensiona armature" and "Visualizza armature", and Contains("fasce")
                // enables both band commands.
                if (mode.viewmodeName.Equals("Default") || mode.viewmodeName.Equals("Sezione") || mode.viewmodeName.Equals("Schema"))
                {
                    if (title.Contains("Proprietà")) { return true; }
                    if (title.Contains("Verifica")) { return true; }
                    if (title.Contains("armature")) { return true; }
                    if (title.Contains("fasce")) { return true; }
                    if (title.Contains("Carichi")) { return true; }
                }
                else if (mode.viewmodeName.Equals("Armature"))
                {
                    if (title.Contains("Proprietà")) { return true; }
                    if (title.Contains("Verifica")) { return true; }
                    if (title.Contains("armature")) { return true; }
                    if (title.Contains("Carichi")) { return true; }
                }
                else if (mode.viewmodeName.Equals("Diagrammi"))
                {
                    if (title.Contains("Proprietà")) { return true; }
                    if (title.Contains("Verifica")) { return true; }
                    // isCalcolato in this class always returns true, so these commands depend only
                    // on their titles. The extra isCalcolato test on "Predimensiona fasce" changes
                    // nothing.
                    if (isCalcolato())
                    {
                        if (title.Contains("SLU")) { return true; }
                        if (title.Contains("SLE")) { return true; }
                        if (title.Equals("Visualizza fasce")) { return true; }
                        if (title.Equals("Predimensiona fasce") && isCalcolato()) { return true; }
                    }

                }
            }
            // Any other draw mode, any other view-mode name, and any title not matched above are
            // disabled.
            return false;
		}

        /// <summary>
        /// Verifica se la vista è abilitata o meno
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool isEnabledViewMode(String title, csiDrawMode mode)
        {
            // The Armature view needs at least one bar linked to the section (isArmature). The
            // Condizioni, Inviluppo and Diagrammi views depend on isCalcolato, which always
            // returns true here, and any other view title is enabled.
            if (title.Equals("Armature") && !isArmature()) { return false; }
            if (title.Equals("Condizioni") && !isCalcolato()) { return false; }
            if (title.Equals("Inviluppo") && !isCalcolato()) { return false; }
            if (title.Equals("Diagrammi") && !isCalcolato()) { return false; }
            return true;
        }

        /// <summary>
        /// Restituisce l'elenco delle viste per il drawmode
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            // Only CAD view gets view modes: Schema, Sezione, Armature and Diagrammi. Every other
            // draw mode gets null. draw also handles "Default", "Condizioni" and "Inviluppo",
            // which are not in this list.
            switch (drawmode)
            {
                case (int)csiViewModes.edsDrawModes.modeCADView:
                    return new List<String>() { "Schema", "Sezione", "Armature", "Diagrammi"};
                default:
                    return null;
            }
        }

		/// <summary>
		/// Restituisce l'oggetto con le opzioni di visualizzazione
		/// </summary>
		/// <param name="view">Vista</param>
		/// <returns>ViewOption object</returns>
		public override Object getViewOptionObject(IEdsView view)
		{
			// A new ViewOption is built on every call for a CAD view. Its constructor rebuilds the
			// static combination and condition lists each time. Other view types get null.
			if (view.getTypeView() == (int)csiViewModes.edsViewTypes.viewCAD)
			{
                return new ViewOption(component, this);
			}

			return null;
		}
        #endregion
        #region Metodi
        /// <summary>
        /// Eseguo i comandi principali
        /// </summary>
        /// <param name="sender"> DriverCADView o driverdataview</param>
        /// <param name="action">codice dell'azione</param>
        /// <param name="param1">primo parametro</param>
        /// <param name="param2">secondo parametro</param>
        /// <param name="param3">terzo parametro</param>
        /// <returns></returns>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, String param3)
		{
            // The two framework action codes are matched on the raw number before any
            // command-title lookup, so they never reach the title chain below.
            switch (action)
            {
                case (int)csiActions.cmdBeforeNew:
                    {
                        // For cmdBeforeNew the sender is the object being created. Only a bar, and
                        // only while a static model exists, is passed on to the model through its
                        // updateArmature, with zero start and end values. Any other object just
                        // gets true back.
                        csiObject obj = (csiObject)sender;
                        if (obj.csiType() == (int)csiTypes.ot_Ferro_CA)
                        {
                            if (!object.Equals(csiSezioneSolaio.solaio, null))
                            {
                                csiFerroCA ferro = (csiFerroCA)obj;
                                ((SolaioLC)csiSezioneSolaio.solaio).updateArmature(ferro.getLink(), ferro.Qta, System.Convert.ToInt16(ferro.Diametro), 0, 0);
                            }
                        }
                        return true;
                    }
                // After deletion, param3 "CalcComb" makes the sender, cast to csiPrintDocument,
                // receive the result documents from makeResults.
                case (int)csiActions.cmdAftereDeleted:
                    {
                        if (param3.Equals("CalcComb"))
                        {
                            makeResults((csiPrintDocument)sender);
                        }
                        return true;
                    }
            }

            // Turns the action number back into a command title. getCommands is rebuilt here, so
            // the numbering must match the one the menu was built from.
            String cmd = component.getCommandKey(getCommands(), action);
			

            // "Aggiorna" is not added by this class's getCommands. It is handled here by sending
            // cmdChecknDraw for this object, aimed at the sender.
            if (cmd.Equals("Aggiorna"))
            {
                csiActionCommand ci;
                ci = new csiActionCommand(component, this);
                ci.cmd = (int)csiActions.cmdChecknDraw;
                ci.csiObj = this;
                ci.target = sender;
                ci.ot_type = csiType(); ci.objID = ID;
				component.switchCommand(ci);
                
                return true;
			}
			else if (ExtStrings.existsString(cmd,selbeZa.Solaio._ListofCombinazioniSL))
            {
                // The project's "Schema" variable must equal this section's Nome. This keeps
                // combination results from being shown for a section other than the one last
                // calculated.
                if (!progetto.getVarS("Schema").Equals(Nome))
                {
                    csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                    return true;
                }

                // The sender is checked by its ToString text. Only the CAD view sender gets the
                // chosen combination written into its view options and a regen. Any other sender
                // just gets true back.
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    Object r = ((IEdsCADView)sender).getCsiDrawMode().viewObjectOptions;
                    if (!object.Equals(r, null))
                    {
                        ((ViewOption)r).Combinazione = cmd;
                        ((IEdsCADView)sender).regen();
                    }
                }

                return true;
            }
            else if (cmd.Equals("Verifica"))
            {
                // Checking needs at least one bar linked to the section. Any exception from
                // calculate, including the ones thrown while the model is built, is shown as a
                // message, and true is still returned.
                if (component.getDataCount((int)csiTypes.ot_Ferro_CA, "Link", getLink()) == 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Non sono presenti ferri di armatura. Impossibile calcolare");
                }
                else
                {
                    try
                    {
                        calculate();
                    }
                    catch (Exception err)
                    {
                        csiActionCommand.ShowMessage(component, this, err.Message);
                    }
                }

                return true;
            }
            else if (cmd.StartsWith("Predimensiona armature"))
            {
                // When bars already exist, the user is asked to confirm. Answering No leaves them
                // untouched and ends the command.
                if (component.getDataCount((int)csiTypes.ot_Ferro_CA, "Link", getLink()) > 0)
                {
                    if (csiActionCommand.ShowQueryYesNo(component, this, "Sei sicuro di vole predimensionare varranno eliminati i ferri di armatura esistenti?") == false)
                    { return true; }
                }

                // All bars linked to the section are cleared before sizing. predimensionaArmature
                // clears them again after building the model.
                component.clearData((int)csiTypes.ot_Ferro_CA, "Link", getLink());
                try
                {
                    predimensionaArmature();
                }
                catch (Exception err)
                {
                    csiActionCommand.ShowMessage(component, this, err.Message);
                }
                // The log is saved whether or not sizing threw, so the log file in the temp folder
                // always reflects the last attempt.
                csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName((int)csiTypes.ot_ProgettoSolaio) + ".log");

                // A CAD view sender is regenerated at once. Any other sender only gets UpdateDraw
                // set, so it redraws later.
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    ((IEdsCADView)sender).regen();
                }
                else
                {
                    UpdateDraw = true;
                }
                return true;
            }
            else if (cmd.Contains("Predimensiona fasce"))
            {
                // Band sizing needs bars, because PredimensionaFasce builds the model with bars
                // included. With no bars only a message is shown.
                if (component.getDataCount((int)csiTypes.ot_Ferro_CA, "Link", getLink()) == 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Non sono presenti ferri di armatura. Impossibile calcolare");
                }
                else
                {
                    try
                    {
                        PredimensionaFasce();
                    }
                    catch (Exception err)
                    {
                        csiActionCommand.ShowMessage(component, this, err.Message);
                    }

                    csiSezioneSolaio.solaio.SaveLog(component.getTempPath() + component.getActiveFileName((int)csiTypes.ot_ProgettoSolaio) + ".log");

                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                    {
                        ((IEdsCADView)sender).regen();
                    }
                    else
                    {
                        UpdateDraw = true;
                    }
                }
                return true;
            }
			else if (cmd.Equals("Visualizza armature"))
			{
                // These are static defaults on csiFerroCA, shared by every section. They are
                // set just before the bar list opens, so new bars get this section's link,
                // positions and "S<Nome>.Pos" names.
                csiFerroCA.setTipoFerri(getTipoFerri());
                csiFerroCA.setPosizioni( getPosizioni());
				csiFerroCA._DefaultLink = getLink();
                csiFerroCA._RadixName = "S" + Nome+".Pos";
				
				// The bar list opens with cmdAggiungiElementi and this section's link, after the
				// static defaults above have been set.
				csiActionCommand ci;
				ci = new csiActionCommand(component,this);
				ci.cmd = (int)csiActions.cmdAggiungiElementi;
				ci.ot_type = (int)csiTypes.ot_Ferro_CA;
				ci.title = "Visualizza armature";
                ci.link = getLink();
				component.switchCommand(ci);
                
                return true;
			}
			else if (cmd.Equals("Visualizza fasce"))
			{
				// Static settings on csiFasciaSezioneSolaioLC give the band editor this section's
				// supports as positions and this section's Nome as the default section, before the
				// show-all list opens.
				csiFasciaSezioneSolaioLC.setPosizioni( getAppoggi());
				csiFasciaSezioneSolaioLC._defaultSezione = Nome;
				
				csiActionCommand ci;
				ci = new csiActionCommand(component,this);
				ci.cmd = (int)csiActions.cmdShowAll;
				ci.ot_type = (int)csiTypes.ot_FasciaSezioneSolaioLC;
				ci.title = "Visualizza fasce";
				component.switchCommand(ci);
                
                return true;
            }
            else if (cmd.Equals("Carichi concentrati"))
            {
                // A template load object is prepared and set as the component's default object, so
                // new loads added from the list start linked to this section. If no load object is
                // available the template step is skipped, but the list still opens.
                csiCarico car = (csiCarico)component.getObject((int)csiTypes.ot_Carico);
                if (!Object.Equals(car, null))
                {
                    car.createDataRow(false);
                    car.init();
                    car.setDefault();
                    // The link is the type code, a dot, then the ID. For type code 12 and ID 3 it
                    // is "12.3". The filter below uses the same text, so the list shows only this
                    // section's loads.
                    car.Link = this.csiType().ToString()+"."+this.ID.ToString();
                    component.setDefaultObject(car);
                }
                // Static on csiCarico: only the two cantilever positions are offered for
                // concentrated loads.
                csiCarico.setPosizioni(new string[] {"Sbalzo sinistro","Sbalzo destro"});
				
				
				csiActionCommand ci;
				ci = new csiActionCommand(component,this);
				ci.cmd = (int)csiActions.cmdShowAll;
				ci.ot_type = (int)csiTypes.ot_Carico;
                ci.filter = ("Link='" + this.csiType().ToString() + "." + ID.ToString() + "'");
                ci.bHideParentCombo = true;
				ci.title = "Carichi";
                ci.bDataEditView = true;
                ci.bDataListView = true;
                ci.bCADView = true; 
                ci.icon = (int)selbeZa.csiIcons.cmd.carichi;
				component.switchCommand(ci);
                
                return true;
            }
			else if (cmd.Equals("SLU"))
			{
                // SLU rows are rebuilt from the current model before the list opens. This section
                // is made the current object so the list is tied to it.
                getRisultatiSLU();
                component.setCurrentObject(csiType(), index);
				
				csiActionCommand ci;
				ci = new csiActionCommand(component,this);
				ci.cmd = (int)csiActions.cmdShowAll;
                ci.bHideParentCombo = true;
                ci.ot_type = (int)csiTypes.ot_VerificaSLUSolaioLC; 
				ci.title = "Verifiche di resistenza SLU";
				component.switchCommand(ci);
                
                return true;
            }
			else if (cmd.Equals("SLE"))
			{
                // Works the same way as SLU, with the SLE rows and the SLE verification type.
                getRisultatiSLE();
                component.setCurrentObject(csiType(), index);
				
				csiActionCommand ci;
				ci = new csiActionCommand(component,this);
				ci.cmd = (int)csiActions.cmdShowAll;
                ci.bHideParentCombo = true;
                ci.ot_type = (int)csiTypes.ot_VerificaSLESolaioLC; 
				ci.title = "Verifiche di resistenza SLE";
				component.switchCommand(ci);
                
                return true;
			}
			// Titles not handled here, such as any added by the base getCommands, go to the base
			// ExecuteAction.
			return base.ExecuteAction(sender,action,param1,param2,param3);
			}

        /// <summary>
        /// Eseguo l'azione dettata dall'utente nel riquadro delle opzioni
        /// </summary>
        /// <param name="action">Oggetto generico che contiene i parametri indicati dall'utente</param>
        /// <returns></returns>
        public override bool ExecuteAction(Object csiViewOptionObject)
        {
            // Called with the view-options object. The whole check is run again, then the chosen
            // combination and condition are copied into the section's stretches. Condizione is
            // text, so "1" becomes condition 1.
            ViewOption opt = (ViewOption)csiViewOptionObject;

            // calculate is not wrapped here, so exceptions from building the model reach the
            // caller.
            calculate();
            getRisultatiDiCalcolo(opt.comb, System.Convert.ToInt16(opt.Condizione));

            return true;
        }
		
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only data-select show-all lists get this fixed column set. Every other command comes
			// back unchanged.
			if (ac.cmd == (int)csiActions.cmdShowAll && ac.mode == (int)csiViewModes.edsDrawModes.modeDataSelect)
			{
                ac.columns = "Nome;SbalzoSx;Campate;SbalzoDx;Ltot;Calcolato";
			}
			return ac;
		}
		
        /// <summary>
        /// Vero se ci sono ferri di armatura definiti
        /// </summary>
        /// <returns></returns>
		public bool isArmature()
		{
			// Counts the bars whose Link equals this section's link. getCommands,
			// isEnabledViewMode and the Armature view use the result.
			return component.getDataCount((int)csiTypes.ot_Ferro_CA,"Link",getLink()) > 0;
		}
        #region Override Proprietà
        /// <summary>
        /// Restituisce il tipo di oggetto che rappresenta le opzioni di stampa
        /// </summary>
        /// <returns></returns>
        public override csiTypes getPrintOptions()
        {
            // Print options are read from the ot_OpzioniStampaSolaio type. makeResults takes
            // object 1 of that type.
            return csiTypes.ot_OpzioniStampaSolaio;
        }

		public override csiTypes getProjectOptions()
		{
			return csiTypes.ot_ProgettoSolaioLC;
		}
		
        /// <summary>
        /// Restituisce la lista dei tipi di oggetti che possono esssere inseriti nella sezione i tratti definiti
        /// </summary>
        /// <returns></returns>
		public override List<int> getFilter()
		{
			// Only concrete beams and LC floor fields can be picked as section elements.
			// creaSchemaDiCalcolo treats the first as supports and the second as spans.
			return new List<int> {(int)csiTypes.ot_TraveCA,(int)csiTypes.ot_CampoSolaioLC};
		}
		#endregion
		
		/// <summary>
		/// Keeps only elements at a positive distance from the section line. The loop stops at the
		/// first element whose checkSection fails, so only the elements collected before it are
		/// saved.
		/// </summary>
		public override void saveElements( csiObjectInSelection[] list)
		{
			List<csiObjectInSelection> cllist = new List<csiObjectInSelection>();
			
			foreach (csiObjectInSelection o in list)
			{
                csiProduct csiObj = (csiProduct)o.getCsiObject(component);

				if (!csiObj.checkSection(this))
				{
					break;
				}
				
				if (getDist(csiObj) > 0)
				{
					cllist.Add(o);
				}
			}
            base.saveElements(cllist.ToArray());
		}
        #region Diritti della sezione (Tratto)

        /// <summary>
        /// Gives the 1-based rank of a bar among the bars with the same link and Posizione, matched
        /// by ID, in the order getObjects returns them. If the third match has the bar's ID the
        /// result is 3. If there is no match it is 0.
        /// </summary>
        public int getNumFerro(csiFerroCA ferro)
        {
            csiObject[] ferri = component.getObjects((int)csiTypes.ot_Ferro_CA, "Link", getLink(), "Posizione", ferro.Posizione, false);
            if (!Object.Equals(ferri, null))
            {
                for (int ii = 1; ii <= ferri.Length; ii++)
                {
                    if (((csiFerroCA)ferri[ii - 1]).ID == ferro.ID) { return ii; }
                }
            }
            return 0;
        }

        public override csiTypes getTipoAppoggio()
        {
            return csiTypes.ot_TraveCA;
        }

        public override csiTypes getTipoCampo()
        {
            return csiTypes.ot_CampoSolaioLC;
        }

        public override csiTypes getTipoTrattoSezione()
        {
            return csiTypes.ot_TrattoSezioneSolaioLC;
        }

        /// <summary>
        /// Works on a copy of pt, so the caller's point is never changed. For bars the x comes from
        /// the model, and in CAD view the y stacks bars of one position 30 units apart.
        /// </summary>
        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            point3D pto = new point3D(pt.x, pt.y, pt.z);

            if (csiObj.csiType() == (int)csiTypes.ot_Ferro_CA)
            {
                csiFerroCA ferro = (csiFerroCA)csiObj;
                // A missing model is built with bars included and no message, because the
                // positions below read span and support abscissae from it.
                if (Object.Equals(csiSezioneSolaio.solaio, null))
                {
                    creaSchemaDiCalcolo(0, true, false);
                }

                // The number after "Luce" is a span number that does not count the left
                // cantilever. When the model has a left cantilever it takes span 1, so the number
                // is raised by one to get the model span.
                if (ferro.Posizione.Substring(0, 4).Equals("Luce"))
                {
                    int campo = System.Convert.ToInt16(ferro.Posizione.Substring(4));
                    int num = getNumFerro(ferro);
                    if (csiSezioneSolaio.solaio.bSbalzoSx)
                    {
                        campo++;
                    }

                    if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeCADView)
                    {
                        pto.x = csiSezioneSolaio.solaio.getXoLuce(campo) * 100;
                        // Model lengths are in metres, so x is multiplied by 100. Even spans start
                        // at -260 and odd spans at -250, then go 30 lower for each later bar. The
                        // third bar of model span 2 sits at -260 - 60 = -320.
                        if (campo % 2 == 0)
                        {
                            pto.y = -260 - (num - 1) * 30;
                        }
                        else
                        {
                            pto.y = -250 - (num - 1) * 30;
                        }
                    }
                    else
                    {
                        // In the data-select Armature view the span start is added to the existing
                        // x instead of replacing it, so the bar keeps its own offset along the
                        // span.
                        if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeDataSelect && mode.viewmodeName.Equals("Armature"))
                        {
                            pto.x += csiSezioneSolaio.solaio.getXoLuce(campo) * 100;
                        }
                    }
                }
                else if (ferro.Posizione.Equals("SbalzoSx"))
                {
                    // A left-cantilever bar is put at the start of model span 1 in CAD view, with
                    // the same downward stacking as the spans.
                    int num = getNumFerro(ferro);
                    if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeCADView)
                    {
                        pto.x = csiSezioneSolaio.solaio.getXoLuce(1) * 100;
                        pto.y = -260 - (num - 1) * 30;
                    }
                    else
                    {
                        if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeDataSelect && mode.viewmodeName.Equals("Armature"))
                        {
                            // In the data-select Armature view this branch adds the start of the
                            // span numbered by the section's own index. The other branches use the
                            // bar's position to choose the span.
                            pto.x += csiSezioneSolaio.solaio.getXoLuce(index) * 100;
                        }
                    }
                }
                else if (ferro.Posizione.Equals("SbalzoDx"))
                {
                    int num = getNumFerro(ferro);
                    if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeCADView)
                    {
                        // A right-cantilever bar is put at the start of the last model span.
                        pto.x = csiSezioneSolaio.solaio.getXoLuce(csiSezioneSolaio.solaio.getNumLuci()) * 100;
                        pto.y = -260 - (num - 1) * 30;
                    }
                    else
                    {
                        if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeDataSelect && mode.viewmodeName.Equals("Armature"))
                        {
                            pto.x += csiSezioneSolaio.solaio.getXoLuce(csiSezioneSolaio.solaio.getNumLuci()) * 100;
                        }
                    }
                }
                else if (ferro.Posizione.Substring(0, 8).Equals("Appoggio"))
                {
                    // Support bars stack upward, the opposite way from span bars: even supports
                    // start at -140 and odd ones at -150. The second bar on support 3 is at -150 +
                    // 30 = -120.
                    int appoggio = System.Convert.ToInt16(ferro.Posizione.Substring(8));
                    int num = getNumFerro(ferro);
                    if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeCADView)
                    {
                        pto.x = csiSezioneSolaio.solaio.getXAppoggio(appoggio) * 100;
                        if (appoggio % 2 == 0)
                        {
                            pto.y = -140 + (num - 1) * 30;
                        }
                        else
                        {
                            pto.y = -150 + (num - 1) * 30;
                        }
                    }
                    else
                    {
                        if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeDataSelect && mode.viewmodeName.Equals("Armature"))
                        {
                            pto.x += csiSezioneSolaio.solaio.getXAppoggio(appoggio) * 100;
                        }
                    }
                }
            }
            // A band on support n is moved to that support's x only when 0 < n < getNumAppoggi(),
            // so bands on the last support keep the incoming x.
            if (csiObj.csiType() == (int)csiTypes.ot_FasciaSezioneSolaioLC)
            {
                csiFasciaSezioneSolaioLC fascia = (csiFasciaSezioneSolaioLC)csiObj;
                if (fascia.Posizione.StartsWith("Appoggio"))
                {
                    int num = System.Convert.ToInt16(fascia.Posizione.Substring(8));
                    if (num > 0 && num < csiSezioneSolaio.solaio.getNumAppoggi())
                    {
                        pto.x = csiSezioneSolaio.solaio.getXAppoggio(num) * 100;
                    }
                }
            }

            return pto;
        }

        #region Framework
        public override int onRemoving()
        {
            // Bars linked to the section and stretches whose Sezione equals Nome are removed
            // before the base removal. The three counts are added together.
            return component.removeObjects((int)csiTypes.ot_Ferro_CA, "Link", getLink()) +
                   component.removeObjects((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome) +
                   base.onRemoving();
        }
        #endregion
        #endregion
        #region New alternative
        /// <summary>
        /// Creo l'oggetto usando il wizard
        /// </summary>
        /// <returns></returns>
        public override void onAlternativeNewObject()
        {
            // The new section is not registered, because bReg is false. It is given to the wizard,
            // and if it cannot be made a message is shown instead.
            csiSezioneSolaioLC ss = add(component, "", new point3D(0, 0), new point3D(0, 0),false);
            if (ss != null)
            {
                csiActionCommand.ShowWizard(component, this, ss);
            }
            else
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento");
            }

        }

        public override object getWizardData()
        {
            // Default beam and floor typology names offered to the wizard.
            return new csiWizardDataSezioneSolaio { tSolaio = "solaioH24", tTrave = "TraveCA30x40" };
        }

        public override void setWizardData(object data)
        {
            // data must be a csiWizardDataSezioneSolaio; otherwise d is null.
            csiWizardDataSezioneSolaio d = data as csiWizardDataSezioneSolaio;


            // xc adds up the span lengths in cm, hs is the gap between the outermost elements and
            // the section ends, L is the y length of every beam and field, and all elements go on
            // floor "1".
            double xc = 0;
            double hs = 50;
            double L = 100;
            string piano = "1";

            csiTraveCA t1 = null;
            csiCampoSolaioLC c;
	        // b is the length, in cm, of the beam typology's 2D shape. A zero result falls back to
	        // 40. Every beam and field position below is offset by b.
	        double b = component.getTipologia(d.tTrave, false).Forma2D.getLunghezza(uSdM_L.cm);
            if (b == 0) { b = 40; }
            String elementi = "";

            csiSezioneSolaioLC travi;
            // Each pass adds a beam and then the field that follows it, and joins their links to
            // elementi with ";". The string therefore alternates beam and field, which
            // creaSchemaDiCalcolo relies on when it reads the elements in order.
            for (int i = 1; i <= d.NumCampate; i++)
            {
                if (i == 1)
                {
                    // The first beam is centred at b/2. With b = 40 it sits at x = 20.
                    t1 = csiTraveCA.add(component, piano, new point3D(b / 2, 0), new point3D(b / 2, L));
                }
                else
                {
                    // Later beams sit at b + b/2 plus the length of the span before them, in cm.
                    // With b = 40 and a first span of 4 m, the second beam is at 40 + 20 + 400 =
                    // 460.
                    t1 = csiTraveCA.add(component, piano, new point3D(b + b / 2 + d.LuciCampate[i - 2] * 100, 0), new point3D(b + b / 2 + d.LuciCampate[i - 2] * 100, L));
                    elementi = elementi + ";";
                }
                t1.Tipologia = d.tTrave;
                elementi = elementi + t1.getLink();

                c = csiCampoSolaioLC.add(component);
                c.Piano = piano;
                // The field rectangle starts at x = b and is the span length in cm minus b wide. A
                // 4 m span with b = 40 gives a 360 wide rectangle.
                csiRappresentazioneArea.createRectangle(c, b, 0, d.LuciCampate[i - 1] * 100 - b, L);
                c.Tipologia = d.tSolaio;
                elementi = elementi + ";" + c.getLink();
                xc = xc + d.LuciCampate[i - 1] * 100;
            }

            // The closing beam goes at b plus the last span in cm. With b = 40 and a last span of
            // 5 m that is x = 540. Its link is appended, so elementi ends with a beam unless a
            // right cantilever is added.
            t1 = csiTraveCA.add(component, piano, new point3D(b + d.LuciCampate[d.NumCampate - 1] * 100, 0), new point3D(b + d.LuciCampate[d.NumCampate - 1] * 100, L));
            t1.Tipologia = d.tTrave;
            elementi = elementi + ";" + t1.getLink();
            //sbalzo sx
            if (d.SbalzoSx > 0)
            {
                c = csiCampoSolaioLC.add(component);
                c.Piano = piano;
                // The left cantilever field is put in front of the beam and field links, so it
                // becomes the first element. creaSchemaDiCalcolo then sees a non-support first
                // element and sets the left cantilever.
                csiRappresentazioneArea.createRectangle(c, -d.SbalzoSx * 100 - b / 2, 0, d.SbalzoSx * 100 - b / 2, L);
                c.Tipologia = d.tSolaio;
                elementi = c.getLink() + ";" + elementi;
            }
            //sbalzo dx
            if (d.SbalzoDx > 0)
            {
                c = csiCampoSolaioLC.add(component);
                c.Piano = piano;
                csiRappresentazioneArea.createRectangle(c, b + d.LuciCampate[d.NumCampate - 1] - b, 0, d.SbalzoDx * 100 - b / 2, L);
                c.Tipologia = d.tSolaio;
                elementi = elementi + ";" + c.getLink();
            }

            //sezioni
            travi = add(component, piano, new point3D(-hs - b - d.SbalzoSx * 100, hs), new point3D(b + b / 2 + xc + d.SbalzoDx * 100 + hs, hs), true);
            // The section line runs at y = hs from a point left of every element to one right of
            // them. With b = 40, two 4 m and 5 m spans and no cantilevers it runs from x = -90 to
            // 40 + 20 + 900 + 50 = 1010. It is registered because bReg is true.
            travi.setElements(elementi);
            travi.bAuto = true;
            // Stretch rows for the new section's name are cleared, so none left from an earlier
            // section with the same name stay attached.
            component.clearData((int)csiTypes.ot_TrattoSezioneSolaioLC, "sezione", travi.Nome);
        }
        #endregion

        #region draw
        /// <summary>
        /// Both shape getters return null. draw's rectangle-view branch tests for null, so that
        /// view draws nothing for this section.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
		{
			return null;
		}
		
		public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
		{
			return null;
        }
        #endregion
        #endregion
        #region metodi statici
        /// <summary>
        /// Builds a section with the constructor that skips init, creates its data row, applies
        /// defaults and sets floor and end points. It is added to the component only when bReg is
        /// true, and is returned either way.
        /// </summary>
        public static csiSezioneSolaioLC add(csiComponent component, string Piano, point3D pt, point3D pt2, bool bReg)
        {
            csiSezioneSolaioLC newobj = new csiSezioneSolaioLC(component);
            newobj.createDataRow();
            newobj.setDefault();
            newobj.Piano = Piano;
            newobj.X = pt.x; newobj.Y = pt.y;
            newobj.X2 = pt2.x; newobj.Y2 = pt2.y;

            if (bReg) { component.addNewObject(newobj); }
            return newobj;
        }
        
        
        
        #endregion
        #region Metodi pseudo utente

        /// <summary>
        /// The absolute move subtracts the section's reference origin, so X, Y, X2 and Y2 are kept
        /// relative to getRif. The changes are wrapped in syncronize(false) and syncronize(true).
        /// </summary>
        public override void moveLocation(csiDrawMode mode, Double X1, Double Y1, Double X2, Double Y2)
        {
            csiRifInfo lrif = getRif();
            syncronize(false);
            X = X1 - lrif.x;
            Y = Y1 - lrif.y;
            this.X2 = X2 - lrif.x;
            this.Y2 = Y2 - lrif.y;
            syncronize(true);
        }

        /// <summary>
        /// The relative move shifts both end points by the same dx and dy, so the section keeps its
        /// length and direction.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            X = X + dx;
            Y = Y + dy;
            X2 = X2 + dx;
            Y2 = Y2 + dy;
            syncronize(true);
        }
        #endregion
        #region Progettazione e modello di calcolo
        /// <summary>
        /// Always true, so every isCalcolato test in this class passes.
        /// </summary>
        public override bool isCalcolato() { return true; }
        /// <summary>
        /// Metodo richiesto da classi interne per conoscere il numero delle condizioni definite
        /// </summary>
        /// <returns></returns>
        public override int getNumCondizioni()
        {
            // With no static model there are no conditions, so ViewOption.updateCondizioni builds
            // an empty list.
            if (Object.Equals(solaio, null)) { return 0; } 

            return solaio.getMaxCondizione();
        }

        /// <summary>
        /// Creo il modello di calcolo
        /// </summary>
        public override void creaSchemaDiCalcolo(double alfa, bool bArmature, bool bMessage)
        {
            // Each call replaces the shared static model with a new SolaioLC, so any earlier
            // results are lost. Every validation failure is logged with addError and then thrown,
            // which stops the build.
            component.addMessage("#Creazione modello di calcolo");
            component.addMessage("Calcolo schema: " + Nome);

            // Input is read in cm, kN/m² and kN. Output lengths come back in metres, which is why
            // callers multiply positions by 100 for drawing.
            solaio = new SolaioLC(true);
            solaio.setInputSdM(uSdM.cm, uSdM.kN_mq, uSdM.kN);
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            // At least three elements are needed, such as beam, field, beam. Fewer is rejected.
            if (Object.Equals(Elementi, null))
            {
                component.addError("Non esistono elementi");
                throw new Exception("Non esistono elementi");
            }
            if (Elementi.Length < 3)
            {
                component.addError("Elementi insufficienti");
                throw new Exception("Elementi insufficienti");
            }

            checkCarichi();

            // A first element that is not a support (ot_TraveCA) means the floor starts with a
            // left cantilever. The last element decides the right cantilever in the same way.
            if (Elementi[0].getCsiObject(component).csiType() == (int)getTipoAppoggio())
            {
                solaio.setSbalzoSx(false);
            }
            else
            {
                solaio.setSbalzoSx(true);
            }

            if (Elementi[Elementi.Length-1].getCsiObject(component).csiType() == (int)getTipoAppoggio())
            {
                solaio.setSbalzoDx(false);
            }
            else
            {
                solaio.setSbalzoDx(true);
            }
            // Elements are read in stored order, so the model's supports and spans follow the
            // order of the section's element list.
            for (int i = 1; i <= Elementi.Length; i++)
            {
                csiObject obj = Elementi[i - 1].getCsiObject(component);
                if (Object.Equals(obj, null))
                {
                    component.addError("Sezione non più valida");
                    throw new Exception("Sezione non più valida");
                }

                //Carico spessore dell'elemento sezionato
                double spessore = 0; 
                // spessore comes from the wall thickness, the beam width or the field span, all in
                // cm. Any other element type, or a zero result, is rejected as invalid.
                if (obj.csiType() == (int)csiTypes.ot_Muro)
                {
                    spessore = (obj as csiMuro).getSpessore(uSdM_L.cm);
                }
                else if (obj.isSubClassOf("selbeZa.csiTrave"))
                {
                    spessore = (obj as csiTrave).getlarghezza(uSdM_L.cm);
                }
                else if (obj.isSubClassOf("selbeZa.csiCampoSolaio"))
                {
                    spessore = (obj as csiCampoSolaio).getLuce(uSdM_L.cm);
                }
                if (spessore == 0)
                {
                    component.addError("Elemento sezionato non valido: " + obj.objectName() + "." + obj.getName());
                    throw new Exception("Elemento sezionato non valido: " + obj.objectName() + "." + obj.getName());
                }

                // A support marked "Ripartitore" is not added to the model, so it does not become
                // a support of the calculation.
                if (obj.csiType() == (int)getTipoAppoggio())
                {
                    if (!obj.getVarB("Ripartitore"))
                    {
                        solaio.addAppoggio(obj.csiType().ToString() + "." + obj.ID.ToString(), spessore);
                    }
                }
                else if (obj.csiType() == (int)getTipoCampo())
                {
                    csiCampoSolaioLC campo = (csiCampoSolaioLC)obj;

                    csiTipologia tip = campo.getTipologia();
                    if (Object.Equals(tip, null))
                    {
                        component.addError("Tipologia non presente");
                        throw new Exception("Tipologia non presente");
                    }
                    // ExtStrings.indexOf is treated as 1-based with 0 for not found. A TipoQk that
                    // is the third list entry gives 2. Both the first entry and an unknown value
                    // give 0.
                    int cqk = (ExtStrings.indexOf(campo.TipoQk, csiComponent._ListofQacc) - 1);
                    if (cqk == -1) { cqk = 0; }


                    // H is the sum of the typology's "Ht" and "Hc" parameters, and must be
                    // positive.
                    double H = tip.getParameter("Ht") + tip.getParameter("Hc");
                    double hs = tip.getParameter("Hc");
                    double I = tip.getParameter("It");
                    double l = tip.getParameter("Lt");

                    if (H <= 0)
                    {
                        component.addError("Campo: " + campo.Nome + " ->Altezza del solaio errata: H=" + H.ToString());
                        throw new Exception("Campo: " + campo.Nome + " ->Altezza del solaio errata: H=" + H.ToString());
                    }
                    // Every field load is multiplied by I/100 before it goes to the model. G1 = 3
                    // with It = 50 becomes 1.5.
                    Tratto newtrat = solaio.addLuce(obj.csiType().ToString() + "." + obj.ID.ToString(), spessore, campo.G1 * I / 100, campo.G2 * I / 100,
                                                campo.Qk * I / 100, cqk, campo.Qneve * I / 100, campo.Qneve * I / 100, campo.E * I / 100, H, hs, l, I);

                    component.addMessage("Tratto: L=" + spessore.ToString("0.##") + " H=" + H.ToString("0.##"));

                    if (campo.csiType() == (int)getTipoCampo())
                    {
                        csiCampoSolaioLC camposol = campo as csiCampoSolaioLC;
                        // The lattice flag is set only when Traliccio is non-empty, is not "(non
                        // assegnato)" and names an existing typology. The lattice diameter and
                        // count then start at 0.
                        if (!camposol.Traliccio.Equals("") && !camposol.Traliccio.Equals("(non assegnato)") &&
                            !Object.Equals(component.getTipologia(camposol.Traliccio, true), null) )
                        {
                            newtrat.bTraliccio = true;
                            newtrat.diamTral = 0;
                            newtrat.npTral = 0;
                        }
                    }
                }
                else
                {
                    component.addError("Impossibile generare il modello");
                    throw new Exception("Impossibile generare il modello");
                }
            }
            // updateLuci runs before the total length, bars and bands are read, because all of
            // them use span numbering and abscissae.
            solaio.updateLuci();

            // The total length is stored rounded to two decimals, for example 12.347 becomes
            // 12.35. drawCarichiSbalzi uses it as the x of right-cantilever loads.
            setVar("Ltot", Math.Round(solaio.getLtot(), 2));

            component.addMessage("Luci: " + solaio.getNumLuci().ToString());
            component.addMessage("Sbalzo a sinistra: " + solaio.bSbalzoSx.ToString());
            component.addMessage("Sbalzo a destra: " + solaio.bSbalzoDx.ToString());
            component.addMessage("Lunghezza totale del solaio: " + Ltot.ToString("0.##") + " m");

            // Bars are loaded only on request. Bands and stretches are always regenerated, so
            // every build leaves new stretch rows behind.
            if (bArmature)
            {
                updateArmature();
            }

            updateFasce();

            generaTratti();
        }

        /// <summary>
        /// Aggiorno il modello con le armature
        /// </summary>
        public void updateArmature()
		{
			((SolaioLC)solaio).CancellaArmature();
			
            // Model bars are cleared first, so calling this again does not add the same bars
            // twice.
            csiObject[] ferri = component.getObjects((int)csiTypes.ot_Ferro_CA, "Link", getLink());
			if (!Object.Equals(ferri,null))
			{
                foreach (csiFerroCA ferro in ferri)
                {
                    double xini, xfin;
                    // Bars are sorted by position prefix. "SbalzoSx" and "SbalzoDx" bars match
                    // neither "Luce" nor "Appoggio", so they are not added to the model here.
                    if (ferro.Posizione.Substring(0, 4).Equals("Luce"))
                    {
                        int num = System.Convert.ToInt16(ferro.Posizione.Substring(4));
                        if (num != 0)
                        {
                            double ll = solaio.getLuceTratto(num) * 100;
                            // A bar runs from Xo to Xo plus the first length of its first shape
                            // segment, or just Xo when it has no segments.
                            xini = ferro.Xo;

                            double l1 = 0;
                            if (ferro.getNumLen() > 0)
                            {
                                l1 = ferro.getLen0()[0].ro;
                            }
                            xfin = ferro.Xo + l1;
                            // Span-bar ends are clamped to the span: a negative start on span 1
                            // becomes 0, and an end on the last span is capped at the span length
                            // in cm. On a 4.2 m last span a bar from 300 with length 150 ends at
                            // 420, not 450.
                            if (num == 1)
                            {
                                if (xini < 0) { xini = 0; }
                            }
                            else if (num == solaio.getNumLuci())
                            {
                                if (xfin > ll) { xfin = ll; }
                            }
                            
                            ((SolaioLC)solaio).addFerroCampata(ferro.getLink(), num, ferro.Qta, System.Convert.ToInt16(ferro.Diametro), xini, xfin);
                        }
                    }

                    else if (ferro.Posizione.Substring(0, 8).Equals("Appoggio"))
                    {
                        // Support-bar start and end are taken relative to the support, so the
                        // clamps use 0. On the first support a negative start becomes 0 unless
                        // SbalzoSx is set.
                        int num = System.Convert.ToInt16(ferro.Posizione.Substring(8));
                        if (num != 0)
                        {
                            double ll = solaio.getXAppoggio(num);
                            xini = ferro.Xo;

                            double l1 = 0;
                            if (ferro.getNumLen() > 0)
                            {
                                l1 = ferro.getLen0()[0].ro;
                            }
                            xfin = ferro.Xo + l1;
                            // On the last support a positive end becomes 0 unless SbalzoDx is set.
                            // A bar from -80 with length 160 would end at 80 and is cut back to 0.
                            if (num == 1)
                            {
                                if (xini < 0 && !this.SbalzoSx) { xini = 0; }
                            }
                            else if (num == solaio.getNumAppoggi())
                            {
                                if (xfin > 0 && !this.SbalzoDx) { xfin = 0; }
                            }
                            ((SolaioLC)solaio).addFerroAppoggio(ferro.getLink(), num, ferro.Qta, System.Convert.ToInt16(ferro.Diametro), xini, xfin);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Aggiorno il modello di calcolo con le fasce
        /// </summary>
        public void updateFasce()
        {
            ((SolaioLC)solaio).CancellaFasce();

			// Bands are found by Sezione equal to Nome after the model's bands are cleared. With
			// no bands the model is left without any.
			csiObject[] fasce = component.getObjects((int)csiTypes.ot_FasciaSezioneSolaioLC,"Sezione",Nome);
			if (Object.Equals(fasce,null)) { return; }
            foreach (csiFasciaSezioneSolaioLC fascia in fasce)
            {
				// A band whose getAppoggio is 0 is deleted from the data instead of being passed
				// on. Other bands go to their support with "L" and "b" divided by 100.
				if (fascia.getAppoggio() == 0)
				{
					component.removeObject(fascia.csiType(), fascia.ID);
				}
				else
				{
                    ((SolaioLC)solaio).setFasciaAppoggio(fascia.getAppoggio(), fascia.getVarD("L") / 100, fascia.getVarD("b") / 100);
				}
			}
        }

        /// <summary>
        /// Casts the static model to SolaioLC, so creaSchemaDiCalcolo must have run first. Missing
        /// materials throw after being logged. The remaining settings come from the project, and
        /// the combination and coefficient tables are static on Solaio, so they are shared by all
        /// sections.
        /// </summary>
        public void setParametriDiCalcolo()
        {
            SolaioLC sol = (SolaioLC)solaio;
            
            component.addMessage("#Parametri di calcolo: ");

            component.addMessage("Opzioni materiali: ");

            // Materials options are always taken from object 1. The field keeps them for
            // predimensionaArmature.
            opzioniMateriali = (csiOpzioniMateriali)component.getObject((int)csiTypes.ot_OpzioniMateriali, 1);
            if (Object.Equals(opzioniMateriali, null)) throw new Exception("Non esistono le opzioni materiali!");
            
            if (Object.Equals(opzioniMateriali.Calcestruzzo, null)) { component.addError("Cls non assegnato"); throw new Exception("Cls non assegnato"); }
            if (Object.Equals(opzioniMateriali.Acciaio, null)) { component.addError("Acciaio non assegnato"); throw new Exception("Acciaio non assegnato"); }

            csiTipo cls = opzioniMateriali.getCls(); 
            csiTipo feb = opzioniMateriali.getAcciaio();

            // Both types must exist and have non-empty names before their parameter sets are given
            // to the model.
            if (cls == null || cls.Nome.Equals("") || feb == null || feb.Nome.Equals(""))
            { component.addError("Assegnare Cls e FeB nella scheda opzioni materiali"); throw new Exception("Assegnare Cls e FeB nella scheda opzioni materiali"); }

            sol.Cls = cls.getParameters();
            sol.Acciaio = feb.getParameters();

            component.addMessage("Cls: " + cls.Nome);
            component.addMessage("Acciaio: " + feb.Nome);

            component.addMessage("Tipo solaio: " + progetto.getVarS("TipoSolaio"));
            component.addMessage("Normativa: " + progetto.getVarS("Normativa"));

            // Floor type text maps by prefix: "Latero" to 0, and "Travetti" or "Lastre" to 1. Any
            // other text leaves TipoSolaio as the new model already had it.
            if (progetto.getVarS("TipoSolaio").StartsWith("Latero")) { solaio.TipoSolaio = 0; }
            else if (progetto.getVarS("TipoSolaio").StartsWith("Travetti")) { solaio.TipoSolaio = 1; }
            else if (progetto.getVarS("TipoSolaio").StartsWith("Lastre")) { solaio.TipoSolaio = 1; }

            // Any "Normativa" starting with "NTC" gives Metodo 1, and anything else gives 0.
            // checkNormativa uses this to choose its height rule.
            if (progetto.getVarS("Normativa").StartsWith("NTC")) { solaio.Metodo = 1; }
            else { solaio.Metodo = 0; }
            
            sol.Lanc = progetto.getVarD("Lanc");
            sol.csup = progetto.getVarD("copr_sup");
            sol.cinf = progetto.getVarD("copr_inf");
            sol.interf = progetto.getVarD("interferro");

            component.addMessage("Lunghezza di ancoraggio: " + sol.Lanc.ToString());
            component.addMessage("Copriferro superiore: " + sol.csup.ToString());
            component.addMessage("Copriferro inferiore: " + sol.cinf.ToString());
            component.addMessage("Interferro: " + sol.interf.ToString());

            // When the project has no "Fasce" property, bands stay enabled with limits 0 and 100.
            if (progetto.existProperty("Fasce"))
            {
                sol.bFasce = progetto.getVarB("Fasce");
                sol.FasciaMin = progetto.getVarD("FLmin");
                sol.FasciaMax = progetto.getVarD("FLmax");
            }
            else
            {
                sol.bFasce = true;
                sol.FasciaMin = 0;
                sol.FasciaMax = 100;
            }
            solaio.bOpt_Semincastro = progetto.getVarB("MomSemiInc");
            sol.bOpt_AfCompr = progetto.getVarB("Afcompressa");
            solaio.FSemiInc = progetto.getVarD("FSemiInc");

            component.addMessage("Opzione momento di semi-incastro: " + solaio.bOpt_Semincastro.ToString());
            component.addMessage("Opzione Af compressa: " + sol.bOpt_AfCompr.ToString());

            // The environment and reinforcement indices are the 1-based list positions minus one,
            // so a first entry or an unknown value both give 0.
            csiProgettoSolaioLC prj = progetto as csiProgettoSolaioLC;
            if (prj != null)
            {
                sol.iOpt_AmbFess = ExtStrings.indexOf(prj.SLF_ambiente, selbeZa.Solaio._ListofTipoAmbiente) - 1;
                solaio.iOpt_ArmFess = ExtStrings.indexOf(prj.SLF_armatura, SolaioLC._ListofTipoArmatura) - 1;

                // Partial factors of 1.5 for concrete and 1.15 for steel are set only for
                // csiProgettoSolaioLC projects.
                sol.FRcSLU_c = 1.5;
                sol.FRcSLU_f = 1.15;
            }

            // The stress limits are read from the "QPERM" and "RARA" combinations only when those
            // objects exist. Otherwise the model keeps the values it had.
            csiCombinazioneCaricoSTR cs = (csiCombinazioneCaricoSTR)component.getObject((int)csiTypes.ot_CombinazioneCaricoSTR, "Nome", "QPERM");
            if (!Object.Equals(cs, null))
            {
                sol.FRlCp_c = cs.sigmac;
                sol.FRlCp_f = cs.sigmaf;
            }
            cs = (csiCombinazioneCaricoSTR)component.getObject((int)csiTypes.ot_CombinazioneCaricoSTR, "Nome", "RARA");
            if (!Object.Equals(cs, null))
            {
                sol.FRlCr_c = cs.sigmac;
                sol.FRlCr_f = cs.sigmaf;
            }

            // With no combination rows the method returns here, so the coefficient table below is
            // not filled either.
            csiDataRow[] rows = component.getCsiDataRows((int)csiTypes.ot_CombinazioneCaricoSTR);
            if (Object.Equals(rows, null)) { return; }

            for (int ii = 1; ii <= rows.Length; ii++)
            {
                // num starts at 0 on every row, so a row with any name outside the five listed
                // writes into row 0, the same row as "QPERM".
                int num = 0;
                if (rows[ii - 1].getS("Nome").Equals("QPERM")) { num = 0; }
                else if (rows[ii - 1].getS("Nome").Equals("FREQ")) { num = 1; }
                else if (rows[ii - 1].getS("Nome").Equals("RARA")) { num = 2; }
                else if (rows[ii - 1].getS("Nome").Equals("ULTIMA")) { num = 3; }
                else if (rows[ii - 1].getS("Nome").Equals("ULTIMAS")) { num = 4; }

                // Each combination fills eight columns: favourable and unfavourable factors for
                // G1, G2, Q and E.
                Solaio._cmb[num, 0] = rows[ii - 1].getD("G1_fav");
                Solaio._cmb[num, 1] = rows[ii - 1].getD("G1_sfav");
                Solaio._cmb[num, 2] = rows[ii - 1].getD("G2_fav");
                Solaio._cmb[num, 3] = rows[ii - 1].getD("G2_sfav");
                Solaio._cmb[num, 4] = rows[ii - 1].getD("Q_fav");
                Solaio._cmb[num, 5] = rows[ii - 1].getD("Q_sfav");
                Solaio._cmb[num, 6] = rows[ii - 1].getD("E_fav");
                Solaio._cmb[num, 7] = rows[ii - 1].getD("E_sfav");
            }

            // With no coefficient rows the method ends, leaving _psi as it was.
            rows = component.getCsiDataRows((int)csiTypes.ot_CoefficientiSTR);
            if (Object.Equals(rows, null)) { return; }
            // j is declared outside the loop, so a row with an unlisted name writes into the row
            // of the last name matched, or into row 0 if none has matched yet.
            int j = 0;
            for (int ii = 1; ii <= rows.Length; ii++)
            {
                string tipo = rows[ii - 1].getS("Nome");
                if (tipo.Equals("RESID")) { j = 0; }
                else if (tipo.Equals("UFF")) { j = 1; }
                else if (tipo.Equals("AFFOLL")) { j = 2; }
                else if (tipo.Equals("COMM")) { j = 3; }
                else if (tipo.Equals("BIBL")) { j = 4; }
                else if (tipo.Equals("PARK")) { j = 5; }
                else if (tipo.Equals("PARK2")) { j = 6; }
                else if (tipo.Equals("COP")) { j = 7; }
                else if (tipo.Equals("NEVE")) { j = 8; }
                else if (tipo.Equals("NEVE2")) { j = 9; }
                Solaio._psi[j, 0] = rows[ii - 1].getD("psi0");
                Solaio._psi[j, 1] = rows[ii - 1].getD("psi1");
                Solaio._psi[j, 2] = rows[ii - 1].getD("psi2");
            }

        }

        /// <summary>
        /// Builds the model with bars, applies the parameters and clears the bands linked to the
        /// section before the model sizes new ones. If the model throws, the error is shown with
        /// its getError text and no bands are created.
        /// </summary>
        public virtual void PredimensionaFasce()
        {
            component.clearMessages();
            component.addMessage("#PREDIMENSIONAMENTO FASCE");

            creaSchemaDiCalcolo(0, true, false);
            if (!Object.Equals(csiSezioneSolaio.solaio, null))
            {
                this.setParametriDiCalcolo();

                
                // Bands are cleared by "Link". updateFasce and drawFasce look bands up by
                // "Sezione".
                component.clearData((int)csiTypes.ot_FasciaSezioneSolaioLC,"Link",this.getLink());
                
                try
                {
                        ((SolaioLC)solaio).PredimensionaFasce();
                }
                catch (Exception err)
                {
                    csiActionCommand.ShowMessage(component, this, solaio.getError() + ": " + err.Message);
                    return;
                }

                // Checks every support and creates a band only when both values from
                // getFasciaAppoggioSx are positive. Three supports giving [0.5,0.2], [0,0] and
                // [0.4,0.2] create two bands and show "Dimensionate 2 fasce". When no band is
                // made, no message is shown.
                int ii = 0;
                for (int i = 1; i <= csiSezioneSolaio.solaio.getNumAppoggi(); i++)
                {
                    double[] flsx = ((SolaioLC)solaio).getFasciaAppoggioSx(i);

                    if (flsx[0] > 0 && flsx[1] > 0)
                    {
                        csiFasciaSezioneSolaioLC.add(component, getLink(), "Appoggio" + i.ToString(), flsx[0], flsx[1]);
                        ii++;
                    }
                }
                if (ii > 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Dimensionate " + ii.ToString() + " fasce");
                }
            }

        }

		/// <summary>
		/// Turns the model's bar sizing into bar objects. Each span and each support has up to two
		/// slots, "d1/xini1/xfin1" and "d2/xini2/xfin2". Lengths come from the model in metres and
		/// are stored in cm, and end anchorages are set by where the element sits along the floor.
		/// </summary>
		public virtual void predimensionaArmature()
        {
            component.clearMessages();
			component.addMessage("#PREDIMENSIONAMENTO ARMATURE");
			
			creaSchemaDiCalcolo(0, true,false);
			if (!Object.Equals(csiSezioneSolaio.solaio, null))
            {
                this.setParametriDiCalcolo();

                int nferri=0; double xferro=0; double lferro=0;
                csiPiano piano = this.getPiano();
                point3D org = this.getFirstPoint();
                csiRifInfo rif = this.getRif(piano);
                // The steel type comes from opzioniMateriali, which setParametriDiCalcolo sets
                // just before.
                csiTipo feb = opzioniMateriali.getAcciaio();
                
                // Bars are cleared again here, so sizing always starts from an empty bar set
                // whichever way it was started.
                component.clearData((int)csiTypes.ot_Ferro_CA, "Link", getLink());
                
                try
                {
                        ((SolaioLC)solaio).PredimensionamentoArmature();
                }
                catch (Exception err)
                {
                    csiActionCommand.ShowMessage(component, this, solaio.getError() + ": " + err.Message);
                    return;
                }
                
                // The model's own span numbers are used here, so with a left cantilever span 1 is
                // the cantilever.
                for (int i = 1; i <= solaio.getNumLuci(); i++)
				{
					double xmin = solaio.getXoLuce(i);
					double HH = solaio.getHTratto(i)*100;
					// LL is the left support width in cm and lanc is half of it less 3. A 0.30 m
					// support gives LL = 30 and lanc = 12.
					double LL = solaio.getLarghezzaAppoggioSx(i)*100;
					double lboh = LL / 2;
					double lanc = LL / 2 - 3;
					// Slot 2 is read only if slot 1 has a positive count and a positive length.
					// The first empty slot ends the loop for that span.
					for (int j = 1; j <= 2; j++)
					{
                        nferri = System.Convert.ToInt16(((SolaioLC)solaio).getFerroLuce(i, "d" + j.ToString()));
						if (nferri <= 0) break;
						xferro = ((SolaioLC)solaio).getFerroLuce(i,"xini"+j.ToString());
                        lferro = (((SolaioLC)solaio).getFerroLuce(i, "xfin" + j.ToString()) - xferro)*100;
						if (lferro <= 0) break;
						
						// Bar names use the span number without the left cantilever. With a left
						// cantilever model span 1 is named "Luce0", which updateArmature skips
						// because its number is 0.
						int num = i;
						if (solaio.bSbalzoSx) { num--; }
						
                        csiFerroCA ferro = csiFerroCA.add(component,getLink(),"","Luce"+num.ToString(),"diritto orizzontale",1,nferri,lferro.ToString("0")+";0","S"+Nome+".Pos");
                        ferro.Tipologia = feb.Nome;
                        // Lanc is 15 times the diameter divided by 10, so a 12 bar gets 18.
                        ferro.Lanc = 15 * ferro.Diametro / 10;
						ferro.Xo = (xferro)*100;
						// Only the outer ends of the first and last spans get the hooked anchorage
						// made from lanc and HH. With lanc 12 and HH 24 it reads "12;180;24;90".
						// Every other end gets "100;180" or "100;0".
						if (i==1 && !SbalzoSx)
						{
							ferro.Ancoraggio1 = lanc.ToString("0")+";180;"+HH.ToString("0")+";90";
							ferro.Ancoraggio2 = "100;0";
							
						}
						else if(i==1 && SbalzoSx)
						{
							ferro.Ancoraggio1 = "100;180";
							ferro.Ancoraggio2 = "100;0";
						}
						else if (i==solaio.getNumLuci() && !SbalzoDx)
						{
							ferro.Ancoraggio1 = "100;180";
							ferro.Ancoraggio2 = lanc.ToString("0")+";0;"+HH.ToString("0")+";90";
						}						
                        else if (i == solaio.getNumLuci() && SbalzoDx)
                        {
							ferro.Ancoraggio1 = "100;180";
							ferro.Ancoraggio2 = "100;0";
						}
						else
                        {
							ferro.Ancoraggio1 = "100;180";
							ferro.Ancoraggio2 = "100;0";
						}
					}
				}
                // Support bars are sized for every model support, using the support's own span for
                // height and width.
                for (int i = 1; i <= solaio.getNumAppoggi(); i++)
                {
                    double xmin = solaio.getXAppoggio(i);
                    double HH = 0;
                    // The last support has no span to its right unless there is a right
                    // cantilever, so it uses span i-1. With three spans and no cantilevers,
                    // support 4 takes its values from span 3.
                    if (i < solaio.getNumAppoggi() || solaio.bSbalzoDx)
                    {
                        HH = solaio.getHTratto(i) * 100;
                    }
                    else if (i > 1)
                    {
                        HH = solaio.getHTratto(i-1) * 100;
                    }
                    double LL = 0;
                    if (i < solaio.getNumAppoggi() || solaio.bSbalzoDx)
                    {
                        LL = solaio.getLarghezzaAppoggioSx(i) * 100;
                    }
                    else if (i > 1)
                    {
                        LL = solaio.getLarghezzaAppoggioSx(i - 1) * 100;
                    }
                    double lboh = LL / 2;
                    double lanc = LL / 2 - 3;
                    for (int j = 1; j <= 2; j++)
                    {
                        nferri = System.Convert.ToInt16(((SolaioLC)solaio).getFerroAppoggio(i, "d" + j.ToString()));
                        if (nferri <= 0) break;
                        // Support start and end are rounded to two decimals in metres before the
                        // length is taken, so 3.456 becomes 3.46.
                        xferro = System.Math.Round(((SolaioLC)solaio).getFerroAppoggio(i, "xini" + j.ToString()), 2);
                        lferro = (System.Math.Round(((SolaioLC)solaio).getFerroAppoggio(i, "xfin" + j.ToString()), 2) - xferro) * 100;
                        if (lferro <= 0) break;

                        csiFerroCA ferro = csiFerroCA.add(component,getLink(), "", "Appoggio" + i.ToString(), "diritto orizzontale", 1,
                            System.Convert.ToInt16(((SolaioLC)solaio).getFerroAppoggio(i, "d" + j.ToString())), lferro.ToString() + ";0", "S" + Nome + ".Pos");
                        ferro.Tipologia = feb.Nome;
                        ferro.Lanc = 15 * ferro.Diametro / 10;
                        ferro.Xo = (xferro) * 100;
                        // The first support gets the hooked anchorage at its start, with a -90 end
                        // angle, only when SbalzoSx is false. The last support gets it at its end
                        // only when SbalzoDx is true.
                        if (i == 1)
                        {
                            if (!SbalzoSx)
                            {
								ferro.Ancoraggio1 = lanc.ToString("0")+";180;"+HH.ToString("0")+";-90";
                                ferro.Ancoraggio2 = "100;0";
                            }
                            else
                            {
                                ferro.Ancoraggio1 = "100;180";
                                ferro.Ancoraggio2 = "100;0";
                            }

                        }
                        else if (i == solaio.getNumAppoggi())
                        {
                            if (SbalzoDx)
                            {
                                ferro.Ancoraggio1 = "100;180";
								ferro.Ancoraggio2 = lanc.ToString("0")+";0;"+HH.ToString("0")+";90";
                            }
                            else
                            {
                                ferro.Ancoraggio1 = "100;180";
                                ferro.Ancoraggio2 = "100;0";
                            }
                        }
                        else
                        {
                            ferro.Ancoraggio1 = "100;180";
                            ferro.Ancoraggio2 = "100;0";
                        }
                    }
                }
            }
            // The message counts every bar now linked to the section. It is skipped only when
            // model sizing threw and the method returned early.
            int num2 = component.getDataCount((int)csiTypes.ot_Ferro_CA, "Link", getLink());
            csiActionCommand.ShowMessage(component, this, "Armature dimensionate: generati " + num2.ToString() + " ferri");
		}

        /// <summary>
        /// Returns false only when Verifica throws. It returns true even when no model exists.
        /// Exceptions from building the model or applying parameters are not caught here and reach
        /// the caller.
        /// </summary>
        public override bool calculate()
        {
            component.clearMessages();
            component.addMessage("#VERIFICA SCHEMA SOLAIO");

            creaSchemaDiCalcolo(0, true, true);
            if (!Object.Equals(solaio, null))
            {
                setParametriDiCalcolo();

                //eseguo il calcolo
                component.ClearViews((int)csiViewModes.edsDrawModes.modeCADView, (int)csiTypes.ot_VerificaSolaioLC);
                // Views that show verification results and stretches are cleared before checking,
                // so they do not keep showing values from the earlier model.
                component.ClearViews((int)csiViewModes.edsDrawModes.modeDataSelect, (int)csiTypes.ot_VerificaSolaioLC);
                component.ClearViews((int)csiViewModes.edsDrawModes.modeCADView, (int)csiTypes.ot_TrattoSezioneSolaioLC);
                component.ClearViews((int)csiViewModes.edsDrawModes.modeDataSelect, (int)csiTypes.ot_TrattoSezioneSolaioLC);
                // checkNormativa only adds warnings, so a failed rule never stops the calculation.
                checkNormativa();

                component.ClearViews((int)csiViewModes.edsDrawModes.modeDataSelect, (int)csiTypes.ot_VerificaSolaioLC);
                component.ClearViews((int)csiViewModes.edsDrawModes.modeDataSelect, (int)csiTypes.ot_TrattoSezioneSolaioLC);
                component.ClearViews((int)csiViewModes.edsDrawModes.modeDataSelect, (int)csiTypes.ot_SezioneCalcoloSolaioLC);
                try
                {
                    solaio.Verifica();
                }
                catch (Exception err)
                {
                    // On failure the log is still saved, the error is added as a warning and
                    // shown, and the combination and condition counts keep their earlier values.
                    solaio.SaveLog(component.getTempPath() + component.getActiveFileName((int)csiTypes.ot_ProgettoSolaio) + ".log");
                    component.addWarning("Errore: " + err.Message);
                    csiActionCommand.ShowMessage(component, this, err.Message);
                    return false;
                }

                // On success the log is saved before stretches are rebuilt, so the log always
                // matches this Verifica run.
                solaio.SaveLog(component.getTempPath() + component.getActiveFileName((int)csiTypes.ot_ProgettoSolaio) + ".log");
                generaSezioniDiCalcolo();

                // These counts set how many combinations and conditions makeResults goes through.
                MaxCombinazioni = solaio.getMaxCombinazione();
                MaxCondizioni = solaio.getMaxCondizione();

                component.addWarning("Numero di combinazioni: " + MaxCombinazioni.ToString());
                component.addWarning("Numero di condizioni: " + MaxCondizioni.ToString());

                component.addMessage("Calcolo effettuato con successo");
            }
            else
            {
                component.addMessage("Impossibile creare lo schema");
            }
            // Success and message text are recorded through component.addMessage. The return value
            // tells only whether Verifica itself threw.
            return true;
		}

        /// <summary>
        /// Clears every SLU verification row, not only this section's, and then rebuilds the
        /// stretches.
        /// </summary>
        public void generaSezioniDiCalcolo()
        {
            component.clearData((int)csiTypes.ot_VerificaSLUSolaioLC);
            generaTratti();
        }

        /// <summary>
        /// Makes one stretch per model span, taking geometry and moments from the model and loads
        /// from the span's field. getRisultatiDiCalcolo later reads these stretches back and
        /// expects them in span order.
        /// </summary>
        public override void generaTratti()
		{
            
            // Old stretches for this section are deleted first, so rebuilding never leaves
            // duplicates.
            component.clearData((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome);

            for (int i = 1; i<=solaio.getNumLuci(); i++)
            {
                csiTrattoSezioneSolaioLC sel = new csiTrattoSezioneSolaioLC(component);
                csiCampoSolaioLC c = (csiCampoSolaioLC)csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i));
                sel.createDataRow();
                sel.setDefault();
                sel.Sezione = Nome;
                sel.setVar("CampoSolaio", csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i)).getName());
                // Span names skip the left cantilever. With a left cantilever and three model
                // spans the stretches are "Sbalzo a sinistra", "Campata 1" and "Campata 2". A
                // cantilever has an empty support name on its free side.
                if (i == 1)
                {
                    if (solaio.bSbalzoSx)
                    {
                        sel.Nome = "Sbalzo a sinistra";
                        sel.setVar("Appoggio1","");
                        String link = solaio.getLinkAppoggio(1);
                        csiObject trave = csiObjectLink.getCsiObject(component, link);
                        if (!Object.Equals(trave, null))
                        {
                            sel.setVar("Appoggio2", trave.getVarS("Nome"));
                        }
                    }
                    else
                    {
                        sel.Nome = "Campata 1";
                        
                        String link = solaio.getLinkAppoggio(1);
                        csiObject trave = csiObjectLink.getCsiObject(component, link);
                        if (!Object.Equals(trave, null))
                        {
                            sel.setVar("Appoggio1", trave.getVarS("Nome"));
                        }
                        link = solaio.getLinkAppoggio(2);
                        trave = csiObjectLink.getCsiObject(component, link);
                        if (!Object.Equals(trave, null))
                        {
                            sel.setVar("Appoggio2", trave.getVarS("Nome"));
                        }
                    }
                }
                else if (i == solaio.getNumLuci())
                {
                    // A right cantilever's only support is the model's last support. Its number is
                    // one less when a left cantilever also shifts the support numbering.
                    if (solaio.bSbalzoDx)
                    {
                        int num = i;
                        if (solaio.bSbalzoSx) { num = i - 1; }
                        sel.Nome = "Sbalzo a destra";
                        sel.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(num)).getVarS("Nome"));
                        sel.setVar("Appoggio2", "");
                    }
                    else if (solaio.bSbalzoSx)
                    {
                        sel.Nome = "Campata " + (i - 1).ToString();
                        sel.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                        sel.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    }
                    else
                    {
                        sel.Nome = "Campata " + i.ToString();
                        sel.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                        sel.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i+1)).getVarS("Nome"));
                    }
                }
                else if (solaio.bSbalzoSx == true)
                {
                    // Between the ends, a left cantilever moves the support numbers down by one,
                    // so model span i rests on supports i-1 and i.
                    sel.Nome = "Campata " + (i - 1).ToString();
                    sel.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                    sel.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                }
                else
                {
                    sel.Nome = "Campata " + i.ToString();
                    sel.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    sel.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));

                }
                // Geometry values are copied straight from the model.
                sel.Luce = solaio.getLuceTratto(i);
                sel.H = solaio.getHTratto(i);
                sel.Hs = solaio.getHsTratto(i);
                sel.Lt = solaio.getLtTratto(i);
                sel.It = solaio.getItTratto(i);
                sel.setVar("G1", c.G1);
                sel.setVar("G2", c.G2);
                sel.setVar("Qk", c.Qk);
                sel.setVar("TipoQk", c.TipoQk);
                sel.setVar("Qneve", c.Qneve);
                sel.setVar("Qvento", c.Qvento);
                sel.setVar("E", c.E);
                
                // Moments, shears and load from the model are divided by 100 here.
                // getRisultatiDiCalcolo later writes the same fields rounded and not divided.
                sel.Q = solaio.getQ(i) / 100;
                sel.M1 = solaio.getM1(i) / 100;
                sel.M2 = solaio.getM2(i) / 100;
                sel.T1 = solaio.getT1(i) / 100;
                sel.T2 = solaio.getT2(i) / 100;
                sel.M12 = solaio.getM12(i) / 100;
                component.addNewObject(sel);
            }
        }
		
        /// <summary>
        /// E' inutile ma puo' servire
        /// </summary>
		public override void checkNormativa()
		{
			// Adds warnings for each span and never throws. Limits are in model metres: 0.15 is
			// the 15 cm in the message.
			component.addMessage("Check Normativa...");
			if (Object.Equals(solaio,null)) { return; }
			for (int i = 1; i <= solaio.getNumLuci(); i++)
			{
				double H = solaio.getHTratto(i);
				double hs = solaio.getHsTratto(i);
				double L = solaio.getLuceTratto(i);
				double I = solaio.getItTratto(i);

				// Metodo 1 asks for at least 0.15 total height. Metodo 0 asks for at least
				// span/25, so a 5 m span needs 0.20.
				if (solaio.Metodo == 1 && H < 0.15)
				{
					component.addWarning("Nella luce "+i.ToString()+" altezza inferiore a 15 cm");
				}
				if (solaio.Metodo == 0 && H < L/25)
				{
					component.addWarning("Nella luce "+i.ToString()+" altezza inferiore 1/25 della luce");
				}
				if (hs < 0.04)
				{
					component.addWarning("Nella luce "+i.ToString()+" altezza della soletta inferiore a 4 cm");
				}
				if (I > (15*hs))
				{
					component.addWarning("Nella luce "+i.ToString()+" interasse travetto inferiore > 15 * soletta");
				}
			}
			
			component.addMessage("Check Normativa effettuato");
		}
		
		/// <summary>
		/// Sets output units, combination and condition on the model, then copies that case's
		/// rounded values into the stretches, in the order the stretches are returned.
		/// </summary>
		public override void getRisultatiDiCalcolo(int comb, int cond)
        {
            if (Object.Equals(solaio, null))
            {
                return;
            }
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            solaio.setCombinazione(comb);
            solaio.setCondizione(cond);

            csiObject[] sezioni = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome);
            // The stretch count must equal the model's span count. A missing or mismatched set
            // throws, which the CAD draw shows as a message.
            if (Object.Equals(sezioni, null) || sezioni.Length != solaio.getNumLuci())
            {
                throw new Exception("Impossibile recuperare dei risultati");
            }

            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                // Stretch i-1 is paired with model span i. Values are rounded to two decimals, so
                // 12.345 becomes 12.35.
                csiTrattoSezioneSolaio sezione = (csiTrattoSezioneSolaio)sezioni[i-1];
                sezione.Q = System.Math.Round(solaio.getQ(i), 2);
                sezione.M1 = System.Math.Round(solaio.getM1(i), 2);
                sezione.M2 = System.Math.Round(solaio.getM2(i), 2);
                sezione.T1 = System.Math.Round(solaio.getT1(i), 2);
                sezione.T2 = System.Math.Round(solaio.getT2(i), 2);
                sezione.M12 = System.Math.Round(solaio.getM12(i), 2);
                sezione.fmax = System.Math.Round(solaio.getFMax(i), 2);
            }
        }

        /// <summary>
        /// Does nothing without a model. Otherwise it clears this section's SLU rows and adds one
        /// row for each position that getProgVerificheSLU gives for each span, filled from the
        /// model.
        /// </summary>
        public void getRisultatiSLU()
        {
            if (Object.Equals(solaio, null)) return;

            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            // Clears only rows whose Sezione is Nome, unlike generaSezioniDiCalcolo, which clears
            // all SLU rows.
            component.clearData((int)csiTypes.ot_VerificaSLUSolaioLC, "Sezione", Nome);

            double pos = 0;
            for (int ii = 1; ii <= solaio.getNumLuci(); ii++)
            {
                // Each value in curve is passed to fill together with the span number. An empty
                // array adds no rows for that span.
                double[] curve = solaio.getProgVerificheSLU(ii);
                
                for (int jj=1;jj<=curve.Length;jj++)
                {
                    csiSezioneVerificaSolaioLCSLU curva = new csiSezioneVerificaSolaioLCSLU(component);
                    curva.createDataRow();
                    curva.setDefault();
                    curva.Sezione = Nome;
                    curva.fill((SolaioLC)csiSezioneSolaio.solaio, ii, curve[jj-1]);
                    
                    component.addNewObject(curva);
                }
                pos = pos + solaio.getLuceTratto(ii);
            }
        }

        /// <summary>
        /// Same as getRisultatiSLU, with the SLE positions and the SLE row type.
        /// </summary>
        public void getRisultatiSLE()
        {
            if (Object.Equals(solaio, null)) return;

            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            component.clearData((int)csiTypes.ot_VerificaSLESolaioLC, "Sezione", Nome);

            double pos = 0;
            for (int ii = 1; ii <= solaio.getNumLuci(); ii++)
            {
                double[] curve = solaio.getProgVerificheSLE(ii);

                for (int jj = 1; jj <= curve.Length; jj++)
                {
                    csiSezioneVerificaSolaioLCSLE curva = new csiSezioneVerificaSolaioLCSLE(component);
                    curva.createDataRow();
                    curva.setDefault();
                    curva.Sezione = Nome;
                    curva.fill((SolaioLC)csiSezioneSolaio.solaio, ii, curve[jj - 1]);

                    component.addNewObject(curva);
                }
                pos = pos + solaio.getLuceTratto(ii);
            }
        }

		/// <summary>
		/// The only bar type offered. It is the same text predimensionaArmature gives to every bar
		/// it creates.
		/// </summary>
		public String[] getTipoFerri()
		{
			return new String[] {"diritto orizzontale"};
		}

        /// <summary>
        /// Appends .docx files from the temp folder in three groups: conditions, then envelopes,
        /// then checks. Without print options object 1 nothing is appended.
        /// </summary>
        public void makeResults(csiPrintDocument print)
        {
            csiObject obj = component.getObject((int)getPrintOptions(), 1);
            if (Object.Equals(obj, null))
            {
                return;
            }

            csiPrintDocument.Document doc = null;

            // Each flag stands for one combination, in order 1 to 5. All are on by default, and
            // only an NTC code reads them from the print options.
            Boolean[] ret = new Boolean[] { true, true, true, true, true };
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                ret[0] = obj.getVarB("CondizioniQP");
                ret[1] = obj.getVarB("CondizioniF");
                ret[2] = obj.getVarB("CondizioniR");
                ret[3] = obj.getVarB("CondizioniU");
                ret[4] = obj.getVarB("CondizioniUS");
            }
            //1 Condizioni di carico
            for (int ic = 1; ic <= this.MaxCombinazioni; ic++)
            {
                // Each chosen combination adds one file per condition, named
                // cond{combination}_{condition}. Combination 2, condition 3 gives "cond2_3.docx".
                if (ret[ic - 1] == true)
                {
                    for (int ii = 1; ii <= this.MaxCondizioni; ii++)
                    {
                        // The file path is the component's temp folder plus the file name, with
                        // nothing between them.
                        doc = new csiPrintDocument.Document(component.getTempPath() + "cond" + ic.ToString() + "_" + ii.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                    }
                }
            }

            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                ret[0] = obj.getVarB("InviluppiQP");
                ret[1] = obj.getVarB("InviluppiF");
                ret[2] = obj.getVarB("InviluppiR");
                ret[3] = obj.getVarB("InviluppiU");
                ret[4] = obj.getVarB("InviluppiUS");
            }
            //2 inviluppi
            for (int ic = 1; ic <= this.MaxCombinazioni; ic++)
            {
                if (ret[ic - 1] == true)
                {
                    // Combinations 4 and up use the "inv_b" envelope files and the others use
                    // "inv_a". Combination 4 gives "inv_b4.docx".
                    if (ic >= 4)
                    {
                        doc = new csiPrintDocument.Document(component.getTempPath() + "inv_b" + ic.ToString() + ".docx");
                    }
                    else
                    {
                        doc = new csiPrintDocument.Document(component.getTempPath() + "inv_a" + ic.ToString() + ".docx");
                    }

                    if (!Object.Equals(doc, null))
                    {
                        print.AppendDocument(doc);
                    }
                }
            }
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                ret[0] = obj.getVarB("VerificheQP");
                ret[1] = obj.getVarB("VerificheF");
                ret[2] = obj.getVarB("VerificheR");
                ret[3] = obj.getVarB("VerificheU");
                ret[4] = obj.getVarB("VerificheUS");
            }
            //3 verifiche
            for (int ic = 1; ic <= this.MaxCombinazioni; ic++)
            {
                if (ret[ic - 1] == true)
                {
                    // Combination 1 adds ver_a1, ver_c1 and ver_d1. Combination 2 adds ver_c2,
                    // combination 3 adds ver_a3, and 4 and up add ver_b followed by the number.
                    if (ic == 1)
                    {
                        doc = new csiPrintDocument.Document(component.getTempPath() + "ver_a" + ic.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                        doc = new csiPrintDocument.Document(component.getTempPath() + "ver_c" + ic.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                        doc = new csiPrintDocument.Document(component.getTempPath() + "ver_d" + ic.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                    }
                    else if (ic == 2)
                    {
                        doc = new csiPrintDocument.Document(component.getTempPath() + "ver_c" + ic.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                    }
                    else if (ic == 3)
                    {
                        doc = new csiPrintDocument.Document(component.getTempPath() + "ver_a" + ic.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                    }
                    else if (ic >= 4)
                    {
                        doc = new csiPrintDocument.Document(component.getTempPath() + "ver_b" + ic.ToString() + ".docx");
                        if (!Object.Equals(doc, null))
                        {
                            print.AppendDocument(doc);
                        }
                    }
                }
            }
        }
        #endregion
        #region Rappresentazioni grafiche
        
        /// <summary>
        /// Restituisce l'oggetto per permettere il draw. Le proprietà devono essere valide
        /// E' la chiamata base per disegnare un qualsiasi elemento.
        /// Al termine richiamo mode.view.drawObject(this,mode);
        /// CAD: alcune proprietà possono già essere disponibili direttamente come proprietà di IEdsView
        ///      es. Bitmap, BackColor, ecc.
        /// </summary>
        /// <param name="mode">Contiene informazioni sulla rappresentazione oltre alla vista e al CAD in uso</param>
        /// <returns></returns>
        public override void draw(csiDrawMode mode)
        {
            //definisco l'oggetto che gestirà le proprietà
            csiObject p = component.getDrawObject(mode.view);
            // The section's layer is added and made current. The previous layer is kept in
            // oldlayer and set back at the end of the method.
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            String oldlayer = mode.view.changeLayer(this.getLayerName(mode));

            // The project, materials and limit-state options are checked on every draw, before any
            // branch, and the section is then made the current object.
            this.checkProgetto();
            this.checkMateriali();
            this.checkOpzioniSL();

            component.setCurrentObject(csiType(), index);
            //Disegno l'oggetto nella view
            if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeDataSelect)
            {
                // Plan and perspective data views draw the section line with its name at both
                // ends, then draw every cut element.
                if (mode.viewmode <= (int)csiViewModes.edsViewCADModes.viewPerspective)
                {
                    csiRifInfo rif = this.getRif(p);
                    mode.view.setLink(this.csiType(), this.ID);
                    mode.view.setTooltip(this.getTooltip(mode));
                    mode.cadView().addLine(this.X, this.Y, this.X2, this.Y2);
                    mode.cadView().addText(this.X, this.Y, this.Nome, 0.3);
                    mode.cadView().addText(this.X2, this.Y2, this.Nome, 0.3);

                    // The hatched band is drawn in local axes from the section start. It is inset
                    // by w at each end and runs from -L1 to +L2. With X = 0, X2 = 500 and L1 = L2
                    // = 50 it starts at x 20, is 460 wide, and goes from y -50 with height 100.
                    if (this.VisualizzaArea && (this.L1 + this.L2) > 0)
                    {
                        double w = 20;
                        mode.cadView().setGlobal(new csiRifInfo(this.X, this.Y, 0, 1, this.rotZ));
                        mode.view.setLink(this.csiType(), this.ID);
                        mode.view.setTooltip(this.getTooltip(mode));
                        mode.cadView().addRectangle(csiColor.red, "//", w, -this.L1, this.X2 - this.X - 2 * w, this.L1 + this.L2, 0);
                    }
                    // Elements that no longer resolve to an object are skipped, not drawn.
                    foreach (csiObjectInSelection o in this.Elementi)
                    {
                        csiProduct csiobj = (csiProduct)o.getCsiObject(component);
                        if (csiobj != null)
                        {
                            csiobj.draw(mode);
                        }
                    }
                }
                else if (mode.viewmodeName.Equals("Armature"))
                {
                    mode.view.setLink(this.csiType(), this.ID);
                    mode.view.setTooltip(this.getTooltip(mode));
                    mode.cadView().addLine(this.X, this.Y, this.X2, this.Y2);
                    mode.cadView().addText(this.X, this.Y, this.Nome, 10);
                    mode.cadView().addText(this.X2, this.Y2, this.Nome, 10);
                    this.drawArmaturePianta(mode, (ViewOption)mode.viewObjectOptions);

                }
            }
            else if (mode.drawmode == (int)csiViewModes.edsDrawModes.modeViewRect)
            {
                // getShape3D returns null in this class, so this branch draws nothing.
                csiShape3D sh = getShape3D(mode, this.getRif(p));
                if (!Object.Equals(sh, null))
                {
                    sh.drawSolid(mode.cadView());
                }
            }
            else if ( mode.drawmode == (int)csiViewModes.edsDrawModes.modeCADView
                      && mode.bShowChildreen && !Object.Equals(this.Elementi,null) && mode.viewObjectOptions!=null)
            {
                // Fill and joist detail are switched on before every CAD draw.
                // drawSezioneConArmature switches them off on the same options object.
                ViewOption opt = (ViewOption)mode.viewObjectOptions;
                opt.bRiempiSezioni = true;
                opt.bTravetti = true;

                
                // Geometry check failures are ignored here, so a drawing is attempted anyway.
                try { checkGeometry(); }
                catch { }

                try
                {
                    component.clearMessages();
                    // "Default" is rewritten as "Schema" on the mode object itself, so later
                    // readers of mode.viewmodeName see "Schema".
                    if (mode.viewmodeName.Equals("Default")) { mode.viewmodeName = "Schema"; }

                    if (mode.viewmodeName.Equals("Schema"))
                    {
                        drawSchema(mode, opt);
                    }
                    if (mode.viewmodeName.Equals("Sezione"))
                    {
                        drawSezione(mode, opt);
                    }
                    else if (mode.viewmodeName.Equals("Armature"))
                    {
                        drawSezioneConArmature(mode, opt);
                    }
                    else if (mode.viewmodeName.Equals("Condizioni"))
                    {
                        drawSollecitazioni(mode, opt);
                    }
                    else if (mode.viewmodeName.Equals("Inviluppo"))
                    {
                        drawInviluppo(mode, opt);
                    }
                    else if (mode.viewmodeName.Equals("Diagrammi"))
                    {
                        // The Diagrammi view reloads bars and bands into the existing model and
                        // runs Verifica again. It does not rebuild the model, so it needs one
                        // already built.
                        this.updateArmature();
                        this.updateFasce();
                        this.setParametriDiCalcolo();
                        this.checkNormativa();
                        solaio.Verifica();
                        drawDiagrammi(mode, opt);
                    }

                    // Log messages collected while drawing are shown through checkMessages.
                    if (component.getCountMessages(csiObjectMsgLink.Tipo.log) > 0)
                    {
                        component.checkMessages("Log.Draw");
                    }
                }
                catch (Exception err)
                {
                    csiActionCommand.ShowMessage(component, this, err.Message);
                }
            }
            // The layer that was current before draw is always restored when draw finishes.
            mode.view.changeLayer(oldlayer);
        }
        
        public void drawSezione(csiDrawMode mode, ViewOption options)
        {
            // x is a cursor along the section, in cm. ml is a one-value array reused for every
            // dimension call.
            double x = 0;
            double l = 0;
            csiTrave trv1 = null;
            csiTrave trv2 = null;
            double[] ml = new double[1];
            IEdsCADView cad = mode.cadView();
            cad.setMisure(1, 0);
            cad.setTextHeight(5);

            // Stretches are drawn in the order returned. With none, nothing is drawn.
            csiObject[] sezioni = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome);
            if (object.Equals(null, sezioni) || sezioni.Length == 0) { return; }

            for (int i = 1; i <= sezioni.Length; i++)
            {
                csiTrattoSezioneSolaio sez = (csiTrattoSezioneSolaio)sezioni[i - 1];
                // The field is found by the stretch's CampoSolaio name. Its typology must exist,
                // or the stretch is skipped.
                csiCampoSolaio campo = (csiCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", sez.CampoSolaio);
                if (!Object.Equals(sez, null))
                {
                    csiTipologia tip = campo.getTipologia();
                    if (!Object.Equals(tip, null))
                    {
                        trv1 = null;
                        // An empty support name means a cantilever side with no beam. A support is
                        // looked up only when its name is set.
                        if (!sez.Appoggio1.Equals("")) { trv1 = (csiTrave)component.getObject((int)getTipoAppoggio(), "Nome", sez.Appoggio1); }
                        trv2 = null;
                        if (!sez.Appoggio2.Equals("")) { trv2 = (csiTrave)component.getObject((int)getTipoAppoggio(), "Nome", sez.Appoggio2); }

                        if (!Object.Equals(trv1,null) || !Object.Equals(trv2,null))
                        {
                            if (!Object.Equals(trv1,null))
                            {
								csiTipologia typ = trv1.getTipologia();
								// Only for the first stretch, x is moved back by half the beam
								// width, so the first beam is drawn centred on the section origin.
								if (i==1)
								{
									x = x - typ.Forma2D.getLunghezza(uSdM_L.cm)/2;
								}
                                cad.setTooltip(trv1.objectName() + trv1.Nome);
                                cad.setLink((int)trv1.csiType(), trv1.ID);
                                if (options.bRiempiSezioni)
                                {
                                    cad.polyline3DStart(csiColor.byLayer, "//", 4);
                                }
                                else
                                {
                                    cad.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                                }
                                // The beam is a rectangle of its shape length wide, hanging down
                                // from 0 by its shape width. x then moves past it so the field
                                // starts at its right face.
                                cad.polyline3DAdd(x + 0, -typ.Forma2D.getLarghezza(uSdM_L.cm), 0);
                                cad.polyline3DAdd(x + typ.Forma2D.getLunghezza(uSdM_L.cm), -typ.Forma2D.getLarghezza(uSdM_L.cm), 0);
                                cad.polyline3DAdd(x + typ.Forma2D.getLunghezza(uSdM_L.cm), 0, 0);
                                cad.polyline3DAdd(x + 0, 0, 0);
                                cad.polyline3DEnd(true);
                                ml[0] = typ.Forma2D.getLunghezza(uSdM_L.cm);
                                cad.misureH(x, -typ.Forma2D.getLarghezza(uSdM_L.cm), -30, ml);
                                x = x + typ.Forma2D.getLunghezza(uSdM_L.cm);
                            }

                            // The field uses the net span, LuceNetta in metres times 100, so it
                            // fills the gap between beam faces.
                            l = sez.LuceNetta * 100;

                            // Here H is only the typology's "Ht". The outline below is drawn H +
                            // hs deep.
                            double H = tip.getParameter("Ht");
                            double I = tip.getParameter("It");
                            double lpignatte = tip.getParameter("Lt");
                            double hs = tip.getParameter("Hc");

                            cad.setTooltip(campo.objectName() + campo.Nome);
                            cad.setLink((int)campo.csiType(), campo.ID);
                            // The outer outline is always left unfilled. The second polyline fills
                            // only the part below -hs, which leaves the top hs band unhatched.
                            cad.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                            cad.polyline3DAdd(x + 0, -(H + hs), 0);
                            cad.polyline3DAdd(x + l, -(H + hs), 0);
                            cad.polyline3DAdd(x + l, 0, 0);
                            cad.polyline3DAdd(x + 0, 0, 0);
                            cad.polyline3DEnd(true);

                            cad.setTooltip(campo.objectName() + campo.Nome);
                            cad.setLink((int)campo.csiType(), campo.ID);
                            if (options.bRiempiSezioni)
                            {
                                cad.polyline3DStart(csiColor.byLayer, "-", 4);
                            }
                            else
                            {
                                cad.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                            }
                            cad.polyline3DAdd(x + 0, -(H + hs), 0);
                            cad.polyline3DAdd(x + l, -(H + hs), 0);
                            cad.polyline3DAdd(x + l, 0 - hs, 0);
                            cad.polyline3DAdd(x + 0, 0 - hs, 0);

                            cad.polyline3DEnd(true);
                            ml[0] = l;
                            cad.misureH(x, -H, -30, ml);

                            //raddoppi a quota asse travetto
                            double y = x + l / 2;
                            double dist = 20;
                            // The joist detail is drawn at mid-span, 20 units above the section. y
                            // here holds a horizontal position, not a height.
                            if (options.bTravetti)
                            {
                                cad.setTooltip("Sezione travetto");
                                cad.polyline3DStart(csiColor.byLayer, "VUOTO", 8);
                                cad.polyline3DAdd(y, dist, 0);
                                cad.polyline3DAdd(y + lpignatte, dist, 0);
                                cad.polyline3DAdd(y + lpignatte, dist + H, 0);
                                // The flange overhangs the web by (I - lpignatte)/2 on each side.
                                // With Lt = 10 and It = 50 each overhang is 20.
                                cad.polyline3DAdd(y + lpignatte + (I - lpignatte) / 2, dist + H, 0);
                                cad.polyline3DAdd(y + lpignatte + (I - lpignatte) / 2, dist + H + hs, 0);
                                cad.polyline3DAdd(y - (I - lpignatte) / 2, dist + H + hs, 0);
                                cad.polyline3DAdd(y - (I - lpignatte) / 2, dist + H, 0);
                                cad.polyline3DAdd(y + 0, dist + H, 0);
                                cad.polyline3DEnd(true);

                                ml[0] = lpignatte;
                                cad.misureH(y, dist, -10, ml);
                                ml[0] = I;
                                cad.misureH(y - (I - lpignatte) / 2, dist + H + hs, 5, ml);
                                ml[0] = hs;
                                cad.misureV(y - (I - lpignatte) / 2, dist + H, -5, ml);
                                ml[0] = H;
                                cad.misureV(y - (I - lpignatte) / 2, dist, -5, ml);

                                if (campo.csiType() == (int)csiTypes.ot_CampoSolaioLC)
                                {
                                    csiCampoSolaioLC campolc = campo as csiCampoSolaioLC;
                                    // A lattice is drawn only when Traliccio is set, is not "(non
                                    // assegnato)", and resolves to a typology.
                                    if (!campolc.Traliccio.Equals("") && !campolc.Traliccio.Equals("(non assegnato)"))
                                    {
                                        csiTipologia ttraliccio = component.getTipologia(campolc.Traliccio, true);
                                        if (!Object.Equals(ttraliccio, null))
                                        {
                                            double Lt = ttraliccio.getParameter("Lt");
                                            double hf = ttraliccio.getParameter("hf");
                                            double difil = ttraliccio.getParameter("DFilInfTral"); // fili inferiori 1
                                            double dfils = ttraliccio.getParameter("DFilSupTral");//fili superiori 1
                                            double larghezza = ttraliccio.Forma2D.getLarghezza(uSdM_L.m);


                                            // Zero parameters fall back to the web width for Lt, 4
                                            // for hf, and 12.5 for larghezza.
                                            if (Lt == 0) { Lt = lpignatte; } //larghezza minima
                                            if (hf == 0) { hf = 4; } //hf
                                            if (larghezza == 0) { larghezza = 12.5; }//larghezza rullo

                                            if (Lt > 0 && hf > 0)
                                            {
                                                cad.addRectangle(csiColor.byLayer, "VUOTO", y, dist, Lt, hf, 0);
                                            }
                                            if (larghezza > 0)
                                            {
                                                // The lattice is a triangle inset by dd and dd2,
                                                // with a circle at each corner sized diameter/10. A
                                                // 6 value gives 0.6.
                                                double dd = 0.7;
                                                double dd2 = 1;
												cad.setTooltip(ttraliccio.Nome);
                                                cad.polyline3DStart(csiColor.byLayer, "VUOTO", 3);
                                                cad.polyline3DAdd(y+dd, dist+dd2,0);
                                                cad.polyline3DAdd(y+Lt-dd, dist+dd2,0);
                                                cad.polyline3DAdd(y+Lt/2-dd, dist+dd2+larghezza,0);
                                                cad.polyline3DEnd(true);
                                                cad.setTooltip(difil.ToString() + " mm");
                                                cad.addCircle(y+dd, dist+dd2, (double)difil / 10);
                                                cad.setTooltip(difil.ToString() + " mm");
                                                cad.addCircle(y+Lt-dd, dist+dd2, (double)difil / 10);
                                                cad.setTooltip(dfils.ToString() + " mm");
                                                cad.addCircle(y+Lt/2-dd, dist+dd2+larghezza, (double)dfils / 10);
                                            }
                                        }
                                    }
                                }

                            }

                            // x moves past the field, so the next stretch's beam starts at this
                            // field's right end.
                            x = x + l;
                        }
                    }
                }
            }
            // trv2 still holds the right support of the last stretch drawn, so the closing beam is
            // drawn once, after the loop.
            if (!Object.Equals(trv2, null))
            {
                csiTipologia typ = trv2.getTipologia();
                cad.setTooltip(trv2.objectName() + trv2.Nome);
                cad.setLink((int)trv2.csiType(), trv2.ID);
                if (options.bRiempiSezioni)
                {
                    cad.polyline3DStart(csiColor.byLayer, "//", 4);
                }
                else
                {
                    cad.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
                }
                cad.polyline3DAdd(x + 0, -typ.Forma2D.getLarghezza(uSdM_L.cm), 0);
                cad.polyline3DAdd(x + typ.Forma2D.getLunghezza(uSdM_L.cm), -typ.Forma2D.getLarghezza(uSdM_L.cm), 0);
                cad.polyline3DAdd(x + typ.Forma2D.getLunghezza(uSdM_L.cm), 0, 0);
                cad.polyline3DAdd(x + 0, 0, 0);
                cad.polyline3DEnd(true);
                ml[0] = typ.Forma2D.getLunghezza(uSdM_L.cm);
                cad.misureH(x, -typ.Forma2D.getLarghezza(uSdM_L.cm), -30, ml);
            }
        }

        public void drawSchema(csiDrawMode mode, ViewOption options)
        {
            // Draws supports and span lines, with load bars above each span scaled by the largest
            // load, then cantilever loads.
            int ndec = 2;

            double[] ml = new double[1];
            IEdsCADView cad = mode.cadView();
            cad.setMisure(0.01, 2);
            double x = 0;
            double y = 0;

            double d = 10;
            double hpunto = 7;


            if (progetto.getVarS("Normativa").StartsWith("NTC18"))
            {
                cad.addText(x - 3 * d, y + d, "G", hpunto);
                cad.addText(x - 3 * d, y + 5 * d, "Q", hpunto);
            }
            else 
            {
                cad.addText(x - 3 * d, y + d, "G", hpunto);
                cad.addText(x - 3 * d, y + 5 * d, "Q", hpunto);
            }

            // carmax is the largest G1, G2 or Qk over all fields. Load bars are scaled so that
            // value is d = 10 tall.
            double carmax = 0;//setto il massimo carico
            csiObject[] sezioni = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome);
            if (Object.Equals(sezioni, null))  { return; }
            

            for (int i = 1; i <= sezioni.Length; i++)
            {
                csiTrattoSezioneSolaio sez = (csiTrattoSezioneSolaio)sezioni[i - 1];
                csiCampoSolaioLC campo = (csiCampoSolaioLC)component.getObject((int)getTipoCampo(), "Nome", sez.CampoSolaio);
                if (!Object.Equals(sez, null) && !Object.Equals(campo, null))
                {
                    if (carmax < campo.G1) { carmax = campo.G1; }
                    if (carmax < campo.G2) { carmax = campo.G2; }
                    if (carmax < campo.Qk) { carmax = campo.Qk; }
                }
            }

            double ll = 0;
            for (int i = 1; i <= sezioni.Length; i++)
            {
                csiTrattoSezioneSolaio sez = (csiTrattoSezioneSolaio)sezioni[i - 1];
                csiCampoSolaioLC campo = (csiCampoSolaioLC)component.getObject((int)getTipoCampo(), "Nome", sez.CampoSolaio);
                if (!Object.Equals(sez, null) && !Object.Equals(campo, null))
                {
                    ll = sez.Luce * 100;

                    // A support is drawn at the start of each span except the first when SbalzoSx
                    // is set.
                    if (i >1 || SbalzoSx == false)
                    {
                        cad.setTooltip("Appoggio");
                        cad.addBlock3d(x, y - d, 0, component.getBlocksPath() + "appoggio.dwg", d, d, 0);
                    }
                    cad.setTooltip("Campata " + i.ToString() + " L=" + ExtStrings.ToString(sez.Luce, ndec));
                    cad.setLink(campo.getLink());
                    cad.addLine(x, y, x + ll, y);

                    ml[0] = ll;
                    cad.misureH(x, y, -50, ml);

                    // An NTC08 code draws G1, G2 and Qk in rows at d, 3d and 5d. Any other code
                    // draws G1+G2 at d and Qk at 5d.
                    if (progetto.getVarS("Normativa").StartsWith("NTC08"))
                    {
                        double q1 = campo.G1;
                        double q2 = campo.G2;
                        if (q1 > 0)
                        {
                            cad.setTooltip("G1=" + ExtStrings.ToString(q1, ndec));
                            // Bar height is d times load over carmax. With carmax 5, G1 = 2.5
                            // gives height 5.
                            cad.addRectangle(csiColor.byLayer, "VUOTO", x, y + 1 * d, ll, d * q1 / carmax, 0);
                            cad.addText(x + ll / 2.0, y + 1 * d, ExtStrings.ToString(q1, ndec), hpunto);
                        }
                        if (q2 > 0)
                        {
                            cad.setTooltip("G2=" + ExtStrings.ToString(q2, ndec));
                            cad.addRectangle(csiColor.byLayer, "VUOTO", x, y + 3 * d, ll, d * q2 / carmax, 0);
                            cad.addText(x + ll / 2.0, y + 3 * d, ExtStrings.ToString(q2, ndec), hpunto);
                        }
                        if (campo.Qk > 0)
                        {
                            cad.setTooltip("Q1=" + campo.Qk.ToString());
                            cad.addRectangle(csiColor.byLayer, "VUOTO", x, y + 5 * d, ll, d * campo.Qk / carmax, 0);
                            cad.addText(x + ll / 2.0, y + 5 * d, ExtStrings.ToString(campo.Qk, ndec), hpunto);
                        }
                    }
                    else
                    {
                        // G here is G1+G2, while carmax comes from single values. With G1 = 3, G2
                        // = 2 and Qk = 4, carmax is 4 and the G bar is 12.5 tall, more than d.
                        double q1 = campo.G1 + campo.G2;
                        double q2 = campo.Qk;

                        if (q1 > 0)
                        {
                            cad.setTooltip("G=" + q1.ToString());
                            cad.addRectangle(csiColor.byLayer, "VUOTO", x, y + 1 * d, ll, d * q1 / carmax, 0);
                            cad.addText(x + ll / 2.0, y + 1 * d, ExtStrings.ToString(q1, ndec), hpunto);
                        }

                        if (q2 > 0)
                        {
                            cad.setTooltip("Q=" + q2.ToString());
                            cad.addRectangle(csiColor.byLayer, "VUOTO", x, y + 5 * d, ll, d * q2 / carmax, 0);
                            cad.addText(x + ll / 2.0, y + 5 * d, ExtStrings.ToString(q2, ndec), hpunto);
                        }
                    }
                    x = x + ll;
                    // The closing support is drawn after the last span unless SbalzoDx is set.
                    if (i == sezioni.Length && SbalzoDx == false)
                    {
                        cad.setTooltip("Appoggio");
                        cad.addBlock3d(x, y - d, 0, component.getBlocksPath() + "appoggio.dwg", d, d, 0);
                    }
                }
            }
            // Cantilever forces and couples are drawn last, over the schema.
            drawCarichiSbalzi(mode, options);
        }

        public void drawSollecitazioni(csiDrawMode mode, ViewOption options)
        {
            // Needs a model, this section named in the project's "Schema" variable, and Calcolato
            // true. Otherwise it shows an error and draws nothing.
            if (Object.Equals(solaio, null) || !progetto.getVarS("Schema").Equals(Nome) || Calcolato == false)
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.ShowError("Schema non ancora calcolato");
                return;
            }
            

            csiObject[] sezioni = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome);
            if (Object.Equals(sezioni, null))
            {
                return;
            }

            double hpunto = 10;
            IEdsCADView cad = mode.cadView();
            cad.setMisure(1, 0);
            double[] ml = new double[1];

            int ndec = 2;

            // Combination 1 is used unless the code is NTC08, in which case getCombinazioneSLU
            // maps the chosen name to a number.
            int comb = 1;
            if (progetto.getVarS("Normativa").StartsWith("NTC08"))
            {
                comb = options.getCombinazioneSLU();
            }
            // This writes the chosen case into the stretches, which the loop below reads. If the
            // stretch count does not match, it throws and draw shows the message.
            getRisultatiDiCalcolo(comb, System.Convert.ToInt16(options.Condizione));

            double x = 0;
            double y = 0;
            // The load strip sits at y, the shear line at y - rsMom = -100, and the moment line at
            // y - rsTag = -250.
            double rs = 10;
            double rsMom = (rs * 10);
            double rsTag = (rs * 25);

            double carmax = 0;//setto il massimo carico
            // The large starting values make the first stretch set each minimum and maximum.
            double minT = 1000000000; double maxT = -1000000000; double minM = 1000000000; double maxM = -1000000000;
            double ll = 0;
            for (int i = 1; i <= sezioni.Length; i++)
            {
                csiTrattoSezioneSolaio sezione = (csiTrattoSezioneSolaio)sezioni[i - 1];
                if (carmax < sezione.Q) { carmax = sezione.Q; }
                if (minM > sezione.M1) { minM = sezione.M1; }
                if (minM > sezione.M2) { minM = sezione.M2; }
                if (maxM < sezione.M12) { maxM = sezione.M12; }
                if (maxM < sezione.M12) { maxM = sezione.M12; }
                if (minT > sezione.T1) { minT = sezione.T1; }
                if (minT > sezione.T2) { minT = sezione.T2; }
                if (maxT < sezione.T1) { maxT = sezione.T1; }
                if (maxT < sezione.T2) { maxT = sezione.T2; }
                ll = ll + sezione.Luce * 100;
            }
            // Both curves are scaled so their largest absolute value plots 5·rs = 50 units. A peak
            // |M| of 25 gives rinvM = 0.5.
            double rinvM = System.Math.Max(Math.Abs(maxM) / (5 * rs), Math.Abs(minM) / (5 * rs));
            double rinvT = System.Math.Max(Math.Abs(maxT) / (5 * rs), Math.Abs(minT) / (5 * rs));
            // A zero scale would divide by zero, so the method throws and draw shows the message.
            if (rinvM == 0 || rinvT == 0) { throw new Exception("Impossibile disegnare il grafico (Max/Min=0)"); }

            if (progetto.getVarS("Normativa").StartsWith("NTC08"))
            {
                mode.cadView().addText(x + ll / 2.0 - 60, y + 11 * rs, "COMBINAZIONE " + options.Combinazione, hpunto);
            }
            mode.cadView().addText(x + ll / 2.0 - 60, y + 10 * rs, "CONDIZIONE " + options.Condizione, hpunto);

            for (int i = 1; i <= sezioni.Length; i++)
            {
                csiTrattoSezioneSolaio sezione = (csiTrattoSezioneSolaio)sezioni[i - 1];
                csiCampoSolaio csiobj = (csiCampoSolaio)component.getObject((int)getTipoCampo(), "Nome", sezione.CampoSolaio);

                if (!Object.Equals(sezione, null) && !Object.Equals(csiobj, null))
                {
                    double l = sezione.Luce * 100;
                    double q = sezione.Q;
                    double m1 = sezione.M1;
                    double m12 = sezione.M12;
                    double m2 = sezione.M2;

                    ml[0] = l;
                    cad.setMisure(0.01, 2);
                    cad.misureH(x, y, -20, ml);
                    
                    // Supports are drawn at span starts except a left cantilever's start, and
                    // after the last span unless SbalzoDx.
                    if (i > 1 || SbalzoSx == false)
                    {
                        mode.view.setTooltip("Trave");
                        mode.cadView().addBlock3d(x, y - rs, 0, component.getBlocksPath() + "appoggio.dwg", rs, rs, 0);
                    }

                    mode.view.setTooltip("Campata " + i.ToString() + ": M1=" + ExtStrings.ToString(m1, ndec) + " M12=" + ExtStrings.ToString(m12, ndec) + " M2=" + ExtStrings.ToString(m2, ndec));
                    mode.view.setLink(csiobj.getLink());
                    cad.addLine(x, y, x + l, y);
                    cad.addLine(x, y - rsMom, x + l, y - rsMom);
                    cad.addLine(x, y - rsTag, x + l, y - rsTag);

                    if (q > 0)
                    {
                        mode.view.setTooltip("Q=" + ExtStrings.ToString(sezione.Q, ndec));
                        // Load bars are scaled against the largest Q, so a span with Q equal to
                        // carmax is rs = 10 tall.
                        mode.cadView().addRectangle(csiColor.byLayer, "|", x, y + 5 * rs, l, rs * q / carmax, 0);
                        cad.addText(x + l / 2.0, y + 5 * rs + rs * q / carmax + 1, ExtStrings.ToString(sezione.Q, ndec), hpunto);
                    }


                    x = x + l;
                    if (i == sezioni.Length && SbalzoDx == false)
                    {
                        mode.view.setTooltip("Trave");
                        mode.cadView().addBlock3d(x, y - rs, 0, component.getBlocksPath() + "appoggio.dwg", rs, rs, 0);
                    }
                }

            }

            double x0 = 0;
            // Calculation sections for this section, sorted by Progressiva in metres, give the
            // points of the moment and shear curves.
            csiObject[] sezioneobj = component.getObjectsFS((int)csiTypes.ot_SezioneCalcoloSolaioLC, "Sezione='" + Nome + "'", "Progressiva");
            if (!Object.Equals(sezioneobj, null) && sezioneobj.Length > 0)
            {
                csiSezioneCalcoloSolaioLC sezione = (csiSezioneCalcoloSolaioLC)sezioneobj[0];

                double m0 = sezione.Momento;
                double t0 = sezione.Taglio;

                foreach (csiObject o in sezioneobj)
                {
                    sezione = (csiSezioneCalcoloSolaioLC)o;
                    double x1 = sezione.Progressiva * 100;
                    // Moments are plotted downward from their baseline and shears upward. Each
                    // point draws a vertical plus a segment from the previous point, which starts
                    // at x 0.
                    cad.addLine(x1, y - rsTag, x1, y - rsTag - sezione.Momento / rinvM);
                    cad.addLine(x0, y - rsTag - m0 / rinvM, x1, y - rsTag - sezione.Momento / rinvM);

                    cad.addLine(x1, y - rsMom, x1, y - rsMom + sezione.Taglio / rinvT);
                    cad.addLine(x0, y - rsMom + t0 / rinvT, x1, y - rsMom + sezione.Taglio / rinvT);

                    // Each point's position and values become the start of the next segment.
                    x0 = x1;
                    m0 = sezione.Momento;
                    t0 = sezione.Taglio;

                    sezione.draw(mode);
                }
            }
        }

        public void drawInviluppo(csiDrawMode mode, ViewOption options)
        {
            // Draws envelope and resistance curves around one baseline, y - rsInv, where rsInv is
            // 0. Stretch lengths and Progressiva are used without the ×100 that drawSollecitazioni
            // applies.
            if (Object.Equals(solaio, null) || !progetto.getVarS("Schema").Equals(Nome) || Calcolato == false)
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.ShowError("Schema non ancora calcolato");
                return;
            }
            IEdsCADView cad = mode.cadView();

            csiObject[] sezioni = component.getObjects((int)csiTypes.ot_TrattoSezioneSolaioLC, "Sezione", Nome);
            if (Object.Equals(sezioni, null))
            {
                return;
            }

            int ndec = 2;
            int lsca = 10;

            // Combination 1 is used unless the code is NTC08, which uses the chosen name's number.
            int comb = 1;
            if (progetto.getVarS("Normativa").StartsWith("NTC08"))
            {
                comb = options.getCombinazioneSLU();
            }
            getRisultatiDiCalcolo(comb, System.Convert.ToInt16(options.Condizione));

            double x = 0;
            double y = 0;
            double rs = 10;
            double rsInv = (0 * rs);
            double ll = 0;

            // maxinv collects the largest absolute upper values and mintu the largest absolute
            // lower values, over all calculation sections.
            double maxinv = 0; double mintu = 0;

            csiSezioneCalcoloSolaioLC sezione = null;
            csiObject[] sezioneobj = component.getObjectsFS((int)csiTypes.ot_SezioneCalcoloSolaioLC, "Sezione='" + Nome + "'", "Progressiva");
            if (!Object.Equals(sezioneobj, null))
            {
                foreach (csiObject o in sezioneobj)
                {
                    sezione = (csiSezioneCalcoloSolaioLC)o;
                    if (Math.Abs(sezione.InvSup) > maxinv) { maxinv = Math.Abs(sezione.InvSup); }
                    if (Math.Abs(sezione.MrcSup) > maxinv) { maxinv = Math.Abs(sezione.MrcSup); }
                    if (Math.Abs(sezione.MrfSup) > maxinv) { maxinv = Math.Abs(sezione.MrfSup); }

                    if (Math.Abs(sezione.InvInf) > mintu) { mintu = Math.Abs(sezione.InvInf); }
                    if (Math.Abs(sezione.MrcInf) > mintu) { mintu = Math.Abs(sezione.MrcInf); }
                    if (Math.Abs(sezione.MrfInf) > mintu) { mintu = Math.Abs(sezione.MrfInf); }
                    if (Math.Abs(sezione.InvInfTU) > mintu) { mintu = Math.Abs(sezione.InvInfTU); }

                    if (Math.Abs(sezione.InvSupTU) > maxinv) { maxinv = Math.Abs(sezione.InvSupTU); }
                }
            }
            // Both sides share one scale, so the larger peak plots lsca·rs = 100 units. A peak of
            // 50 gives rinv = 0.5.
            double rinv = System.Math.Max(Math.Abs(maxinv) / (lsca * rs), Math.Abs(mintu) / (lsca * rs));

            for (int i = 1; i <= sezioni.Length; i++)
            {
                csiTrattoSezioneSolaio sezione1 = (csiTrattoSezioneSolaio)sezioni[i - 1];
                csiCampoSolaioLC campo = (csiCampoSolaioLC)component.getObject((int)getTipoCampo(), "Nome", sezione1.CampoSolaio);
                if (!Object.Equals(campo, null))
                {
                    // l is the stretch length without scaling, so span lines here are in the same
                    // units as Progressiva.
                    double l = sezione1.Luce;

                    double q = sezione1.Q;
                    ll = ll + l;
                    if (i > 1 || SbalzoSx == false)
                    {
                        cad.setTooltip("Trave");
                        mode.cadView().addBlock3d(x, y - rs, 0, component.getBlocksPath() + "appoggio.dwg", rs, rs, 0);
                    }
                    mode.view.setTooltip("Campata " + i.ToString() + ": M1=" + ExtStrings.ToString(sezione1.M1, ndec) + " M12=" + ExtStrings.ToString(sezione1.M12, ndec) + " M2=" + ExtStrings.ToString(sezione1.M2, ndec));
                    cad.setLink(sezione1.getLink());
                    cad.addLine(x, y, x + l, y);
                    cad.addLine(x, y - rsInv, x + l, y - rsInv);

                    x = x + l;
                    if (i == sezioni.Length && SbalzoDx == false)
                    {
                        cad.setTooltip("Trave");
                        mode.cadView().addBlock3d(x, y - rs, 0, component.getBlocksPath() + "appoggio.dwg", rs, rs, 0);
                    }
                }

            }
            // Short end ticks are drawn at 0 and at the total length when moment envelopes or
            // minimum resisting moments are shown.
            if (options.InviluppoMomenti || options.MomentiResistentiMin)
            {
                cad.addLine(0, -1, 0, 1);
                cad.addLine(ll, -1, ll, 1);
            }

            if (!Object.Equals(sezioneobj,null) && sezioneobj.Length > 0)
            {
                sezione = (csiSezioneCalcoloSolaioLC)sezioneobj[0];
                double x0 = 0;
                double InvSup0 = sezione.InvSup;
                double InvInf0 = -sezione.InvInf;
                double InvInfTU0 = sezione.InvInfTU;
                double InvSupTU0 = sezione.InvSupTU;
                double MomTrSup0 = sezione.MomTraslSup;
                double MomTrInf0 = sezione.MomTraslInf;
                double MuSup0 = sezione.MuSup;
                double MuInf0 = sezione.MuInf;

                double Mrc0Sup = sezione.MrcSup;
                double Mrc0Inf = sezione.MrcInf;
                double Mrf0Sup = sezione.MrfSup;
                double Mrf0Inf = sezione.MrfInf;
                // MuMax and MuMaxSup begin as the smaller of the concrete and steel resisting
                // moments of the first section, below and above.
                double MuMax = Mrc0Inf; if (Mrf0Inf < MuMax) { MuMax = Mrf0Inf; }
                double MuMaxSup = Mrc0Sup; if (Mrf0Sup < MuMaxSup) { MuMaxSup = Mrf0Sup; }


                // Each calculation section adds one step to each curve turned on, drawn from the
                // previous section's stored values.
                foreach (csiObject o in sezioneobj)
                {
                    sezione = (csiSezioneCalcoloSolaioLC)o;
                    double x1 = sezione.Progressiva;
                    if (options.InviluppoMomenti)
                    {
                        cad.setColor(csiColor.red);
                        cad.setTooltip("Inv (" + sezione.InvSup.ToString() + ")");
                        // Upper envelope points are drawn below the baseline, and lower ones are
                        // negated when stored, so both curves join their previous points on the
                        // right side.
                        cad.addLine(x1, y - rsInv, x1, y - rsInv - sezione.InvSup / rinv);
                        cad.addLine(x0, y - rsInv - InvSup0 / rinv, x1, y - rsInv - sezione.InvSup / rinv);
                        cad.setTooltip("Inv (" + sezione.InvInf.ToString() + ")");
                        cad.addLine(x1, y - rsInv, x1, y - rsInv - sezione.InvInf / rinv);
                        cad.addLine(x0, y - rsInv + InvInf0 / rinv, x1, y - rsInv - sezione.InvInf / rinv);
                    }
                    if (options.InviluppoMomentiTraslato)
                    {
                        cad.setPenStyle(PenStyle.dot);
                        cad.setTooltip("MomTraslSup (" + sezione.MomTraslSup.ToString() + ")");
                        cad.addLine(x0, y - rsInv - MomTrSup0 / rinv, x1, y - rsInv - sezione.MomTraslSup / rinv);
                        cad.setTooltip("MomTraslInf (" + sezione.MomTraslInf.ToString() + ")");
                        cad.addLine(x0, y - rsInv + MomTrInf0 / rinv, x1, y - rsInv - sezione.MomTraslInf / rinv);
                        cad.setPenStyle(PenStyle.solid);

                    }
                    if (options.InviluppoTagli)
                    {
                        cad.setColor(csiColor.blue);
                        cad.setTooltip("InvT (" + sezione.InvSupTU.ToString() + ")");
                        cad.addLine(x1, y - rsInv, x1, y - rsInv - sezione.InvSupTU / rinv);
                        cad.addLine(x0, y - rsInv - InvSupTU0 / rinv, x1, y - rsInv - sezione.InvSupTU / rinv);
                        cad.setTooltip("InvT (" + sezione.InvInfTU.ToString() + ")");
                        cad.addLine(x1, y - rsInv, x1, y - rsInv - sezione.InvInfTU / rinv);
                        cad.addLine(x0, y - rsInv + InvInfTU0 / rinv, x1, y - rsInv - sezione.InvInfTU / rinv);
                    }
                    // NTC08 with combination 4 or 5 draws green Mu steps. DM96 with combination 1
                    // draws the resisting-moment steps chosen in the options.
                    if (progetto.getVarS("Normativa").StartsWith("NTC08") == true && comb > 3)
                    {
                        cad.setColor(csiColor.green);
                        cad.addLine(x0, y - rsInv - MuInf0 / rinv, x0, y - rsInv - sezione.MuInf / rinv);
                        cad.setTooltip("Mu (" + sezione.MuInf.ToString() + ")");
                        cad.addLine(x0, y - rsInv - sezione.MuInf / rinv, x1, y - rsInv - sezione.MuInf / rinv);
                        cad.addLine(x0, y - rsInv + MuSup0 / rinv, x0, y - rsInv + sezione.MuSup / rinv);
                        cad.setTooltip("Mu (" + sezione.MuSup.ToString() + ")");
                        cad.addLine(x0, y - rsInv + sezione.MuSup / rinv, x1, y - rsInv + sezione.MuSup / rinv);
                    }
                    else if(progetto.getVarS("Normativa").StartsWith("DM96") == true && comb == 1)
                    {
                        // Resistance curves are stepped: a vertical at x0 from the old value to
                        // the new one, then a flat line to x1 at the new value.
                        if (options.MomentiResistentiCls == true)
                        {
                            cad.setColor(csiColor.yellow);
                            cad.addLine(x0, y - rsInv - Mrc0Inf / rinv, x0, y - rsInv - sezione.MrcInf / rinv);
                            cad.setTooltip("MRc (" + sezione.MrcInf.ToString() + ")");
                            cad.addLine(x0, y - rsInv - sezione.MrcInf / rinv, x1, y - rsInv - sezione.MrcInf / rinv);
                            cad.addLine(x0, y - rsInv + Mrc0Sup / rinv, x0, y - rsInv + sezione.MrcSup / rinv);
                            cad.setTooltip("MRc (" + sezione.MrcSup.ToString() + ")");
                            cad.addLine(x0, y - rsInv + sezione.MrcSup / rinv, x1, y - rsInv + sezione.MrcSup / rinv);
                        }
                        if (options.MomentiResistentiFe == true)
                        {
                            cad.setColor(csiColor.fucsia);
                            cad.addLine(x0, y - rsInv - Mrf0Inf / rinv, x0, y - rsInv - sezione.MrfInf / rinv);
                            cad.setTooltip("MRf (" + sezione.MrfInf.ToString() + ")");
                            cad.addLine(x0, y - rsInv - sezione.MrfInf / rinv, x1, y - rsInv - sezione.MrfInf / rinv);
                            cad.addLine(x0, y - rsInv + Mrf0Sup / rinv, x0, y - rsInv + sezione.MrfSup / rinv);
                            cad.setTooltip("MRf (" + sezione.MrfSup.ToString() + ")");
                            cad.addLine(x0, y - rsInv + sezione.MrfSup / rinv, x1, y - rsInv + sezione.MrfSup / rinv);
                        }
                        // The minimum curve follows whichever of concrete or steel is lower at
                        // each section. MuMax and MuMaxSup keep the last value drawn for the next
                        // vertical step.
                        if (options.MomentiResistentiMin == true)
                        {
                            mode.cadView().setColor(csiColor.orange);
                            if (sezione.MrcInf < sezione.MrfInf)
                            {
                                cad.addLine(x0, y - rsInv - MuMax / rinv, x0, y - rsInv - sezione.MrcInf / rinv);
                                cad.setTooltip("MRc (" + sezione.MrcInf.ToString() + ")");
                                cad.addLine(x0, y - rsInv - sezione.MrcInf / rinv, x1, y - rsInv - sezione.MrcInf / rinv);
                                MuMax = sezione.MrcInf;
                            }
                            else
                            {
                                cad.addLine(x0, y - rsInv - MuMax / rinv, x0, y - rsInv - sezione.MrfInf / rinv);
                                cad.setTooltip("MRf (" + sezione.MrfInf.ToString() + ")");
                                cad.addLine(x0, y - rsInv - sezione.MrfInf / rinv, x1, y - rsInv - sezione.MrfInf / rinv);
                                MuMax = sezione.MrfInf;
                            }

                            if (sezione.MrcSup < sezione.MrfSup)
                            {
                                cad.addLine(x0, y - rsInv + MuMaxSup / rinv, x0, y - rsInv + sezione.MrcSup / rinv);
                                cad.setTooltip("MRc (" + sezione.MrcSup.ToString() + ")");
                                cad.addLine(x0, y - rsInv + sezione.MrcSup / rinv, x1, y - rsInv + sezione.MrcSup / rinv);
                                MuMaxSup = sezione.MrcSup; 
                            }
                            else
                            {
                                cad.addLine(x0, y - rsInv + MuMaxSup / rinv, x0, y - rsInv + sezione.MrfSup / rinv);
                                cad.setTooltip("MRf (" + sezione.MrfSup.ToString() + ")");
                                cad.addLine(x0, y - rsInv + sezione.MrfSup / rinv, x1, y - rsInv + sezione.MrfSup / rinv);
                                MuMaxSup = sezione.MrfSup;
                            }
                        }
                    }

                    // The colour is reset after every section, so later plain drawing uses the
                    // layer colour.
                    mode.cadView().setColor(csiColor.byLayer);
                    x0 = x1;
                    InvSup0 = sezione.InvSup;
                    // Lower envelope and lower shifted values are stored negated, to match how
                    // their connecting segments add them to the baseline.
                    InvInf0 = -sezione.InvInf;
                    Mrc0Sup = sezione.MrcSup;
                    Mrc0Inf = sezione.MrcInf;
                    Mrf0Sup = sezione.MrfSup;
                    Mrf0Inf = sezione.MrfInf;
                    MuSup0 = sezione.MuSup;
                    MuInf0 = sezione.MuInf;

                    InvSupTU0 = sezione.InvSupTU;
                    InvInfTU0 = -sezione.InvInfTU;
                    MomTrInf0 = -sezione.MomTraslInf;
                    MomTrSup0 = sezione.MomTraslSup;

                    sezione.draw(mode);
                }
            }
            if (progetto.getVarS("Normativa").StartsWith("NTC08"))
            {
                mode.cadView().addText(ll / 2.0, y + 11 * rs, "COMBINAZIONE " + options.Combinazione, 10);
            }

            // Bars are laid out from (0, -1).
            if (options.Armature) { drawArmature(mode, options, new point3D(0, -1, 0)); }
        }

        public void drawDiagrammi(csiDrawMode mode, ViewOption options)
        {
            // Reads envelope maxima straight from the model, samples each span every 0.1 m, and
            // draws moment and resistance curves around y - g and shear curves around y - rsTag =
            // -500.
            if (Object.Equals(solaio, null) || Object.Equals(Calcolato,false))
            {
                csiActionCommand cmd = new csiActionCommand(component,this);
                cmd.ShowError("Schema non ancora calcolato");
                return;
            }

            IEdsCADView cad = mode.cadView();
            int lsca = 10;
            int lscaTag = 3;
            double x = 0;
            double y = 0;
            double rs = 10;
            double g = 0;
            double rsTag = 500;
            double rsArm = 50;
            double rdef = 700;


            Boolean bfreccia = false;


            cad.setLTScale(20);



            // When all four envelope maxima are zero, an error is shown and nothing is drawn.
            double invSupM = solaio.getMaxInvSupM();
            double invInfM = solaio.getMaxInvInfM();
            double invSupT = solaio.getMaxInvSupT();
            double invInfT = solaio.getMaxInvInfT();

            if (invSupM == 0 && invInfM == 0 && invSupT == 0 && invInfT == 0)
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.ShowError("Valori di inviluppo non calcolati");
                return;
            }

            String eprev = component.getBlocksPath() + "appoggio.dwg";
            // rInvM, rInvT and rDef are class members. The larger moment peak plots 100 units and
            // the larger shear peak plots 30. A moment peak of 40 gives rInvM = 0.4.
            rInvM = System.Math.Max(invSupM / (lsca * rs), invInfM / (lsca * rs));
            rInvT = System.Math.Max(invSupT / (lscaTag * rs), invInfT / (lscaTag * rs));
            rDef = 0.00001;

            // The previous-point values start at 0 and carry on across spans, so each span's first
            // sample joins the last point of the span before it.
            double x0 = 0;
            double xluce = 0;
            double invSup0 = 0;
            double invInf0 = 0;
            double invSupT0 = 0;
            double invInfT0 = 0;

            double Mr0Sup = 0;
            double Mr0Inf = 0;
            double Tr0Sup = 0;
            double Tr0Inf = 0;

            double MomTSup0 = 0;
            double MomTInf0 = 0;

            double def0 = 0;

            double dx = 0.1;
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                double L = solaio.getLuceTratto(i);
                // Supports are drawn on both baselines, except at a left-cantilever start and a
                // right-cantilever end.
                if (i > 1 || SbalzoSx == false)
                {
                    cad.setTooltip("Trave");
                    cad.addBlock3d(x, y - g - rs, 0, eprev, rs, rs, 0);
                    cad.addBlock3d(x, y - rsTag - rs, 0, eprev, rs, rs, 0);
                }
                if (i == solaio.getNumLuci() && SbalzoDx == false)
                {
                    cad.setTooltip("Trave");
                    cad.addBlock3d(x + L * 100, y - g - rs, 0, eprev, rs, rs, 0);
                    cad.addBlock3d(x + L * 100, y - rsTag - rs, 0, eprev, rs, rs, 0);
                }
                // A span of L metres gives Convert.ToInt16(L/0.1)+1 samples. Convert.ToInt16
                // rounds halves to even, so 4.25 m gives 42 + 1 = 43 samples from 0 to 4.2.
                for (int j = 1, j2 = Convert.ToInt16(L / dx) + 1; j <= j2; j++)
                {
                    // xcur is measured from the span start in metres. xxx adds the spans already
                    // drawn and multiplies by 100 to give drawing units.
                    double xcur = Math.Round(((j - 1) * dx), 2);
                    double xxx = (xluce + xcur) * 100;

                    // Envelopes and shifted moments use the ultimate combination. The freccia
                    // value uses the rare one.
                    double INVSUPM = Math.Round(solaio.getInvSupM(i, xcur, tCombinazione.ultima), 2);
                    double INVINFM = Math.Round(solaio.getInvInfM(i, xcur, tCombinazione.ultima), 2);
                    double INVSUPT = Math.Round(solaio.getInvSupT(i, xcur, tCombinazione.ultima), 2);
                    double INVINFT = Math.Round(solaio.getInvInfT(i, xcur, tCombinazione.ultima), 2);
                    double MRSUP = Math.Round(solaio.getMrSup(i, xcur), 2);
                    double MRINF = Math.Round(solaio.getMrInf(i, xcur), 2);
                    double TRSUP = Math.Round(((SolaioLC)solaio).getTrSup(i, xcur), 2);
                    double TRINF = Math.Round(((SolaioLC)solaio).getTrInf(i, xcur), 2);
                    double MomTSup = Math.Round(solaio.getInvSupMtrasl(i,xcur,tCombinazione.ultima),2);
                    double MomTInf = Math.Round(solaio.getInvInfMtrasl(i, xcur, tCombinazione.ultima), 2);
                    double def = Math.Round(solaio.getFreccia(i, xcur, tCombinazione.rara), 6);

                    //inviluppo di momento
                    cad.setColor(csiColor.red);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Inv (" + INVSUPM.ToString() + ")");
                    // Each moment sample draws a vertical at xxx and a segment from the previous
                    // sample, with the lower envelope mirrored through its stored negative.
                    cad.addLine(xxx, y - g, xxx, y - g - INVSUPM / rInvM);
                    cad.addLine(x0, y - g - invSup0 / rInvM, xxx, y - g - INVSUPM / rInvM);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Inv (" + INVINFM.ToString() + ")");
                    cad.addLine(xxx, y - g, xxx, y - g - INVINFM / rInvM);
                    cad.addLine(x0, y - g + invInf0 / rInvM, xxx, y - g - INVINFM / rInvM);
                    //inviluppo di momento traslato
                    cad.setPenStyle(PenStyle.dot);
                    cad.addLine(x0, y - g - MomTSup0 / rInvM, xxx, y - g - MomTSup / rInvM);
                    cad.addLine(x0, y - g + MomTInf0 / rInvM, xxx, y - g - MomTInf / rInvM);
                    cad.setPenStyle(PenStyle.solid);
                    //inviluppo di taglio
                    cad.setColor(csiColor.yellow);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Inv (" + INVINFT.ToString() + ")");
                    // Shear envelopes are plotted upward from the -500 baseline.
                    cad.addLine(xxx, y - rsTag, xxx, y - rsTag + INVINFT / rInvT);
                    cad.addLine(x0, y - rsTag + invInfT0 / rInvT, xxx, y - rsTag + INVINFT / rInvT);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Inv (" + INVSUPT.ToString() + ")");
                    cad.addLine(xxx, y - rsTag, xxx, y - rsTag + INVSUPT / rInvT);
                    cad.addLine(x0, y - rsTag + invSupT0 / rInvT, xxx, y - rsTag + INVSUPT / rInvT);
                    //resistenza cls
                    cad.setColor(csiColor.acqua);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Mr (" + MRSUP.ToString() + ")");
                    // Resistance curves step: a flat line at the old value from x0 to xxx, then a
                    // vertical to the new value.
                    cad.addLine(x0, y - g + Mr0Sup / rInvM, xxx, y - g + Mr0Sup / rInvM);
                    cad.addLine(xxx, y - g + Mr0Sup / rInvM, xxx, y - g + MRSUP / rInvM);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + "Mr (" + MRINF.ToString() + ")");
                    cad.addLine(x0, y - g - Mr0Inf / rInvM, xxx, y - g - Mr0Inf / rInvM);
                    cad.addLine(xxx, y - g - Mr0Inf / rInvM, xxx, y - g - MRINF / rInvM);
                    //resistenza acciaio
                    cad.setColor(csiColor.blue);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Tr (" + TRSUP.ToString() + ")");
                    cad.addLine(x0, y - rsTag + Tr0Sup / rInvT, xxx, y - rsTag + Tr0Sup / rInvT);
                    cad.addLine(xxx, y - rsTag + Tr0Sup / rInvT, xxx, y - rsTag + TRSUP / rInvT);
                    cad.setTooltip("X: " + xcur.ToString("0.##") + " Tr (" + TRINF.ToString() + ")");
                    cad.addLine(x0, y - rsTag - Tr0Inf / rInvT, xxx, y - rsTag - Tr0Inf / rInvT);
                    cad.addLine(xxx, y - rsTag - Tr0Inf / rInvT, xxx, y - rsTag - TRINF / rInvT);

                    //freccia
                    if (bfreccia)
                    {
                        cad.setColor(csiColor.fucsia);
                        cad.setTooltip("X: " + xcur.ToString("0.##") + " f: " + (def * 1000).ToString() + " mm");
                        cad.addLine(xxx, y - rdef, xxx, y - rdef - def / rDef);
                        cad.addLine(x0, y - rdef - def0 / rDef, xxx, y - rdef - def / rDef);
                    }

                    // The colour is reset to the layer's before the values are saved for the next
                    // sample.
                    mode.cadView().setColor(csiColor.byLayer);

                    // Lower moment values are stored negated to match the mirrored segments drawn
                    // above.
                    invSup0 = INVSUPM;
                    invInf0 = -INVINFM;
                    Mr0Sup = MRSUP;
                    Mr0Inf = MRINF;
                    invInfT0 = INVINFT;
                    invSupT0 = INVSUPT;
                    Tr0Sup = TRSUP;
                    Tr0Inf = TRINF;
                    def0 = def;

                    MomTSup0 = MomTSup;
                    MomTInf0 = -MomTInf;

                    x0 = xxx;
                }
                // Baselines are drawn after each span's samples.
                cad.addLine(x, y - g, x + L * 100, y - g);
                cad.addLine(x, y - rsTag, x + L * 100, y - rsTag);

                //linea per la freccia
                if (bfreccia)
                {
                    cad.addLine(x, y - rdef, x + L * 100, y - rdef);
                }

                xluce = xluce + L;
                x = x + L * 100;
            }
            // x is now the total length in drawing units. The dash-dot limits run from 150 below
            // the shear baseline to 150 above the moment baseline.
            double lmax = x;
            cad.setPenStyle(PenStyle.dashdot);
            cad.addLine(0, y - rsTag - 150, 0, y - g + 150);
            cad.addLine(lmax, y - rsTag - 150, lmax, y - g + 150);
            cad.setPenStyle(PenStyle.solid);
            // Bars are laid out 50 units below the moment baseline. Bands are drawn whether or not
            // bars are shown.
            if (options.Armature)
            {
                drawArmature(mode, options, new point3D(0, y - rsArm, 0));
            }
            drawFasce(mode, options, new point3D(0,y,0));
        }

        public void drawFasce(csiDrawMode mode, ViewOption options, point3D pto)
        {
            //disegnamento fasce
			csiObject[] fasce = component.getObjects((int)csiTypes.ot_FasciaSezioneSolaioLC,"Sezione",Nome);
			// Bands are found by Sezione equal to Nome, and each band draws itself.
			if (Object.Equals(fasce,null)) { return; }
			foreach (csiObject fasc in fasce)
			{
				fasc.draw(mode);
			}
        }
		
        /// <summary>
        /// Span and cantilever bars are drawn first, then support bars, all from the same origin.
        /// </summary>
        public void drawArmature(csiDrawMode mode, ViewOption options, point3D orgDistinta)
        {
            
            csiObject[] ferri = component.getObjects((int)csiTypes.ot_Ferro_CA, "Link", getLink());
            if (!Object.Equals(ferri, null))
            {
                foreach (csiFerroCA ferro in ferri)
                {
                    // The length checks stop Substring from throwing on short position names.
                    if (ferro.Posizione.Length >= 4 && ferro.Posizione.Substring(0, 4).Equals("Luce"))
                    {
                        ferro.drawDistinta(mode, orgDistinta);
                    }
                    else if (ferro.Posizione.Equals("SbalzoSx"))
                    {
                        ferro.drawDistinta(mode, orgDistinta);
                    }
                    else if (ferro.Posizione.Equals("SbalzoDx"))
                    {
                        ferro.drawDistinta(mode, orgDistinta);
                    }
                }
                foreach (csiObject ferro in ferri)
                {
                    if (((csiFerroCA)ferro).Posizione.Length >= 8 && ((csiFerroCA)ferro).Posizione.Substring(0, 8).Equals("Appoggio"))
                    {
                        ((csiFerroCA)ferro).drawDistinta(mode, orgDistinta);
                    }
                }
            }
            
        }
        
        
        /// <summary>
        /// Turns off fill and joists on the shared options object, draws the section outline, then
        /// bars from the origin. draw turns both flags back on before its next CAD draw.
        /// </summary>
        public void drawSezioneConArmature(csiDrawMode mode, ViewOption options)
        {
			options.bRiempiSezioni = false;
			options.bTravetti=false;
            drawSezione(mode, options);
			drawArmature(mode, options,new point3D(0,0,0));
		}

		public void drawArmaturePianta(csiDrawMode mode, ViewOption options)
		{
			// In plan the bars start from the section's first point. Only span and cantilever bars
			// are drawn here. Support bars are not.
			point3D orgDistinta = new point3D(X,Y,0);
            csiObject[] ferri = component.getObjects((int)csiTypes.ot_Ferro_CA, "Link", getLink());
            if (!Object.Equals(ferri, null))
            {
                foreach (csiFerroCA ferro in ferri)
                {
                    if (ferro.Posizione.Length >= 4 && ferro.Posizione.Substring(0, 4).Equals("Luce"))
                    {
                        ferro.drawDistinta(mode, orgDistinta);
                    }
                    else if (ferro.Posizione.Equals("SbalzoSx"))
                    {
                        ferro.drawDistinta(mode, orgDistinta);
                    }
                    else if (ferro.Posizione.Equals("SbalzoDx"))
                    {
                        ferro.drawDistinta(mode, orgDistinta);
                    }
                }
            }
        }

        /// <summary>
        /// Draws each non-zero force or couple on a cantilever as a block: left at x 0 and right at
        /// Ltot. y is the first point's y minus Y.
        /// </summary>
        public void drawCarichiSbalzi(csiDrawMode mode, ViewOption options)
        {
		  double d = 8;
		  double x1 = 0;
          double x2 = this.Ltot;

		  point3D pto = getFirstPoint();
		  if (Object.Equals(pto,null)) { throw new Exception("Impossibile caricare gli sbalzi"); }
		  pto.x = 0;
		  // If getFirstPoint returns null the method throws, and draw shows the message.
		  pto.y = pto.y - Y;

	      IEdsCADView cad = mode.cadView();

          csiObject[] cls = component.getObjects((int)csiTypes.ot_Carico, "Link", getLink());
          if (!Object.Equals(cls, null))
          {
              foreach (csiCarico obj in cls)
              {
                  // Forces use the "forza.dwg" block turned by -π/2. The left couple uses the
                  // anticlockwise block and the right couple the clockwise one.
                  if (obj.Posizione.Equals("SbalzoSx") && obj.Forma.Equals("forza verticale") && obj.Valore != 0)
                  {
                      pto.x = x1;
                      cad.setTooltip(obj.Valore.ToString());
                      cad.addBlock3d(pto.x, pto.y + d, 0, component.getBlocksPath() + "forza.dwg", d, d, -Math.PI / 2);
                  }
                  else if (obj.Posizione.Equals("SbalzoSx") && obj.Forma.Equals("coppia") && obj.Valore != 0)
                  {
                      pto.x = x1;
                      cad.setTooltip(obj.Valore.ToString());
                      cad.addBlock3d(pto.x, pto.y + 1, 0, component.getBlocksPath() + "coppia_antioraria.dwg", d, d, 0);
                  }
                  else if (obj.Posizione.Equals("SbalzoDx") && obj.Forma.Equals("forza verticale") && obj.Valore != 0)
                  {
                      pto.x = x2;
                      cad.setTooltip(obj.Valore.ToString());
                      cad.addBlock3d(pto.x, pto.y + d, 0, component.getBlocksPath() + "forza.dwg", d, d, -Math.PI / 2);
                  }
                  else if (obj.Posizione.Equals("SbalzoDx") && obj.Forma.Equals("coppia") && obj.Valore != 0)
                  {
                      pto.x = x2;
                      cad.setTooltip(obj.Valore.ToString());
                      cad.addBlock3d(pto.x, pto.y + 1, 0, component.getBlocksPath() + "coppia_oraria.dwg", d, d, 0);
                  }
              }
          }
        }
        #endregion

			/// <summary>
			/// Converter per accettare il fatto di poter inserire anche
			/// valori che non sono nella lista
			/// </summary>
			private class objStringConverter : StringConverter
			{
				/// <summary>
				/// Standard values are marked supported and exclusive, so the property grid offers
				/// only the list values as choices.
				/// </summary>
				public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
				{
					return true;
				}
				
				public override bool GetStandardValuesExclusive (ITypeDescriptorContext context)
				{
					return true;
				}
				
				public override TypeConverter.StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
				{
					// Only the Materiali property gets a list, namely
					// csiSezioneSolaio._ListofMateriali. Any other property gets null.
					if (context.PropertyDescriptor.Name.Equals("Materiali"))
					{
						return new TypeConverter.StandardValuesCollection(csiSezioneSolaio._ListofMateriali);
					}
                    else { return null; }
				}
			}
			
		/// <summary>
		/// Classe che rappresenta le opzioni di visualizzazione
		/// </summary>
		public class ViewOption
		{
			/// <summary>
			/// The component and section are kept so the option methods can read the section's
			/// project and condition count.
			/// </summary>
			csiComponent component;
			csiSezioneSolaioLC sezione;
			/// <summary>
			/// draw sets both flags to true before each CAD draw. drawSezioneConArmature sets them
			/// to false.
			/// </summary>
			public bool bRiempiSezioni;
			public bool bTravetti;
			/// <summary>
			/// The static lists are rebuilt before Combinazione takes their first entry. A DM96
			/// project starts at "Tensioni ammissibili" and any other at "Ultima". Condizione
			/// always starts at "1".
			/// </summary>
			public ViewOption(csiComponent component, csiSezioneSolaioLC sezione)
			{
				this.component = component;
				this.sezione = sezione;
				Vista = "Sezione";
				Armature = true;
				MomentiResistentiMin = true;
				MomentiResistentiCls = true;
				MomentiResistentiFe = true;
				InviluppoMomenti = true;
				InviluppoMomentiTraslato = false;
				InviluppoTagli = false;
                updateCombinazioni();
                updateCondizioni();
                Combinazione = _ListofCombinazioni[0];
				Condizione = "1";
			}
			
			/// <summary>
			/// Maps names to 1 to 5 in a fixed order that differs from the list order. "Ultima"
			/// gives 4 here, while comb gives 1 for it. Any other name, such as "Tensioni
			/// ammissibili", gives 1.
			/// </summary>
			public int getCombinazioneSLU()
			{
				if (Combinazione.Equals("Quasi permanente")) { return 1; }
				else if (Combinazione.Equals("Frequente")) { return 2; }
				else if (Combinazione.Equals("Rara")) { return 3; }
				else if (Combinazione.Equals("Ultima")) { return 4; }
				else if (Combinazione.Equals("Ultima sismica")) { return 5; }
				else { return 1; }
			}

		    /// <summary>
		    /// The list is chosen from the project's "Normativa": one entry for DM96, and five in a
		    /// fixed order when the project is missing or the code is anything else.
		    /// </summary>
		    public void updateCombinazioni()
		    {
			   // The list is static on csiSezioneSolaio, so building any ViewOption changes it
			   // for every section.
			   if (!Object.Equals(sezione.progetto,null) && sezione.progetto.getVarS("Normativa").StartsWith("DM96")) {
                   csiSezioneSolaio._ListofCombinazioni = new string[1];
                   csiSezioneSolaio._ListofCombinazioni[0] = "Tensioni ammissibili";
				}
				else {
                    csiSezioneSolaio._ListofCombinazioni = new string[5];
				    csiSezioneSolaio._ListofCombinazioni[0] = "Ultima";
				    csiSezioneSolaio._ListofCombinazioni[1] = "Frequente";
				    csiSezioneSolaio._ListofCombinazioni[2] = "Rara";
				    csiSezioneSolaio._ListofCombinazioni[3] = "Quasi permanente";
				    csiSezioneSolaio._ListofCombinazioni[4] = "Ultima sismica";
				}
		    }
		    
		    /// <summary>
		    /// Rebuilds the condition list as "1" to "n" from the model's condition count. With no
		    /// model the list is empty.
		    /// </summary>
		    public void updateCondizioni()
		    {
                int num = sezione.getNumCondizioni();
                if (num >= 0)
                {
                    csiSezioneSolaio._ListofCondizioni = new string[num];
                    for (int i = 1; i <= csiSezioneSolaio._ListofCondizioni.Length; i++)
                    {
                        csiSezioneSolaio._ListofCondizioni[i - 1] = i.ToString();
                    }
                }
		    }
		    
			/// <summary>
			/// Uses 1-based list positions. A name not found, or the last entry, gives false and
			/// changes nothing. From "Rara", position 3 of five, it moves to "Quasi permanente".
			/// </summary>
			public Boolean successivaCombinazione()
			{
                int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
                if (i == 0) { return false; }
                else if (i<csiSezioneSolaio._ListofCombinazioni.Length)
                {
                    i++;
                    Combinazione = csiSezioneSolaio._ListofCombinazioni[i - 1];
                    return true;
                }
                else { return false; }
			}
			
            /// <summary>
            /// Steps back one position. The first entry or a name not found leaves Combinazione as
            /// it is and gives false.
            /// </summary>
            public Boolean precedenteCombinazione() 
            { 
                int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
                if (i == 0) { return false; }
                else if (i>1)
                {
                    i--;
                    Combinazione = csiSezioneSolaio._ListofCombinazioni[i - 1]; 
                    return true;
                }
                else { return false; }
			}
			
            /// <summary>
            /// The condition list is refreshed first, so stepping follows the model's current
            /// condition count.
            /// </summary>
            public Boolean successivaCondizione()
			{
                updateCondizioni();
                int i = ExtStrings.indexOf(Condizione, csiSezioneSolaio._ListofCondizioni);
                if (i == 0) { return false; }
                else if (i < csiSezioneSolaio._ListofCondizioni.Length)
                {
                    i++;
                    Condizione = csiSezioneSolaio._ListofCondizioni[i - 1];
                    return true;
                }
                else 
                { return false; }
			}
			
            public Boolean precedenteCondizione() 
            {
                updateCondizioni();
                int i = ExtStrings.indexOf(Condizione, csiSezioneSolaio._ListofCondizioni);
                if (i == 0) { return false; }
                else if (i > 1)
                {
                    i--;
                    Condizione = csiSezioneSolaio._ListofCondizioni[i - 1];
                    return true;
                }
                else 
                { return false; }
			}
			
			/// <summary>
			/// Inside ViewOption, objStringConverter means the nested class below, which returns no
			/// standard values. Vista, Combinazione and Condizione therefore get no list in the
			/// grid.
			/// </summary>
			[Description("Vista della sezione"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(objStringConverter))
			]
			public String Vista {get; set;}
			
			/// <summary>
			/// The Boolean options use edsBooleanConverter for the grid. draw and the drawing
			/// methods read them directly.
			/// </summary>
			[Description("Visualizza armature"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean Armature {get; set;}
			
			[Description("Visualizza momenti resistenti minimi"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean MomentiResistentiMin {get; set;}
			
			[Description("Visualizza momenti resistenti del calcestruzzo"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean MomentiResistentiCls {get; set;}
			
			[Description("Visualizza momenti resistenti dell'acciaio"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean MomentiResistentiFe {get; set;}
			
			[Description("Visualizza inviluppo momenti"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean InviluppoMomenti {get; set;}
			
			[Description("Visualizza inviluppo momenti traslato"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean InviluppoMomentiTraslato {get; set;}

			[Description("Visualizza inviluppo tagli"),
			Category("W) Visualizzazione"),
			TypeConverter(typeof(edsBooleanConverter))
			]
			public Boolean InviluppoTagli {get; set;}
	
			/// <summary>
			/// Free text checked against the static combination list by comb, getCombinazioneSLU
			/// and the stepping methods.
			/// </summary>
			[Description("Combinazione"),
			Category("D) Calcolo"),
			TypeConverter(typeof(objStringConverter))
			]
			public String Combinazione {get; set;}
			
			[Description("Condizione"),
			Category("D) Calcolo"),
			TypeConverter(typeof(objStringConverter))
			]
			public String Condizione {get; set;}
			
			/// <summary>
			/// Hidden from the grid. Gives the 1-based position of Combinazione in the static list,
			/// or 1 when it is not found.
			/// </summary>
			[Browsable(false)]
			public int comb
			{
				get { int ii = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
				      if (ii == 0)
				      {
				          return 1;
				      }
				      return ii;
                }
			}
			
			internal static String[] _ListofViste = new String[]{"Sezione","Schema","Sollecitazioni","Verifiche"};
			
			/// <summary>
			/// Converter per accettare il fatto di poter inserire anche
			/// valori che non sono nella lista
			/// </summary>
			private class objStringConverter : StringConverter
			{
				/// <summary>
				/// Marks values as supported and exclusive but returns null, so the properties that
				/// use this converter show no list.
				/// </summary>
				public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
				{
					return true;
				}
				
				public override bool GetStandardValuesExclusive (ITypeDescriptorContext context)
				{
					return true;
				}
				
				public override TypeConverter.StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
				{
					return null;
				}
			}
		}
    }
}
