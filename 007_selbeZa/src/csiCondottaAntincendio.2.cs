/*
 * Defines a fire-fighting pressure pipe on top of csiCondottaPressione. It limits what the pipe
 * may connect to and fills the shared origin and delivery pick lists for that. It builds the
 * tooltip, the speed check and the command menu, and sets the style and default material of new
 * pipes. init must run before those pick lists are valid, and each init overwrites the static
 * lists held on csiEMTrasporto. ExecuteAction maps an action number back to a command key through
 * getCommands, so the menu it builds decides which branch runs.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
	public class csiCondottaAntincendio : csiCondottaPressione
	{
		public csiCondottaAntincendio(csiComponent component) : base(component)
		{
		}

		/// <summary>
		/// Unlike the single-argument constructor, this one runs init, so the link pick lists are
		/// refreshed as soon as an existing row is loaded.
		/// </summary>
		public csiCondottaAntincendio(csiComponent component, int index) : base(component, index)
		{
			init();
		}

        public csiCondottaAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        /// <summary>
        /// The origin and delivery lists are static fields on csiEMTrasporto, so whichever pipe ran
        /// init last decides the choices every editor sees.
        /// </summary>
        public override void init()
        {
            base.init();
            bImpianti = true;
            //lista origini ristretta a bocca idrante, nodo a idrante e condotta
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
			//lista recapiti ristretta a bocca idrante, condotta, nodo acquedotto e nodo a idrante
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
		}

        public override string objectName() { return "CondottaAntincendio"; }
        public override string objectListName() { return "CondotteAntincendio"; }

        public override int csiType()
		{
			return (int)csiCad.eOt.otCondottaAntincendio;
		}
		
		public override string getTooltip(csiDrawMode drawmode)
		{
			// Only view modes 0 and 1 build any text; other modes return an empty tooltip.
			string str = "";

			csiTipologia tp = getTipologia();
			if (drawmode.viewmode <= 1)
			{
				str += "Condotta " + Nome;
				if (Disabilitato)
					str += " (disabilitata)";
				if (Tags != "")
					str += " [" + Tags + "]";
				if (tp.Nome != "(non assegnato)")
					str += "\r\n" + tp.Nome;
				if (tp.Descrizione != "")
					str += "\r\n" + tp.Descrizione;
				str += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
				str += "\r\n" + Origine + "-->" + Recapito;
				double J = Math.Round(Math.Abs(DH * 1000 / Lunghezza), 0);
				// Qo is multiplied by 60 to show litres per minute, so Qo = 0.5 shows as "Q=30
				// l/min".
				str += "\r\nQ=" + (Qo * 60).ToString("0.##") + " l/min V=" + V.ToString("0.##") + " m/s DH=" + DH.ToString("0.##") + " mca";
			}
			return str;
		}

		public override bool isInPiano(csiObject piano)
		{
			// A pipe belongs to a floor when that floor's Nome equals this pipe's Piano value.
			return piano.getVarS("Nome").Equals(Piano);
		}

		public override string[] getNewObjectList(int drawmode)
		{
			return null;
		}

		public override string[] getHideProperties()
		{
			List<string> hide = new List<string>(base.getHideProperties());
			// Piano is removed from the base hidden list so the floor becomes visible and editable
			// for this pipe type.
			hide.Remove("Piano");
			return hide.ToArray();
		}
		
		public static csiCondottaAntincendio add(csiComponent component, string Name, csiElement Origine, csiElement Recapito)
		{
			// The single-argument constructor skips init, so creating a pipe here does not
			// overwrite the shared link lists.
			csiCondottaAntincendio acq = new csiCondottaAntincendio(component);
			acq.createDataRow();
			acq.setDefault();

			// The requested name is used only if no pipe of this type already has it; otherwise
			// the name from setDefault stays.
			if (component.getObject(acq.csiType(), "Nome", Name) == null)
				acq.Nome = Name;

			// The pipe is a straight two-point segment from the origin's base point to the
			// delivery's base point.
			acq.coords = new point3D[2];
			acq.coords[0] = Origine.getBasePoint();
			acq.coords[1] = Recapito.getBasePoint();
            acq.saveCoords(0, acq.coords);

			acq.Origine = Origine.getLinkName();
			acq.Recapito = Recapito.getLinkName();
			// The material is the first Materiali.tubazioni type listed for fire-fighting pipes.
			acq.Tipologia = component.getFirstTipologia((int)csiCad.eOt.otCondottaAntincendio, "Materiali.tubazioni").Nome;

			component.addNewObject(acq);

			return acq;
		}

		#region PRESSIONI

		public override string getNomeFormula()
		{
			return "Hazen-Williams";
		}

        /// <summary>
        /// Any assigned delivery is reported as a hydrant outlet whatever element it really names;
        /// an unassigned one gives 0.
        /// </summary>
        public override int getTipoRecapito()
        {
            //aggiunta per Condotte
            if (Recapito.Equals("(non assegnato)"))
            {
                return 0;
            }
            else
            {
                return (int)csiCad.eOt.otBocca;
            }
        }

        public override List<int> getTipiOrigine()
        {
            List<int> ret = new List<int>();
            ret.Add((int)(csiCad.eOt.otBocca));
            ret.Add((int)(csiCad.eOt.otNodoIdrantiAntincendio));
            ret.Add((int)(csiCad.eOt.otCondotta));
            return ret;
        }

        public override List<int> getTipiRecapito()
        {
            List<int> ret = new List<int>();
            ret.Add((int)(csiCad.eOt.otBocca));
            ret.Add((int)(csiCad.eOt.otCondotta));
            ret.Add((int)(csiCad.eOt.otNodoAcquedotto));
            ret.Add((int)(csiCad.eOt.otNodoIdrantiAntincendio));
            return ret;
        }

        public override List<int> getTipoElementiInterni()
        {
			List<int> ret = new List<int>();
			ret.Add((int)(csiCad.eOt.otPezzoAcquedotto));
			return ret;
        }
        public override List<int> getTipoElementiEsterni()
        {
            List<int> ret = new List<int>();
            ret.Add((int)(csiCad.eOt.otBocca));
            ret.Add((int)(csiCad.eOt.otCondotta));
            ret.Add((int)(csiCad.eOt.otNodoIdrantiAntincendio));
            return ret;
        }

        #endregion

        #region INTERFACCIA VERIFICHE
        /// <summary>
        /// A pipe fails only when its speed is strictly above ImpiantoAntincendio.Vmax. For
        /// example, V = 2.1 with Vmax = 2 gives "Velocità troppo alta &gt;2", and V = 2 passes. The
        /// status is also written to the VerificaIdraulica field.
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
		{
			csiVerificaIdraulica verificaIdraulica = new csiVerificaIdraulica();
			verificaIdraulica.V = V;
			verificaIdraulica.Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.Vmax");
			verificaIdraulica.bResult = true;
			verificaIdraulica.status = "Verifica soddisfatta";
			bool b_Vmax = verificaIdraulica.V > verificaIdraulica.Vmax;
			if (verificaIdraulica.V > verificaIdraulica.Vmax)
				verificaIdraulica.status = "Velocità troppo alta >" + verificaIdraulica.Vmax;
			setVarS("VerificaIdraulica", verificaIdraulica.status);
			return verificaIdraulica;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Tipologia;Lunghezza;Qo;Stile";
			}

			return ac;
		}
		#endregion

		#region HANDLER

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			//prelevo la lista ed elimino alcune voci
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			if (cmds == null)
				cmds = new Dictionary<string, csiActionCommand>();

			// Base commands that do not apply to this pipe type are removed before "Connetti" is
			// added.
			cmds.Remove("Inserisci elemento interno");
			cmds.Remove("Visualizza elementi interni");
            cmds.Remove("Collega al precedente");
            cmds.Remove("Allinea al precedente");
			cmds.Remove("Sezione trasversale");
			cmds.Remove("Disegna profilo");
			cmds.Remove("Sposta su");
			cmds.Remove("Sposta giù");
			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			// The new command number is one past the remaining count. With 5 commands left,
			// "Connetti" gets number 6, so it shifts if the base list changes.
			cmd.cmd = cmds.Count + 1;
            cmd.ot_type = this.csiType();
			cmd.title = "Connetti";
			cmd.bMultipleAction = true;
			cmd.bRefreshView = false; //non è necessario il refresh 
			cmds.Add(cmd.title, cmd);

			return cmds;
		}

        public override bool isEnabledInView(csiObject view)
        {
            if (view.csiType() == 400) return ((csiPiano)view).bEsterno;
            return true;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is turned back into a key through the same getCommands list, so
			// key and numbering stay matched.
			string Name = component.getCommandKey(getCommands(), action);
            if (Name.StartsWith("Connetti"))
            {
                // "Connetti" runs no code here and only reports that it was handled.
                return true;
            }
            else if (Name.StartsWith("Inserisci"))
			{
				IEdsView _view = (IEdsView)sender;
				foreach (int _ot_type in getTipoElementiInterni())
				{
					csiObject el = component.getObject(_ot_type);
					if (el != null)
						if (("Inserisci " + el.objectName()).Equals(Name))
						{
							switch (_view.getTypeView())
							{
								case (int)csiCad.eViewType.vtPlan:
									{
										//inserimento pezzo a croce o pezzo a te
										component.ExecuteAction(sender, 187, _ot_type, this.csiType(), this.ID.ToString());
										csiActionCommand.Redraw(component, sender, csiType(), ID, false);
										break;
									}
								case (int)csiCad.eViewType.vt3D:
								case (int)csiCad.eViewType.vtSchematic:
									{
										string sQta = csiActionCommand.getInputNumber(component, this, "Quantità", "[1;5]", "1", 0);
										// An empty answer means the quantity prompt gave no value,
										// and the action ends without asking for the type.
										if (sQta.Equals("")) return true;
										string sTag = csiActionCommand.getInputList(component, this, "Tipo", new string[] { "Curva45", "Curva90", "Curva90L", "Pezzo a T" }, "Curva45", 0);
										try
										{
											int Qta = Convert.ToInt16(sQta);
										}
										catch { }
										break;
									}
							}
						}
				}
				return true;
			}
			else if (Name.StartsWith("Visualizza"))
			{
				// makeElementiInterni runs first so the list opened next shows this pipe's current
				// internal parts.
				makeElementiInterni();
				csiActionCommand cmd = new csiActionCommand(component, this);
				cmd.cmd = 1; 
				cmd.ot_type = (int)csiCad.eOt.otPezzo;
				cmd.title = "Elementi interni a " + getLinkName();
				component.switchCommand(cmd);
				return true;
			}
			else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
		{
			if (req.ac != null && req.ac.csiObj != null)
			{
				req.ac.csiObj.setVar("Stile", "CondottaAntincendio");
				// The AZ25 material is set only when the new object has no Tipologia yet, so one
				// already chosen is kept.
				if(req.ac.csiObj.getVarS("Tipologia").Equals(""))
					req.ac.csiObj.setVar("Tipologia", "AZ25");
			}
		}
        #endregion

        #region PROPRIETA
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza aggiuntiva")]
        [System.ComponentModel.Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea")]
        [System.ComponentModel.Category("D) Caratteristiche idrauliche")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double La
        {
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }
        #endregion
    }
}
