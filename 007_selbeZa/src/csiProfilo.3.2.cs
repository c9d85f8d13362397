/*
 * Draws the cartiglio rows of a profile drawing and maintains the datiPicchetti list those rows
 * depend on. The draw methods walk Elementi and set ProgIni from the first datiPicchetti entry.
 * They map each Progressiva to drawing X with PrfX, draw vertical boundary lines from q to q +
 * AltezzaRiga, and centre a label in each span, shrinking or rotating it when it is too wide.
 * Several methods use eCrt.Prog to skip a label too close to the previous one, and
 * drawLivCartiglioFgn passes positions to drawLivFgn through the X and X2 fields. Row heights come
 * from getHCrt and getQuotaCartiglio, which reload Cartiglio. calcDatiPicchettiBySezioni builds
 * and sorts the entry list that the lookup methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
	public partial class csiProfilo : csiAnnotation, ICsiPolyline
	{
		/// <summary>
		/// Draws one row for the elements whose type is in getElemTypes. Each element's start
		/// Progressiva and its start plus length become two boundary lines, with a label centred
		/// between them. Nothing is drawn when eCrt is null or disabled or when datiPicchetti is
		/// empty.
		/// </summary>
		public void drawElemCartiglioTubi(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double q)
		{
			double x1 = 0;
			double x2 = 0;
			string bufFormat = "";

			IEdsCADView cadView = mode.cadView();

			if (eCrt == null || eCrt.Disabilitato) return;

			double a = eCrt.AltezzaCar;
			double a2 = eCrt.AltezzaCar * 0.8;
			double h = eCrt.AltezzaRiga;
			double tol = eCrt.Tolleranza;

			// Decimali 2 builds "0.00"; zero or less gives "0.##".
			string format = "0";
			string tooltip = "";
			if (eCrt.Decimali > 0)
			{
				format += ".";
				for (int i = 1; i <= eCrt.Decimali; i++) format += "0";
			}
			else format = "0.##";

			string toView = eCrt.Tipo;

			cadView.setTextHeight(a);

			if (datiPicchetti == null || datiPicchetti.Count == 0) return;
			ProgIni = datiPicchetti[0].Progressiva;

			// eCrt.Prog holds the Progressiva of the last label drawn, so resetting it means the
			// first element is compared against 0.
			eCrt.Prog = 0;

			// i2 counts elements, including those skipped as null or of another type, but not
			// those with no coordinates; its parity staggers shrunken labels.
			int i2 = 0;
			foreach (csiObjectInSelection o in Elementi)
			{
				csiObject obj = o.getCsiObject(component);
				if (obj == null)
				{
					i2++;
					continue;
				}
				if (!getElemTypes().Contains(obj.csiType()))
				{
					i2++;
					continue;
				}
				ICsiPolyline p = (ICsiPolyline)obj;
				csiTipologia tip = obj.getTipologia();
				double dia = 0;
				if (tip != null)
					dia = tip.Forma2D.getDiametro(uSdM_L.m);
				point3D[] coords = p.loadCoords(mode.drawmode);
				if (coords == null || coords.Length == 0)
				{
					continue;
				}
				double prog = getProgElem(obj)[1];
				double L = p.getLunghezza(false);

				x1 = PrfX(prog - ProgIni);
				x2 = PrfX(prog + L - ProgIni);

				cadView.addLine(x1, q, x1, q + h);
				cadView.addLine(x2, q, x2, q + h);

				// For other Tipo values, or a null tipologia, bufFormat keeps the previous
				// element's text, which starts empty.
				if (tip != null && (toView.Equals("Tubi") || toView.Equals("Sezioni")))
					bufFormat = tip.Descrizione;

				// Fit test: text length times 0.8 character height against 120% of the span width.
				// With AltezzaCar 2, a 10-character label needs 16, so a span 15 wide (18) gets
				// full-height text and one 10 wide (12) drops to the smaller branch. No label is
				// drawn while IsSmallDist(eCrt.Prog, prog, tol) is true.
				if (!IsSmallDist(eCrt.Prog, prog, tol) && bufFormat.Length * a2 <= (x2 - x1) * 1.2)
				{
					cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
					cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, bufFormat, a);
					cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					eCrt.Prog = prog;
				}
				else if (!IsSmallDist(eCrt.Prog, prog, tol))
				{
					// Odd i2 raises the 0.75-height text by one character height, so neighbouring
					// narrow labels don't share a line.
					double o2 = (i2 % 2) * a;
					cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
					cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2 + o2, bufFormat, a * 0.75);
					cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					eCrt.Prog = prog;
				}
				i2++;
			}
		}
		/// <summary>
		/// Merges consecutive Elementi with the same tipologia Descrizione into trattoCrt spans in
		/// drawing X. It expects datiPicchetti to be non-empty and every non-null entry to be a
		/// csiEMTrasporto.
		/// </summary>
		public trattoCrt[] getTrattiForTubi()
		{
			string actualBufformat = "";
			ProgIni = datiPicchetti[0].Progressiva;
			List<trattoCrt> out_list = new List<trattoCrt>();
			foreach (csiObjectInSelection o in Elementi)
			{
				csiEMTrasporto elem = (csiEMTrasporto)o.getCsiObject(component);
				if (elem == null) continue;

				double prog = getProgElem(elem)[1];
				double L = elem.getLunghezza(false);
				X = PrfX(prog - ProgIni);
				X2 = PrfX(prog + L - ProgIni);
				csiTipologia tip = elem.getTipologia();
				if (tip != null)
				{
					// On a new description, the previous span's X2 moves to the current element's
					// end before a new span starts. With A at 0–10 and B at 10–20 sharing one
					// description and C at 20–30 with another, the spans come out as 0–30 and
					// 20–30.
					if (tip.Descrizione != actualBufformat)
					{
						if (out_list.Count > 0) out_list[out_list.Count - 1].X2 = X2;
						trattoCrt c = new trattoCrt();
						c.X = X;
						c.X2 = X2;
						c.bufferFormat = tip.Descrizione;
						out_list.Add(c);
						actualBufformat = tip.Descrizione;
					}
				}
				// Elements with the same description, or with no tipologia, stretch the last span
				// to their end; before the first span exists they add nothing.
				if (out_list.Count > 0) out_list[out_list.Count-1].X2 = X2;
			}
			return out_list.ToArray();
		}
		/// <summary>
		/// Draws the levels row. Sagoma_Deposito elements are split by their linked ET_Alt
		/// elements. Other elements are split into runs of vertices with matching slope, each
		/// labelled with getLivInfo. Tratto_Libero and Disposizione objects are skipped without
		/// advancing i2.
		/// </summary>
		public void drawLivCartiglio(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double q)
		{
			double x1 = 0;
			double x2;
			string[] bufFormat = null;

			if (Elementi == null) return;

			IEdsCADView cadView = mode.cadView();

			if (eCrt == null || eCrt.Disabilitato) return;

			double a = eCrt.AltezzaCar;
			double a2 = eCrt.AltezzaCar * 0.8;
			double h = eCrt.AltezzaRiga;
			double tol = eCrt.Tolleranza;
			int dec = eCrt.Decimali;
			string toView = eCrt.Tipo;

			cadView.setTextHeight(a);

			if (datiPicchetti == null || datiPicchetti.Count == 0) return;
			ProgIni = datiPicchetti[0].Progressiva;
			int i2 = 0;
			foreach (csiObjectInSelection o in Elementi)
			{
				csiObject obj = o.getCsiObject(component);
				if (obj == null)
				{
					i2++;
					continue;
				}
				if (!getElemTypes().Contains(obj.csiType()))
				{
					i2++;
					continue;
				}
				if (obj.csiType() == (int)csiEntity.Tratto_Libero||obj.csiType()==(int)csiEntity.Disposizione)
					continue;
				csiEMTrasporto cur_elem = (csiEMTrasporto)obj;
				if (cur_elem.csiType() == (int)csiEntity.Sagoma_Deposito)
				{
					// When no linked altimetric elements are found (null), the element falls
					// through to the slope-run path below.
					csiObject[] obj_list = component.getObjects((int)csiEntity.ET_Alt, "Elemento", cur_elem.getLinkName());
					if (obj_list != null)
					{
						for (int i = 1; i <= obj_list.Length; i++)
						{
							csiElementoTracciatoAltimetrico elem = obj_list[i - 1] as csiElementoTracciatoAltimetrico;
							x1 = PrfX(elem.ProgIni);
							x2 = PrfX(elem.ProgIni + elem.Lunghezza);
							cadView.addLine(x1, q, x1, q + h);
							// Adjacent spans share a boundary, so each draws only its x1, plus x2
							// for the last one.
							if (i==obj_list.Length) cadView.addLine(x2, q, x2, q + h);
							bufFormat = new string[] { elem.getInfo(1) };
							if (bufFormat.Length * a2 <= (x2 - x1) * 1.2)
							{
								cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
								cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, bufFormat[0], a);
								cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
							}
							else
							{
								// When the getInfo(1) text doesn't fit, getInfo(-1) is drawn
								// vertically at half height. Rotation is then restored to 0 so
								// later text stays horizontal.
								bufFormat = new string[] { elem.getInfo(-1) };
								cadView.setRotation(90);
								cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
								cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, bufFormat[0], a * 0.5);
								cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
								cadView.setRotation(0);
							}
						}
						continue;
					}
				}
				csiTipologia tip = cur_elem.getTipologia();
				double dia = tip.Forma2D.getDiametro(uSdM_L.m);
				point3D[] coords = cur_elem.loadCoords(mode.drawmode);
				if (coords == null || coords.Length == 0)
				{
					continue;
				}
				double prog = getProgElem(cur_elem)[1];
				coords = cur_elem.loadCoords(mode.drawmode);
				double L = cur_elem.getLunghezza(false);
				double curProg = 0;
				double curX = 0;

				double q1 = 0;
				// id and id2 are 1-based vertex indices. A run starts at id and grows id2 while
				// the slope from id to the next vertex stays within 0.01 of q1. With
				// getPend(1,2)=0.50, getPend(1,3)=0.505 and getPend(1,4)=0.80, the first run is
				// 1–3 and the next starts at vertex 3.
				int id = 1;
				int id2 = 2;
				while (id2 <= cur_elem.coords.Length)
				{
					q1 = cur_elem.getPend(id, id2);
					if (id2 < cur_elem.coords.Length && Math.Abs(cur_elem.getPend(id, id2 + 1) - q1) < 0.01)
					{
						id2++;
					}
					else
					{
						// getProg gives a vertex's offset along the element, which is added to the
						// element's start Progressiva before conversion.
						curProg = csiRappresentazioneMultiLinea.getProg(cur_elem, id);
						curX = csiRappresentazioneMultiLinea.getProg(cur_elem, id2);
						x1 = PrfX(prog + curProg - ProgIni);
						x2 = PrfX(prog + curX - ProgIni);
						cadView.addLine(x1, q, x1, q + h);
						cadView.addLine(x2, q, x2, q + h);
						bufFormat = cur_elem.getLivInfo(id, id2);

						if (bufFormat != null && bufFormat.Length == 1)
						{
							if (!IsSmallDist(eCrt.Prog, prog, tol) && bufFormat.Length * a2 <= (x2 - x1) * 1.2)
							{
								cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
								cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, bufFormat[0], a);
								cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
								eCrt.Prog = prog;
							}
							else if (!IsSmallDist(eCrt.Prog, prog, tol))
							{
								double o2 = (i2 % 2) * a;
								cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
								cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2 + o2, bufFormat[0], a * 0.75);
								cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
								eCrt.Prog = prog;
							}
						}
						else if (bufFormat != null && bufFormat.Length > 1)
						{
							// Several info lines are stacked downward 1.5 character heights apart,
							// at full height and without the IsSmallDist check.
							cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
							for (int i = 1; i <= bufFormat.Length; i++)
								cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2 - (i - 1) * a * 1.5, bufFormat[i - 1], a);
							cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
							eCrt.Prog = prog;
						}
						// The next run starts at the vertex that ended this one, so the two runs
						// share a boundary.
						id = id2;
						id2++;
					}
				}
				i2++;
			}
		}
		/// <summary>
		/// Draws levels across element boundaries. cur_elem is the element where the current run
		/// started and cur_elem2 the latest one read, so a run can span several elements. Each
		/// slope change yields three lines: length, slope percent and drop. Every Elementi entry is
		/// cast to csiEMTrasporto.
		/// </summary>
		public void drawLivCartiglioFgn(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double q)
		{
			double p1 = 0;
			double p2 = 0;
			double q1 = 0;
			double L = 0;
			string[] bufFormat = null;

			IEdsCADView cadView = mode.cadView();

			if (!(Elementi != null && eCrt != null && !eCrt.Disabilitato && datiPicchetti != null) || datiPicchetti.Count == 0)
				return;


			ProgIni = datiPicchetti[0].Progressiva;

			csiEMTrasporto cur_elem = null;
			csiEMTrasporto cur_elem2 = null;
			csiEMTrasporto last_elem = null;
			int elem_in_lib = 0;
			int id1 = 0, id2 = 0;
			for (int i = 1; i <= Elementi.Length; i++)
			{
				last_elem = (csiEMTrasporto)Elementi[i - 1].getCsiObject(component);
				if (i == 1) cur_elem = last_elem; else cur_elem2 = last_elem;
				point3D[] coords = last_elem.loadCoords(mode.drawmode);
				if (coords == null || coords.Length == 0)
					continue;
				coords = last_elem.loadCoords(mode.drawmode);
				L += last_elem.getLunghezza(false);
				id1 = 1;
				id2 = 2;
				while (id2 <= last_elem.coords.Length)
				{
					q1 = last_elem.getPend(id1, id2);
					// Reaching the last vertex ends this element, and the next element is scanned
					// from its first vertex.
					if (id2 == last_elem.coords.Length)
					{
						break;
					}
					if (Math.Abs(cur_elem.getPend(id1, id2 + 1) - q1) < 0.01)
					{
						id2++;
					}
					else
					{
						p1 = getProgElem(cur_elem)[1] + csiRappresentazioneMultiLinea.getProg(cur_elem, id1);
						p2 = getProgElem(cur_elem2)[1] + csiRappresentazioneMultiLinea.getProg(cur_elem2, id2);
						// p1 100, p2 150 and pendenza 2 give L=50, I=2% and DY=1.
						string str1 = "L=" + ExtConvert.ToString(p2 - p1);
						string str2 = "I=" + ExtConvert.ToString(cur_elem.pendenza) + "%";
						string str3 = "DY=" + ExtConvert.ToString((p2 - p1) * cur_elem.pendenza / 100);
						bufFormat = new string[] { str1, str2, str3 };

						// X and X2 are fields read by drawLivFgn, so they must be set before the
						// call.
						X = PrfX(p1 - ProgIni);
						X2 = PrfX(p2 - ProgIni);
						drawLivFgn(mode, options, eCrt, q, p1, p2, bufFormat);

						id1 = id2;
						id2++;
						// After a drawn run, the latest element becomes the start element, and
						// elem_in_lib counts the drawn runs.
						cur_elem = cur_elem2;
						L = 0;
						elem_in_lib++;
					}
				}
			}
			// With no slope change found, one span is drawn from vertex id1 of cur_elem to vertex
			// id2 of cur_elem2, using the indices the loop left.
			if (elem_in_lib == 0)
			{
				p1 = getProgElem(cur_elem)[1] + csiRappresentazioneMultiLinea.getProg(cur_elem, id1);
				p2 = getProgElem(cur_elem2)[1] + csiRappresentazioneMultiLinea.getProg(cur_elem2, id2);

				string str1 = "L=" + ExtConvert.ToString(p2 - p1);
				string str2 = "I=" + ExtConvert.ToString(cur_elem.pendenza) + "%";
				string str3 = "DY=" + ExtConvert.ToString((p2 - p1) * cur_elem.pendenza / 100);

				bufFormat = new string[] { str1, str2, str3 };

				X = PrfX(p1 - ProgIni);
				X2 = PrfX(p2 - ProgIni);
				drawLivFgn(mode, options, eCrt, q, p1, p2, bufFormat);

			}
		}
		/// <summary>
		/// Draws one span between the X and X2 fields; prog1 serves only the eCrt.Prog spacing
		/// check. Output goes to the cadView member rather than to mode's view. Single-line text
		/// uses the same fit test as the other rows, and multi-line text is stacked 1.5 character
		/// heights apart.
		/// </summary>
		public void drawLivFgn(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double q, double prog1, double prog2, string[] bufFormat)
		{
			double a = eCrt.AltezzaCar;
			double a2 = eCrt.AltezzaCar * 0.8;
			double h = eCrt.AltezzaRiga;
			double tol = eCrt.Tolleranza;
			int dec = eCrt.Decimali;
			string toView = eCrt.Tipo;

			cadView.setTextHeight(a);

			cadView.addLine(X, q, X, q + h);
			cadView.addLine(X2, q, X2, q + h);

			if (bufFormat != null && bufFormat.Length == 1)
			{
				if (!IsSmallDist(eCrt.Prog, prog1, tol) && bufFormat.Length * a2 <= (X2 - X) * 1.2)
				{
					cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
					cadView.addText((X + X2) / 2, q + (h / 2) + a2 / 2, bufFormat[0], a);
					cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					eCrt.Prog = prog1;
				}
				else if (!IsSmallDist(eCrt.Prog, prog1, tol))
				{
					double o = (c % 2) * a;
					cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
					cadView.addText((X + X2) / 2, q + (h / 2) + a2 / 2 + o, bufFormat[0], a * 0.75);
					cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					eCrt.Prog = prog1;
				}
			}
			else if (bufFormat != null && bufFormat.Length > 1)
			{
				cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
				for (int i = 1; i <= bufFormat.Length; i++)
					cadView.addText((X + X2) / 2, q + (h / 2) + a2 / 2 - (i - 1) * a * 1.5, bufFormat[i - 1], a);
				cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
				eCrt.Prog = prog1;
			}
		}
		/// <summary>
		/// Draws the planimetric row from each element's linked ET_Pian elements, with lines at
		/// each one's start and end Progressiva. ProgIni is not set here, so it keeps the value
		/// left by an earlier call.
		/// </summary>
		public void drawTracciatoPlanimetricoCartiglio(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double q)
		{
			if (eCrt == null || eCrt.Disabilitato) return;

			IEdsCADView cadView = mode.cadView();

			double a = eCrt.AltezzaCar;
			double a2 = eCrt.AltezzaCar * 0.8;
			double h = eCrt.AltezzaRiga;
			int dec = eCrt.Decimali;
			string toView = eCrt.Tipo;

			cadView.setTextHeight(a);

			foreach (csiObjectInSelection o in Elementi)
			{
				csiObject obj = o.getCsiObject(component);
				if (obj == null)
					continue;
				if (!getElemTypes().Contains(obj.csiType()))
					continue;
				csiEMTrasporto cur_elem = (csiEMTrasporto)obj;
				csiObject[] elems = component.getObjects((int)csiEntity.ET_Pian, "Elemento", cur_elem.getLinkName());
				if (elems == null)
					continue;

				foreach (csiObject obj2 in elems)
				{
					csiElementoTracciato elem = obj2 as csiElementoTracciato;
					double p1 = elem.ProgIni;
					double p2 = elem.ProgIni + elem.Lunghezza;
					double x1 = PrfX(p1 - ProgIni);
					double x2 = PrfX(p2 - ProgIni);
					cadView.addLine(x1, q, x1, q + h);
					cadView.addLine(x2, q, x2, q + h);

					string format = elem.getInfo(1);

					// Short info is used if it fits; otherwise getInfo(-1) is drawn rotated 90
					// degrees at half height, and the rotation is reset afterward.
					if (format.Length * a2 <= (x2 - x1) * 1.2)
					{
						cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
						cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, format, a);
						cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					}
					else
					{
						format = elem.getInfo(-1);
						cadView.setRotation(90);
						cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
						cadView.addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, format, a * 0.5);
						cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
						cadView.setRotation(0);
					}
				}

			}
		}

		/// <summary>
		/// Same pattern for linked ET_Alt elements, with ProgEnd as the right boundary. Text that
		/// doesn't fit is drawn at 0.75 height, raised by one character height rather than rotated.
		/// </summary>
		public void drawTracciatoAltimetricoCartiglio(csiDrawMode mode, ViewOption options, csiElementoCartiglio eCrt, double q)
		{
			if (object.Equals(eCrt, null) || eCrt.Disabilitato) return;

			IEdsCADView cadView = mode.cadView();

			double a = eCrt.AltezzaCar;
			double a2 = eCrt.AltezzaCar * 0.8;
			double h = eCrt.AltezzaRiga;
			int dec = eCrt.Decimali;
			string toView = eCrt.Tipo;

			mode.cadView().setTextHeight(a);

			foreach (csiObjectInSelection o in Elementi)
			{
				csiObject obj = o.getCsiObject(component);
				if (object.Equals(obj, null))
					continue;
				if (!getElemTypes().Contains(obj.csiType()))
					continue;
				csiEMTrasporto cur_elem = (csiEMTrasporto)obj;
				csiObject[] elems = component.getObjects((int)csiEntity.ET_Alt, "Elemento", cur_elem.getLinkName());
				if (elems == null)
					continue;


				foreach (csiObject obj2 in elems)
				{
					csiElementoTracciatoAltimetrico elem = obj2 as csiElementoTracciatoAltimetrico;
					double p1 = elem.ProgIni;
					double p2 = elem.ProgEnd;
					double x1 = PrfX(p1 - ProgIni);
					double x2 = PrfX(p2 - ProgIni);
					mode.cadView().addLine(x1, q, x1, q + h);
					mode.cadView().addLine(x2, q, x2, q + h);

					string format = elem.getInfo(1);

					double increment = 0;

					if (format.Length * a2 <= (x2 - x1) * 1.2)
					{
						mode.cadView().setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
						mode.cadView().addText((x1 + x2) / 2, q + (h / 2) + a2 / 2, format, a);
						mode.cadView().setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					}
					else
					{
						increment = a;
						mode.cadView().setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.top);
						mode.cadView().addText((x1 + x2) / 2, q + (h / 2) + a2 / 2 + increment, format, a * 0.75);
						mode.cadView().setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
					}
				}

			}
		}
		#region Funzioni e proprietà semi-interne
		/// <summary>
		/// Clears this profile's ET_Pend, ET_Liv and ET_LiC data keyed by Nome, ignoring errors. It
		/// then deletes the two dwg files named from the active file name plus
		/// ".Profilo.&lt;Nome&gt;.dwg" and ".Tracciato.&lt;Nome&gt;.dwg". File.Delete doesn't throw
		/// for a missing file, so one existing file is enough for both deletes to run. Always
		/// returns 0.
		/// </summary>
		public override int onRemoving()
		{
			try
			{
				component.clearData((int)csiEntity.ET_Pend, "Profilo", Nome);
				component.clearData((int)csiEntity.ET_Liv, "Profilo", Nome);
				component.clearData((int)csiEntity.ET_LiC, "Profilo", Nome);
			}
			catch { }

			string prefix = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Profilo." + Nome + ".dwg";
			string prefix2 = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Tracciato." + Nome + ".dwg";


			if (System.IO.File.Exists(prefix) || System.IO.File.Exists(prefix2))
			{
				try
				{
					System.IO.File.Delete(prefix);
					System.IO.File.Delete(prefix2);

				}
				catch { }
			}

			return 0;
		}


		/// <summary>
		/// Returns the base height of row n, which is 1-based and must lie within Cartiglio. Lower
		/// rows stack downward from the top: with enabled lower rows 10, 8 and 6, n=2 gives
		/// 24-18=6. Upper rows start at getHCrt()+FHPrf+FHGap+CrtSup and add the enabled upper rows
		/// before n. Returns 0 when Cartiglio is null or empty.
		/// </summary>
		public double getQuotaCartiglio(int n)
		{
			double q = 0;
			if (object.Equals(Cartiglio, null) || Cartiglio.Length == 0) return q;
			csiDataRow e2 = Cartiglio[n - 1];

			if (!e2.getB("Superiore"))
			{
				for (int i = 1; i <= Cartiglio.Length; i++)
				{
					csiDataRow e = Cartiglio[i - 1];
					if (!e.getB("Superiore") && (i) <= n && !e.getB("Disabilitato")) q += e.getD("AltezzaRiga");
				}
				// getHCrt reloads Cartiglio and sums every enabled row, upper ones included.
				q = getHCrt() - q;
			}
			else
			{
				q = getHCrt() + FHPrf + FHGap + CrtSup;
				for (int i = 1; i <= Cartiglio.Length; i++)
				{
					csiDataRow e = Cartiglio[i - 1];
					if (e.getB("Superiore") && (i) < n && !e.getB("Disabilitato")) q += e.getD("AltezzaRiga");
				}
			}
			return q;
		}
		public csiElementoCartiglio getElemCartiglio(string nome)
		{
			csiElementoCartiglio e = (csiElementoCartiglio)component.getObject((int)csiEntity.Elemento_Cartiglio, "Tipo", nome);

			return e;
		}
		/// <summary>
		/// True only when an element of that Tipo exists and is not disabled.
		/// </summary>
		public bool checkElemCartiglio(string nome)
		{
			csiElementoCartiglio e = (csiElementoCartiglio)component.getObject((int)csiEntity.Elemento_Cartiglio, "Tipo", nome);

			if (e == null) return false;
			if (e.Disabilitato) return false;
			return true;
		}
		/// <summary>
		/// Scales the highest Qt above Fondamentale like PrfY, without the row offset: Qmax 120,
		/// Fondamentale 100 and ScalaQuote 200 give 10. Qmax starts at 0, so all-negative Qt values
		/// count as 0.
		/// </summary>
		public double GetHCm()
		{
			double p;
			double Qmax = 0;
			for (int i = 1; i <= datiPicchetti.Count; i++)
			{
				dataPic pic = datiPicchetti[i - 1];
				if (Qmax < pic.Qt)
				{
					Qmax = pic.Qt;
					int index2 = i;
				}
			}

			double hc = 0;

			p = ((Qmax - (Fondamentale + hc)) / ScalaQuote) * 100;
			return p;
		}
		/// <summary>
		/// Reloads Cartiglio ordered by Pos and sums AltezzaRiga over enabled rows; a null result
		/// gives 0. PrfY and invPrfY repeat this reload on every call.
		/// </summary>
		public double getHCrt()
		{
			double h = 0;

			Cartiglio = component.getCsiDataRowsFS((int)csiEntity.Elemento_Cartiglio, "", "Pos");
			if (object.Equals(Cartiglio, null)) return h;

			for (int i = 1; i <= Cartiglio.Length; i++)
			{
				csiDataRow e = Cartiglio[i - 1];
				if (!e.getB("Disabilitato")) h += e.getD("AltezzaRiga");
			}
			return h;
		}
		/// <summary>
		/// Callers pass Progressiva minus ProgIni, so the ProgIni terms cancel and the result is
		/// Progressiva/ScalaDistanze*100 + LIni + LCrt. With ScalaDistanze 1000, Progressiva 500,
		/// ProgIni 200 and LIni+LCrt 30, the sum is 30+30+20 = 80.
		/// </summary>
		public double PrfX(double xm)
		{
			double n = (xm / ScalaDistanze) * 100;
			n += LIni + LCrt;
			n += (ProgIni / ScalaDistanze) * 100;
			return n;
		}
		/// <summary>
		/// Inverse of PrfX: with the same values, 80 returns 300.
		/// </summary>
		public double invPrfX(double xcm)
		{
			double x = xcm;
			x -= (ProgIni / ScalaDistanze) * 100;
			x -= LIni + LCrt;
			x = x * ScalaDistanze / 100;
			return x;
		}
		/// <summary>
		/// Heights above Fondamentale, scaled by ScalaQuote and placed above the full row height.
		/// </summary>
		public double PrfY(double ym)
		{
			double n = ((ym - Fondamentale) / ScalaQuote) * 100;
			n += this.getHCrt();
			return n;
		}
		public double invPrfY(double ycm)
		{
			double y = ycm;
			y -= this.getHCrt();
			y = y * ScalaQuote / 100;
			y += Fondamentale;

			return y;
		}

		/// <summary>
		/// The argument is ignored; returns null when the list is empty.
		/// </summary>
		public dataPic getFirstPic(double Progressiva)
		{
			if (datiPicchetti.Count > 0) return datiPicchetti[0];
			return null;
		}
		public dataPic getLastPic(double Progressiva)
		{
			if (datiPicchetti.Count > 0) return datiPicchetti[datiPicchetti.Count - 1];
			return null;
		}

		/// <summary>
		/// Returns the first entry with a strictly greater Progressiva, which relies on the sorted
		/// order calcDatiPicchettiBySezioni leaves; an equal value never matches.
		/// </summary>
		public dataPic getNextPic(double Progressiva)
		{
			foreach (dataPic p in datiPicchetti)
				if (p.Progressiva > Progressiva)
					return p;
			return null;
		}
		/// <summary>
		/// Scans backwards for the last entry with a strictly smaller Progressiva.
		/// </summary>
		public dataPic getPreviousPic(double Progressiva)
		{
			for (int i = datiPicchetti.Count; i >= 1; i--)
				if (datiPicchetti[i - 1].Progressiva < Progressiva)
					return datiPicchetti[i - 1];
			return null;
		}

		/// <summary>
		/// Index 0 to 6 picks Qt, Qfp, Qcp, Qap, Qfs, Qpz and Qsc in turn; any other index gives 0.
		/// </summary>
		public double getQuota(dataPic pic, int index)
		{
			double q = 0;
			switch (index)
			{
				case 0:
					q = pic.Qt;
					break;
				case 1:
					q = pic.Qfp;
					break;
				case 2:
					q = pic.Qcp;
					break;
				case 3:
					q = pic.Qap;
					break;
				case 4:
					q = pic.Qfs;
					break;
				case 5:
					q = pic.Qpz;
					break;
				case 6:
					q = pic.Qsc;
					break;
			}
			return q;
		}

		/// <summary>
		/// "QuoteFP" and "QuoteP" both read Qfp; unknown names give 0.
		/// </summary>
		public double getQuota(dataPic pic, string varname)
		{
			if (varname.Equals("QuoteT")) return pic.Qt;
			else if (varname.Equals("QuoteFP") || varname.Equals("QuoteP")) return pic.Qfp;
			else if (varname.Equals("QuoteCP")) return pic.Qcp;
			else if (varname.Equals("QuoteAP")) return pic.Qap;
			else if (varname.Equals("QuoteFS")) return pic.Qfs;
			else if (varname.Equals("h")) return pic.h;
			else if (varname.Equals("hu")) return pic.hu;
			else if (varname.Equals("hc")) return pic.hc;
			else if (varname.Equals("Ht")) return pic.Ht;
			else if (varname.Equals("QuotePZ")) return pic.Qpz;
			else if (varname.Equals("QuoteSC")) return pic.Qsc;
			else return 0;
		}
		public double getQuota2(dataPic pic, string varname)
		{
			if (varname.Equals("QuotePZ")) return pic.Qpz2;
			else return 0;
		}

		/// <summary>
		/// Records junctions with other profiles of the same type, skipping any whose Nome starts
		/// with '_'. If the last element's first vertex matches pic.ptXY within prec, an entry goes
		/// to confluenzeOut; otherwise a match on its last vertex adds one to confluenzeIn.
		/// </summary>
		public virtual void setConfluenzeProfili(dataPic pic, double prec)
		{
			csiObject[] obj_list = component.getObjects(csiType());
			if (obj_list != null)
			{
				List<csiObject> collega_con = new List<csiObject>();
				foreach (csiObject o in obj_list)
				{
					if (o.ID == this.ID) continue;
					csiProfilo p = (csiProfilo)o;
					if (p.Nome[0] == '_') continue;

					csiObjectInSelection[] elem = p.Elementi;
					if (elem == null || elem.Length == 0 || elem[elem.Length - 1] == null) continue;
					csiEMTrasporto eLast = (csiEMTrasporto)elem[elem.Length - 1].getCsiObject(component);
					if (eLast == null)
						continue;

					// Heights come from the vertex z: Qt 100, z 2.5 and Dy 0.4 give Qcp 97.5, Qfp
					// 97.1 and Qap 97.3.
					double Dy = (double)eLast.getTipologia().Forma2D.getAltezza(uSdM_L.m);

					// The loaded coordinates are stored on the element itself.
					eLast.coords = eLast.loadCoords(0);
					if (eLast.coords == null)
						continue;

					if (eLast.coords[0].Equal2D(pic.ptXY, prec))
					{
						dataPic x = new dataPic();
						x.profilo = p.Nome;
						x.tipo_profilo = p.Tipo;
						x.ptXY = pic.ptXY;
						x.Qt = pic.Qt;
						x.Qcp = x.Qt - eLast.coords[0].z;
						x.Qfp = x.Qcp - Dy;
						x.Qap = x.Qcp - Dy / 2;
						x.link = new csiObjectLink(eLast.getLink());
						pic.confluenzeOut.Add(x);
					}
					else if (eLast.coords[eLast.coords.Length - 1].Equal2D(pic.ptXY, prec))
					{
						dataPic x = new dataPic();
						x.profilo = p.Nome;
						x.tipo_profilo = p.Tipo;
						x.ptXY = pic.ptXY;
						x.Qt = pic.Qt;
						x.Qcp = x.Qt - eLast.coords[eLast.coords.Length - 1].z;
						x.Qfp = x.Qcp - Dy;
						x.Qap = x.Qcp - Dy / 2;
						x.link = new csiObjectLink(eLast.getLink());
						pic.confluenzeIn.Add(x);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Rebuilds datiPicchetti from the section objects linked to each element, then sorts it by
		/// Progressiva and sets the static csiSezioneTracciato.profilo to this. With no territorio
		/// it returns at once and the old list stays.
		/// </summary>
		public void calcDatiPicchettiBySezioni()
		{
			int i = 0;
			double prog1 = 0;

			territorio = (csiTerritorio)component.getTerritorio();
			if (territorio == null) return;

			point3D[] mp1 = null;
			double progr = StartProg;
			double progr2 = 0;

			datiPicchetti = new List<dataPic>();
			datiPicchetti.Clear();

			for (int j = 1; j <= Elementi.Length; j++)
			{
				csiObjectInSelection o = Elementi[j - 1];
				if (o == null)
					continue;
				csiProduct collega = null;
				csiTipologia tip = null;
				csiObject csiO = o.getCsiObject(component);
				ICsiPolyline p = (ICsiPolyline)csiO;
				if (p == null)
					continue;
				// IsSubclassOf excludes the type itself, so only strict subclasses of csiProduct
				// pass.
				if (!csiO.GetType().IsSubclassOf(Type.GetType("selbeZa.csiProduct"))) continue;

				collega = (csiProduct)p;
				mp1 = collega.loadCoords(0);

				csiObject[] obj_list = component.getObjects((int)csiEntity.OBJ_SEZ_TRACC, "Link", collega.getLink());
				if (obj_list != null && obj_list.Length > 0)
				{
					for (int i1 = 1; i1 <= obj_list.Length; i1++)
					{
						csiSezioneTracciato sez = (csiSezioneTracciato)obj_list[i1 - 1];

						dataPic pic = new dataPic();

						pic.Nome = sez.Nome;

						pic.profilo = Nome;
						pic.tipo_profilo = Tipo;

						pic.sez = sez;

						// The fillDataPic matching the object's type fills the entry at the
						// section's LocalProg.
						if (csiO.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
							(collega as csiEMTrasporto).fillDataPic(ref pic, sez.LocalProg);
						else if (csiO.csiType() == (int)csiEntity.OBJ_PROFILO)
							(collega as csiProfilo).fillDataPic(ref pic, sez.LocalProg);
						else if (csiO.csiType() == (int)csiEntity.SAGOMA_SCAVO)
							(collega as csiTrinceaScavo).fillDataPic(ref pic, sez.LocalProg);
						pic.Progressiva = sez.Progressiva;
						// progr starts at StartProg and grows by each added entry's Progressiva.
						pic.Parziale = pic.Progressiva - progr;
						pic.RifQuota[0] = sez.Rif1_quota;
						pic.RifQuota[1] = sez.Rif2_quota;
						pic.RifQuota[2] = sez.Rif3_quota;

						pic.nota = sez.Descrizione;

						// Entries that got no ptXY are dropped.
						if (pic.ptXY != null)
						{
							pic.link = new csiObjectLink(collega.getLink());

							addPic(pic);
							progr += pic.Progressiva;
						}
					}
				}
				progr2 += Math.Round(p.getLunghezza(false), 2);
			}

			// The list is sorted only after all elements are read, which getNextPic and
			// getPreviousPic rely on.
			datiPicchetti = new List<csiProfilo.dataPic>(datiPicchetti.OrderBy(p => p.Progressiva));

			csiSezioneTracciato.profilo = this;
		}
		/// <summary>
		/// Appends pic unless it Equals the last appended entry, so only consecutive duplicates are
		/// rejected. It also sets the static dataPic.pic_prec and reports whether pic was added.
		/// </summary>
		private bool addPic(dataPic pic)
		{
			if (datiPicchetti.Count > 0)
			{
				dataPic p = datiPicchetti[datiPicchetti.Count - 1];

				if (pic.Equal(p)) return false;
			}
			datiPicchetti.Add(pic);
			dataPic.pic_prec = pic;

			return true;
		}
	}
}
