/*
 * Specialises csiCondottaPressione with fixed type codes and names, the element types allowed as
 * origin, recipient and internal parts, and its own tooltip, velocity check, command menu and
 * action handling. init writes the accepted origin and recipient link names into static lists on
 * csiEMTrasporto, so the instance that ran init last decides those lists for every reader. add
 * creates, places and registers a new pipe between two elements. getCommands and ExecuteAction
 * must stay in step, because an action number is turned back into a command key by building the
 * menu again.
 */
using selbeZa;
using System.Collections.Generic;
using System.ComponentModel;
using System;

/// <summary>
/// Represents a condotta antincendio.
/// </summary>

namespace selbeZa
{
    public class csiCondottaAntincendio : csiCondottaPressione
   {

        // COSTRUTTORI E DISTRUTTORI
        // ************************************************************************************

        override public void init()
        {
            base.init();
            // Unlike csiCondottaGas there is no extension test here, so bImpianti is always on and
            // the shared link lists are always refilled.
            bImpianti = true;
            // ***  IMPOSTA LE LISTE DEI LINK AL DB ***
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
        }

        /// <summary>
        /// Runs no init and leaves the shared lists untouched; add uses this form and fills the row
        /// itself through createDataRow and setDefault.
        /// </summary>
        public csiCondottaAntincendio(csiComponent component) : base(component)
        {
        }

        public csiCondottaAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false this acts like the single-argument constructor apart from binding the
        /// index.
        /// </summary>
        public csiCondottaAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // UTILITA'
        // ************************************************************************************
        
        override public string objectName()
        {
            return "CondottaAntincendio";
        }

        override public string objectListName()
        {
            return "CondotteAntincendio";
        }
        override public int csiType()
        {
            return (int)type.typeCondottaAntincendio;
        }

        // GRAFICA
        // ************************************************************************************
        /// <summary>
        /// Tootltip
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            string result = "";

            csiTipologia tipologia = getTipologia();
            // Any view mode above modeDEFAULT gets an empty string, since all the text is built
            // inside this branch.
            if (drawmode.viewmode <= drawMode.modeDEFAULT)
            {
                result += "Condotta " + Nome;
                if (Disabilitato)
                    result += " (disabilitata)";
                if (!Tags.Equals(""))
                    result += " [" + Tags + "]";
                // The placeholder name "(non assegnato)" adds no line; any other name, and any
                // non-empty description, each get their own line.
                if (!tipologia.Nome.Equals("(non assegnato)"))
                    result += "\r\n" + tipologia.Nome;
                if (!tipologia.Descrizione.Equals(""))
                    result += "\r\n" + tipologia.Descrizione;

                result += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
                result += "\r\n" + Origine + "-->" + Recapito;

                double J = Math.Round(Math.Abs(DH * 1000 / Lunghezza), 0);
                // Qo is multiplied by 60 for the per-minute label, so Qo 2.5 prints Q=150 l/min;
                // DH 1.234 prints DH=1.23 mca.
                result += "\r\nQ=" + (Qo * 60).ToString("0.##") + " l/min" + " V=" + V.ToString("0.##") + " m/s" + " DH=" + DH.ToString("0.##") + " mca";
            }
            return result;

        }

        // ************************************************************************************

        override public bool isInPiano(csiObject piano)
        {
            // Floor membership is a plain string match between the floor's Nome variable and this
            // pipe's Piano value.
            return piano.getVarS("Nome").Equals(this.Piano);
        }

        override public string[] getNewObjectList(int drawmode)
        {
            return null;
        }

        override public string[] getHideProperties()
        {
            List<string> result = new List<string>(base.getHideProperties());
            // Taking Piano out of the base list makes it visible for this type; List.Remove drops
            // only the first match and does nothing if Piano was absent.
            result.Remove("Piano");
            return result.ToArray();
        }

        // STATIC
        // ************************************************************************************

