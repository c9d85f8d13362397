/*
 * A water manifold node in the hydraulic network whose cold and hot load-unit totals, UCf and UCc,
 * come from summing the branches that name it as their origin. getImpiantoProperty finds those
 * branches by matching their Origine field against getLinkName(), asks each one for the same
 * property and writes the total back into the object's stored variables. The tooltip reads those
 * stored totals, so it shows whatever the last getImpiantoProperty call left there. The
 * "Diramazioni" command built by getCommands is dispatched by ExecuteAction, which opens a list
 * editor over the same branches, leaving out return branches.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiCollettoreIdrico : csiFlowController
	{
		public csiCollettoreIdrico(csiComponent component) : base(component)
		{
		}

		/// <summary>
		/// Only the two overloads taking an index run init(); the component-only constructor leaves
		/// it to the caller.
		/// </summary>
		public csiCollettoreIdrico(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiCollettoreIdrico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "CollettoreIdrico";
		}

		public override string objectListName()
		{
			return "CollettoriIdrici";
		}

		public override int csiType()
		{
			return 480;
		}

		public override int getIcon(int mode)
		{
			return 1090;
		}

		/// <summary>
		/// No separator is inserted, so Nome "C1" gives "CollettoreIdricoC1"; branches point here
		/// through this exact string, so renaming the object or changing objectName() detaches
		/// them.
		/// </summary>
		public override string getLinkName()
		{
			return objectName() + Nome;
		}

		public override string getTooltip(csiDrawMode mode)
		{
			string text = "Collettore " + Nome;
			return text + "\r\nUCf=" + UCf.ToString("0.##") + " UCc=" + UCc.ToString("0.##");
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws if csiObj is not a csiCollettoreIdrico.
			csiCollettoreIdrico csiCollettoreIdrico2 = (csiCollettoreIdrico)csiObj;
			Qo = csiCollettoreIdrico2.Qo;
			UCf = csiCollettoreIdrico2.UCf;
			UCc = csiCollettoreIdrico2.UCc;
		}

		public override string[] getHideProperties()
		{
			List<string> list = new List<string>(base.getHideProperties());
			list.AddRange(new string[4]
			{
				"rotX",
				"rotY",
				"Tipo",
				"Tipologia"
			});
			// These three are removed so they stay visible even if the base list hides them.
			list.Remove("XLog");
			list.Remove("YLog");
			list.Remove("RotZ");
			return list.ToArray();
		}

		public override bool isRotation(string viewtype)
		{
			// Rotation is allowed only in the "pianta" view; a null viewtype throws here.
			if (viewtype.Equals("pianta"))
			{
				return true;
			}
			return false;
		}

		public override string getNewObjectName()
		{
			return "Crea collettore acqua fredda/calda";
		}

		public override string[] getNewObjectList(int drawmode)
		{
			string[] array = new string[1] { "Crea collettore acqua fredda" };
			return array;
		}

		public override void onBeforeGraphCreate(csiNewObjectRequest req)
		{
			if (req.ac.csiObj != null)
			{
				// An empty query or one containing "calda" gets the cold/hot style, so "Crea
				// collettore acqua fredda/calda" picks CollettoreFC8 even though it also contains
				// "fredda". Any other query leaves Stile unchanged.
				if (req.query.Equals("") || req.query.Contains("calda"))
				{
					req.ac.csiObj.setVar("Stile", "CollettoreFC8");
				}
				else if (req.query.Contains("fredda"))
				{
					req.ac.csiObj.setVar("Stile", "CollettoreF8");
				}
			}
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Piano;Stile";
			}
			return ac;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> dictionary = base.getCommands();
			if (object.Equals(dictionary, null))
			{
				dictionary = new Dictionary<string, csiActionCommand>();
			}
			csiActionCommand csiActionCommand2 = new csiActionCommand(component, this);
			// Numbering after the base commands keeps this command's number unique; the dictionary
			// is keyed by title, so a base command with the same title would make Add throw.
			csiActionCommand2.cmd = dictionary.Count + 1;
			csiActionCommand2.bSend2obj = true;
			csiActionCommand2.icon = 1020;
			csiActionCommand2.title = "Diramazioni";
			csiActionCommand2.bDataEditView = true;
			csiActionCommand2.bDataListView = true;
			csiActionCommand2.bRefreshView = false;
			dictionary.Add(csiActionCommand2.title, csiActionCommand2);
			return dictionary;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is turned back into a title through a freshly built command
			// dictionary, which matches because getCommands numbers its entries the same way on
			// every call.
			if (component.getCommandKey(getCommands(), action).Equals("Diramazioni"))
			{
				csiActionCommand csiActionCommand2 = new csiActionCommand(component, this);
				csiActionCommand2.ShowListEditor("Elenco diramazioni", getTipoDiramazione(), "Origine='" + getLinkName() + "' AND Tipo<>'ritorno'", 0, true);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// This must match the type code used in getImpiantoProperty, so the list editor and the
		/// load-unit totals see the same branches.
		/// </summary>
		public int getTipoDiramazione()
		{
			return 479;
		}

		public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
		{
			if (Name.Equals("UCf"))
			{
				// The total is reset before summing so repeated calls do not accumulate; each +=
				// also stores the running value through setVar.
				UCf = 0.0;
				csiObject[] objects = component.getObjects(479, "Origine", getLinkName(), "Tipo", "acqua fredda", false);
				if (!object.Equals(objects, null))
				{
					csiObject[] array = objects;
					foreach (csiObject csiObject2 in array)
					{
						// Each branch is asked for the same property name, e.g. two cold branches
						// returning 3 and 5 leave UCf = 8. If no objects come back, the result
						// stays 0.
						UCf += ((csiDiramazioneIdrico)csiObject2).getImpiantoProperty(Name, dir, end);
					}
				}
				return UCf;
			}
			if (Name.Equals("UCc"))
			{
				UCc = 0.0;
				csiObject[] objects = component.getObjects(479, "Origine", getLinkName(), "Tipo", "acqua calda", false);
				if (!object.Equals(objects, null))
				{
					csiObject[] array = objects;
					foreach (csiObject csiObject3 in array)
					{
						UCc += ((csiDiramazioneIdrico)csiObject3).getImpiantoProperty(Name, dir, end);
					}
				}
				return UCc;
			}
			// Any other property name returns 0 without touching the stored totals.
			return 0.0;
		}

		#region Properties Edit
		// proprietà visibili in edit
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Capacità idraulica richiesta")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qo
		{
			get { return getVarD("Qo"); }
			set { setVar("Qo", value); }
		}

		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Unità di carico fredde")]
		[Category("D) Calcolo")]
		public double UCf
		{
			get { return getVarD("UCf"); }
			set { setVar("UCf", value); }
		}

		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Unità di carico calde")]
		[Category("D) Calcolo")]
		public double UCc
		{
			get { return getVarD("UCc"); }
			set { setVar("UCc", value); }
		}

		#endregion

	}
}
