/*
 * Models a rain station placed as a point annotation whose yearly maximum observations are the
 * type 5011 records whose Stazione equals its Nome. calcola feeds those observations into a
 * LegPio.Stazione. It writes the results back as type 5018 statistic rows and type 5034
 * probability rows. getChartData then reads those rows to draw observed and fitted curves on
 * log-log axes. Actions from getCommands reach ExecuteAction by their title, and printDocument
 * fills a Word template chosen from the daily/hourly flags. The static territorio and
 * _ListofTimeSeries are shared by all stations and set in init, which the one-argument constructor
 * skips.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Timers;
using System.Net.Http;
using System.Net.Http.Headers;

namespace selbeZa
{
	public class csiStazionePioggia : csiAnnotation
	{
		private csiObject[] osservazioni = null;
		private LegPio.Stazione s = null;
	
		public csiStazionePioggia(csiComponent component) : base(component, 0)
		{
		}

		public csiStazionePioggia(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiStazionePioggia(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if(bInit) init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Starts from the values of the object the component returns for this type, then
			// overrides the name and turns on daily maxima.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "Stazione");
			MassimiGiornalieri = true;
		}

		public override void init()
		{
			base.init();
			// territorio is static, so it is fetched only for the first station that runs init.
			if(territorio == null) territorio = (csiTerritorio)component.getTerritorio();
			// Refreshes the shared dropdown list for Eventi from the Nome values of type 266 on
			// every init.
			_ListofTimeSeries = component.fillStringList(_ListofTimeSeries, 266, "Nome", true);
		}

		public override string objectName()
		{
			return "StazionePioggia";
		}

		public override int csiType()
		{
			return 5012;
		}
	
		public override int getIcon(int mode)
		{
			return 86;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override int csiParent()
		{
			return 113;
		}

		public override string[] csiParentRelation()
		{
			return new string[] {"$ID", "1"};
		}

		public override string getTooltip(csiDrawMode mode)
		{
			// Prefixes the Tipologia name only when Tipologia is set, giving "Tipologia.Nome";
			// otherwise the tooltip is just the Nome.
			if(!Object.Equals(Tipologia, null)) return getTipologia().Nome + "." + Nome;
			else return Nome;
		}

		public override string[] getHideProperties()
		{
			List<string> a = new List<string>(base.getHideProperties());
			a.AddRange(new string[] {"Tipologia", "Z", "rotZ", "Piano", "Coordinate", "CoordinateLog", "CoordinateLatLng", "TipoElemento", "Costo", "Tags"});
			// Geographic position is hidden for "fgn" documents.
			if(getExt().Equals("fgn")) a.Add("PosizioneGeo");
			// Removing Lat and Lng from the hidden list makes them visible even if the base class
			// hides them.
			a.Remove("Lat");
			a.Remove("Lng");
			// Eventi is shown only in the simulation environment.
			if(!csiComponent.bAmbienteSimulazione) a.AddRange( new string[] { "Eventi" });
			return a.ToArray();
		}

		//! territorio di default
		public override csiRifInfo getRif()
		{
			// Relies on the static territorio set in init.
			return territorio.getChildRif();
		}

		public override csiRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}

		public static csiStazionePioggia add(csiComponent component, string Name)
		{
			csiStazionePioggia addObject = new csiStazionePioggia(component);
			// The data row must exist before setDefault, because the setters write into it.
			addObject.createDataRow();
			addObject.setDefault();
			// The requested name is used only if no station already has it; otherwise the
			// generated default name stays.
			if(Object.Equals(component.getObject(addObject.csiType(), "Nome", Name), null)) addObject.Nome = Name;
			component.addNewObject(addObject);
			return addObject;
		}

		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
		}

		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
		{
			csiProduct p = null;
			csiObject o = component.getDrawObject(mode.view);
			csiRifInfo rif = null;

			// Drawing mode 0 sets CAD coordinates, takes the plane name when the view object is of
			// type 400, and updates geographic coordinates for GIS objects.
			if(mode.drawmode == 0)
			{
				rif = getRif(o);
				this.X = X;
				this.Y = Y;
				if(o.csiType() == 400) Piano = o.getName();
				if(this.isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));		//*aggiornamento delle coordinate geografiche (NordEst e LatLon)
			}
			else if(mode.drawmode == 10)
			{
				// Mode 10 takes map coordinates and derives the CAD coordinates from them.
				setX(mode.drawmode, X);
				setY(mode.drawmode, Y);
				this.Z = Z;
				csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));	//*aggiornamento delle coordinate CAD
			}
			else if(mode.drawmode == 4)
			{
				XLog = X;
				YLog = Y;
				csiObject obj = component.getObject(400);
				if(obj != null)
				{
					// In mode 4 the logical Y is matched against the plane Z values to find which
					// plane the point sits on.
					csiObject e = obj.selectObject("Z", Y);
					if(e != null) Piano = e.getVarS("Nome");
				}
			}
			else if(mode.drawmode == 2 && o.csiType() == 5026)
			{
				if(!Link.Equals("")) p = (csiProduct)csiObjectLink.getCsiObject(component, Link);
				if(p != null)
				{
					csiProfilo prf = (csiProfilo)o;
					double[] start = prf.getProgElem(p);
					double prog = prf.invPrfX(X);
					// Distance along the linked product, found as the profile progressive at X
					// minus the element's start. A progressive of 150 on an element starting at
					// 100 gives 50.
					double l = prog - start[1];
					
					p.coords = p.loadCoords(mode.drawmode);
					int n = csiRappresentazioneMultiLinea.getVertexByProg(p, l, false, csiEMTrasporto.tolleranzaXYselezione);
					// n is a 1-based vertex number. The station snaps to vertex n-1 of the coords
					// array and stores n in LinkPos.
					if(n > 0 && n <= p.coords.Length)
					{
						this.X = p.coords[n - 1].x;
						this.Y = p.coords[n - 1].y;
						LinkPos = n.ToString();
					}
				}
			}
			
			// Returns true in every drawing mode, including modes it ignores.
			return true;
		}
		
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazionePunto.newGraphObject(this, req);
		}
	
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazionePunto.getShape2D(this, mode, rif);
		}

		public override void draw(csiDrawMode mode)
		{
			// Every mode except the map mode 10 uses the plain 2D point drawing.
			if(mode.drawmode != 10)
			{
				csiRappresentazionePunto.draw2D(this, mode);
			} 
			else 
			{
				//immagine marker default
				mode.view.setTooltip(getTooltip(mode));
				mode.view.setLink(getLink());
				Bitmap pcIm = null;

				//immagine marker stile
				csiStile pcStile = component.getStile(Stile);
				if(pcStile != null && !pcStile.ImmagineMappa.Equals(""))
				{
					try
					{
						// The marker image comes from the style's ImmagineMappa under the map
						// images folder. If it can't be loaded, pcIm stays null and addPoint gets
						// no image.
						Image img = System.Drawing.Image.FromFile(component.getMapImagesPath() + pcStile.ImmagineMappa);
						pcIm = (Bitmap)img;
					}catch
					{
						//nessuna immagine
					};
				}
				mode.gisView().addPoint(getX(10), getY(10), pcIm);
			}
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			if(Object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac = null;
			// The base "Localizza" command is always dropped for stations.
			if(cmds.TryGetValue("Localizza", out ac)) cmds.Remove("Localizza");
			// The five rain commands appear only if any one of the three flags is set.
			if(csiActionCommand.CheckFlag(component, this, "LEGPIO.1", false) || csiActionCommand.CheckFlag(component, this, "FGN.15", false) || csiActionCommand.CheckFlag(component, this, "Legge di pioggia", false))
			{
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				// Each command number is the count of commands before it plus one, so the numbers
				// follow on from the base commands.
				ac.cmd = cmds.Count + 1;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 85;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Massimi annuali"; 
				cmds.Add(ac.title, ac);
				
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = cmds.Count + 1;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 1055;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Calcola"; 
				cmds.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = cmds.Count + 1;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 1142;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Statistiche"; 
				cmds.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = cmds.Count + 1;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 1143;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Probabilità"; 
				cmds.Add(ac.title, ac);

				// Unlike the four above, this one takes the fixed code 12, leaves bSend2obj unset
				// and has no matching branch in ExecuteAction.
				ac = new csiActionCommand(component, this);
				ac.cmd = 12;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Curva di probabilità";  
				ac.icon = 250;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				cmds.Add(ac.title, ac);
			}
			return cmds;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is turned back into a command title, so branches match on the same
			// strings used as dictionary keys in getCommands.
			string cmd = component.getCommandKey(getCommands(), action);
			if(cmd.Equals("Massimi annuali")) 
			{
				// Registers this station as the current object of its type before the list editor
				// for type 5011 opens.
				component.setCurrentObject(csiType(), index);
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.ShowListEditor("Massimi annuali pioggia", 5011, true);
				return true;
			}
			else if(cmd.Equals("Eventi")) 
			{
				component.setCurrentObject(csiType(), index);
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.ShowListEditor("Eventi", 5041, true);
				return true;
			}
			else if(cmd.Equals("Statistiche")) 
			{
				component.setCurrentObject(csiType(), index);
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.ShowListEditor("Statistiche", 5018, true);
				return true;
			}
			else if(cmd.Equals("Probabilità")) 
			{
				component.setCurrentObject(csiType(), index);
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.ShowListEditor("Probabilità", 5034, true);
				return true;
			}
			else if(cmd.Equals("Calcola")) 
			{
				calcola();
				return true;
			}
			
			return false;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if(ac.cmd == 1)		//Modifica
			{
				// For the edit command in mode 0, only these four columns are offered.
				if(ac.mode == 0) ac.columns = "Nome;Quota;MassimiGiornalieri;MassimiOrari";
			}
			return ac;
		}

		public void calcola()
		{
			// With neither flag set nothing happens, and earlier results are kept.
			if(!MassimiGiornalieri && !MassimiOrari) return;

			// clearData is given only the type, not the station name, and runs before the
			// observations are checked or the calculation can fail. An empty result or a
			// calculation error therefore leaves no statistic or probability rows.
			component.clearData(5018);
			component.clearData(5034);
			osservazioni = component.getObjects(5011, "Stazione", Nome);
			if(osservazioni != null && osservazioni.Length > 0)
			{
				s = new LegPio.Stazione(Nome, Quota);
				for(int i = 1; i <= osservazioni.Length; i++)
				{
					csiObject o = osservazioni[i - 1];
					// Each observation row adds one year with its hourly-duration maxima (h1 to
					// h24) and its minute-duration maxima (h15m to h60m).
					s.addAnno(o.getVarI("anno"), o.getVarD("h1"), o.getVarD("h3"), o.getVarD("h6"), o.getVarD("h12"), o.getVarD("h24"), o.getVarD("h15m"), o.getVarD("h30m"), o.getVarD("h45m"), o.getVarD("h60m"));
				}
				// The ten return periods drive both calculations and the ten probability rows
				// written below.
				double[] p = { 1, 5, 10, 20, 30, 40, 50, 100, 200, 300};
				try
				{
					if(MassimiGiornalieri) s.Calculate(p);
					if(MassimiOrari) s.Calculate_min(p);
				}catch(Exception e)
				{
					csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
					return;
				}

				if(MassimiGiornalieri)
				{
					// One statistic row per daily duration, five in all, with mean, deviation and
					// Cv taken by position from the LegPio results.
					for(int i = 1; i <= 5; i++)
					{
						csiObject o = component.getObject(5018, 0);
						o.createDataRow();
						o.setDefault();
						o.setVar("Stazione", Nome);
						o.setVar("Durata", LegPio._ListofDurata[i - 1]);
						o.setVar("hm", s.h[i - 1]);
						o.setVar("scarto", s.s[i - 1]);
						o.setVar("Cv", s.cv[i - 1]);
						component.addNewObject(o);
					}
				}

				if(MassimiOrari)
				{
					// Four rows for the minute durations, stored in the same type 5018 with their
					// own Durata labels.
					for(int i = 1; i <= 4; i++)
					{
						csiObject o = component.getObject(5018, 0);
						o.createDataRow();
						o.setDefault();
						o.setVar("Stazione", Nome);
						o.setVar("Durata", LegPio._ListofDurata_min[i - 1]);
						o.setVar("hm", s.h_min[i - 1]);
						o.setVar("scarto", s.s_min[i - 1]);
						o.setVar("Cv", s.cv_min[i - 1]);
						component.addNewObject(o);
					}
				}

				// One probability row per return period. Daily and minute coefficients are written
				// only for the enabled series, so disabled ones keep the values setDefault gave
				// them.
				for(int i = 1; i <= 10; i++)
				{
					csiObject o = component.getObject(5034, 0);
					o.createDataRow();
					o.setDefault();
					o.setVar("Stazione", Nome);
					o.setVar("T", p[i - 1]);
					if(MassimiGiornalieri)
					{
						o.setVar("Kt", s.Kt[i - 1]);
						o.setVar("a", s.coeff_a[i]);
						o.setVar("n", s.coeff_n);
					}
					
					if(MassimiOrari)
					{
						o.setVar("Kt_min", s.Kt_min[i - 1]);
						o.setVar("a_min", s.coeff_a_min[i]);
						o.setVar("n_min", s.coeff_n_min);
					}
					component.addNewObject(o);
				}
				csiActionCommand.ShowMessage(component, this, "Elaborazione eseguita: statistiche e probabilità");
			}
		}
		
		public override string[] getChartList()
		{
			return new string[] {"t", "h"};
		}

		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData cData = new csiChartData();
			csiSeriesDataChart serie = null;
			csiSeriesDataChart serie2 = null;
			
			// Both axes are logarithmic; X is fixed at 0 to 100 hours.
			cData.bAxisXLog = true;
			cData.bAxisYLog = true;
			
			cData.minX = 0;
			cData.maxX = 100;
			cData.Title = "Curva di probabilità pluviometrica";
			
			csiObject[] probabilita = component.getObjects(5034, "Stazione", Nome);
			csiObject[] statistiche = component.getObjects(5018, "Stazione", Nome);
			// Draws nothing unless this station has both probability and statistic rows, which
			// calcola creates.
			if(!Object.Equals(probabilita, null) && probabilita.Length > 0 && !Object.Equals(statistiche, null) && statistiche.Length > 0)
			{
				if(MassimiGiornalieri)
				{
					for(int i= 1; i <= probabilita.Length; i++)
					{
						csiProbabilitaPioggia p = (csiProbabilitaPioggia)probabilita[i - 1];
						double t = 0;
						serie = new csiSeriesDataChart("oss. T=" + p.T.ToString(), "t[ore]", "h[mm]", csiChartType.Point);
						serie2 = new csiSeriesDataChart("curva T=" + p.T.ToString(), "t[ore]", "h[mm]", csiChartType.Line);
						for(int j = 1; j <= statistiche.Length; j++)
						{
							csiStatisticaPioggia o = (csiStatisticaPioggia)statistiche[j - 1];
							// Daily statistics are picked by a Durata ending in "h", read as whole
							// hours: "6h" gives t = 6. The point is hm times Kt, and the curve is
							// a·t^n.
							if(o.Durata.EndsWith("h"))
							{
								t = Convert.ToInt16(o.Durata.Substring(0, o.Durata.Length - 1));
								serie.addPoint(t, o.hm * p.Kt);
								serie2.addPoint(t, p.a * Math.Pow(t, p.n));
							}
						}
						cData.addSeries(serie);
						cData.addSeries(serie2);
					}
				}

				if(MassimiOrari)
				{
					for(int i= 1; i <= probabilita.Length; i++)
					{
						csiProbabilitaPioggia p = (csiProbabilitaPioggia)probabilita[i - 1];
						double t = 0;
						serie = new csiSeriesDataChart("oss.min T=" + p.T.ToString(), "t[ore]", "h[mm]", csiChartType.Point);
						serie2 = new csiSeriesDataChart("curva min T=" + p.T.ToString(), "t[ore]", "h[mm]", csiChartType.Line);
						for(int j = 1; j <= statistiche.Length; j++)
						{
							csiStatisticaPioggia o = (csiStatisticaPioggia)statistiche[j - 1];
							if(o.Durata.EndsWith("m"))
							{
								// Minute statistics end in "m" and become hours rounded to two
								// decimals: "30m" gives 0.5 and "45m" gives 0.75.
								t = Math.Round(Convert.ToInt16(o.Durata.Substring(0, o.Durata.Length - 1)) / 60.0, 2);
								serie.addPoint(t, o.hm * p.Kt_min); 
								serie2.addPoint(t, p.a_min * Math.Pow(t, p.n_min));
							}
						}
						cData.addSeries(serie);
						cData.addSeries(serie2);
					}
				}
			}
			return cData;
		}
		
		public override string printDocument(int index, string title, int mode)
		{
			string[] _TempList = null;
			// Lists every station name, not only this one, so any station can be printed from
			// here.
			_TempList = component.fillStringList(_TempList, 5012, "Nome", false);
			if(_TempList == null || _TempList.Length == 0)
			{
				csiActionCommand.ShowMessage(component, this, "Non esistono stazioni");
				return "";
			}
			string varname = _TempList[0];
			// Asks the user to choose only when there is more than one station; otherwise the
			// single name is used.
			if(_TempList.Length > 1) varname = csiActionCommand.getInputList(component, this, "Seleziona la stazione", _TempList, varname, 0);
			csiStazionePioggia s = (csiStazionePioggia)component.getObject(5012, "Nome", varname);
			if(s == null) return "";
			string t = "a";
			// The template suffix follows the chosen station's flags: both give "c", daily only
			// "a", hourly only "b", and neither prints nothing.
			if(s.MassimiGiornalieri && s.MassimiOrari) t = "c";
			else if(s.MassimiGiornalieri) t = "a";
			else if(s.MassimiOrari) t = "b";
			else return "";

			// For index 1 with both flags the template is "legpio\object.Template.1c.docx" under
			// the output path.
			string s1 = component.getOutputPath() + "legpio\\object.Template." + index + t + ".docx";
			csiActionCommand ac = new csiActionCommand(component, this);
			switch(index)
			{
				// Only index 1 prints; printDocument always returns an empty string.
				case 1:		
					ac.PrintProcess(title, printRelazioneCalcolo, s1, mode);
					break;
			}
			return "";
		}
		
		public string printRelazioneCalcolo(string template, int mode)
		{
			csiPrintDocument d = new csiPrintDocument(component, "LeggePioggia", 1);
			// Mode 0 renders in the configured view format, default pdf; any other mode uses the
			// edit format, default docx.
			if(mode == 0) d.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else d.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			// Processing order: open the template, resolve conditional blocks, expand blocks and
			// tables, convert text, trim, then close. setProcess reports progress from 30 to 100.
			d.open(template);
			d.setProcess(30);
			d.testConditionalBlocks(); 
			d.setProcess(50);
			d.expandBlocks();
			d.setProcess(60);
			d.expandTables(true);
			d.setProcess(80);
			d.convertText();
			d.trim();
			d.setProcess(100);
			d.close();
            return d.getOutput();
		}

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

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Gives Eventi an exclusive dropdown built from the shared _ListofTimeSeries; any
				// other property gets no list.
				if (context.PropertyDescriptor.Name.Equals("Eventi"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofTimeSeries);
				}
				return null;
			}
		}

		#region "getters and setters"
		public static csiTerritorio territorio = null;
		//! RIF di lavoro
		public static csiRifInfo rif = null;
		public static csiNewObjectRequest req = null;
		public static string[] _ListofTimeSeries = new string[]{"(non assegnato)"};
	
		[Description("Altezza sul livello del mare")]
		[Category("A) Generale")]
		public double Quota
		{
			get{ return getVarD("Quota");}
			set{ setVar("Quota", value);}
		}

		[Editor(typeof(edsLatLonEditor), typeof(UITypeEditor))]
		[DisplayName("Latitudine e longitudine")]
		[Description("Latitudine e longitudine")]
		[Category("A) Generale")]
		public LatLon PosizioneGeo
		{
			// Stored as a string and parsed into a new LatLon on every read.
			get{ return new LatLon(getVarS("PosizioneGeo"));}
			set{ setVar("PosizioneGeo", value.ToString());}
		}

		[Description("Tipo di time pattern")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Eventi
		{
			// Falls back to the first list entry, "(non assegnato)" until init refreshes the list.
			get{ return getCheckString("Eventi", _ListofTimeSeries[0]);}
			set{ setVar("Eventi", value);}
		}

		[Description("Anni di osservazione")]
		[Category("A) Generale")]
		public int Anni
		{
			// The getter recounts this station's type 5011 rows, stores the count through setVarI
			// and returns it, so the value tracks the observation list on each read.
			get{ return setVarI("Anni", component.getDataCount(5011, "Stazione", Nome));}
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Massimi giornalieri")]
		[Description("Elabora i massimi giornalieri 1h 3h 6h 12h 24h")]
		[Category("A) Generale")]
		public bool MassimiGiornalieri
		{
			get{ return getVarB("MassimiGiornalieri");}
			set{ setVar("MassimiGiornalieri", value);}
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Massimi orari")]
		[Description("Elabora i massimi orari (scrosci) 5min 10min 15min 20min 30min 1h")]
		[Category("A) Generale")]
		public bool MassimiOrari
		{
			get{ return getVarB("MassimiOrari");}
			set{ setVar("MassimiOrari", value);}
		}
		#endregion
	}
}
