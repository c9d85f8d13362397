/*
 * Holds one pairwise comparison in a technical-offer evaluation, type 337: a commissioner, an
 * offer element, two bidders A and B, a preference score bounded to [-6;6], and a note. Its single
 * list command, "Crea coppie di confronto", carries command number 1. ExecuteAction handles that
 * number by fetching the tender (type 331, index 1) and asking it to build the comparison pairs.
 * Defaults come from the object the component returns for type 337.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using csiIFC;

namespace selbeZa
	{
	public class csiPunteggioACoppieOffertaTecnica : csiObject
		{
			public csiPunteggioACoppieOffertaTecnica (csiComponent component) : base (component, 0) { }
			public csiPunteggioACoppieOffertaTecnica (csiComponent component, int index) : base (component, index) { init(); }
			public csiPunteggioACoppieOffertaTecnica (csiComponent component, int index, bool bInit) : base (component, index) { if(bInit) init(); }

			public override void setDefault()
			{
					base.setDefault();
					copyFrom(component.getObject(csiType()));
			}

			public override void init()
			{}

			public override string objectName() 
			{ 
					return "PunteggioACoppieOffertaTecnica"; 
			}

			public override int csiType()
			{
					return 337;
			}

			public override int getIcon(int mode)
			{
					return 1116;
			}

			public override void copyFrom(csiObject csiObj)
			{
					base.copyFrom(csiObj);
					csiPunteggioACoppieOffertaTecnica csiO = (csiPunteggioACoppieOffertaTecnica) csiObj;
			}

		public override csiCheck getCheck(checkMode mode)
			{
			return csiCheck.getTrue();
			}

			
		/// <summary>
		/// Looks the tender up on every call instead of caching it.
		/// </summary>
		private csiGara getGara()
			{
			return (csiGara) component.getObject(331,1);		
			}

		
		/// <summary>
		/// Builds a fresh dictionary on each call, keyed by title. cmd 1 must stay in step with
		/// case 1 in ExecuteAction.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
				{
				Dictionary<string, csiActionCommand> actionCollection = new Dictionary<string, csiActionCommand>();
				csiActionCommand A = null;
				A = new csiActionCommand(component, this);
				A.bSend2obj = true;
				A.cmd = 1;
				A.title = "Crea coppie di confronto";
				A.bDataListView = true;
				A.icon = 1056;
				A.bNoObjAction = true;
				A.bListAction = true;
				actionCollection.Add(A.title, A);
				return actionCollection;
				}
				
		/// <summary>
		/// Action 1 returns true even when no tender is found or its Criterio lacks "Offerta" (a
		/// case-sensitive test), in which case nothing is built. Any other action number returns
		/// false.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
			{
			csiGara A;
			switch(action)
				{
				case 1:
					{
					A = getGara();
					if(A != null)
						{
						if(A.Criterio.Contains("Offerta"))
							A.creaCoppieDiConfronto();
						}
					return true;
					}			
				}
			return false;
			}


			// proprieta'

			[Description("Commissario")]
			[Category("A) Generale")]
			public string Commissario 
				{
				set{ setVar("Commissario",value); }
				get{ return getVarS("Commissario"); }
				}

			[Description("Elemento tecnico dell'offerta")]
			[Category("A) Generale")]
			public string ElementoTecnico 
				{
				set{ setVar("ElementoTecnico",value); }
				get{ return getVarS("ElementoTecnico"); }
				}


			[Description("PartecipanteA")]
			[Category("A) Generale")]
			public string PartecipanteA 
				{
				set{ setVar("PartecipanteA",value); }
				get{ return getVarS("PartecipanteA"); }
				}


			[Description("PartecipanteB")]
			[Category("A) Generale")]
			public string PartecipanteB 
				{
				set{ setVar("PartecipanteB",value); }
				get{ return getVarS("PartecipanteB"); }
				}


			[Range("[-6;6]")]
			[Description("Preferenza del confronto con valori da 1 a 6 positivi se vince A, negativi vince B")]
			[Category("A) Generale")]
			public double Punteggio 
				{
				// Writes through setVarRange rather than setVar, paired with the Range attribute
				// above.
				set{ setVarRange("Punteggio",value); }
				get{ return getVarD("Punteggio"); }
				}

			[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
			[TypeConverter(typeof(edsMultilineStringConverter))]
			[Description("Nota")]
				[Category("A) Generale")]
			public string Nota 
				{
					set{ setVar("Nota",value); }
					get{ return getVarS("Nota"); }
				}

		}
	}