        public static csiCondottaAntincendio add(csiComponent component, string Name,
            csiElement Origine,
            csiElement Recapito)
        {
            // createDataRow runs before setDefault so the defaults are written into the new row.
            csiCondottaAntincendio cond = new csiCondottaAntincendio(component);
            cond.createDataRow();
            cond.setDefault();
            // The requested name is used only if no object of this type already has it; otherwise
            // the name left by setDefault stays.
            if (Object.Equals(component.getObject(cond.csiType(), "Nome", Name), null))
                cond.Nome = Name;

            // The new pipe is a two-point segment from the origin's base point to the recipient's
            // base point, saved as coordinate set 0.
            cond.coords = new point3D[2];
            cond.coords[0] = Origine.getBasePoint();
            cond.coords[1] = Recapito.getBasePoint();
            cond.saveCoords(0, cond.coords);

            cond.Origine = Origine.getLinkName();
            cond.Recapito = Recapito.getLinkName();

            // The first tipologia of this type under Materiali.tubazioni is the default, and
            // addNewObject runs only after every field is set.
            cond.Tipologia = component.getFirstTipologia((int)type.typeCondottaAntincendio, "Materiali.tubazioni").Nome;

            component.addNewObject(cond);
            return cond;
        }

        public override string getNomeFormula()
        {
            return "Hazen-Williams";
        }

        public override int getTipoRecapito()
        {
            // Any assigned recipient is reported as typeNodoInternoAcquedottoAntincendio whatever
            // its actual type; the placeholder text gives type.None.
            if (Recapito.Equals("(non assegnato)")) return (int)type.None;
            return (int)type.typeNodoInternoAcquedottoAntincendio;
        }

        /// <summary>
        /// Name of objects acceptable as origine.
        /// </summary>
        override public List<int> getTipiOrigine()
        {
            // init passes these codes to fillLinkNameList, so they decide which elements are
            // offered as origins.
            return new List<int>() {
                (int)type.typeNodoInternoAcquedottoAntincendio,
                (int)type.typeSerbatoioAcquedotto,
                (int)type.typeImpiantoAntincendio
            };
        }

        /// <summary>
        /// Names of objects acceptable as recapito
        /// </summary>
        override public List<int> getTipiRecapito()
        {
            return new List<int>() {
                (int)type.typeNodoInternoAcquedottoAntincendio,
                (int)type.typeImpiantoAntincendio,
                (int)type.typeSoddisfacimento,
                (int)type.typeSerbatoioAcquedotto
            };
        }

        override public List<int> getTipoElementiInterni()
        {
            // ExecuteAction walks this list to match an "Inserisci" command key to an internal
            // type.
            return new List<int>() { (int)type.typeNodoCondottaAntincendio };
        }

        override public List<int> getTipoElementiEsterni()
        {
            return new List<int>() { (int)type.typeNodoInternoAcquedottoAntincendio, (int)type.typeImpiantoAntincendio, (int)type.typeSerbatoioAcquedotto };
        }

        override public csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica vi = new csiVerificaIdraulica();

            vi.V = V;
            // The limit comes from the ImpiantoAntincendio.Vmax expression; bResult stays true
            // either way, so only status tells a pass from a fail.
            vi.Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.Vmax");
            vi.bResult = true;
            vi.status = "Verifica soddisfatta";
            // The comparison is strict: V equal to Vmax passes, while V 2.4 against Vmax 2 gives
            // "Velocità troppo alta >2".
            if (vi.V > vi.Vmax)
                vi.status = "Velocità troppo alta >" + vi.Vmax.ToString();

