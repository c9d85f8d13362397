/*
 * Computes coordinates of the unknown internal vertices of a chain from measured side lengths and
 * angles. The chain runs from known points A and P1 to known points Pn and B. init can prefill all
 * inputs from a CAD selection of points and measure sides and angles from their positions. recalc
 * parses the Lati and Angoli strings and checks their counts against the vertex list. It passes
 * everything to Topo.calcPoligonaleApertaVincolata, then stores the closure errors and the
 * returned points, kept as a semicolon string in the tCoordinate variable and cached in tCoords.
 * The Disegna command then creates or moves point objects for all vertices in the associated CAD
 * view.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace selbeZa
{
	public class csiCalcPoligonale : csiCalcObject
	{
        const string catVerticeA = "B) Vertice A";
        const string catVerticeP1  = "C) Vertice P1";
        const string catVerticePn = "D) Vertice Pn";
        const string catVerticeB = "E) Vertice B";
        const string catVertici = "F) Vertici interni incogniti";
        const string catLetture = "G) Letture";
        const string catRisultati = "H) Risultati";

        /// <summary>
        /// Cache shared by loadTCoords, saveTCoords and loadCoords. Once set, loadTCoords returns
        /// it without reparsing, so saveTCoords must update it together with the stored variable.
        /// </summary>
        public tPoint[] tCoords;
		/// <summary>
		/// Rebuilt as a new array from tCoords on each loadCoords call, so Draw can rescale its
		/// entries without touching tCoords.
		/// </summary>
		public point3D[] coords;

		public csiCalcPoligonale(csiComponent component) : base(component, 0) { }
		public csiCalcPoligonale(csiComponent component, int index) : base(component, index) { init(); }
		public csiCalcPoligonale(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		#region override
		public override void setDefault()
		{
			base.setDefault();
		}
		/// <summary>
		/// Prefills inputs only when a CAD view is associated and the c$ selection is not empty;
		/// otherwise the variables keep their values.
		/// </summary>
		public override void init()
		{
			base.init();
			if (!Equals(component.getAssociateCADView(csiType()), null))
			{
				if (component.getCountSelection("c$") > 0)
				{
					csiObject[] objects = component.getSelectionObjects("c$", 523);
					if (!Equals(objects,null))
					{
						// vertici
						Vertici = "";
						// Selection order decides roles. With six points S1..S6, S1 is A, S2 is
						// P1, S5 is Pn, S6 is B and Vertici becomes "S3 S4". The i == 2 test comes
						// before the last two, so a three-point selection never sets Pn and a
						// two-point one never sets B.
						for (int i = 1; i <= objects.Length; i++)
						{
							// An object of another type ends init at once, keeping what was
							// assigned so far and skipping the side and angle measurement.
							if (objects[i - 1].csiType() != 523) return;
							string Nome = objects[i - 1].getVarS("Nome");
							// Coordinates come from the point found by name. When no point has
							// that name, the role still gets the name but its Est/Nord keep their
							// previous values.
							csiPuntoTopografico obj = csiPuntoTopografico.find(component, Nome);
							if (i == 1)
							{
								NomeA = Nome;
							}
							else if (i == 2)
							{
								NomeP1 = Nome;
							}
							else if (i == objects.Length-1)
							{
								NomePn = Nome;
							}
							else if (i == objects.Length)
							{
								NomeB = Nome;
							}
							else
							{
								if (!Vertici.Equals("")) Vertici += " ";
								Vertici += Nome;
							}
							// coords
							if (!Equals(obj,null))
							{
								if (i == 1)
								{
									EstA = obj.X;
									NordA = obj.Y;
								}
								else if (i == 2)
								{
									EstP1 = obj.X;
									NordP1 = obj.Y;
								}
								else if (i == objects.Length-1)
								{
									EstPn = obj.X;
									NordPn = obj.Y;
								}
								else if (i == objects.Length)
								{
									EstB = obj.X;
									NordB = obj.Y;
								}
							}
						}

						// misure lati
						Lati = "";
						for (int i = 1; i <= nLati; i++)
						{
							if (i == 1)
								Lati = getDistLato(i).ToString("0.##");
							else
								Lati = Lati + " " + getDistLato(i).ToString("0.##");
						}

						// angoli
						Angoli = "";
						for (int i = 1; i <= nAngoli; i++)
						{
							if (i == 1)
								Angoli = getAngoloVertice(i).ToString("0.##");
							else
								Angoli = Angoli + " " + getAngoloVertice(i).ToString("0.##");
						}

					}
				}
			}
		}
		public override int getIcon(int mode) { return 1138; }
		public override string objectName() { return "CalcPoligonale"; }
		public override int csiType() { return 3299; }
		/// <summary>
		/// Returns null when nothing is stored or loadTCoords rejects the stored string.
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
            tCoords = loadTCoords();
            if (Equals(tCoords, null)) return null;
            coords = new point3D[tCoords.Length];
            for (int i = 1; i <= tCoords.Length; i++)
            {
                coords[i - 1] = new point3D(tCoords[i - 1].x, tCoords[i - 1].y, tCoords[i - 1].z);
            }
            return coords;
        }
		/// <summary>
		/// Parses the tCoordinate variable, a flat "x;y;z;x;y;z" list, into points rounded to two
		/// decimals and caches them. Example: "1;2;0;3;4;0" gives (1,2,0) and (3,4,0). Fewer than
		/// six fields (two points) yields null, and an empty or missing string returns the
		/// still-null cache.
		/// </summary>
		public tPoint[] loadTCoords()
		{
            if (!Equals(this.tCoords, null)) return this.tCoords;

            string tCoordinate = getVarS("tCoordinate");
            if (Equals(tCoordinate, null)) return this.tCoords;
            if (tCoordinate.Equals("")) return this.tCoords;

            string[] punti = tCoordinate.Split(';');
            if (punti.Length < 6) return null;
            tCoords = new tPoint[punti.Length / 3];
            int iFrom = 1;
            int iTo = 1;
            while (iFrom <= punti.Length)
            {
                tCoords[iTo - 1] = new tPoint(Math.Round(Convert.ToDouble(punti[iFrom - 1]), 2), Math.Round(Convert.ToDouble(punti[iFrom]), 2), Math.Round(Convert.ToDouble(punti[iFrom + 1]), 2));
                iFrom = iFrom + 3;
                iTo = iTo + 1;
            }
            return tCoords;
		}
        /// <summary>
        /// Writes x;y;z triples joined by ';', the format loadTCoords parses, then replaces the
        /// cache. When row is null nothing is stored and the cache stays as it was.
        /// </summary>
        public void saveTCoords(tPoint[] tCoords)
		{
			if (Equals(row, null)) return;
            string tCoordinate = "";
            for (int i = 1; i <= tCoords.Length; i++)
			{
                if (i > 1) tCoordinate += ";";
                tCoordinate = tCoordinate + tCoords[i - 1].x.ToString() + ";" + tCoords[i-1].y.ToString() + ";" + tCoords[i - 1].z.ToString();
                
            }
            setVar("tCoordinate", tCoordinate);
            this.tCoords = tCoords;
        }
        /// <summary>
        /// Adds Disegna only when a CAD view is associated for this type. Its cmd number is the
        /// next ordinal after the inherited commands, and the entry is keyed by title, which is how
        /// ExecuteAction finds it.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
			
			if (component.getAssociateCADView(csiType()) != null)
			{
				int cmd;
				csiActionCommand c;
				cmd = commands.Count + 1;
				c = new csiActionCommand(component, this);
				c.bSend2obj = true;
				c.cmd = cmd;
				c.icon = 1058;
				c.ot_type = csiType();
				c.title = "Disegna";
                c.bDataEditView = true;
                c.bDataListView = true;
				commands.Add(c.title, c);
			}
			
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is mapped back to a command title. Aggiorna does nothing here and,
			// like any title other than Disegna, falls through to the base handler.
			string cmd = component.getCommandKey(getCommands(), action);
			if (cmd.Equals("Aggiorna"))
			{
			}
			else if (cmd.Equals("Disegna"))
			{
                Draw(component.getAssociateCADView(csiType()));
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override bool recalc(string name)
		{
            setVar("Stato", "Calcolo non eseguito");
            if (name.Equals("@create")) return true;
            // lati
            string[] lati = Lati.Replace("\r\n", " ").Replace("  ", " ").Split(new char[]{ ' ', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (Equals(lati, null) || lati.Length != nLati)
            {
                setVar("Stato", "Misure degli lati non corretto");
                return true;
            }
            List<double> listLati = new List<double>();
            for (int i = 1; i <= nLati; i++)
            {
                listLati.Add(Convert.ToDouble(lati[i - 1]));
            }
            // angoli
            tAngle.b0200 = false;
            string[] angoli = Angoli.Replace("\r\n", " ").Replace("  ", " ").Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (Equals(angoli, null) || angoli.Length != nAngoli)
            {
                setVar("Stato", "Misure degli angoli non corrette");
                return true;
            }
            List<tAngle> listAngoli = new List<tAngle>();
            for (int i = 1; i <= nAngoli; i++)
            {
                // Read with mAngle.cent, matching the 200/pi scaling getAngoloVertice applies when
                // init prefills Angoli.
                listAngoli.Add(new tAngle(Convert.ToDouble(angoli[i - 1]), mAngle.cent));
            }
            // nord e est
            tPoint A = new tPoint(EstA, NordA);
            tPoint P1 = new tPoint(EstP1, NordP1);
            tPoint Pn = new tPoint(EstPn, NordPn);
            tPoint B = new tPoint(EstB, NordB);
            double[] errors = null;
            // The first three entries of errors are read back as ea, ex and ey, so this call is
            // relied on to fill at least three.
            tPoint[] tCoords = Topo.calcPoligonaleApertaVincolata(A, P1, listAngoli, listLati, Pn, B, ref errors);
            ea = errors[0];
            ex = errors[1];
            ey = errors[2];
            // Saving also refreshes the tCoords cache, so Draw and the tCoordinate property see
            // the new points.
            saveTCoords(tCoords);
            setVar("Stato", "Calcolo eseguito con successo");
            return true;
        }

        /// <summary>
        /// Counts the pieces of Vertici split on space, comma or semicolon, empty pieces included,
        /// so an empty string counts as one and "P2  P3" as three.
        /// </summary>
        public int getNumVerticiInterni()
        {
            string[] vertici = Vertici.Split(new char[] { ' ', ',', ';' });
            if (!Equals(vertici, null)) return vertici.Length;
            return 0;
        }
        /// <summary>
        /// Length of side i along the chain P1, internal vertices in Vertici order, Pn, between the
        /// points found by name. Example with "P2 P3": side 1 is P1-P2, side 2 P2-P3, side 3 P3-Pn.
        /// Returns 0 when a name has no point, i is outside 1..nLati, or this space-only split
        /// disagrees with nLati - 1, as when Vertici also uses commas.
        /// </summary>
        public double getDistLato(int i)
        {
            csiPuntoTopografico objA = null;
            csiPuntoTopografico objB = null;
            csiPuntoTopografico objC = null;
            csiPuntoTopografico objD = null;
            string[] vertici = Vertici.Split(new char[] { ' ' });
            double dist = 0;
            if (!Equals(vertici, null) && vertici.Length == nLati - 1)
            {
                if (i == 1)
                {
                    objA = csiPuntoTopografico.find(component, NomeP1);
                    objB = csiPuntoTopografico.find(component, vertici[0]);
                    if (!Equals(objA, null) && !Equals(objB, null))
                        dist = geometry.getDist(objA.getPoint(0), objB.getPoint(0), true);
                }
                else if (i == nLati)
                {
                    objB = csiPuntoTopografico.find(component, vertici[vertici.Length - 1]);
                    objD = csiPuntoTopografico.find(component, NomePn);
                    if (!Equals(objB, null) && !Equals(objD, null))
                        dist = geometry.getDist(objB.getPoint(0), objD.getPoint(0), true);
                }
                else if (i > 1 && i < nLati)
                {
                    objB = csiPuntoTopografico.find(component, vertici[i - 2]);
                    objC = csiPuntoTopografico.find(component, vertici[i - 1]);
                    if (!Equals(objB, null) && !Equals(objC, null))
                        dist = geometry.getDist(objB.getPoint(0), objC.getPoint(0), true);
                }
            }
            return dist;
        }
        /// <summary>
        /// Angle at vertex i of the chain A, P1, internal vertices, Pn, B, between its two
        /// neighbours, returned in gon; vertex 1 is P1 and vertex nAngoli is Pn. Example with
        /// Vertici "P2" (nAngoli 3): angle 1 is A-P1-P2, angle 2 P1-P2-Pn, angle 3 P2-Pn-B. Returns
        /// 0 under the same conditions as getDistLato.
        /// </summary>
        public double getAngoloVertice(int i)
        {
            csiPuntoTopografico objA = null;
            csiPuntoTopografico objB = null;
            csiPuntoTopografico objC = null;
            csiPuntoTopografico objD = null;
            csiPuntoTopografico objE = null;
            csiPuntoTopografico objF = null;
            csiPuntoTopografico objG = null;
            string[] vertici = Vertici.Split(new char[] { ' ' });
            double angd = 0;
            if (!Equals(vertici, null) && vertici.Length == nLati - 1)
            {
                if (i == 1)
                {
                    objA = csiPuntoTopografico.find(component, NomeA);
                    objB = csiPuntoTopografico.find(component, NomeP1);
                    objC = csiPuntoTopografico.find(component, vertici[0]);
                    if (!Equals(objA, null) && !Equals(objB, null) && !Equals(objC, null))
                        angd = geometry.getVertexAngleRAD(objA.getPoint(0), objB.getPoint(0), objC.getPoint(0));
                }
                else if (i == nAngoli)
                {
                    objC = csiPuntoTopografico.find(component, vertici[vertici.Length - 1]);
                    objF = csiPuntoTopografico.find(component, NomePn);
                    objG = csiPuntoTopografico.find(component, NomeB);
                    if (!Equals(objC, null) && !Equals(objF, null) && !Equals(objG, null))
                        angd = geometry.getVertexAngleRAD(objC.getPoint(0), objF.getPoint(0), objG.getPoint(0));
                }
                else if (i == 2)
                {
                    objB = csiPuntoTopografico.find(component, NomeP1);
                    objC = csiPuntoTopografico.find(component, vertici[i - 2]);
                    if (i - 1 < vertici.Length) objD = csiPuntoTopografico.find(component, vertici[i - 1]);
                    else objD = csiPuntoTopografico.find(component, NomePn);
                    if (!Equals(objB, null) && !Equals(objC, null) && !Equals(objD, null))
                        angd = geometry.getVertexAngleRAD(objB.getPoint(0), objC.getPoint(0), objD.getPoint(0));
                }
                else if (i > 1 && i == nAngoli - 1)
                {
                    objC = csiPuntoTopografico.find(component, vertici[i - 3]);
                    objD = csiPuntoTopografico.find(component, vertici[i - 2]);
                    objE = csiPuntoTopografico.find(component, NomePn);
                    if (!Equals(objC, null) && !Equals(objD, null) && !Equals(objE, null))
                        angd = geometry.getVertexAngleRAD(objC.getPoint(0), objD.getPoint(0), objE.getPoint(0));
                }
                else if (i > 1 && i < nAngoli)
                {
                    objC = csiPuntoTopografico.find(component, vertici[i - 2]);
                    objD = csiPuntoTopografico.find(component, vertici[i - 1]);
                    if (i < vertici.Length) objE = csiPuntoTopografico.find(component, vertici[i]);
                    else objE = csiPuntoTopografico.find(component, NomePn);
                    if (!Equals(objC, null) && !Equals(objD, null) && !Equals(objE, null))
                        angd = geometry.getVertexAngleRAD(objC.getPoint(0), objD.getPoint(0), objE.getPoint(0));
                }
            }
            // Radians to gon: pi becomes 200 and a right angle 100.
            angd = angd * 200 / Math.PI;
            return angd;
        }
        /// <summary>
        /// Needs at least five stored points. The four fixed vertices are created or moved to their
        /// Est/Nord values, while internal names are placed at the computed coordinates.
        /// </summary>
        public void Draw(IEdsCADView cadView)
        {
            if (!Equals(cadView, null))
            {
                coords = loadCoords(0);
                if (!Equals(coords, null) && coords.Length >= 5)
                {
                    // per ogni ordinata moltiplico per 100
                    for (int i = 1; i <= coords.Length; i++)
                    {
                        coords[i - 1] = coords[i - 1].toScale(100);
                    }
                    // Drops the first and last stored point, so internal vertex k (1-based) is
                    // read from pointsV[k], the third stored point onward. Example: six points and
                    // Vertici "P2 P3" put P2 at point 3 and P3 at point 4.
                    point3D[] pointsV = new point3D[coords.Length - 2];
                    for (int i = 2; i < coords.Length; i++)
                        pointsV[i - 2] = coords[i - 1];
                    csiPuntoTopografico punto;
                    // An existing point is matched by Nome and moved; a missing one is added at z
                    // 0 and given the name. Each one is then redrawn in the view's draw mode.
                    punto = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
                    if (Equals(punto, null))
                    {
                        punto = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                        punto.Nome = NomeA;
                    }
                    else
                    {
                        punto.X = EstA;
                        punto.Y = NordA;
                    }
                    punto.redraw(cadView.getCsiDrawMode());

                    punto = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
                    if (Equals(punto, null))
                    {
                        punto = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                        punto.Nome = NomeB;
                    }
                    else
                    {
                        punto.X = EstB;
                        punto.Y = NordB;
                    }
                    punto.redraw(cadView.getCsiDrawMode());

                    punto = (csiPuntoTopografico)component.getObject(523, "Nome", NomeP1);
                    if (Equals(punto, null))
                    {
                        punto = csiPuntoTopografico.add(component, "", new point3D(EstP1, NordP1, 0));
                        punto.Nome = NomeP1;
                    }
                    else
                    {
                        punto.X = EstP1;
                        punto.Y = NordP1;
                    }
                    punto.redraw(cadView.getCsiDrawMode());

                    punto = (csiPuntoTopografico)component.getObject(523, "Nome", NomePn);
                    if (Equals(punto, null))
                    {
                        punto = csiPuntoTopografico.add(component, "", new point3D(EstPn, NordPn, 0));
                        punto.Nome = NomePn;
                    }
                    else
                    {
                        punto.X = EstPn;
                        punto.Y = NordPn;
                    }
                    punto.redraw(cadView.getCsiDrawMode());

                    // The names must number exactly pointsV.Length - 2, the stored points minus
                    // four, or no internal vertex is drawn; empty pieces count here too.
                    string[] nomi = Vertici.Split(new char[] { ' ', ';', ',' });
                    if (!Equals(nomi, null) && nomi.Length == pointsV.Length - 2)
                    {
                        for (int i = 1; i <= nomi.Length; i++)
                        {
                            // toScale(0.01) reverses the earlier scaling by 100, so the point gets
                            // the computed coordinates.
                            point3D p = pointsV[i].toScale(0.01);
                            punto = (csiPuntoTopografico)component.getObject(523, "Nome", nomi[i - 1]);
                            if (Equals(punto, null))
                            {
                                punto = csiPuntoTopografico.add(component, "", new point3D(p.x, p.y, 0));
                                punto.Nome = nomi[i - 1];
                            }
                            else
                            {
                                punto.X = p.x;
                                punto.Y = p.y;
                            }
                            punto.redraw(cadView.getCsiDrawMode());
                        }

                    }
                }
            }
        }



        [DisplayName("Nome")]
        [Description("Nome del vertice A")]
        [Category("B) Vertice A")]
        public string NomeA
        {
            get { return getVarS("NomeA"); }
            set { setVar("NomeA", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice A")]
        [Category("B) Vertice A")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstA
        {
            get { return getVarD("EstA"); }
            set { setVar("EstA", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice A")]
        [Category("B) Vertice A")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordA
        {
            get { return getVarD("NordA"); }
            set { setVar("NordA", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice P1")]
        [Category("C) Vertice P1")]
        public string NomeP1
        {
            get { return getVarS("NomeP1"); }
            set { setVar("NomeP1", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice P1")]
        [Category("C) Vertice P1")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstP1
        {
            get { return getVarD("EstP1"); }
            set { setVar("EstP1", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice P1")]
        [Category("C) Vertice P1")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordP1
        {
            get { return getVarD("NordP1"); }
            set { setVar("NordP1", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice Pn")]
        [Category("D) Vertice Pn")]
        public string NomePn
        {
            get { return getVarS("NomePn"); }
            set { setVar("NomePn", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice Pn")]
        [Category("D) Vertice Pn")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstPn
        {
            get { return getVarD("EstPn"); }
            set { setVar("EstPn", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice Pn")]
        [Category("D) Vertice Pn")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordPn
        {
            get { return getVarD("NordPn"); }
            set { setVar("NordPn", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice B")]
        [Category("E) Vertice B")]
        public string NomeB
        {
            get { return getVarS("NomeB"); }
            set { setVar("NomeB", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice B")]
        [Category("E) Vertice B")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstB
        {
            get { return getVarD("EstB"); }
            set { setVar("EstB", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice B")]
        [Category("E) Vertice B")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordB
        {
            get { return getVarD("NordB"); }
            set { setVar("NordB", value); }
        }

        /// <summary>
        /// nLati, nAngoli, the side and angle helpers and Draw all derive their counts and names
        /// from this list.
        /// </summary>
        [DisplayName("Vertici interni")]
        [Description("Elenco nomi dei vertici separati da spazio. Devono essere N-2.\nEs: P2 P3 P4 P5")]
        [Category("F) Vertici interni incogniti")]
        public string Vertici
        {
            get { return getVarS("Vertici"); }
            set { setVar("Vertici", value); }
        }

        [DisplayName("Misure dei lati")]
        [Description("Numero di lati misurati")]
        [Category("G) Letture")]
        public int nLati
        {
            // Sides run from P1 to Pn through the internal vertices, one more than their count:
            // "P2 P3" gives 3.
            get { return getNumVerticiInterni() + 1; }
        }

        [DisplayName("Misure degli angoli")]
        [Description("Numero di angoli misurati")]
        [Category("G) Letture")]
        public int nAngoli
        {
            // Angles are taken at P1, each internal vertex and Pn: "P2 P3" gives 4.
            get { return getNumVerticiInterni() + 2; }
        }

        [DisplayName("Lati misurati")]
        [Description("Misure dei lati separati da spazio. Devono essere pari a N-1")]
        [Category("G) Letture")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Lati
        {
            get { return getVarS("Lati"); }
            set { setVar("Lati", value); }
        }

        [DisplayName("Angoli misurati")]
        [Description("Letture degli angoli separati da spazio. Devono essere pari a N")]
        [Category("G) Letture")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Angoli
        {
            get { return getVarS("Angoli"); }
            set { setVar("Angoli", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Errore angolare")]
        [Description("Errore di chiusura angolare")]
        [Category("H) Risultati")]
        [Decimal(6)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ea
        {
            get { return getVarD("ea"); }
            set { setVar("ea", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Errore di chiusura laterale (x)")]
        [Description("Errore di chiusura laterale")]
        [Category("H) Risultati")]
        [Decimal(6)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ex
        {
            get { return getVarD("ex"); }
            set { setVar("ex", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Errore di chiusura laterale (y)")]
        [Description("Errore di chiusura laterale")]
        [Category("H) Risultati")]
        [Decimal(6)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ey
        {
            get { return getVarD("ey"); }
            set { setVar("ey", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Coordinate")]
        [Description("Coordinate")]
        [Category("H) Risultati")]
        public tPoint[] tCoordinate
        {
            // Goes through loadTCoords on every read, returning the cache or parsing the stored
            // string.
            get { return loadTCoords(); }
        }

        [DisplayName("Stato del calcolo")]
        [Description("Descrive lo stato del calcolo o evidenzia problemi di input")]
        [Category("H) Risultati")]
        public string Stato
        {
            // No setter: recalc writes it through setVar, so it stays read-only in the grid.
            get { return getVarS("Stato"); }
        }
        #endregion
    }
}
