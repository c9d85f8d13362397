/*
 * Defines a gas pressure pipe on top of csiCondottaPressione. Its behaviour depends on the file
 * extension from getExt. With "gas" or "prfgas" it works as a network pipe that hides its links
 * and keeps profile commands. With any other extension it is a plant pipe, bImpianti is set, and
 * init fills the shared origin and delivery pick lists. The extension also chooses hidden
 * properties, menu removals and tooltip content. New pipes copy an existing gas pipe of the same
 * type and then get the next free name.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCondottaGas : csiCondottaPressione
	{
		public csiCondottaGas(csiComponent component) : base(component)
		{
		}

		public csiCondottaGas(csiComponent component, int index) : base(component, index)
		{
			init();
		}

        public csiCondottaGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }
        public override void init()
        {
            base.init();
            // bImpianti is true for every extension other than "gas" and "prfgas", and only then
            // are the shared link lists replaced.
            bImpianti = !getExt().Equals("gas") && !getExt().Equals("prfgas");
			if (bImpianti)
			{
                csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
                csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // The values of an existing gas pipe, as returned by component.getObject, are copied
            // before a fresh name is taken, so the copied Nome does not remain.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType());
        }
        
		public override string objectName() { return "CondottaGas"; }
        public override string objectListName() { return "CondotteGas"; }

        public override int csiType()
		{
			return (int)csiCad.eOt.otCondottaGas;
		}

		public override string[] getHideProperties()
		{
			List<string> hide = new List<string>(base.getHideProperties());
			hide.AddRange(new string[] { "X", "Y", "Z", "pendenza_calc", "X2", "Y2" });
			// In the "gas" and "prfgas" modes the links and log coordinates are hidden; in plant
			// mode the verification and elevation fields are hidden instead.
			if(getExt().Equals("gas") || getExt().Equals("prfgas"))
            {
				hide.AddRange(new string[] { "Origine", "Recapito" });
                hide.Add("Cs");
                hide.AddRange(new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" });
            }
			else
            {
                hide.AddRange(new string[] { "VerificaIdraulica", "HIni", "HEnd", "Pmin", "Pmax", "K", "TipologiaScavo" });
            }

            return hide.ToArray();
		}

		/// <summary>
		/// View modes 0 and 1 give the full description, and mode 3 gives diameter, length, loss
		/// and flow. Any other mode shows only the name.
		/// </summary>
		public override string getTooltip(csiDrawMode drawmode)
		{
			string str = "";
            if (drawmode.viewmode <= 1)
			{
				str += "CondottaGas " + Nome;
				if (Disabilitato)
					str += " (disabilitata)";
				if (Tags != "")
					str += " [" + Tags + "]";
				if (getTipologia().Nome != "")
				{
					str += "\r\n" + getTipologia().Nome;
					str += "\r\n" + getTipologia().Descrizione;
				}
                else str += "\r\nTipologia non assegnata!";
                str += "\r\n" + Origine + "->" + Recapito;
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                // Flow and pressure loss are added only for the "gasflux" extension.
                if (getExt().Equals("gasflux"))
                    str += "\r\nQo=" + Qo.ToString("0.##") + " mc/h DH=" + DH.ToString("0.##") + " mbar";
			}
            else if (drawmode.viewmode == 3)
            {
                str += "CondottaGas " + Nome;
				if(Link!="")
					str += " [#"+Link+"]";
                str += "\r\n" + diametro.ToString() + " mm";
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                str += "\r\nDH=" + DH.ToString("0.##") + " m";
                str += "\r\nQ=" + Qo.ToString("0.##") + " l/s";
			}
			else str = Nome;
            return str;
        }

		public override string[] getNewObjectList(int drawmode)
		{
			List<string> res = new List<string>();
            res.AddRange(new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale" });
			return res.ToArray();
		}
		
		public static csiCondottaGas add(csiComponent component, string Name, point3D[] coords)
		{
			csiCondottaGas acq = new csiCondottaGas(component);
			acq.createDataRow();
			acq.setDefault();
			// The requested name is used only when no gas pipe already has it; otherwise the name
			// from getNextName stays.
			if (component.getObject(acq.csiType(),"Nome",Name) == null) 
			    acq.Nome = Name;
            // The caller's coordinates are saved as they are; unlike the fire-fighting add, no end
            // points are derived from linked elements.
            acq.saveCoords(0, coords);
			acq.Tipologia = component.getFirstTipologia((int)csiCad.eOt.otCondottaGas,"Materiali.tubazioni").Nome;
			component.addNewObject(acq);
			return acq;
		}
		
		#region HANDLER
		
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Tipologia;Lunghezza";
			}

			return ac;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			//prelevo la lista ed elimino alcune voci
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			if (cmds == null)
				cmds = new Dictionary<string, csiActionCommand>();
			
			// Profile and manhole commands are removed only in plant mode, so the "gas" and
			// "prfgas" modes keep the full base menu.
			if (!getExt().Equals("gas") && !getExt().Equals("prfgas"))
			{
				cmds.Remove("Sposta su");
				cmds.Remove("Sposta giù");
				cmds.Remove("Disegna profilo");
				cmds.Remove("Sezione trasversale");
				cmds.Remove("Allinea al precedente");
				cmds.Remove("Assegna quota iniziale e finale");
				cmds.Remove("Visualizza elementi interni");
				cmds.Remove("Inserisci PozzettoAcquedotto");
			}
			return cmds;
		}
        #endregion

        #region RETI
        public override List<int> getTipiOrigine()
        {
            List<int> ret = new List<int>();
            // Origins may be either of these two types, while deliveries accept only the first of
            // them.
            ret.Add((int)(csiCad.eOt.otGiunto_R));
            ret.Add((int)(csiCad.eOt.otNodo_R));
            return ret;
        }

        public override List<int> getTipiRecapito()
        {
            List<int> ret = new List<int>();
            ret.Add((int)(csiCad.eOt.otGiunto_R));
            return ret;
        }
        #endregion

        #region INTERFACCIA VERIFICHE
        /// <summary>
        /// This is the same strict speed test as the fire-fighting pipe, using ImpiantoGas.Vmax.
        /// For example, V = 6 with Vmax = 5 sets "Velocità troppo alta &gt;5", and the status is
        /// stored in VerificaIdraulica.
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
		{
			csiVerificaIdraulica verificaIdraulica = new csiVerificaIdraulica();
			verificaIdraulica.V = V;
			verificaIdraulica.Vmax = csiParser.resolveD(component, "ImpiantoGas.Vmax");
			verificaIdraulica.bResult = true;
			verificaIdraulica.status = "Verifica soddisfatta";
			bool b_Vmax = verificaIdraulica.V > verificaIdraulica.Vmax;
			if (verificaIdraulica.V > verificaIdraulica.Vmax)
				verificaIdraulica.status = "Velocità troppo alta >" + verificaIdraulica.Vmax;
			setVarS("VerificaIdraulica", verificaIdraulica.status);
			return verificaIdraulica;
		}

		public override csiVerifica getVerifica(int mode)
		{
			csiVerificaIdraulica verificaIdraulica = null;
			csiVerificaStatica verificaStatica = null;

			if (!object.Equals(verificaIdraulica, null) && !object.Equals(verificaStatica, null))
            {
				verificaIdraulica.status = verificaIdraulica.status + " - " + verificaStatica.status;
				return verificaIdraulica;
            }
			else if (!object.Equals(verificaIdraulica, null))
				return verificaIdraulica;
			else if (!object.Equals(verificaStatica, null))
				return verificaStatica;
			else return base.getVerifica(mode);
		}
		#endregion

		#region PROPRIETA
		[SdM(uSdM.mc_h, uSdM.mc_h)]
		[FilterColor(true)]
		[System.ComponentModel.Description("Portata volumica")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Position(1, 1, 0)]
		public new double Qo
		{
			get { return getVarD("Qo"); }
			set { setVar("Qo", value); }
		}

		[SdM(uSdM.m, uSdM.m)]
		[System.ComponentModel.DisplayName("Lunghezza equivalente")]
		[System.ComponentModel.Description("Lunghezza equivalente dei pezzi speciali")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Leq
		{
			get { return getVarD("Leq"); }
			set { setVar("Leq", value); }
		}

		[SdM(uSdM.mbar, uSdM.mbar)]
		[DecimalAttribute(4)]
		[System.ComponentModel.DisplayName("Perdita totale a metro")]
		[System.ComponentModel.Description("Perdita di carico totale a metro")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DH_m
		{
			// This value has no setter here and is only read from the row variable "DH_m".
			get { return getVarD("DH_m"); }
		}

		[SdM(uSdM.mbar, uSdM.mbar)]
		[FilterColor(true)]
		[System.ComponentModel.Description("Perdita di carico")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Position(-1, -1, 0)]
		public new double DH
		{
			get { return getVarD("DH"); }
		}
		#endregion
	}
}
