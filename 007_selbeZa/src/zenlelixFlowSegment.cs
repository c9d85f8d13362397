/*
 * Models a network flow segment that links an upstream element (Origine) to a downstream one
 * (Recapito) by link name, and keeps its values in the base-class variable store through getVarD,
 * getVarS and setVar. It draws itself as a point or as a multi-line, chosen by IsVertical and the
 * draw mode. When a location is set, updateConnessioni fills any unassigned end with the nearest
 * candidate from the static _ListofOrigini or _ListofRecapiti lists on the same Piano. getOrigine
 * and getRecapito resolve those names back to elements for checks and traversal, and updateEstremi
 * shifts segment ends when a linked element moves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using selbeZa;
using Google.Maps;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiFlowSegment : csiDistributionFlowElement
	{
		#region Fields and Properties
		/// <summary>
		/// Read-only: takes the Tipologia parameter "DN" (0.0 when getTipologia returns null),
		/// passes it through setVarD and returns what that call returns.
		/// </summary>
		[SdM(uSdM.mm, uSdM.inch)]
		[Description("Diametro nominale")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DN
		{
			get
			{
				csiTipologia Tipo = getTipologia();
				return setVarD("DN", Tipo == null ? 0.0 : Tipo.getParameter("DN"));
			}
		}

		[SdM(uSdM.mm, uSdM.inch)]
		[DisplayName("Diametro esterno")]
		[Description("Diametro")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double diametro
		{
			// Only Forma2D types whose Tipo starts with "Circolare" or "Coassiale" have a
			// diameter. It is read in millimetres and written to the store on every read. Other
			// shapes, or no Tipologia, return 0.0 and leave the store untouched.
			get
			{
				csiTipologia tipo=getTipologia();
				if( tipo != null  ) 
				{
					if(tipo.Forma2D.Tipo.StartsWith("Circolare") || (tipo.Forma2D.Tipo.StartsWith("Coassiale")) )
					{
						double diam = tipo.Forma2D.getDiametro(uSdM_L.mm);
						setVar("diametro", diam);
						return diam;
					}
					else
						return 0.0;
					
				}
				else
					return 0.0;
			}
		}

		[SdM(uSdM.mm, uSdM.inch)]
		[DisplayName("Diametro interno")]
		[Description("Diametro")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double diametro_interno
		{
			// Same rule as diametro, but reads the inner diameter and stores it under
			// "diametro_interno".
			get
			{
				csiTipologia tipo = getTipologia();
				if (tipo != null)
				{
					if (tipo.Forma2D.Tipo.StartsWith("Circolare") || (tipo.Forma2D.Tipo.StartsWith("Coassiale")))
					{
						double diam = tipo.Forma2D.getDiametroInterno(uSdM_L.mm);
						setVar("diametro_interno", diam);
						return diam;
					}
					else
						return 0.0;

				}
				else
					return 0.0;
			}
		}

		/// <summary>
		/// Stored length used by calculations. setLocation refreshes it from the drawn geometry in
		/// draw mode 0, and newGraphObject sets it to 5.0 when the segment is created in mode 4.
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("D) Calcolo")]
		public double lunghezza_calc
		{
			get
			{
				return getVarD("lunghezza_calc");
			}
			set
			{
				setVar("lunghezza_calc", value);
			}
		}

		[Description("Verifica")]
		[Category("D) Calcolo")]
		public string Verifica
		{
			get
			{
				return getVarS("Verifica");
			}
		}

		/// <summary>
		/// Static, so one list is shared by every segment. getNearestElemento calls checkOrigini
		/// just before reading it, and the Origine drop-down also reads it. A null list means there
		/// are no candidates.
		/// </summary>
		public static string[] _ListofOrigini = null;

		/// <summary>
		/// Exclusive drop-down: the property grid offers only the static list that matches the
		/// property name (Recapito, Origine or Tipo), and the user cannot type other values. Any
		/// other property name gets null, so no list is offered.
		/// </summary>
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

				if (context.PropertyDescriptor.Name.Equals("Recapito"))
					return new TypeConverter.StandardValuesCollection(csiFlowSegment._ListofRecapiti);
				else if (context.PropertyDescriptor.Name.Equals("Origine"))
					return new TypeConverter.StandardValuesCollection(csiFlowSegment._ListofOrigini);
				else if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(csiDistributionFlowElement._ListofTipo);
				else
					return null;
			}
		}

		/// <summary>
		/// Link name of the upstream element. An empty value or "(non assegnato)" counts as
		/// unassigned: updateConnessioni may fill it, and getCheck rejects "(non assegnato)".
		/// </summary>
		[Description("Origine del tratto")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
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

		/// <summary>
		/// Downstream counterpart of _ListofOrigini; getNearestElemento calls checkRecapiti before
		/// reading it.
		/// </summary>
		public static string[] _ListofRecapiti = null;

		[Description("Recapito del tratto")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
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

		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[DisplayName("Velocità")]
		[Description("Velocità")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double V
		{
			get
			{
				return getVarD("V");
			}
		}
		#endregion

		public csiFlowSegment(csiComponent component) : base(component, 0)
		{
		}
		public csiFlowSegment(csiComponent component, int index) : base(component, index)
		{
		}

		public csiFlowSegment(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		/// <summary>
		/// The candidate-list hooks run only for named segments.
		/// </summary>
		public override void init()
		{
			base.init();
			
			if (Nome != "")
			{
				checkOrigini();
				checkRecapiti();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
		}
		public override int getIcon(int mode)
		{
			return 1295;
		}
		public override bool HasEtichette()
		{
			return true;
		}
		/// <summary>
		/// Builds four lines: name, Tipologia, "Origine--&gt;Recapito" and the drawn length with at
		/// most two decimals, e.g. "L=12.5 m".
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string txt = "Diramazione " + Nome;
			txt += "\r\n" + Tipologia;
			txt += "\r\n" + Origine + "-->" + Recapito;
			txt += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
			return txt;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// Throws InvalidCastException unless the source is a csiFlowSegment.
			csiFlowSegment orig = (csiFlowSegment)csiObj;
			Origine = orig.Origine;
			Recapito = orig.Recapito;
			lunghezza_calc=orig.lunghezza_calc;
		}
		/// <summary>
		/// In verify mode, both ends must be assigned and resolvable before the base checks run,
		/// and the first failure found is returned. In the other modes only the name is checked:
		/// insert rejects a Nome already counted for this type, and an empty Nome fails.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.verify)
			{
				if (Origine.Equals("(non assegnato)"))
					return csiCheck.getFalse("Origine non assegnata");
				else
				{
					ICsiElementoImpianto origine = getOrigine();
					if (origine == null)
						return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
				}
				if (Recapito.Equals("(non assegnato)"))
					return csiCheck.getFalse("Recapito non assegnato");
				else
				{
					ICsiElementoImpianto recapito = getRecapito();
					if (recapito == null)
						return csiCheck.getFalse("Recapito '" + Recapito + "' inesistente!");
				}

				return base.getCheck(mode);
			}
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				return csiCheck.getFalse("Nome già utilizzato");
			if (Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Vertical segments are a point in "pianta" and a line in "schema" or "3D". Non-vertical
		/// ones are lines in all three. Any other view type gives "", which createConnessioni
		/// treats as neither a point nor a line.
		/// </summary>
		public override string getGeometryType(string viewtype)
		{
			if (IsVertical())
			{
				if (viewtype.Equals("schema") || viewtype.Equals("3D"))
					return "lineare";
				else if (viewtype.Equals("pianta"))
					return "puntuale";
				else
					return "";
			}
			else
			{
				if (viewtype.Equals("schema"))
					return "lineare";
				else if (viewtype.Equals("pianta") || viewtype.Equals("3D"))
					return "lineare";
				else
					return "";
			}
		}

		/// <summary>
		/// rotZ is hidden in every case, and Tipo is hidden for types 420 and 418. Vertical
		/// segments hide Piano, since isInPiano shows them on every Piano; the others hide X, Y and
		/// Z.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> ls = new List<string>(base.getHideProperties());
			ls.Add("rotZ");
			if (csiType() == 420 || csiType() == 418)
				ls.Add("Tipo");
			if (IsVertical())
				ls.Add("Piano");
			else
				ls.AddRange(new string[] { "X", "Y", "Z" });
			return ls.ToArray();
		}

		public override bool isInPiano(csiObject piano)
		{
			if (IsVertical())
				return true;	// le condotte verticali vengono visualizzate su tutti i piani 
			else
				return piano.getVarS("Nome").Equals(Piano);
		}
		
		/// <summary>
		/// In mode 0, vertical segments use the point helper and the others the multi-line helper.
		/// Mode 4 always uses the multi-line helper, and any other mode creates nothing and returns
		/// false. On success, Piano is taken from a type-400 drawing object, an empty Tipologia
		/// gets the default, and mode 4 starts with lunghezza_calc at 5.0.
		/// </summary>
		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			bool ok = false;
            
            IEdsCADView view = req.view as IEdsCADView;
            csiDrawMode mode = view.getCsiDrawMode();
			if (mode.drawmode == 0)
			{
				if (IsVertical())
					ok = csiRappresentazionePunto.newGraphObject(this, req);
				else
					ok = csiRappresentazioneMultiLinea.newGraphObject(this, req);
			}
			else if (mode.drawmode == 4)
			{
				ok = csiRappresentazioneMultiLinea.newGraphObject(this, req);
			}
			
			if (ok)
			{
				csiObject obj = (csiObject)view.getObjectDraw();
				if (obj != null && obj.csiType() == 400)
					Piano = obj.getVarS("Nome");
				if (Tipologia.Equals(""))
					Tipologia = getDefaultTipologia();
				if (mode.drawmode == 4)
					lunghezza_calc = 5.0;

			}
			return ok;
		}

		/// <summary>
		/// Saves the polyline through the multi-line helper, then sets Piano. Inside a csiImpianto
		/// drawing, Piano is the type-400 object whose Z matches Y[0]. On a type-400 drawing, Piano
		/// is that object, and every vertex z is set to its quota_pc and saved. Connections are
		/// then guessed for non-vertical segments.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
		{			
			bool ok = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
			
			csiObject obj = component.getDrawObject(mode.view);
			
			if (obj.isSubClassOf("selbeZa.csiImpianto"))
			{
				csiObject o = component.getObject(400);
				if (o != null)
				{
					csiObject p = o.selectObject("Z", Y[0]);
					if (p != null)
						Piano = p.getVarS("Nome");
				}
			}
			else if (obj.csiType() == 400)
			{
				Piano = obj.getVarS("Nome");
				if (!Piano.Equals(""))
				{
					csiObject piano = getObjPiano();
					if (piano != null && coords !=null)
					{
						double qpc = piano.getVarD("quota_pc");
						foreach (point3D pt in coords)
							pt.z = qpc;
						saveCoords(mode.drawmode, coords);
					}
				}
			}

			if (ok && !IsVertical())
				updateConnessioni(mode);

			// Only draw mode 0 refreshes the stored length; in mode 4 the creation value remains.
			if (mode.drawmode == 0)
				lunghezza_calc = getLunghezza(mode.drawmode);
			return ok;
		}

		/// <summary>
		/// X and Y are always stored and the result is always true. Mode 4 looks up Piano by
		/// matching Y against Z. Mode 0 takes Piano from a type-400 drawing object and, for
		/// vertical segments, keeps a stack of vertices at this X,Y.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
		{
			csiObject obj = component.getDrawObject(mode.view);
			csiRifInfo rif = getRif(obj);
			setX(mode.drawmode, X);
			setY(mode.drawmode, Y);

			if (mode.drawmode == 4)
			{
				bool impianto = obj.isSubClassOf("selbeZa.csiImpianto");
				csiObject o = component.getObject(400);
				if (o != null)
				{
					csiObject p = o.selectObject("Z", Y);
					if (p != null)
						Piano = p.getVarS("Nome");
				}
			}
			else if (mode.drawmode == 0)
			{
				if (obj.csiType() == 400)
					Piano = obj.getVarS("Nome");

				if (IsVertical())
				{
					// With fewer than two stored vertices, a new stack is built with one vertex
					// per type-400 object at its quota_pc, e.g. three such objects give three
					// vertices. Otherwise the existing vertices keep their z and only move in x
					// and y.
					coords = loadCoords(mode.drawmode);
					if (coords == null || coords.Length < 2)
					{
						List<point3D> pts = new List<point3D>();
						csiObject[] plans = component.getObjects(400);
						foreach (csiObject plan in plans)
							pts.Add(new point3D(X, Y, plan.getVarD("quota_pc")));
						saveCoords(mode.drawmode, pts.ToArray());
					}
					else
					{
						foreach (point3D pt in coords)
						{
							pt.x = X;
							pt.y = Y;
						}
						saveCoords(mode.drawmode, coords);
					}
				}


			}

			return true;
		}

		/// <summary>
		/// Uses the point helper only for vertical segments in mode 0, matching getShape2D,
		/// getShape3D and newGraphObject.
		/// </summary>
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			if (IsVertical() && mode.drawmode == 0)
			{
				csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
			}
			else
				csiRappresentazioneMultiLinea.moveLocation(this, mode, dx, dy);
		}

		/// <summary>
		/// Caches the result in coords, which updateConnessioni, createConnessioni, updateEstremi
		/// and the onChange handlers then read; each call replaces the cache.
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
			coords = base.loadCoords(drawmode);
			return coords;
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			if (IsVertical() && mode.drawmode == 0)
				return csiRappresentazionePunto.getShape2D(this, mode, null);
			else
				return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
		}

		public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
		{
			if (IsVertical() && mode.drawmode == 0)
				return csiRappresentazionePunto.getShape3D(this, mode, null);
			else
				return csiRappresentazioneMultiLinea.getShape3D(this, mode, null);
		}

		public virtual List<int> getTipoElementiInterni()
		{
			return new List<int>();
		}

		public virtual csiObject getImpianto()
		{
			return null;
		}

		/// <summary>
		/// Fills only ends that are empty or "(non assegnato)". The first vertex is matched to the
		/// nearest Origine candidate and the last vertex to the nearest Recapito candidate, within
		/// a distance of 1.0. Assigned ends are never overwritten, a null mode does nothing, and
		/// any exception is swallowed, keeping whatever was set before it.
		/// </summary>
		public override void updateConnessioni(csiDrawMode mode)
		{
			if (mode != null)
			{
				if (Origine.Equals("(non assegnato)") || Recapito.Equals("(non assegnato)") || Origine.Equals("") || Recapito.Equals(""))
				{
					if (coords == null)
						coords = loadCoords(mode.drawmode);
					
					if (coords != null && coords.Length >= 2)
					{
						try
						{
							double prec = 1.0;
							string inp = "";
							csiObject project = getParent();
							if (Origine.Equals("(non assegnato)") || Origine.Equals(""))
							{
								point3D pt = coords[0];
								inp = getNearestElemento(mode.drawmode, 0, pt.x, pt.y, prec);
								if (inp!=null)
									setVar("Origine", inp);
							}
							if (Recapito.Equals("(non assegnato)") || Recapito.Equals(""))
							{
								point3D pt = coords[coords.Length - 1];
								inp = getNearestElemento(mode.drawmode, 1, pt.x, pt.y, prec);
								if (inp != null)
									setVar("Recapito", inp);
							}
						}
						catch
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs only in mode 4 with both ends assigned, and only when forced or when fewer than two
		/// vertices exist. A point-like end adds its X,Y,Z. A line-like end adds its vertex matched
		/// by getByY at the Piano's quota_pc with tolerance 0.1, or its first vertex if none
		/// matches. The coordinates are saved only when both ends gave a point.
		/// </summary>
		public override void createConnessioni(csiDrawMode mode, bool bForce)
		{
			if (mode.drawmode == 4)
			{
				if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
				{
					if(coords==null)
						coords = loadCoords(mode.drawmode);
					if(bForce || coords==null || coords.Length<2)
					{
						ICsiElementoImpianto origine = getOrigine();
						ICsiElementoImpianto recapito = getRecapito();
						if (origine != null && recapito != null)
						{
							csiObject plan = getObjPiano();
							csiDistributionFlowElement ocde = origine as csiDistributionFlowElement;
							csiDistributionFlowElement rcde = recapito as csiDistributionFlowElement;
							List<point3D> pts = new List<point3D>();
							string viewtype = "schema";
							if (mode.drawmode == 0)
								viewtype = "pianta";
							if (ocde.getGeometryType(viewtype).Equals("puntuale"))
							{
								pts.Add(new point3D(ocde.getX(mode.drawmode), ocde.getY(mode.drawmode), ocde.getZ(mode.drawmode)));
							}
							else if (ocde.getGeometryType(viewtype).Equals("lineare"))
							{
								point3D[] pts1 = ocde.loadCoords(mode.drawmode);
								if (pts1 != null && pts1.Length >= 2)
								{
									point3D pt = point3D.getByY(pts1, plan.getVarD("quota_pc"), 0.1);
									if (pt != null)
										pts.Add(pt);
									else
										pts.Add(pts1[0]);
								}
							}
							if (rcde.getGeometryType(viewtype).Equals("puntuale"))
							{
								pts.Add(new point3D(rcde.getX(mode.drawmode), rcde.getY(mode.drawmode), rcde.getZ(mode.drawmode)));
							}
							else if (rcde.getGeometryType(viewtype).Equals("lineare"))
							{
								point3D[] pts1 = rcde.loadCoords(mode.drawmode);
								if (pts1 != null && pts1.Length >= 2)
								{
									point3D pt = point3D.getByY(pts1, plan.getVarD("quota_pc"), 0.1);
									if (pt != null)
										pts.Add(pt);
									else
										pts.Add(pts1[0]);
								}
							}
							if (pts.Count == 2)
								saveCoords(mode.drawmode, pts.ToArray());
						}
					}
				}
			}
		}

		#region Accesso tramite Link
		/// <summary>
		/// Empty here; this is the type list used when Origine names are resolved. It is virtual so
		/// a derived type can supply the allowed types.
		/// </summary>
		public virtual List<int> getTipiOrigine()
		{
			return new List<int>();
		}

		public virtual List<int> getTipiRecapito()
		{
			return new List<int>();
		}

		/// <summary>
		/// Any exception, including a failed cast to ICsiElementoImpianto, yields null, which
		/// getCheck reports as a nonexistent Origine.
		/// </summary>
		public ICsiElementoImpianto getOrigine()
		{
			try
			{
				return (ICsiElementoImpianto) component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine, false);
			}
			catch
			{
				return null;
			}
		}

		public ICsiElementoImpianto getRecapito()
		{
			try
			{
				return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito, false);
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region Elementi di rete
		/// <summary>
		/// Empty hook, called by init for named segments and before each nearest-element search; a
		/// derived type can refresh _ListofOrigini here.
		/// </summary>
		public virtual void checkOrigini()
		{
			
		}

		public virtual void checkRecapiti()
		{
		}
		#endregion
		#region Proprietà rete
		public point3D getImpiantoPoint()
		{
			return getBasePoint();
		}

		override public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
		{
			return 0;
		}

		/// <summary>
		/// Traversal follows the link names: next is the Recapito and previous is the Origine, each
		/// null when it does not resolve.
		/// </summary>
		override public ICsiElementoImpianto getImpiantoNext()
		{			
			return getRecapito();
		}

		override public ICsiElementoImpianto getImpiantoPrevious()
		{			
			return getOrigine();
		}

		#endregion

		/// <summary>
		/// For pos 0, returns quota_pc plus h of the given Piano minus this segment's mode-0 Z,
		/// e.g. 3.0 + 2.7 - 1.2 = 4.5. Any other pos gives 0.0.
		/// </summary>
		public double getLunghezza(csiObject piano, int pos)
		{
			double len = 0.0;
			if (pos == 0)
			{
				double zp = this.getZ(0);
				len = piano.getVarD("quota_pc") + piano.getVarD("h") - zp;
			}			
			return len;
		}

		/// <summary>
		/// Ricerca l'elemento di rete più vicino con la medesima quota all'estremo del tubo passato come parametro. 
		/// </summary>
		/// <param name="drawmode">modalità di disegno</param>
		/// <param name="dir">direzione [0=upstream, 1=downstream]</param>
		/// <param name="x">origine tubo</param>
		/// <param name="y"></param>
		/// <param name="prec">distanza massima da cercare</param>
		/// <returns></returns>
		public virtual string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
		{
			point3D pt=new point3D(x,y);
			double dist;
			
			// Only candidates whose getNomePiano equals this segment's Piano name count, compared
			// by 2D distance to getImpiantoPoint(drawmode). The strict < keeps the first of equal
			// distances, e.g. distances 0.4 and 0.8 with prec 1.0 return the first. With no Piano
			// object, only candidates with an empty Piano name match. Any dir other than 0 or 1
			// returns null.
			double min = 1e9;
			string lnk = null;
			string Piano = "";
			ICsiElementoImpianto objApp = null;

			csiObject piano = getObjPiano();
			if (piano != null)
				Piano = piano.getVarS("Nome");

			if (dir == 0)
				checkOrigini();
			else if (dir == 1)				
				checkRecapiti();

			if (dir == 0)
			{
				if (_ListofOrigini != null)
				{
					for (int i = 1; i <= _ListofOrigini.Length; i++)
					{
						if (!_ListofOrigini[i - 1].Equals("(non assegnato)"))
						{
							objApp = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), _ListofOrigini[i - 1], false);
							if (objApp != null && objApp.getNomePiano().Equals(Piano))
							{
								dist = geometry.calcDist(pt, objApp.getImpiantoPoint(drawmode));
								if (dist < min)
								{
									min = dist;
									lnk = objApp.getLinkName();
								}
							}
						}
					}
				}
			}
			else if (dir == 1)
			{
				if (_ListofRecapiti != null)
				{
					for (int i = 1; i <= _ListofRecapiti.Length; i++)
					{
						if (!_ListofRecapiti[i - 1].Equals("(non assegnato)"))
						{
							objApp = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), _ListofRecapiti[i - 1], false);
							if (objApp != null && objApp.getNomePiano().Equals(Piano))
							{
								dist = geometry.calcDist(pt, objApp.getImpiantoPoint(drawmode));
								if (dist < min)
								{
									min = dist;
									lnk = objApp.getLinkName();
								}
							}
						}
					}
				}
			}

			if (min <= prec)
				return lnk;
			else
				return null;
		}

		/// <summary>
		/// Ricerca l'elemento di rete più vicino con la medesima quota all'estremo del tubo passato come parametro. 
		/// </summary>
		/// <param name="dir">direzione [0=upstream, 1=downstream]</param>
		/// <param name="x">origine tubo</param>
		/// <param name="y"></param>
		/// <param name="z">quota dell'estremo del tubo</param>
		/// <param name="prec">distanza massima da cercare</param>
		/// <returns></returns>
		public virtual string getNearest3DElemento(int dir, double x, double y, double z, double prec)
		{
			// Same search as getNearestElemento, but the distance is 3D and includes z, and the
			// candidate point always comes from getImpiantoPoint(1), whatever the draw mode.
			point3D pt = new point3D(x, y, z);
			double dist;

			double min = 1e9;
			string lnk = null;
			string Piano = "";
			ICsiElementoImpianto objApp=null;

			csiObject piano=getObjPiano();
			if (piano != null)
				Piano = piano.getVarS("Nome");

			if (dir == 0)
				checkOrigini();
			else if (dir == 1)
				checkRecapiti();

			if (dir == 0)
			{
				if (_ListofOrigini != null)
				{
					for (int i = 1; i <= _ListofOrigini.Length; i++)
					{
						if (!_ListofOrigini[i - 1].Equals("(non assegnato)"))
						{
							objApp = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), _ListofOrigini[i - 1], false);
							if (objApp != null && objApp.getNomePiano().Equals(Piano))
							{
								point3D pt1= objApp.getImpiantoPoint(1);
								dist = geometry.calcDist3D(pt, pt1);
								if (dist < min)
								{
									min = dist;
									lnk = objApp.getLinkName();
								}
							}
						}
					}
				}
			}
			else if (dir == 1)
			{
				if (_ListofRecapiti != null)
				{
					for (int i = 1; i <= _ListofRecapiti.Length; i++)
					{
						if (!_ListofRecapiti[i - 1].Equals("(non assegnato)"))
						{
							objApp = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), _ListofRecapiti[i - 1], false);
							if (objApp != null && objApp.getNomePiano().Equals(Piano))
							{
								point3D pt1 = objApp.getImpiantoPoint(1);
								dist = geometry.calcDist3D(pt, pt1);
								if (dist < min)
								{
									min = dist;
									lnk = objApp.getLinkName();
								}
							}
						}
					}
				}
			}

			if (min <= prec)
				return lnk;
			else
				return null;
		}

		/// <summary>
		/// Looks up "Piano." plus the Piano name. If that is a type-400 object, returns its
		/// quota_pc plus the mode-0 Z (6.0 + 0.5 = 6.5); otherwise returns the mode-0 Z alone.
		/// </summary>
		public double getQuota(int pos)
		{
			csiObject piano = csiObjectLink.getCsiObjectByName(component, "Piano." + Piano);
			if (piano != null && piano.csiType()==400)
				return piano.getVarD("quota_pc") + this.getZ(0);
			return this.getZ(0);
		}

		/// <summary>
		/// Shifts the first vertex of segments starting at elemMove and the last vertex of those
		/// ending there by the same delta. A segment with both ends on elemMove gets both ends
		/// moved. Returns true if any segment changed. Objects of ot_typeDiram must be
		/// csiFlowSegment, or the cast throws.
		/// </summary>
		public static bool updateEstremi(csiComponent component, csiDrawMode mode, int ot_typeDiram, csiProduct elemMove, point3D fromPt, point3D toPt)
		{
			bool res = false;
			csiObject[] orig = component.getObjects(ot_typeDiram, "Origine", elemMove.getLinkName());
			csiObject[] ends = component.getObjects(ot_typeDiram, "Recapito", elemMove.getLinkName());

			// Returns false without changes when neither query returns an array. Empty arrays also
			// give false, because their loops do nothing.
			if (Object.Equals(orig, null) && Object.Equals(ends, null))
				return false;

			// Only x and y move, e.g. moving from (10,5) to (12,4) shifts the ends by (+2,-1); z
			// is left as it is.
			double dx = toPt.x - fromPt.x;
			double dy = toPt.y - fromPt.y;

			if (!Object.Equals(orig, null))
			{
				for (int i = 1; i <= orig.Length; i++)
				{
					csiFlowSegment d = (csiFlowSegment)orig[i - 1];
					// Called for its side effect of refreshing d.coords, which the following lines
					// edit, save and redraw in this mode.
					d.loadCoords(mode.drawmode);
					if (!Object.Equals(d.coords, null))
					{
						d.coords[0].x += dx;
						d.coords[0].y += dy;
						d.saveCoords(mode.drawmode, d.coords);
						d.redraw(mode);
						res = true;
					}
				}
			}
			if (!Object.Equals(ends, null))
			{
				for (int i = 1; i <= ends.Length; i++)
				{
					csiFlowSegment d = (csiFlowSegment)ends[i - 1];
					d.loadCoords(mode.drawmode);
					if (!Object.Equals(d.coords, null))
					{
						d.coords[d.coords.Length-1].x += dx;
						d.coords[d.coords.Length-1].y += dy;
						d.saveCoords(mode.drawmode, d.coords);
						d.redraw(mode);
						res = true;
					}
				}
			}
			return res;
		}

		public virtual bool IsPressure()
		{
			return true;
		}

		/// <summary>
		/// False here; this switch drives the geometry type, the hidden properties, Piano
		/// membership and point versus multi-line drawing across the class.
		/// </summary>
		public virtual bool IsVertical()
		{
			return false;
		}

		public virtual void onChangeOrigine()
		{
			csiObject origine = component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine, false);

			// la condotta deve iniziare dal punto di partenza dell'elemento origeine
			// e terminare nella posizione dell'estremo finale precedente a spostamento dell'origine

			if (Object.Equals(origine, null))
				return;

			if (Object.Equals(coords, null))
				coords = loadCoords(0);

			// The origin's X,Y minus the reference offset from getRif becomes the first point, and
			// the previous last vertex becomes the second. Both are built from x and y only. The
			// result replaces the whole polyline in mode 0, and expandVertex is then applied.
			csiRifInfo rifInfo = getRif(origine);
			point3D pt2=new point3D(origine.getVarD("X")-rifInfo.x, origine.getVarD("Y")-rifInfo.y);
			point3D pt1 = new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y);

			coords = new point3D[2];
			coords[0] = pt2;
			coords[1] = pt1;
			saveCoords(0, coords);
			csiRappresentazioneMultiLinea.expandVertex(this);
		}

		/// <summary>
		/// Mirror of onChangeOrigine: keeps the old first vertex and ends at the Recapito's X,Y
		/// minus its reference offset.
		/// </summary>
		public virtual void onChangeRecapito()
		{
			csiObject recapito = component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito, false);

			if (Object.Equals(recapito, null))
				return;

			if (Object.Equals(coords, null))
				coords = loadCoords(0);

			csiRifInfo rifInfo = getRif(recapito);
			point3D pt1 = new point3D(coords[0].x, coords[0].y);
			point3D pt2 = new point3D(recapito.getVarD("X")-rifInfo.x, recapito.getVarD("Y") - rifInfo.y);

			coords = new point3D[2];
			coords[0] = pt1;
			coords[1] = pt2;
			saveCoords(0, coords);
			csiRappresentazioneMultiLinea.expandVertex(this);

		}

		/// <summary>
		/// Removes every object of each type from getTipoElementiInterni whose Link equals this
		/// segment's link, and sums the counts returned by removeObject. The default empty list
		/// gives 0.
		/// </summary>
		public override int onRemoving()
		{
			int n = 0;
			List<int> tipi = getTipoElementiInterni();
			foreach (int type in tipi)
			{
				csiObject[] objs = component.getObjects(type, "Link", getLink());
				if (!Object.Equals(objs, null))
				{
					foreach (csiObject o in objs)
						n += component.removeObject(o.csiType(), o.ID);
				}
			}
			return n;
		}

		/// <summary>
		/// A pasted copy loses both links. Since updateConnessioni(null) returns at once, the links
		/// stay empty until a later location update.
		/// </summary>
		public override void onPasteClipboard()
		{
			setVar("Origine", "");
			setVar("Recapito", "");
			updateConnessioni(null);
		}
	}
}
