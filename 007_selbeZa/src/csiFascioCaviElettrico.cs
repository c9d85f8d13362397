/*
 * Defines a cable element of type 598, keyed by a unique Codice and laid in a type-599 branch
 * named by Posizione. The static add creates the row, applies defaults and then fills Origine and
 * Recapito with the link name of the first device housed in the element at each end of that
 * branch; find offers similar end-based filtering when the user picks them by hand. Length comes
 * from the branch, diameter and section area from the cable's tipologia, while Pd, Ib, DVc and
 * Circuito are only read back from stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	// elemento predefinito
	public class csiFascioCaviElettrico : csiObject
	{
		public csiFascioCaviElettrico(csiComponent component) : base(component)
		{
		}
		public csiFascioCaviElettrico(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiFascioCaviElettrico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			// Codice, not Nome, is the key here: the next free value of the Codice field is
			// assigned after the template copy, so the template's code is replaced.
			Codice = component.getNextName(csiType(),"Codice");
		}
		public override string objectName()
		{
			return "FascioCaviElettrico";
		}

		public override string objectListName()
		{
			return "Cavi";
		}

		public override int csiType()
		{
			return 598;
		}

		public override string getLinkName()
		{
			// Link name is "Cavo." plus Codice; the tooltip shows the same text.
			return "Cavo." + Codice;
		}
		public override int getIcon(int mode)
		{
			return 1275;
		}
		public override string getTooltip(csiDrawMode drawmode)
		{
			return "Cavo." + Codice;
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
            // On insert, a Codice already present among type-598 rows fails first; in any mode an
            // empty Codice fails; otherwise the check passes.
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0) return csiCheck.getFalse("Codice già utilizzato");
			if (Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
			return csiCheck.getTrue();
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiFascioCaviElettrico obj = (csiFascioCaviElettrico)csiObj;
		}

		/// <summary>
		/// Posizione is the branch link name. createDataRow, setDefault and then the field
		/// assignments run in this order so the arguments overwrite what setDefault copied;
		/// addNewObject runs last.
		/// </summary>
		public static csiFascioCaviElettrico add(csiComponent component, string Posizione, string Tipologia)
		{
			csiFascioCaviElettrico obj = (csiFascioCaviElettrico)component.getObject(598, 0);
			obj.createDataRow();
			obj.setDefault();
			obj.Tipologia = Tipologia;
			obj.Posizione = Posizione;
			// carico il nome dell'alloggiamento di origine nel link
			csiDiramazioneElettrico dir = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
			// When the branch is not found, Origine and Recapito keep their defaults.
			if (dir != null)
			{
				ICsiElementoImpianto elem = dir.getOrigine();
				if (elem != null)
				{
					// Re-fetches the end element by type and link name so a csiObject is at hand
					// for the type test and the device search.
					csiObject o = component.getElementByLinkName(elem.csiType(), elem.getLinkName());
					if (o != null)
					{
						// The origin end counts only for types 502 or 505, the destination end
						// only for 502 or 504; the first type-534 device whose Alloggiamento
						// equals that element's link name is taken, so with two devices in one box
						// the cable links to whichever getObjects returns first.
						if (o.csiType() == 502 || o.csiType() == 505)
						{
							csiObject[] disp = component.getObjects(534, "Alloggiamento", o.getLinkName());
							if (disp != null && disp.Length > 0) obj.Origine = disp[0].getLinkName();
						}
					}
				}
				elem = dir.getRecapito();
				if (elem != null)
				{
					csiObject o = component.getElementByLinkName(elem.csiType(), elem.getLinkName());
					if (o != null)
					{
						if (o.csiType() == 502 || o.csiType() == 504)
						{
							csiObject[] disp = component.getObjects(534, "Alloggiamento", o.getLinkName());
							if (disp != null && disp.Length > 0) obj.Recapito = disp[0].getLinkName();
						}
					}
				}
			}

			component.addNewObject(obj);
			return obj;
		}
		/// <summary>
		/// Restituisce la CsiActionCommand modificata in base ai parametri
		/// </summary>
		/// <param name="ac">CsiActionCommand da modificare</param>
		/// <returns></returns>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0 the add grid shows code, tipologia and both ends.
			if (ac.cmd == 1 && ac.mode == 0)
			{
				/// addObject
				ac.columns = "Codice;Tipologia;Origine;Recapito";
			}
			return ac;
		}
		/// <summary>
		/// Restituisce il dizionario con le coppie titolo-commandcmd di tutti i comandi dell'elemento
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac = new csiActionCommand(component, this);
			// The single command is numbered 1.
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = csiType();
			ac.title = "Aggiungi cavo standard";
			ac.icon = 1275;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.bDataListView = true;
			commands.Add(ac.title, ac);
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// A title containing "standard" adds a cable of tipologia "Cavo15" in the current
			// type-599 branch, and nothing when no branch is selected; the base ExecuteAction runs
			// in every case and its result is returned.
			string key = component.getCommandKey(getCommands(), action);
			if (key.Contains("standard"))
			{
				csiObject ob = component.getCurrentObject2(599);
				if (ob != null)
				{
					add(component, ob.getLinkName(), "Cavo15");
				}
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Restituisce la diramazione in cui è posato il cavo
		/// </summary>
		/// <returns></returns>
		public csiDiramazioneElettrico getDiramazione()
		{
			// Null when Posizione names no type-599 element.
			return (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
		}
		public int getContattoOrigine()
		{
			// Empty contact text counts as 0; other text goes through Convert.ToInt16, so "3"
			// gives 3 and non-numeric text throws FormatException.
			if (ContattoOrigine.Equals(""))
				return 0;
			return Convert.ToInt16(ContattoOrigine);
		}
		public int getContattoRecapito()
		{
			if (ContattoRecapito.Equals(""))
				return 0;
			return Convert.ToInt16(ContattoRecapito);
		}
		public double getLunghezza()
		{
			csiDiramazioneElettrico dir = getDiramazione();
			if (dir != null)
			{
				// Branch length from getLunghezza(0), rounded to a whole number with Math.Round's
				// default round-half-to-even: 12.6 gives 13, 12.5 gives 12. Without a branch the
				// result is 0.
				return Math.Round(dir.getLunghezza(0), 0);
			}
			return 0;
		}
		public double getDiametro()
		{
			csiTipologia tipologia = component.getTipologia(Tipologia, true);
			if (tipologia != null)
			{
				// Diameter of the tipologia's 2D shape in metres; 0 without a tipologia.
				return tipologia.Forma2D.getDiametro(uSdM_L.m);
			}
			return 0;
		}
		public double getArea()
		{
			csiTipologia tipologia = component.getTipologia(Tipologia, true);
			if (tipologia != null)
			{
				// Section area is the tipologia's Sezione parameter; the Area property writes it
				// back through setVarD.
				return tipologia.getParameter("Sezione");
			}
			return 0;
		}

		#region attributi
		[Description("Codice")]
		[CategoryAttribute("A) Generale"), Position(1, 1, 1)]
		public string Codice
		{
			get
			{
				return getVarS("Codice");
			}
			set
			{
                // The code is stored only when checkPrimaryKey accepts it; otherwise
                // showPrimaryKey is called and the stored value stays as it was.
                if (checkPrimaryKey("Codice", value))
                    setVar("Codice", value);
                else
                    showPrimaryKey("Codice");
            }

        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Tipologia")]
		[CategoryAttribute("A) Generale")]
		public string Tipologia
		{
			get
			{
				return getVarS("Tipologia");
			}
			set
			{
				setVar("Tipologia", value);
			}

		}
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Posizione")]
		[CategoryAttribute("A) Generale")]
		public string Posizione
		{
			get
			{
				return getVarS("Posizione");
			}
			set
			{
				setVar("Posizione", value);
			}

		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Origine")]
		[CategoryAttribute("A) Generale")]
		public string Origine
		{
			get
			{
				return getVarS("Origine");
			}
			set
			{
				setVar("Origine", value);
			}

		}
		[DisplayName("Contatto origine")]
		[Description("Indica il contatto nel dispositivo di origine, dipende dal dispositivo\nper i morsetti un numero")]
		[CategoryAttribute("A) Generale")]
		public string ContattoOrigine
		{
			get
			{
				return getVarS("ContattoOrigine");
			}
			set
			{
				setVar("ContattoOrigine", value);
			}

		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Recapito")]
		[CategoryAttribute("A) Generale")]
		public string Recapito
		{
			get
			{
				return getVarS("Recapito");
			}
			set
			{
				setVar("Recapito", value);
			}

		}
		[DisplayName("Contatto recapito")]
		[Description("Indica il contatto nel dispositivo di recapito, dipende dal dispositivo\nper i morsetti un numero")]
		[CategoryAttribute("A) Generale")]
		public string ContattoRecapito
		{
			get
			{
				return getVarS("ContattoRecapito");
			}
			set
			{
				setVar("ContattoRecapito", value);
			}

		}
		[Description("Circuito di appartenenza impostato in automatico dopo il calcolo")]
		[CategoryAttribute("D) Calcolo")]
		public string Circuito
		{
			get
			{
				return getVarS("Circuito");
			}
		}
		[SdMAttribute(uSdM.W, uSdM.W)]
		[DisplayName("Potenza")]
		[Description("Potenza di dimensionamento")]
		[CategoryAttribute("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pd
		{
			get
			{
				// Pd, Ib and DVc have no setter and no computation here; each returns what is
				// stored under its name.
				return getVarD("Pd");
			}
		}
		[SdMAttribute(uSdM.amp, uSdM.amp)]
		[DisplayName("Corrente di impiego")]
		[Description("Corrente di impiego")]
		[CategoryAttribute("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Ib
		{
			get
			{
				return getVarD("Ib");
			}
		}
		[SdMAttribute(uSdM.mmq, uSdM.mmq)]
		[DisplayName("Area")]
		[Description("Area della sezione")]
		[CategoryAttribute("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Area
		{
			get
			{
				// Unlike the other calculation fields, Area is recomputed from the tipologia on
				// every read and written back through setVarD.
				return setVarD("Area", getArea()); ;
			}
		}
		[SdMAttribute(uSdM.V, uSdM.V)]
		[DisplayName("Caduta di tensione")]
		[Description("Caduta di tensione")]
		[CategoryAttribute("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DVc
		{
			get
			{
				return getVarD("DVc");
			}
		}
        #endregion

        /// <summary>
        /// Grid search handlers; each returns the chosen name or link name, or "" when the editor
        /// returns nothing.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona tipologia", 208, "Categoria='Materiali.impiantoBT.cavi'", true);
                if (!Object.Equals(tipologia, null))
                {
                    return tipologia.Nome;
                }
                return "";
            }
            if (varname.Equals("Posizione"))
            {
                csiDiramazioneElettrico dir = (csiDiramazioneElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 599, "", true);
                if (!object.Equals(dir, null))
                {
                    return dir.getLinkName();
                }
                return "";
            }
            if (varname.Equals("Origine"))
            {
                // prendo l'origine
                csiDiramazioneElettrico dir = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
                csiDispositivoElettrico disp = null;
                string filtro = "";
                if (dir != null)
                {
                    ICsiElementoImpianto p = dir.getOrigine();
                    if (p != null)
                    {
                        csiObject obj = component.getElementByLinkName(p.csiType(), p.getLinkName());
                        // Single quotes in the link name are doubled for the filter, so an
                        // apostrophe in the name yields two apostrophes inside the quoted value;
                        // with no branch or origin the filter stays empty and all devices are
                        // listed.
                        if (obj != null) filtro = "Alloggiamento='" + obj.getLinkName().Replace("'", "''") + "'";
                    }
                }
                disp = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 534, filtro, true);
                if (!object.Equals(disp, null))
                {
                    return disp.getLinkName();
                }
                return "";
            }
            if (varname.Equals("Recapito"))
            {
                // prendo il recapito
                csiDiramazioneElettrico dir = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
                string filtro = "";
                if (dir != null)
                {
                    ICsiElementoImpianto p = dir.getRecapito();
                    if (p != null)
                    {
                        csiObject obj = component.getElementByLinkName(p.csiType(), p.getLinkName());
                        if (obj != null) filtro = "Alloggiamento='" + obj.getLinkName().Replace("'", "''") + "'";
                    }
                }
                csiDispositivoElettrico disp = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 534, filtro, true);
                if (!object.Equals(disp, null))
                {
                    return disp.getLinkName();
                }
                return "";
            }
            // Any other property keeps its current value.
            return value;
        }

    }

}
