/*
 * A vertical water riser that starts at a supply pit, is either cold or hot, and feeds the
 * branches that name it as their origin. init() must run before Tipo is compared, because the
 * cold/hot values live in _ListofTipo, which init fills. Branches find this riser through
 * getLinkName(), which is the key for updateDiramazioni (redraws them as straight lines from the
 * riser), calcQi (sums their flow) and getImpiantoPrevious. addToSchema lays the riser out as a
 * column across every floor in draw mode 4. calcQpPiano subtracts friction losses floor by floor,
 * up to a given level, from the base piezometric height.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiColonnaMontante : csiFlowSegment
	{
		public csiColonnaMontante(csiComponent component) : base(component)
		{
		}

		public csiColonnaMontante(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiColonnaMontante(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void init()
		{
			base.init();
			// Index 0 is cold and index 1 is hot; the tooltip, the Fredda/Calda toggle and the
			// blue/red colouring all depend on this order.
			_ListofTipo = new string[2] { "acqua fredda", "acqua calda" };
			_ListofOrigini = component.fillStringList(_ListofOrigini, 143, "Nome", true);

            // only for pozzetti acquedotto
            if (!object.Equals(_ListofOrigini, null))
            {
                // The loop starts at 2, so the first entry is left unprefixed and every later one
                // gets "PozzettoAcquedotto.", e.g. {a, P1, P2} becomes {a, PozzettoAcquedotto.P1,
                // PozzettoAcquedotto.P2}.
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                {
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
                }
            }
        }

		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
		}

		public override string objectName()
		{
			return "ColonnaMontante";
		}

		public override string objectListName()
		{
			return "ColonneMontanti";
		}

		public override int csiType()
		{
			return 463;
		}

		public override int getIcon(int mode)
		{
			return 1024;
		}

		public override string getLinkName()
		{
			// Nome "M1" gives "Montante.M1"; branches store this string as Origine or Recapito, so
			// the prefix must stay in step with them.
			return "Montante." + Nome;
		}

		public override string getTooltip(csiDrawMode mode)
		{
			string text = "Montante " + Nome;
			text = text + "\r\n" + Tipologia;
			text = text + "\r\nOrigine: " + Origine;
			text = text + "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
			// The flow line is added only when Tipo is exactly one of the two list values; any
			// other value shows the base text alone.
			if (Tipo.Equals(_ListofTipo[0]))
			{
				return text + "\r\nUCf=" + UC + " -> Qo=" + Qo.ToString("0.##") + " l/s";
			}
			if (Tipo.Equals(_ListofTipo[1]))
			{
				return text + "\r\nUCc=" + UC + " -> Qo=" + Qo.ToString("0.##") + " l/s";
			}
			return text;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
		}

		public override csiCheck getCheck(checkMode mode)
		{
			// Modes other than verify only validate the name (insert also rejects a name already
			// in use). Verify mode checks the origin chain: assigned, existing and of "erogazione"
			// function.
			if (mode != checkMode.verify)
			{
				if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				{
					return csiCheck.getFalse("Nome già utilizzato");
				}
				if (Nome.Equals(""))
				{
					return csiCheck.getFalse("Nome non assegnato");
				}
				return csiCheck.getTrue();
			}
			if (Origine.Equals("(non assegnato)"))
			{
				return csiCheck.getFalse("Origine non assegnata");
			}
			csiPozzettoAcquedotto origine = getOrigine();
			if (object.Equals(origine, null))
			{
				return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
			}
			if (!origine.Funzione.Equals("erogazione"))
			{
				return csiCheck.getFalse("Il pozzetto di origine '" + Origine + "' deve essere di erogazione!");
			}
            return csiCheck.getTrue();
		}

		/// <summary>
		/// A riser spans every floor, so it reports membership in any floor it is asked about.
		/// </summary>
		public override bool isInPiano(csiObject piano)
		{
			//Unused parameter(s): piano

			return true;
		}

		public override bool IsVertical()
		{
			return true;
		}

		public override string[] getHideProperties()
		{
			List<string> list = new List<string>(base.getHideProperties());
			list.AddRange(new string[2]
			{
				"Recapito",
				"rotZ"
			});
			return list.ToArray();
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Tipologia;Stile";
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
			csiActionCommand2.bSend2obj = true;
			csiActionCommand2.cmd = dictionary.Count + 1;
			csiActionCommand2.bCADView = true;
			csiActionCommand2.icon = 1218;
			csiActionCommand2.ot_type = csiType();
			csiActionCommand2.title = "Fredda/Calda";
			csiActionCommand2.bRefreshView = false;
			dictionary.Add(csiActionCommand2.title, csiActionCommand2);
			return dictionary;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (component.getCommandKey(getCommands(), action).Equals("Fredda/Calda"))
			{
				// Any Tipo that is not the cold value becomes cold, so an empty Tipo also flips to
				// "acqua fredda" rather than to hot.
				if (Tipo.Equals(_ListofTipo[0]))
				{
					Tipo = _ListofTipo[1];
				}
				else
				{
					Tipo = _ListofTipo[0];
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public csiPozzettoAcquedotto getOrigine()
		{
			// The lookup is limited to type 143 and the result is cast to csiPozzettoAcquedotto;
			// getCheck treats a null result as a missing origin.
			return (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[1] { 143 }, Origine);
		}

		public bool updateDiramazioni(csiDrawMode mode)
		{
			point3D point3D2 = null;
			point3D point3D3 = null;
			int num = 479;
			bool result = false;
			for (int i = 1; i <= component.getDataCount(num); i++)
			{
				bool flag = false;
				csiFlowSegment csiFlowSegment2 = (csiFlowSegment)component.getObject(num, i, false);
				// Coordinates are loaded before matching because the last vertex of the branch is
				// needed below.
				csiFlowSegment2.loadCoords(mode.drawmode);
				if (csiFlowSegment2.Origine.Equals(getLinkName()) && !object.Equals(csiFlowSegment2.coords, null))
				{
					csiRifInfo rif = csiFlowSegment2.getRif(this);
					// The branch becomes a two-point line: it starts at the riser's position minus
					// the branch's reference offset and keeps its old last vertex. For example, a
					// four-vertex branch ending at (10,5) becomes [(X−rif.x, Y−rif.y), (10,5)].
					point3D2 = new point3D(getX(mode.drawmode) - rif.x, getY(mode.drawmode) - rif.y);
					point3D3 = new point3D(csiFlowSegment2.coords[csiFlowSegment2.coords.Length - 1].x, csiFlowSegment2.coords[csiFlowSegment2.coords.Length - 1].y);
					flag = true;
				}
				if (flag)
				{
					csiFlowSegment2.coords = new point3D[2] { point3D2, point3D3 };
					csiFlowSegment2.saveCoords(mode.drawmode, csiFlowSegment2.coords);
					csiRappresentazioneMultiLinea.expandVertex(csiFlowSegment2);
					csiFlowSegment2.redraw(mode);
					result = true;
				}
			}
			// True if at least one branch was rewritten and redrawn.
			return result;
		}

		public static csiColonnaMontante addToSchema(csiComponent component, string Nome)
		{
			csiColonnaMontante csiColonnaMontante2 = (csiColonnaMontante)component.getObject(463, 0);
			// The data row is created before setDefault so the defaults and the name are written
			// into the new row.
			csiColonnaMontante2.createDataRow();
			csiColonnaMontante2.setDefault();
			if (!Nome.Equals(""))
			{
				csiColonnaMontante2.Nome = Nome;
			}
			// The count is read before addNewObject and spaces the risers horizontally: a count of
			// 3 puts every vertex at x = 30.
			int dataCount = component.getDataCount(463);
			csiObject[] objects = component.getObjects(400);
			if (objects == null || objects.Length == 0)
			{
				// Without floor objects the method returns null before addNewObject, so the riser
				// is not added.
				return null;
			}
			List<point3D> list = new List<point3D>();
			// The vertical path runs from 1 above the last floor's quota_pc, through each floor in
			// list order, to 1 below the first floor. With floors at 0, 3 and 6 the y values are
			// 7, 0, 3, 6 and −1.
			list.Add(new point3D(dataCount * 10, objects[objects.Length - 1].getVarD("quota_pc") + 1.0));
			for (int i = 1; i <= objects.Length; i++)
			{
				double varD = objects[i - 1].getVarD("quota_pc");
				list.Add(new point3D(dataCount * 10, varD));
			}
			list.Add(new point3D(dataCount * 10, objects[0].getVarD("quota_pc") - 1.0));
			csiColonnaMontante2.saveCoords(4, list.ToArray());
			csiColonnaMontante2.Tipologia = "AZ50";
			component.addNewObject(csiColonnaMontante2);
			return csiColonnaMontante2;
		}

		/// <summary>
		/// The overload maps the riser's draw-mode-0 points into draw mode 4 in place.
		/// </summary>
		public static csiColonnaMontante addToSchema(csiComponent component, csiColonnaMontante col)
		{
			//Unused parameter(s): component

			col.coords = col.loadCoords(0);
			if (col.coords == null || col.coords.Length < 2)
			{
				// At least two points are needed to form a column.
				return null;
			}
			point3D[] coords = col.coords;
			foreach (point3D point3D2 in coords)
			{
				// x becomes the horizontal distance from the origin and y becomes the elevation,
				// e.g. (3,4,12) becomes (5,12,0).
				point3D2.x = Math.Sqrt(point3D2.x * point3D2.x + point3D2.y * point3D2.y);
				point3D2.y = point3D2.z;
				point3D2.z = 0.0;
			}
			col.saveCoords(4, col.coords);
			return col;
		}

		public virtual ICsiElementoImpianto getImpiantoPrevious()
		{
			// The upstream element is the branch whose Recapito equals this riser's link name.
			return (ICsiElementoImpianto)component.getObject(479, "Recapito", getLinkName());
		}

		public csiImpianto getImpianto()
		{
			return (csiImpianto)component.getObject(806, 1);
		}

		public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
		{
			//Unused parameter(s): Name dir end

			return 0.0;
		}

		public point3D getImpiantoPoint()
		{
			return getBasePoint();
		}

		public virtual ICsiElementoImpianto getImpiantoNext()
		{
			return null;
		}

		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			// Attached segments of type 479 get their endpoints moved with the base point; the
			// riser is flagged for redraw only if something changed.
			if (updateEstremi(component, mode, 479, this, fromPt, toPt))
			{
				UpdateDraw = true;
			}
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D shape2D = base.getShape2D(mode, rif);
			if (shape2D != null)
			{
				// Cold draws blue and any other Tipo draws red; the colour is set only when the
				// base returns a shape.
				if (Tipo.Equals(_ListofTipo[0]))
				{
					csiColor csiColor2 = new csiColor();
					csiColor2.setByName("Blu");
					shape2D.color = csiColor2;
				}
				else
				{
					csiColor csiColor3 = new csiColor();
					csiColor3.setByName("Rosso");
					shape2D.color = csiColor3;
				}
			}
			return shape2D;
		}

		public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape3D shape3D = base.getShape3D(mode, rif);
			if (Tipo.Equals(_ListofTipo[0]))
			{
				csiColor csiColor2 = new csiColor();
				csiColor2.setByName("Blu");
				shape3D.color = csiColor2;
			}
			else
			{
				csiColor csiColor3 = new csiColor();
				csiColor3.setByName("Rosso");
				shape3D.color = csiColor3;
			}
			return shape3D;
		}

		public override csiVerifica getVerifica(int mode = 0)
		{
			//Unused parameter(s): mode

			csiVerificaIdraulica csiVerificaIdraulica2 = new csiVerificaIdraulica();
			// A VmaxCol of zero or less turns off the velocity check; zero flow is tested first,
			// so it takes priority over the velocity limit.
			double num = csiParser.resolveD(component, "ImpiantoIdrico.VmaxCol");
			if (Qo == 0.0)
			{
				csiVerificaIdraulica2.bResult = false;
				csiVerificaIdraulica2.status = "Portata nulla";
			}
			else if (num > 0.0 && V > num)
			{
				csiVerificaIdraulica2.bResult = false;
				csiVerificaIdraulica2.status = "Velocità fuori limite";
			}
			else
			{
				csiVerificaIdraulica2.bResult = true;
				csiVerificaIdraulica2.status = "Verifica soddisfatta";
			}
			// The status text is stored on the object as well as returned.
			setVar("Verifica", csiVerificaIdraulica2.status);
			return csiVerificaIdraulica2;
		}

		public double calcQi(double quota_pc)
		{
			double num = 0.0;
			// Flow counts only for branches starting at this riser whose floor lies at or above
			// quota_pc, e.g. with floors at 0, 3 and 6 and quota_pc 3, only the branches on floors
			// 3 and 6 are counted. Branches whose floor cannot be found are skipped.
			csiObject[] objects = component.getObjects(479, "Origine", getLinkName());
			if (object.Equals(objects, null) || objects.Length == 0)
			{
				return num;
			}
			foreach (csiObject csiObject2 in objects)
			{
				csiPiano csiPiano2 = null;
				csiDiramazioneIdrico csiDiramazioneIdrico2 = (csiDiramazioneIdrico)csiObject2;
				csiPiano2 = (csiPiano)component.getObject(400, "Nome", csiDiramazioneIdrico2.getNomePiano());
				if (!object.Equals(csiPiano2, null) && csiPiano2.quota_pc >= quota_pc)
				{
					num += csiDiramazioneIdrico2.Qo;
				}
			}
			return num;
		}

		public double calcQpPiano(double quota_pc)
		{
			double num = 0.0;
			double kcw = getTipologia().getParameter("Kcw");
			if (kcw == 0.0)
			{
				// A missing Kcw parameter (0) falls back to 1.
				kcw = 1.0;
			}
			double[] quotePiani = component.getQuotePiani();
			if (quotePiani == null)
			{
				// Without floor levels the method returns 0, not HIni.
				return num;
			}
			// Floors are walked upward from the second level while they lie at or below quota_pc;
			// each step uses the flow still needed above that level.
			for (int i = 1; i < quotePiani.Length && quotePiani[i] <= quota_pc; i++)
			{
				double num2 = calcQi(quotePiani[i]);
				double num3 = libf_QBianche.calcJ(diametro / 1000.0, kcw / 1000.0, num2 / 1000.0);
				double num4 = Math.Abs(quotePiani[i] - quotePiani[i - 1]);
				// The loss per step is J times the floor height divided by 100; for example, J = 2
				// over a 3 m floor adds 0.06.
				double num5 = num3 * num4 / 100.0;
				num += num5;
			}
			// Example: HIni 30, accumulated losses 0.5 and DHLoc 1 give 28.5 at the requested
			// level.
			return HIni - num - DHLoc;
		}


		#region Properties Edit
		// proprietà visibili in edit
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Unità di carico totali")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double UC
		{
			get { return getVarD("UC"); }
			set { setVar("UC", value); }
		}

		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Capacità idraulica richiesta")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qo
		{
			get { return getVarD("Qo"); }
			set { setVar("Qo", value); }
		}

		[SdM(uSdM.mca, uSdM.mca)]
		[Description("Quota piezometrica alla base della colonna")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double HIni
		{
			// HIni is the starting value that calcQpPiano reduces.
			get { return getVarD("HIni"); }
			set { setVar("HIni", value); }
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("DH localizzate")]
		[Description("Perdite di carico localizzate supposte alla base della montante")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DHLoc
		{
			// DHLoc is subtracted once in calcQpPiano, whatever the level.
			get { return getVarD("DHLoc"); }
			set { setVar("DHLoc", value); }
		}
		#endregion

	}
}
