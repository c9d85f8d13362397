/*
 * Extends the profile annotation with survey stakes (picchetti), trench segments (tratti), volume
 * totals and drawing sheets. The nested dataPic holds the computed elevations for one stake;
 * ViewOption holds what the profile view draws and how. calculate2 runs the pipeline: it creates
 * stakes unless the extension is "prf", then turns consecutive stakes into segments, then asks
 * each segment for its volumes. It updates component.executeProcess in that order (0, 10, 20, then
 * up to 100) and collects messages in component.messages. The remaining members are property
 * accessors that read and write the object's variables by name through getVar/setVar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public partial class csiProfilo : csiAnnotation, ICsiPolyline
	{
		/// <summary>
		/// Choices for the GenerazionePic property, offered through objStringConverter. Entry 0 is
		/// the default when no value is stored.
		/// </summary>
		public static string[] _ListofTipoGenerazionePicchetti = new string[] { "Vertici", "Sezioni"};

		// Confluenze
		public static bool bConfluenze = false;

		/// <summary>
		/// Computed values for one stake, with upstream and downstream confluences. Instances order
		/// by Progressiva through CompareTo, so a List&lt;dataPic&gt; can be sorted along the
		/// profile.
		/// </summary>
		public class dataPic : IComparable
		{
			/// <summary>
			/// Static, so every dataPic instance shares this one reference.
			/// </summary>
			public static dataPic pic_prec = null;
			/// <summary>
			/// Static map from a link key to a list of progressives. removeInts trims it, and it is
			/// skipped while it is null.
			/// </summary>
			public static Dictionary<string, double[]> ints;

			public string Nome;
			public string Codice;
			public double Progressiva;
			public double SvProgressiva;
			public double Parziale;
			public double SvParziale;
			public double Qt;
			public double Qfs;
			public double Qfp;
			public double Qap;
			public double Qcp;
			public double Qpz;
			public double Qpz2;
			public double Qsc;

			public double h;
			public double hu;
			public double hc;
			public double Ht;

			public double[] RifQuota;
			public string Pozzetto = "";
			public string nota = "";

			/// <summary>
			/// Stakes of other profiles that join this one at this stake. getTooltip lists them,
			/// with each one's Qfp and the name of the object its link points to.
			/// </summary>
			public List<dataPic> confluenzeIn;
			public List<dataPic> confluenzeOut;

			public point3D ptXY;
			public int tipo_profilo;
			public string profilo = "";

			public csiObjectLink link;
			public Dictionary<string, double> qints;
			public csiSezioneTracciato sez;

			public csiStile simbolo1;
			public csiStile simbolo2;
			public csiStile simbolo3;

			public double[] Ql;
			public double[] Descrizioni;


			/// <summary>
			/// Allocates the lists and three reference elevations so callers can add and index
			/// without null checks. calculateStat reads RifQuota[0].
			/// </summary>
			public dataPic()
			{
				confluenzeIn = new List<dataPic>();
				confluenzeOut = new List<dataPic>();
				RifQuota = new double[3];
			}

			/// <summary>
			/// Builds a multi-line tooltip, with lines separated by CRLF. Types above zero other
			/// than 4 show crown and invert elevations, cover depth (Qt - Qcp) and trench depth (Qt
			/// - Qfs). Type 4 shows only the design elevation and whether the stake is in fill or
			/// cut. Example: Qt=100, Qcp=98.5 and Qfs=97 give Hric=1.5 and Hscavo=3.
			/// </summary>
			public string getTooltip(csiComponent component)
			{
				string m = "";

				double h = Qt - Qcp;
				double dscavo = Qt - Qfs;

				m += "Pic " + Nome + " (v" + Codice + ")";
				if (!nota.Equals("")) m+= "\r\n" + nota;
				m+= "\r\nProg=" + Progressiva.ToString("0.##") + " Qt=" + Qt.ToString("0.##");

				// Each confluence's link must resolve through the component, because getVarS is
				// called on the result.
				if ((tipo_profilo > 0) && (tipo_profilo != 4))
				{
					m += "\r\nQcielo=" + Qcp.ToString("0.##");
					m += " Qfondo=" + Qfp.ToString("0.##");
					m += "\r\nHric=" + h.ToString("0.##");
					m += " Hscavo=" + dscavo.ToString("0.##");

					// Confluenze
					if (confluenzeIn.Count > 0)
					{
						foreach (dataPic cg in confluenzeIn)
						{
							csiObject o = cg.link.getCsiObject(component);
							m += "\r\n immissione del profilo " + cg.profilo + " (" + o.getVarS("Nome") + ") Qp=" + cg.Qfp.ToString("0.##");
						}
					}

					if (confluenzeOut.Count > 0)
					{
						foreach (dataPic cg in confluenzeOut)
						{
							csiObject o = cg.link.getCsiObject(component);
							m += "\r\n scarichi del profilo " + cg.profilo + " (" + o.getVarS("Nome") + ") Qp=" + cg.Qfp.ToString("0.##");
						}
					}

				}

				if (tipo_profilo == 4)
				{
					m += "\r\nQprogetto=" + Qfp.ToString("0.##");

					// Equal values count as fill: Qfp=Qt prints "Sezione in rilevato".
					if (Qfp >= Qt) m += "\r\nSezione in rilevato";
					else m += "\r\nSezione in scavo";
				}

				return m;
			}

			/// <summary>
			/// Compares the progressive and four elevations after rounding each to 2 decimals, so
			/// 12.344 and 12.336 both become 12.34 and match. Other fields, such as Qt and the
			/// names, are ignored.
			/// </summary>
			public bool Equal(dataPic pic)
			{
				if (Math.Round(Progressiva, 2) != Math.Round(pic.Progressiva, 2)) return false;
				if (Math.Round(Qcp, 2) != Math.Round(pic.Qcp, 2)) return false;
				if (Math.Round(Qap, 2) != Math.Round(pic.Qap, 2)) return false;
				if (Math.Round(Qfp, 2) != Math.Round(pic.Qfp, 2)) return false;
				if (Math.Round(Qfs, 2) != Math.Round(pic.Qfs, 2)) return false;
				return true;
			}

			/// <summary>
			/// Same rounding as Equal, but only the progressive is compared.
			/// </summary>
			public bool EqualProg(dataPic pic)
			{
				return (Math.Round(Progressiva, 2) == Math.Round(pic.Progressiva, 2));
			}

			/// <summary>
			/// Keeps only the values strictly greater than prog for the given key. Example: [5, 10,
			/// 15] with prog=10 becomes [15]. Nothing happens when the map is null or the key is
			/// absent.
			/// </summary>
			public static void removeInts(string elemTLink, double prog)
			{
				if (ints != null)
				{
					double[] vsup;
					if (ints.TryGetValue(elemTLink, out vsup))
					{
						List<double> vres = new List<double>();

						foreach (double v in vsup)
						{
							if (v > prog) vres.Add(v);
						}

						ints[elemTLink] = vres.ToArray();
					}
				}
			}


			/// <summary>
			/// Orders by Progressiva alone; equal progressives compare as 0. obj is expected to be
			/// a dataPic.
			/// </summary>
			public int CompareTo(Object obj)
			{
				dataPic e = obj as dataPic;

				if (this.Progressiva > e.Progressiva) return 1;
				if (this.Progressiva < e.Progressiva) return -1;
				return 0;
			}

		}



		/// <summary>
		/// Rebuilds this profile's segments from its stored stakes. Old segments are cleared first,
		/// so repeated runs do not duplicate them. Each pair of consecutive stakes becomes one
		/// segment running from the first to the second.
		/// </summary>
		public void generaTratti()
		{
			double Ltot = 0;

			//Genero i tratti di scavo
			component.addMessage("GENERAZIONE TRATTI");
			component.clearData((int)eTypeEletti.TRATT_PROF, "Profilo", Nome);

			Picchetti = component.getCsiDataRows((int)eTypeEletti.PIC_PROF, "Profilo", Nome);
			if (Picchetti == null) return;

			// The loop runs to Length, but only i < Length does work, so n stakes give at most n-1
			// segments.
			for (int i = 1; i<=Picchetti.Length; i++)
			{
				if (i < Picchetti.Length)
				{
					csiDataRow pic1 = Picchetti[i - 1];
					csiDataRow pic2 = Picchetti[i];

					// GENERO TRATTI
					double p1 = pic1.getD("Progressiva");
					double p2 = pic2.getD("Progressiva");

					// Pairs closer than 0.01 get no segment. Example: progressives 100.000 and
					// 100.004 are skipped and add nothing to Ltot.
					if (Math.Abs(p2 - p1) >= 0.01)
					{
						csiTrattoProfilo t = new csiTrattoProfilo(component);
						t.createDataRow();
						t.setDefault();
						t.setVar("Profilo", Nome);
						t.setVar("PicIni", pic1.getS("Nome"));
						t.setVar("PicEnd", pic2.getS("Nome"));
						t.Link1 = pic1.getS("Link");
						t.Link1Pos = pic1.getS("LinkPos");
						t.Link2 = pic2.getS("Link");
						t.Link2Pos = pic2.getS("LinkPos");
						// The length is the signed progressive difference, so it follows the order
						// in which getCsiDataRows returned the stakes.
						t.Lunghezza = p2 - p1;
						Ltot = Ltot + t.Lunghezza;

						// For "prf" profiles, a grade line (livelletta) found at a stake's
						// progressive replaces that end's link to the stake. An end with no grade
						// line keeps the stake link.
						if (getExt() == "prf")
						{
							csiLivellettaProfilo liv1 = csiLivellettaProfilo.find(component, Nome, p1);
							csiLivellettaProfilo liv2 = csiLivellettaProfilo.find(component, Nome, p2);

							if (liv1 != null)
							{
								t.Link1 = liv1.getLink();
							}


							if (liv2 != null)
							{
								t.Link2 = liv2.getLink();
							}

						}

						component.addNewObject(t);
					}
				}
			}

			// Only "prf" profiles store the summed length. The read-only Lunghezza property
			// returns it.
			if (getExt() == "prf") setVar("Lunghezza", Ltot);
		}

		/// <summary>
		/// Asks each of this profile's segments to compute its own volumes, then reports totals
		/// through Vscavo and Vriporto, which aggregate over the segments. Synchronisation is
		/// switched off while the segments are computed.
		/// </summary>
		public void calcolaVolumi()
		{
			component.addMessage("CALCOLO VOLUMI");

			component.setSyncronize(false);

			csiObject[] oo = component.getObjects((int)eTypeEletti.TRATT_PROF, "Profilo", Nome);
			if (oo == null) return;

			for (int i = 1; i <= oo.Length; i++)
			{
				//Calcolo volumi
				((csiTrattoProfilo)oo[i-1]).calcolaVolumi();
				// Progress moves from 20 towards 100 in equal steps. With 4 segments, i=1..4 gives
				// 40, 60, 80 and 100.
				double cp = (80.0 / (double)oo.Length) * (double)i;
				component.executeProcess = 20 + (int)cp;
				component.executeProcessLabel = "Calcolo volumi...";
			}

			component.setSyncronize(true);

			//LEGGI VOLUMI
			component.addMessage("Volume di scavo: " + Vscavo.ToString("0.##"));
			component.addMessage("Volume di riporto: " + Vriporto.ToString("0.##"));

			//Aggiorna i valori delle aree nelle sezioni
			if (getExt().Equals("road"))
			{
				oo = component.getObjects((int)eTypeEletti.MAP_SEZT);
				if (oo != null)
				{
					foreach (csiObject o in oo)
					{
						csiSezioneTracciato ss = o as csiSezioneTracciato;
						ss.setVar("AreaScavo", 0);
						ss.setVar("AreaRiporto", 0);

						csiTrattoProfilo tt = (csiTrattoProfilo)component.getObject((int)eTypeEletti.TRATT_PROF, "PicIni", ss.Nome);
						if (tt != null)
						{
							// Positive areas are excavation. Negative areas are fill, stored
							// negated: AreaIni=-3.2 sets AreaRiporto=3.2 and leaves AreaScavo at
							// 0.
							if (tt.AreaIni > 0) ss.setVar("AreaScavo", tt.AreaIni);
							else ss.setVar("AreaRiporto", -tt.AreaIni);
						}
						else
						{
							tt = (csiTrattoProfilo)component.getObject((int)eTypeEletti.TRATT_PROF, "PicEnd", ss.Nome);
							if (tt != null)
							{
								if (tt.AreaEnd > 0) ss.setVar("AreaScavo", tt.AreaEnd);
								else ss.setVar("AreaRiporto", -tt.AreaEnd);
							}
						}
					}

					component.addMessage("Aggiornate aree nelle sezioni");
				}
			}
		}

		/// <summary>
		/// Runs the steps in a fixed order: stakes, then segments, then volumes. If a step throws,
		/// its message is logged and the messages collected so far are returned at once, so later
		/// steps do not run. mode is not read here.
		/// </summary>
		public List<csiObjectMsgLink> calculate2(int mode)
		{
			// Legge dati dal territorio
			territorio = (csiTerritorio)component.getTerritorio();

			component.clearMessages();
			component.executeProcess = 0;
			component.executeProcessLabel = "Generazione picchetti...";

			// Reset before the stake step. The "prf" branch sets it directly. When it is still
			// false afterwards, the segment and volume steps are skipped.
			bSezioniScavo = false;

			try
			{
				if (getExt() != "prf")
				{
					generaPicchetti();
				}
				else
				{
					bSezioniScavo = true;
				}
			}
			catch (Exception e)
			{
				component.addMessage("ERRORE NELLA GENERAZIONE DEI PICCHETTI: " + e.Message);
				return component.messages;
			}

			if (bSezioniScavo)
			{
				component.executeProcess = 10;
				component.executeProcessLabel = "Generazione tratti...";

				try
				{
					generaTratti();
				}
				catch (Exception e)
				{
					component.addMessage("ERRORE NELLA GENERAZIONE DEI TRATTI: " + e.Message);
					return component.messages;
				}

				component.executeProcess = 20;
				component.executeProcessLabel = "Calcolo volumi...";

				try
				{
					calcolaVolumi();
				}
				catch (Exception e)
				{
					component.addMessage("ERRORE NELLA GENERAZIONE DEI VOLUMI: " + e.Message);
					return component.messages;
				}
			}
			else
			{
				// Without segments, stale segments are cleared and a message is posted, except for
				// Tipo 3 (PERCORSO_SINGLE), whose segments are left as they are.
				if (Tipo != 3)
				{
					component.clearData((int)eTypeEletti.TRATT_PROF, "Profilo", Nome);
					component.addMessage("IMPOSSIBILE GENERARE I TRATTI E CALCOLARE I VOLUMI");
				}
			}

			component.executeProcess = 100;
			component.executeProcessLabel = "";
			
			return component.messages;
		}

		/// <summary>
		/// Refreshes stake data from the sections, then reports the minimum and maximum cover, both
		/// against ground and against reference 1, with the stake where each occurs. datiPicchetti
		/// must hold at least one entry, because entry 0 seeds the extremes. Indices are kept
		/// 1-based and converted back with -1 when the names are printed.
		/// </summary>
		public List<csiObjectMsgLink> calculateStat(int mode)
		{
			calcDatiPicchettiBySezioni();

			// Legge dati dal territorio
			territorio = (csiTerritorio)component.getTerritorio();

			component.clearMessages();
			component.executeProcess = 0;
			component.executeProcessLabel = "Calcola statistiche...";


			//Calcolare Min ricoprimento max ricoprimento
			double[] minHs = new double[4];
			double[] maxHs = new double[4];
			int[] indMins = new int[4];
			int[] indMaxs = new int[4];


			minHs[0] = maxHs[0] = (datiPicchetti[0].Qt - datiPicchetti[0].Qcp);
			minHs[1] = maxHs[1] = (datiPicchetti[0].Qt - datiPicchetti[0].RifQuota[0]);

			// All four records start at stake 1, the seed. Only slots 0 and 1 of the four-element
			// arrays are used.
			indMins[0] = indMins[1] = indMaxs[0] = indMaxs[1] = 1;

			// A strict < or > keeps the first stake that reaches an extreme. A later tie does not
			// move the index.
			for (int i = 2; i <= datiPicchetti.Count; i++)
			{
				double Qt = datiPicchetti[i - 1].Qt;
				double Ric0 = datiPicchetti[i - 1].Qcp;
				double Ric1 = datiPicchetti[i - 1].RifQuota[0];

				if ((Qt - Ric0) < minHs[0])
				{
					minHs[0] = (Qt - Ric0);
					indMins[0] = i;
				}

				if ((Qt - Ric0) > maxHs[0])
				{
					maxHs[0] = (Qt - Ric0);
					indMaxs[0] = i;
				}

				if ((Ric1 - Ric0) < minHs[1])
				{
					minHs[1] = (Ric1 - Ric0);
					indMins[1] = i;
				}

				if ((Ric1 - Ric0) > maxHs[1])
				{
					maxHs[1] = (Ric1 - Ric0);
					indMaxs[1] = i;
				}
			}

			component.addMessage("Minimo ricoprimento sul terreno "+Math.Round(minHs[0],2).ToString()+ " m nel picchetto: " + datiPicchetti[indMins[0] - 1].Nome);
			component.addMessage("Massimo ricoprimento sul terreno "+ Math.Round(maxHs[0],2).ToString() + " m nel picchetto: " + datiPicchetti[indMaxs[0] - 1].Nome);
			component.addMessage("Minimo ricoprimento sul riferimento1 "+ Math.Round(minHs[1],2).ToString() + " m nel picchetto: " + datiPicchetti[indMins[1] - 1].Nome);
			component.addMessage("Massimo ricoprimento sul riferimento1 "+ Math.Round(maxHs[1],2).ToString() + " m nel picchetto: " + datiPicchetti[indMaxs[1] - 1].Nome);



			component.executeProcess = 100;
			component.executeProcessLabel = "";

			return component.messages;
		}

		/// <summary>
		/// Creates a sheet and places the chosen views on it, then opens it in CAD. The plan view
		/// goes at the origin at scale 0.01 and the profile 50 units lower at scale 1. Sections go
		/// a further 100 units lower: at y=-150 with a profile, or y=-100 without one.
		/// </summary>
		public void makeTavola(bool bPlanimetria, bool bProfilo, bool bSezioni)
		{
			csiTavola t = csiTavola.add(component, "", "");
			if (t != null)
			{
				double sx = 0;
				double sy = 0;
				double dy = 25;
				double dx = 0;

				if (bPlanimetria)
				{
					csiVista.add(component, t.getLink(), objectName(), ID, getName(), "0", "", sx, sy, 0.01, 0.01, 0);
				}

				if (bProfilo)
				{
					sy = sy - 50;
					csiVista.add(component, t.getLink(), objectName(), ID, getName(), "2", "", sx, sy, 1.0, 1.0, 0);
				}

				if (bSezioni)
				{
					sy = sy - 100;

					csiObject[] oo = null;

					// Type 4 takes its sections from the first entry of Elementi. Other types take
					// the sections linked to this profile. Both ask for "Progressiva" alongside
					// the filter.
					if (Tipo == 4)
					{
						if ((Elementi != null) && (Elementi.Length > 0))
						{
							// Profilo generico con ELEMENTI

							csiObjectInSelection el = Elementi[0];

							oo = component.getObjectsFS((int)eTypeEletti.MAP_SEZT, "LinkET='" + el.getLink() + "'", "Progressiva");
						}
					}
					else
					{
						// Profilo normale
						oo = component.getObjectsFS((int)eTypeEletti.MAP_SEZT, "LinkProfilo='" + getLink() + "'", "Progressiva");
					}

					if (oo != null)
					{
						foreach (csiObject o in oo)
						{
							csiVista.add(component, t.getLink(), o.objectName(), o.ID, o.getName(), "3", "", sx, sy, 1.0, 1.0, 0);

							// Each section view moves 25 units to the right of the previous one on
							// the same row, since dx is 0.
							sx = sx + dy;
							sy = sy + dx;
						}
					}
				}

				csiActionCommand.ShowCAD(component, this, t.csiType(), t.ID, 0);
			}
		}

		#region Propietà

		/// <summary>
		/// Stored as ';'-separated "type.id" links, with "0" marking an empty slot. For example,
		/// "7.15;0;7.20" decodes to three entries, the middle one null.
		/// </summary>
		[CategoryAttribute("A) Generale"), DescriptionAttribute("Elementi del gruppo"),
		Position(0, -1, 0), Browsable(false)]
		public csiObjectInSelection[] Elementi
		{
			get
			{
				string l = getVarS("Elementi");
				// An empty string or a lone "0" gives null rather than an empty array.
				if (l.Equals("") || l.Equals("0")) return null;

				string[] ll = l.Split(new char[] { ';' });
				if (ll.Length == 0) return null;

				csiObjectInSelection[] r = new csiObjectInSelection[ll.Length];

				for (int i = 1; i <= ll.Length; i++)
				{
					if (ll[i - 1].Equals("0"))
					{
						r[i - 1] = null;
					}
					else
					{
						string[] l2 = ll[i - 1].Split(new char[] { '.' });
						// Entries that do not split into exactly two parts stay null. Entries
						// whose object is not found also stay null, so the array keeps its length
						// and positions.
						if (l2.Length == 2)
						{
							int ot = Convert.ToInt32(l2[0]);
							int oi = Convert.ToInt32(l2[1]);

							csiObject o = component.getObject(ot, "ID", oi.ToString());
							// Objects of type TIP_RIEMP missing from the component are also looked
							// up in the component's typology set, when that set exists.
							if (Object.Equals(o, null) && ot == ((int)eTypeEletti.TIP_RIEMP))
							{
								//Controlla nelle tipologie sempre se il tipo è una tipologia
								if (!Object.Equals(component.cmpTipologie, null))
								{
									o = component.cmpTipologie.getObject(ot, "ID", oi.ToString());
								}
							}

							if (!Object.Equals(o, null))
							{
								r[i - 1] = new csiObjectInSelection(
									o.objectName() + "." + o.getName(), ot, oi, 0);
							}
						}
					}
				}

				return r;
			}
			set
			{
				string v = "";

				// Mirrors the getter's format: a null slot is written as "0", and ';' goes between
				// entries only, with none after the last.
				for (int i = 1; i <= value.Length; i++)
				{
					if (value[i - 1] != null) v = v + value[i - 1].getLink();
					else v = v + "0";
					if (i < value.Length) v = v + ";";
				}

				setVar("Elementi", v);
			}
		}

		[CategoryAttribute("A) Generale"), DescriptionAttribute("Elementi del gruppo"),
		DisplayName("Elementi trasversali"), Browsable(false)]
		public csiObjectInSelection[] ElementiT
		{
			get
			{
				// Uses the shared encode/decode helpers rather than the inline parsing of
				// Elementi.
				return decodeElements(getVarS("ElementiT"));
			}
			set
			{
				setVar("ElementiT", encodeElements(value));
			}
		}

		// Tipo del profilo su un percorso di canali (127), letto da loadExternalData
		public const int PERCORSO_SINGLE = 3;

		/// <summary>
		/// The value 3 (PERCORSO_SINGLE) turns off crown drawing in ViewOption and keeps segments
		/// in calculate2. The value 4 switches makeTavola and the tooltip to their type-4
		/// behaviour.
		/// </summary>
		[DescriptionAttribute("Tipo"), CategoryAttribute("A) Generale"), Browsable(false)]
		public int Tipo
		{
			get
			{
				return getVarI("Tipo");
			}
			set
			{
				setVar("Tipo", value);
			}
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[DescriptionAttribute("Descrizione"), CategoryAttribute("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

		[DescriptionAttribute("Scala distanze"), DisplayName("Scala distanze"), CategoryAttribute("A) Generale")]
		public double ScalaDistanze { get { return getVarD("ScalaDistanze"); } set { setVar("ScalaDistanze", value); } }

		[DescriptionAttribute("Scala quote"), DisplayName("Scala quote"), CategoryAttribute("A) Generale")]
		public double ScalaQuote { get { return getVarD("ScalaQuote"); } set { setVar("ScalaQuote", value); } }

		/// <summary>
		/// Setting this also asks the component to regenerate the views that show this profile.
		/// </summary>
		[DescriptionAttribute("Fondamentale"), CategoryAttribute("A) Generale")]
		public double Fondamentale { get { return getVarD("Fondamentale"); } set { setVar("Fondamentale", value); component.RegenViews(this); } }

		[DescriptionAttribute("Numerazione picchetti"), DisplayName("Inizio numerazione"), CategoryAttribute("A) Generale")]
		public int StartNum { get { return getVarI("StartNum"); } set { setVar("StartNum", value); } }

		[DescriptionAttribute("Modalità di generazione dei picchetti"), DisplayName("Generazione picchetti"), CategoryAttribute("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string GenerazionePic
		{
			get
			{
				// Falls back to the first list entry when getCheckString does not return a stored
				// value.
				return getCheckString("GenerazionePic", _ListofTipoGenerazionePicchetti[0]);
			}
			set
			{
				setVar("GenerazionePic", value);
			}
		}

		[DescriptionAttribute("Eventuale progressiva iniziale diversa da zero"),
			DisplayName("Progressiva iniziale"), CategoryAttribute("A) Generale")]
		public double StartProg { get { return getVarD("StartProg"); } set { setVar("StartProg", value); } }

		/// <summary>
		/// Read-only here. generaTratti writes it for "prf" profiles.
		/// </summary>
		[DescriptionAttribute("Lungezza totale"), CategoryAttribute("R) Riepilogo"), SdMAttribute(uSdM.m, uSdM.ft),
			TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Lunghezza { get { return getVarD("Lunghezza"); } }

		[DescriptionAttribute("Fondamentale relativa alle quote piezometriche"),
			DisplayName("Fondamentale pressioni"), CategoryAttribute("A) Generale")]
		public double FondamentalePressioni { get { return getVarD("FondamentalePressioni"); } set { setVar("FondamentalePressioni", value); } }

		/// <summary>
		/// Writes through setVarRange, together with the [0;3] range attribute.
		/// </summary>
		[RangeAttribute("[0;3]"),
			DescriptionAttribute("Numero linee aggiuntive"),
			DisplayName("Numero linee aggiuntive"), CategoryAttribute("A) Generale")]
		public int NumLinee { get { return getVarI("NumLinee"); } set { setVarRange("NumLinee", value); } }


		

		[DescriptionAttribute("Visualizza il cartiglio"), DisplayName("Visualizza"), CategoryAttribute("B) Cartiglio")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool VisualizzaCartiglio { get { return getVarB("VisualizzaCartiglio"); } set { setVar("VisualizzaCartiglio", value); } }

		[DescriptionAttribute("Lunghezza del tratto iniziale del cartiglio"),
			DisplayName("Lunghezza iniziale cartiglio"), CategoryAttribute("B) Cartiglio"),
		SdMAttribute(uSdM.cm, uSdM.inch)]
		public double LIni { get { return getVarD("LIni"); } set { setVar("LIni", value); } }

		[DescriptionAttribute("Lunghezza del tratto finale del cartiglio"),
			DisplayName("Lunghezza finale cartiglio"), CategoryAttribute("B) Cartiglio"),
		SdMAttribute(uSdM.cm, uSdM.inch)]
		public double LEnd { get { return getVarD("LEnd"); } set { setVar("LEnd", value); } }

		[DescriptionAttribute("Larghezza del cartiglio"),
			DisplayName("Larghezza cartiglio"), CategoryAttribute("B) Cartiglio"),
		SdMAttribute(uSdM.cm, uSdM.inch)]
		public double LCrt { get { return getVarD("LCrt"); } set { setVar("LCrt", value); } }

		[DescriptionAttribute("Posizione del cartiglio superiore oltre il profilo"),
			DisplayName("Posizione cartiglio"), CategoryAttribute("B) Cartiglio"),
		SdMAttribute(uSdM.cm, uSdM.inch)]
		public double CrtSup { get { return getVarD("CrtSup"); } set { setVar("CrtSup", value); } }

		/// <summary>
		/// Reads element 1 of the "Vscavo" statistic over this profile's segments and rounds it to
		/// 2 decimals. It also stores that value through setVarD and returns what setVarD returns.
		/// </summary>
		[DescriptionAttribute("Volumi di scavo"), DisplayName("Volumi di scavo"), CategoryAttribute("R) Riepilogo"),
			SdMAttribute(uSdM.mc, uSdM.mc)]
		public double Vscavo
		{
			get
			{
				double v = Math.Round(component.getStatisticData2(((int)eTypeEletti.TRATT_PROF), "Vscavo", "Profilo", Nome)[1],2);
				return setVarD("Vscavo", v);
			}
		}

		/// <summary>
		/// Works the same way as Vscavo, on the "Vriporto" statistic.
		/// </summary>
		[DescriptionAttribute("Volumi di riporto"), DisplayName("Volumi di riporto"), CategoryAttribute("R) Riepilogo"),
			SdMAttribute(uSdM.mc, uSdM.mc)]
		public double Vriporto
		{
			get
			{
				double v = Math.Round(component.getStatisticData2(((int)eTypeEletti.TRATT_PROF), "Vriporto", "Profilo", Nome)[1], 2);
				return setVarD("Vriporto", v);
			}
		}

		[DescriptionAttribute("Nome del blocco dwg/dxf associato al vertice"), DisplayName("Blocco vertice"), CategoryAttribute("C) Visualizza")]
		[TypeConverter(typeof(objStringConverter))]
		public string BloccoVertice
		{
			get { return getCheckString("BloccoVertice", "(non assegnato)"); }
			set { setVar("BloccoVertice", value); }
		}

		[DescriptionAttribute("Fattore di scala del blocco"), CategoryAttribute("C) Visualizza")]
		public double Scala
		{
			get { return getVarD("Scala"); }
			set { setVar("Scala", value); }
		}

		[DescriptionAttribute("Risoluzione distanze"), DisplayName("Risoluzione distanze"), CategoryAttribute("D) Calcolo")]
		public double RisDistanze
		{
			get { return getVarD("RisDistanze"); }
			set { setVar("RisDistanze", value); }
		}

		[DescriptionAttribute("Risoluzione quote"), DisplayName("Risoluzione quote"), CategoryAttribute("D) Calcolo")]
		public double RisQuote
		{
			get { return getVarD("RisQuote"); }
			set { setVar("RisQuote", value); }
		}


		//ICSiPOLYLINE

		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Picks the list by property name: block names for BloccoVertice, generation modes for
			/// GenerazionePic. Any other property gets null.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("BloccoVertice"))
				{
					return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
				}
				else if (context.PropertyDescriptor.Name.Equals("GenerazionePic"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofTipoGenerazionePicchetti);
				}

				return null;
			}
		}

		/// <summary>
		/// Delegates to the area representation, passing this profile as the polyline.
		/// </summary>
		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}

		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			throw new NotImplementedException();
		}

		public void removeVertex(int index)
		{
			throw new NotImplementedException();
		}

		public point3D getVertex(int index)
		{
			throw new NotImplementedException();
		}

		public void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			throw new NotImplementedException();
		}

		public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			throw new NotImplementedException();
		}

		public void invertVertex()
		{
			throw new NotImplementedException();
		}

		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			throw new NotImplementedException();
		}

		public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Measures the profile through the multi-line representation. The b3D argument is not
		/// passed on.
		/// </summary>
		public double getLunghezza(bool b3D)
		{
			return csiRappresentazioneMultiLinea.getLunghezza(this);
		}

		public class trattoCrt
		{
			public double X;
			public double X2;
			public string bufferFormat;
		}

		#endregion

		#region ViewOption

		/// <summary>
		/// Drawing switches, colours and pen styles for one profile view. The constructor sets only
		/// the colours and pens for FP, AP, CP, FS and Pz. SC, hu, hc, Ht and h keep their type
		/// defaults.
		/// </summary>
		public class ViewOption
		{
			private csiComponent component;
			private csiProfilo profilo;

			public bool bAsseProgetto;
			public bool bFondoScavo;
			public bool bFondoProgetto = true;
			public bool bCieloProgetto = true;
			public bool bh;
			public bool bhu;
			public bool bhc;
			public bool bHt;
			public double FondPressioni;

			public bool bProgetto = true;
			public bool bPiezometriche = true;
			public bool bLivellette = false;

			public csiColor colFP;
			public csiColor colAP;
			public csiColor colCP;
			public csiColor colFS;
			public csiColor colSC;

			public PenStyle psFP;
			public PenStyle psAP;
			public PenStyle psCP;
			public PenStyle psFS;
			public PenStyle psSC;

			public csiColor colhu;
			public PenStyle pshu;

			public csiColor colhc;
			public PenStyle pshc;

			public csiColor colHt;
			public PenStyle psHt;

			public csiColor colh;
			public PenStyle psh;

			public csiColor colPz;
			public PenStyle psPz;

			public ViewOption(csiComponent component, csiProfilo profilo)
			{
				this.component = component;
				this.profilo = profilo;

				if (profilo != null)
				{
					// Tipo 3 (PERCORSO_SINGLE) profiles hide the design crown by default. A null
					// profile keeps it visible.
					if (profilo.Tipo == 3) bCieloProgetto = false;
				}

				colFP = csiColor.foreground;
				colAP = csiColor.foreground;
				colCP = csiColor.foreground;
				colFS = csiColor.foreground;
				colPz = csiColor.foreground;

				psFP = PenStyle.solid;
				psAP = PenStyle.solid;
				psCP = PenStyle.solid;
				psFS = PenStyle.solid;
				// Piezometric lines are dashed by default; the other lines set here are solid.
				psPz = PenStyle.dash;
			}
		}

		#endregion

	}
}