            // The status is also stored in the VerificaIdraulica variable, so running the check
            // changes the object.
            setVarS("VerificaIdraulica", vi.status);
            return vi;
        }

        /// <summary>
        /// Modifica l'azione check(ind=0) per l'oggetto
        /// </summary>
        override public csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // The non-short-circuit & evaluates both tests; only a DB-sourced CHECK gets its
            // column list narrowed.
            if (ac.cmd == GROUPCMD_C.CHECK & ac.mode == DATASOURCE.DB)
            {
                ac.columns = "Nome;Tipologia;Lunghezza;Qo;Stile";
            }

            return ac;
        }

        override public Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            // Dictionary.Remove returns false for a missing key instead of throwing, so any of
            // these may be absent from the base menu.
            commands.Remove("Inserisci elemento interno");
            commands.Remove("Visualizza elementi interni");
            commands.Remove("Collega al precedente");
            commands.Remove("Allinea al precedente");
            commands.Remove("Sezione trasversale");
            commands.Remove("Disegna profilo");
            commands.Remove("Sposta su");
            commands.Remove("Sposta giù");

            csiActionCommand ac_connect = new csiActionCommand(component, this);
            ac_connect.bSend2obj = true;
            // Connetti is numbered after the removals, so its id depends on how many base commands
            // survive.
            ac_connect.cmd = commands.Count + 1;
            ac_connect.ot_type = this.csiType();
            ac_connect.title = "Connetti";
            ac_connect.bMultipleAction = true;
            ac_connect.bRefreshView = false;
            // Dictionary.Add throws if the base menu already holds a Connetti key.
            commands.Add(ac_connect.title, ac_connect);

            return commands;

        }

        override public bool isEnabledInView(csiObject view)
        {
            // A view with type code 400 is cast to csiPiano and shows the pipe only when bEsterno
            // is set; any other view shows it.
            return (view.csiType() != 400 || ((csiPiano)view).bEsterno);
        }

        override public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {

            // Maps the action back to a key through a fresh getCommands call.
            string commandkey = component.getCommandKey(getCommands(), action);

            if (commandkey.StartsWith("Connetti"))
            {
                // Connetti is consumed here and never reaches base.ExecuteAction.
                return true;
            }

            if (commandkey.StartsWith("Inserisci"))
            {
                IEdsView view = (IEdsView)sender;
                foreach (int ot_type in getTipoElementiInterni())
                {
                    // The object for each internal type is used only to build the key "Inserisci "
                    // plus its objectName for comparison.
                    csiObject obj = component.getObject(ot_type);
                    if (obj != null)
                        if (("Inserisci " + obj.objectName()).Equals(commandkey))
                        {
                            switch (view.getTypeView())
                            {
                                case csiView.CSIVIEW_PLAN:
                                    {
                                        // In plan view the component creates the object, receiving
                                        // this pipe's type and ID as parameters, and the view is
                                        // then redrawn.
                                        component.ExecuteAction(sender, OBJECTPROTOCOL.ACTION_NEWOBJECTFROMLIST, ot_type, csiType(), ID.ToString());
                                        csiActionCommand.Redraw(component, sender, csiType(), ID);
                                    }
                                    break;

                                case csiView.CSIVIEW_PLAN3D:
                                case csiView.CSIVIEW_UPLAN3D:
                                    // The 3D views ask for a quantity in [1;5] with default 1,
                                    // where an empty answer ends the action, then for a fitting
                                    // kind with default Curva45.
                                    string sq = csiActionCommand.getInputNumber(component, this, "Quantità", "[1;5]", "1");
                                    if (sq.Equals("")) return true;
                                    string stipo = csiActionCommand.getInputList(component, this, "Tipo", new string[] { "Curva45", "Curva90", "Curva90L", "Pezzo a T" }, "Curva45");
                                    try
                                    {
                                        int q = Convert.ToInt16(sq);
                                    }
                                    catch (Exception e)
                                    {

                                    }
                                    break;
                            }
                        }
                }
                // Any Inserisci command counts as handled, even when no internal type matched.
                return true;
            }

            if (commandkey.StartsWith("Visualizza"))
            {
                // makeElementiInterni runs before the BROWSETABLE command, titled with this pipe's
                // link name, is switched in.
                makeElementiInterni();
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = GROUPCMD_C.BROWSETABLE;
                ac.ot_type = OBJECTS.TABLE;
                ac.title = "Elementi interni a " + getLinkName();
                component.switchCommand(ac);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);

        }

        override public void onBeforeGraphCreate(csiNewObjectRequest req)
        {

            // Both the action command and its target object may be null, and then nothing changes.
            if (!Object.Equals(req.ac, null) && !Object.Equals(req.ac.csiObj, null))
            {
                // The style is always set; AZ25 is set only when the tipologia is empty.
                req.ac.csiObj.setVar("Stile", "CondottaAntincendio");
                if (req.ac.csiObj.getVarS("Tipologia").Equals(""))
                    req.ac.csiObj.setVar("Tipologia", "AZ25");
            }
        }

        // PROPRIETA'
        // ************************************************************************************
     
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza aggiuntiva")]
        [Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double La
        {
            // Kept in the La variable; the SdM attribute pairs the metre and foot units.
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }

    }
}
