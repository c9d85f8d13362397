/*
 * Computes the geometry of a retaining wall and the resultant thrusts acting on it, all held in
 * shared fields of the partial class Muro. CalcolaGeometria builds the vertex table Vertici for a
 * cantilever (Tipo 0) or gravity wall. It then merges the wall weight with any spur or sidewalk
 * weight into Gm, Xb and Yb, and gives each soil layer in Strati its top elevation y, counting
 * down from FH. The vertex helpers turn one-based vertex numbers into Vertici rows, in metres or
 * centimetres. The force routines walk the layers in order and store results on each layer and in
 * SpintaT, SpintaQ, SpintaW and SpintaC. They need each layer's ka to be set already, and the
 * seismic routine also reads the per-layer Spit, Spic and SpiqUnif written by the static routines.
 */
using System;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Calcola le geometria del muro
        /// </summary>
        public void CalcolaGeometria()
        {
            // Paired with the exit log at the end, so a trace shows where the geometry pass starts
            // and stops.
            AddLog("->CalcolaGeometria()");
            // Tipo 0 picks the cantilever vertex layout; any other value builds the gravity
            // layout.
            if (Tipo == 0)
            {
                creaVerticiMuroAMensola();
                //Vertici finali
                //
                //    9|      10           8
                //
                //              7            6
                //    4|        5            3
                //                      2
                //    1

                //vettore ordinato per ordinata, questi vertici sono attraversati dal terrapieno. La base superiore è 4-5
                //
                //  9			
                //  10			
                //  4			8
                //  5			6
                //      7
                //  2		3
                // 1
            }
            else
            {
                creaVerticiMuroAGravità();
                //'Vertici finali
                //'
                //'    10                8
                //'
                //'          9      7     6
                //'
                //'    4          5       3
                //'                          2
                //'    1

                //vettore ordinato per ordinata, questi vertici sono attraversati dal terrapieno. La base superiore è 4-5
                //
                // 10			
                // 4			8
                //  9			7
                //      9	    6
                //5			3
                //      2
                // 1
            }

            //
            // calcola i baricentri delle aree e tratto i pesi
            calcBaricentriEPesi();

            // FH is the ordinate difference between the Vertici rows vp1 and vp2, which the vertex
            // builder just chose; later steps may extend it by the spur height.
            FH = Vertici[vp1, 1] - Vertici[vp2, 1];   // vengono individuati i vertici, a seconda che
            Base = Lfond;                             // si tratti di muri a gravita o a mensola.
            // Lbase is the top width plus the horizontal run of both inclined faces, e.g. Lsommita
            // 0.3, Hpar 2, Inclv 10° gives 0.3+2·0.176≈0.65, plus HParamInt·tan(Inclm), which is
            // zero when Inclm is 0.
            Lbase = Lsommita + Hpar * Math.Tan(Inclv * Math.PI / 180) + HParamInt * Math.Tan(Inclm * Math.PI / 180);

            // Spur weight and centroid; they stay zero unless PosSper is 1, so they drop out of
            // the weighted sums below.
            double Garm = 0;
            double XXbarm = 0;
            double YYbarm = 0;

            //
            // azzera le aree marc
            //
            Gmarc1 = Gmarc2 = Gmarc3 = Gmarc = 0;

            //
            // azzera i baricentri marc
            //
            xmg1 = xmg2 = xmg3 = ymg1 = ymg2 = ymg3 = 0;

            // First moments of the bare wall, taken before Gm, Xb and Yb are overwritten by the
            // combined values.
            double GXbm = Gm * Xb;
            double GYbm = Gm * Yb;

            if (PosSper == 1)
            {
                // The spur is a Hsper × Bsper rectangle of unit weight Ga; its centroid sits half
                // its width back from the footing end (Vertici[0,0]+Lfond) and half its height
                // below vertex 1.
                Garm = Ga * (Hsper * Bsper);
                XXbarm = Vertici[0, 0] + Lfond - Bsper / 2;
                YYbarm = Vertici[0, 1] - Hsper / 2;
                // Hparz keeps the height without the spur; from the next line on, FH includes
                // Hsper, so the layer elevations below start from the extended height.
                Hparz = FH;
                FH += Hsper;            //viene esteso il muro
            }
            if (bMarc)
            {
                // Fills Gmarc, Gmarc1..3 and xmg/ymg; without a sidewalk they keep the zeros set
                // just above.
                calcParametriMarciapiede();
            }

            if ((PosSper == 1) || bMarc)
            {
                // Weighted average of all parts, e.g. wall Gm 10 at Xb 1 plus spur 2 at XXbarm 2
                // gives Gm 12 and Xb (10+4)/12≈1.17; Xb and Yb use the new combined Gm.
                Gm = Gm + Garm + Gmarc;
                Xb = (GXbm + Garm * XXbarm + Gmarc1 * xmg1 + Gmarc2 * xmg2 + Gmarc3 * xmg3) / Gm;
                Yb = (GYbm + Garm * YYbarm + Gmarc1 * ymg1 + Gmarc2 * ymg2 + Gmarc3 * ymg3) / Gm;
            }

            // Layers must be set top to bottom, because each layer's top is derived from the one
            // before it.
            for (int i = 0; i < Strati.Count; i++)
            {
                strato = Strati[i];
                // The first two branches both give FH; only a nonzero eps_terreno with FlagFeps
                // raises the top layer by the slope over Lm, e.g. FH 3, Lm 2, 10° gives
                // 3+2·0.176≈3.35.
                if (i == 0 && eps_terreno == 0)
                {
                    strato.y = FH;
                }
                else if (i == 0 && eps_terreno != 0 && !FlagFeps)
                {
                    strato.y = FH;
                }
                else if (i == 0 && eps_terreno != 0 && FlagFeps)
                {
                    strato.y = FH + Lm * Math.Tan(eps_terreno * Math.PI / 180);
                }
                else
                {
                    // Next top equals the previous top minus its thickness _s(), e.g. tops 3.35
                    // and 1.35 for a first layer 2 thick.
                    strato.y = Strati[i - 1].y - Strati[i - 1]._s();
                }
            }


            //Creatiamo i vertici mensole
            //è necessario considerare area e baricentri marciapiedi
            if (Tipo == 0)
            {
                // Only cantilever walls get their slab vertices, built after FH, the layer tops
                // and the combined weight are final.
                creaVerticiMensole();
            }

            AddLog("Altezza=" + FH);
            AddLog("Xb=" + ExtConvert.ToString(Xb) + " Yb=" + ExtConvert.ToString(Yb));
            AddLog("<-CalcolaGeometria()");
        }
        /// <summary>
        /// Individua le coordinate di un vertice
        /// </summary>
        /// <param name="i">(int) numero del vertice</param>
        /// <param name="u">(uSdM) unità di misura</param>
        /// <returns>(point2D) coordinate del vertice</returns>
        /// <remarks>
        /// :
        /// |---------------------------------------------------------------------------------------
        /// |Num	punto   |
        /// |---------------------------------------------------------------------------------------
        /// |	1	|	piede
        /// |	2	|	punta mensola
        /// |	3	|	estremità esterna sommita muro
        /// |	4	|	estremità terrapieno sommita muro
        /// |	4a	|	estremità esterna sommita muro a gravità taglio orizzontale (PosSper=1)
        /// |	4b	|	estremità terrapieno sommita muro a gravità taglio orizzontale (PosSper=1)
        /// |	5	|	punto in comune con mensola
        /// |	6	|	bordo estremo interno della mensola (unico punto in cui la mensola ha taglio verticale)
        /// |	7	|	bordo esterno mensola
        /// |	8	|	piano campagna terrapieno
        /// |	9	|	vertice reciproco di 7
        /// |	10	|	vertici terrapieno su spalle esterne solette anche non di marc.
        /// |100	|	intersezione di 3-4 su 1-8 per le gravità
        /// |101	|	intersezione di 5-6 su 1-8 per le gravità
        /// |	quota di riferimento dei punti = Vertici[][1] riferimento di base = vertici[0][1]
        /// |	posizione di riferimento dei vertici = Vertici[][0] posizione origine = Vertici[0][0]
        /// |=======================================================================================
        ///     :
        /// </remarks>
        public point2D getVertice(int i, uSdM u)
        {
            // k scales metres to centimetres only for uSdM.cm; every other unit returns metres.
            double k = 1;
            if (u == uSdM.cm)
            {
                k = 100;
            }
            // Vertex numbers 1 to 8 map straight to rows 0 to 7; numbers 9, 10 and any other value
            // except 100 and 101 return null.
            if (i <= 8)
            {
                return new point2D(Vertici[i - 1, 0] * k, Vertici[i - 1, 1] * k);
            }
            // Numbers 100 and 101 are not stored rows; they are computed as intersections with
            // segment 1-8, and they are null when no intersection is found.
            if (i == 100)
            {
                return getIntersezione(3, 4, 1, 8, u);
            }
            if (i == 101)
            {
                return getIntersezione(5, 6, 1, 8, u);
            }
            return null;
        }

        /// <summary>
        /// Restituisce la lunghezza del segmento congiungente i vertici indicati
        /// </summary>
        /// <param name="i">(int) vertice numero i</param>
        /// <param name="j">(int) vertice numero j</param>
        /// <param name="u">(uSdM) unità di misura</param>
        /// <returns>(double) lunghezza del segmento</returns>
        public double getDistVertici(int i, int j, uSdM u)
        {
            // Both ends are fetched in the same unit, so the distance comes out in that unit.
            point2D p1 = getVertice(i, u);
            point2D p2 = getVertice(j, u);
            // An unsupported vertex number or a missing intersection yields 0 instead of an
            // exception.
            if (!Equals(p1, null) && !Equals(p2, null))
            {
                return geometry.calcDist(p1.x, p1.y, p2.x, p2.y);
            }
            return 0;
        }

        /// <summary>
        /// Restituisce l'angolo di inclinazione del segmento individuato dai vertici indicati
        /// </summary>
        /// <param name="i">(int) vertice numero i</param>
        /// <param name="j">(int) vertice numero j</param>
        /// <param name="u">(uSdM) unità di misura,
        /// se indicato uSdM.grado_sd gli angoli sono misurati in gradi sessagesimali, in tutti gli altri casi gli angoli sono misurati in radianti
        /// </param>
        /// <returns>(double) angolo di inclinazione del segmento</returns>
        public double getInclVertici(int i, int j, uSdM u)
        {
            // Only grado_sd converts the radian result to degrees; every other unit leaves
            // radians.
            double K = 1;
            if (u == uSdM.grado_sd)
            {
                K = 180 / Math.PI;
            }
            // Points are always taken in metres because scaling both ends leaves the angle
            // unchanged.
            point2D a = getVertice(i, uSdM.m);
            point2D b = getVertice(j, uSdM.m);
            if (!Equals(a, null) && !Equals(b, null))
            {
                return geometry.calcAngle(a.x, a.y, b.x, b.y) * K;
            }
            return 0;
        }

        /// <summary>
        /// Restituisce la lunghezza della spezzata formata dai vertici indicati
        /// </summary>
        /// <param name="vi">(int[]) vettore dei vertici della spezzata</param>
        /// <param name="u">(uSdM) unità di misura dei vettori [0][1] ordinate/quote, [0][0] ascisse/posizione</param>
        /// <returns>(double) lunghezza della spezzata</returns>
        public double getDistVertici(int[] vi, uSdM u)
        {
            // Sums consecutive segments, e.g. {1,2,3} gives d(1,2)+d(2,3); an array with fewer
            // than two entries returns 0, and a segment with a null end adds 0.
            double s = 0;
            for (int i = 1; i < vi.Length; i++)
            {
                s += getDistVertici(vi[i - 1], vi[i], u);
            }
            return s;
        }

        /// <summary>
        /// Restituisce il punto di intersezione di due segmenti individuati a partire dai vertici indicati
        /// come parametri. Se non esiste intersezione nei segmenti restituisce <b>Nothing</b>, anche se
        /// invece esiste intersezione tra le rette individuate prolungando i segmenti
        /// </summary>
        /// <param name="v1">(int) vertice numero v1</param>
        /// <param name="v2">(int) vertice numero v2</param>
        /// <param name="v3">(int) vertice numero v3</param>
        /// <param name="v4">(int) vertice numero v4</param>
        /// <returns>(point2D) coordinate dell'intersezione</returns>
        public point2D getIntersezione(int v1, int v2, int v3, int v4, uSdM u)
        {
            // Lines are built from the raw Vertici rows in metres, so only numbers 1 to 8 are
            // valid here; the unit is applied only to the result.
            retta r1 = new retta(Vertici[v1 - 1, 0], Vertici[v1 - 1, 1], Vertici[v2 - 1, 0], Vertici[v2 - 1, 1], false);
            retta r2 = new retta(Vertici[v3 - 1, 0], Vertici[v3 - 1, 1], Vertici[v4 - 1, 0], Vertici[v4 - 1, 1], false);
            // A null from interseca2 is passed back to the caller as null.
            point3D p = r1.interseca2(r2);
            if (!Equals(p, null))
            {
                if (u == uSdM.cm)
                {
                    // The 3D point is scaled to centimetres before being reduced to 2D.
                    p = p.toScale(100);
                }
                return p.get2D();
            }
            return null;
        }

        /// <summary>
        /// Restituisce <b>True</b> se la fondazione del muro è 
        /// diritta <b>False</b> negli altri casi
        /// </summary>
        /// <returns>(bool)</returns>
        public bool isFondazioneDiritta()
        {
            // Straight when both the v pair and the m pair of outer and inner heights match
            // exactly; the comparison is exact floating-point equality.
            return (Hestv - Hintv == 0 && Hestm - Hintm == 0);
        }

        /// <summary>
        /// Restituisce <b>True</b> se la fondazione del muro è a pseudosimmetrica
        /// <b>False</b> negli altri casi
        /// </summary>
        /// <returns>(bool)</returns>
        public bool isFondazionePseudoSimmetrica()
        {
            // Needs both pairs to differ; when only one pair differs, neither this method nor
            // isFondazioneDiritta returns true.
            return (Hestv - Hintv != 0 && Hestm - Hintm != 0);
        }

        /// <summary>
        /// Calcola le grandezze risultanti dal carico concentrato
        /// </summary>
        /// <param name="carico">(Carico) definizione del carico</param>
        void CalcolaCaricoConcentrato(Carico carico)
        {
            // Each call overwrites Fo, Fvert or Mo, so with several concentrated loads of one
            // shape only the last one processed remains; other shapes change nothing.
            if (carico.forma == TipoFormaCarico.forza_orizzontale)
            {
                Fo = carico.q;
            }
            else if (carico.forma == TipoFormaCarico.forza_verticale)
            {
                Fvert = carico.q;
            }
            else if (carico.forma == TipoFormaCarico.coppia)
            {
                Mo = carico.q;
            }
        }

        /// <summary>
        /// Calcola il coefficiente Ka di spinta del terreno senza limitazioni (Culmann)
        /// </summary>
        void CalcolaCoeffTerrenoSpezzato()
        {
            // eps_terreno and Alfa are in degrees and converted here; beta is used as radians.
            double K = eps_terreno * Math.PI / 180;
            // HK is the effective wall height: FH reduced by an Alfa-dependent part of Hintv.
            double HK = FH - (Hintv - Hintv * (Alfa * Math.PI / 180));
            double J = La * Math.Tan(K);
            strato = Strati[0];
            // BRZ is beta less a right angle, the tilt of the back face from vertical.
            double BRZ = beta - Math.PI / 2;
            double fi = strato._fiR();
            double D = Math.Tan(BRZ) + (La - J * Math.Tan(BRZ) * J / Math.Pow(HK + J, 2));
            double F = Math.Sqrt(Math.Pow(1 + Math.Tan(fi), 2) * (1 + D / Math.Tan(fi)));
            double KT = Math.Atan(-Math.Tan(fi) + F);
            // Only the first layer's ka is written; deeper layers keep whatever ka they already
            // had.
            strato.ka = (Math.Tan(KT) - D) / Math.Tan(KT + fi);
        }

        /// <summary>
        /// Calcolo della Ka nel metodo di calcolo coulombiano
        /// </summary>
        void CalcolaCoeffCoulomb()
        {
            AddLog("CalcolaCoeffCoulomb()");
            // Coulomb ka for each layer from beta, the layer's friction angle, wall friction delta
            // and backfill slope K.
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                double K = eps_terreno * Math.PI / 180;
                double A1 = Math.Pow(Math.Sin(beta + strato._fiR()), 2);
                double B1 = Math.Pow(Math.Sin(beta), 2) * Math.Sin(beta - strato._deltaR());
                // When the friction angle is below the slope, the square-root term would be
                // negative; the code then switches strato to the first layer, sets hw to hw_True
                // and records Err.Eps, so C1 and the ka assignment use that layer while A1 and B1
                // still come from the current one.
                if (strato._fiR() - K < 0)
                {
                    strato = Strati[0];
                    hw = hw_True;
                    SetError(Err.Eps);
                }
                double C1 = Math.Pow(1 + Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - K) / (Math.Sin(beta - strato._deltaR()) * Math.Sin(beta + K))), 2);
                strato.ka = A1 / (B1 * C1);
                // The class-level ka keeps the value from the last layer processed.
                ka = strato.ka;
                AddLog("ka=" + ka);
            }
        }

        /// <summary>
        /// Calcola le spinte dovute ai carichi distribuiti sul terreno
        /// </summary>
        void CalcolaSpintaTerreno()
        {
            AddLog("CalcolaSpintaTerreno()");
            //
            // azzera le spinte
            //
            Vet = Ort = Spit = Lant = 0;

            // https://en.wikipedia.org/wiki/Lateral_earth_pressure
            double HK = 0;
            // AlHal carries the previous layer's equivalent surcharge height into the next layer;
            // the middle branch also uses it briefly to hold that layer's thrust.
            double AlHal = 0;
            double HalH = 0;
            double AlHaH = 0;
            double SPT;
            double OR;
            double BRAT;
            double Alte;
            double HaltaHalt;
            double AltaMA;
            double AlptH;
            double HapH;
            double ART;
            double AlHa;
            // Each layer takes one of three branches: the water level hw is above the layer's
            // bottom, the layer's top is at or below hw, or neither; a zero hw always takes the
            // last branch.
            for (int i = 1; i <= Strati.Count; i++)
            {
                StratoTerreno s = Strati[i - 1];
                if (i != 1)
                {             //per gli strati succ al primo
                    // The weight of the layer above becomes an equivalent height of this layer's
                    // soil, e.g. gamma 18 and thickness 2 above a gamma-20 layer gives Alte 1.8;
                    // HaltaHalt is twice the vertical pressure at the top, 72 here.
                    Alte = Strati[i - 2]._gammaR() / s._gammaR() * (Strati[i - 2]._s() + AlHal);
                    HaltaHalt = 2 * Strati[i - 2]._gammaR() * (AlHal + Strati[i - 2]._s());
                }
                else
                {
                    Alte = 0;
                    HaltaHalt = 0;
                }
                AddLog("Strato(" + i + "): z=" + s.z.ToString("0.##") + " gammaR=" + s._gammaR().ToString("0.##") + " s=" + s._s().ToString("0.##") + " ka=" + s.ka.ToString("0.##") + " het=" + Alte.ToString("0.##"));
                if (hw != 0 && hw > (s.y - s._s()))
                {
                    // HK, the depth from the top, first advances only by the part above water,
                    // y-hw.
                    HK += s.y - hw;

                    // Water exactly at the top would divide by zero below, so the dry part gives
                    // no thrust.
                    if (s.y - hw == 0)
                    {
                        SPT = 0;
                        PressAcqua = 0;
                    }
                    else
                    {
                        // Trapezoid area gamma·ka·h·(Alte+h/2), e.g. gamma 18, h 2, ka 0.3, Alte 0
                        // gives 10.8; PressAcqua is the pressure at the water level.
                        SPT = 0.5 * s._gammaR() * Math.Pow(s.y - hw, 2) * s.ka * (1 + 2 * Alte / (s.y - hw));
                        PressAcqua = s._gammaR() * (s.y - hw) * s.ka * (1 + Alte / (s.y - hw));
                    }

                    AltaMA = s._gammaR() * (Alte + (s.y - hw));
                    if (AltaMA == 0)
                    {
                        BRAT = 0;
                    }
                    else
                    {
                        // Height of the trapezoid centroid above the bottom of the dry part; with
                        // HaltaHalt 0 the ratio is 1 and it reduces to the triangle value h/3.
                        BRAT = ((s.y - hw) / 3) * (HaltaHalt + AltaMA) / (HaltaHalt / 2 + AltaMA);
                    }
                    // Converts the lever to a height above the base: FH minus depth reached plus
                    // the centroid height.
                    HapH = FH - HK + BRAT;

                    Spit += SPT;
                    // Lant collects thrust times height; it is divided by Spit after the loop.
                    Lant += SPT * HapH;
                    // Each thrust is split with angle beta minus wall friction: the sine part goes
                    // to Ort, the cosine part to Vet.
                    ART = SPT * Math.Sin(beta - s._deltaR());
                    OR = SPT * Math.Cos(beta - s._deltaR());
                    Ort += ART;
                    Vet += OR;
                    AlHal = Alte;
                    // Below water the unit weight becomes gammaR-1, and the equivalent height is
                    // rescaled to it.
                    Alte = s._gammaR() / (s._gammaR() - 1) * ((s.y - hw) + AlHal);
                    HaltaHalt = 2 * s._gammaR() * (AlHal + (s.y - hw));
                    // Adds the submerged part hw-(y-s), so over both parts HK grows by exactly the
                    // layer thickness.
                    HK += hw - (s.y - s._s());
                    // Same trapezoid form over the submerged depth; that depth is positive in this
                    // branch, so the divisions are defined.
                    AlHaH = 0.5 * (s._gammaR() - 1) * Math.Pow(hw - (s.y - s._s()), 2) * s.ka * (1 + 2 * Alte / (hw - (s.y - s._s())));
                    // The layer keeps its dry plus submerged thrust in Spit and its bottom
                    // pressure in pt.
                    s.Spit = SPT + AlHaH;
                    s.pt = (s._gammaR() - 1) * (hw - (s.y - s._s())) * s.ka * (1 + Alte / (hw - (s.y - s._s())));
                    AltaMA = (s._gammaR() - 1) * (Alte + (hw - (s.y - s._s())));
                    AlptH = (hw - (s.y - s._s())) / 3 * (HaltaHalt + AltaMA) / (HaltaHalt / 2 + AltaMA);
                    HalH = FH - HK + AlptH;
                    Spit += AlHaH;
                    Lant += AlHaH * HalH;
                    ART = AlHaH * Math.Sin(beta - s._deltaR());
                    OR = AlHaH * Math.Cos(beta - s._deltaR());
                    Ort += ART;
                    Vet += OR;
                    AlHal = Alte;
                }
                else if (hw != 0 && s.y <= hw)
                {
                    // Whole layer at submerged weight gammaR-1; a zero thickness yields zero
                    // thrust and pressure.
                    HK += s._s();
                    if (s._s() > 0)
                    {
                        AlHal = 0.5 * (s._gammaR() - 1) * Math.Pow(s._s(), 2) * s.ka * (1 + 2 * Alte / s._s());
                    }
                    else
                    {
                        AlHal = 0;
                    }
                    if (s._s() > 0)
                    {
                        s.pt = (s._gammaR() - 1) * s._s() * s.ka * (1 + Alte / s._s());
                    }
                    else
                    {
                        s.pt = 0;
                    }

                    AltaMA = (s._gammaR() - 1) * (Alte + s._s());
                    // Guards the lever against an all-zero pressure diagram.
                    if ((HaltaHalt + AltaMA) == 0)
                    {
                        AlHaH = 0;
                    }
                    else
                    {
                        AlHaH = s._s() / 3 * (HaltaHalt + AltaMA) / (HaltaHalt / 2 + AltaMA);
                    }

                    HalH = FH - HK + AlHaH;
                    s.Spit = AlHal;
                    Spit += AlHal;
                    Lant += AlHal * HalH;
                    ART = AlHal * Math.Sin(beta - s._deltaR());
                    OR = AlHal * Math.Cos(beta - s._deltaR());
                    Ort += ART;
                    Vet += OR;
                    // AlHal goes back to holding the equivalent height for the next layer.
                    AlHal = Alte;
                }
                else
                {
                    HK += s._s();
                    if (s._s() > 0)
                    {
                        // Dry layer: same trapezoid with full thickness, e.g. gamma 20, s 3, ka
                        // 0.3, Alte 1.8 gives 0.5·20·9·0.3·(1+1.2)=59.4.
                        SPT = 0.5 * s._gammaR() * Math.Pow(s._s(), 2) * s.ka * (1 + 2 * Alte / s._s());
                    }
                    else
                    {
                        SPT = 0;
                    }
                    if (s._s() > 0)
                    {
                        s.pt = s._gammaR() * s._s() * s.ka * (1 + Alte / s._s());
                    }
                    else
                    {
                        s.pt = 0;
                    }
                    s.Spit = SPT;
                    AltaMA = s._gammaR() * (Alte + s._s());
                    if (s._s() > 0)
                    {
                        AlHa = s._s() / 3 * (HaltaHalt + AltaMA) / (HaltaHalt / 2 + AltaMA);
                    }
                    else
                    {
                        AlHa = 0;
                    }
                    // With a sloped backfill and FlagFeps, the lever height includes the top rise
                    // J, as in the layer tops; s is switched to the first layer here, so the delta
                    // used for the components below comes from it.
                    if (eps_terreno != 0 && FlagFeps)
                    {
                        double K = eps_terreno * Math.PI / 180;
                        s = Strati[0];
                        double J = Lm * Math.Tan(K);
                        HalH = FH + J - HK + AlHa;
                    }
                    else
                    {
                        HalH = FH - HK + AlHa;
                    }
                    Spit += SPT;
                    Lant += SPT * HalH;
                    ART = SPT * Math.Sin(beta - s._deltaR());
                    OR = SPT * Math.Cos(beta - s._deltaR());
                    Ort += ART;
                    Vet += OR;
                    AlHal = Alte;
                }
            }

            // Lant becomes the thrust-weighted height of the resultant, or 0 when there is no
            // positive thrust.
            if (Spit > 0)
            {
                Lant = Lant / Spit;
            }
            else
            {
                Lant = 0;
            }

            AddLog("Spit=" + Spit.ToString("0.##") + " Ort=" + Ort.ToString("0.##") + " Vet=" + Vet.ToString("0.##") + " Lant=" + Lant.ToString("0.##"));

            // SpintaT gets total, the two components and the application height.
            SpintaT.set(Spit, Ort, Vet, Lant);
        }

        /// <summary>
        /// Calcola le spinte dovute ai carichi agenti sul terrapieno
        /// </summary>
        void CalcolaCarichi()
        {
            AddLog("CalcolaCarichi()");
            //
            // azzera i valori complessivi
            //
            Spiq = Orq = Veq = Laqq = 0;

            // Uniform loads add into the Unif totals, concentrated ones set Fo, Fvert or Mo, and
            // other shapes are skipped.
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Carico carico = Carichi[i - 1];
                if (carico.forma == TipoFormaCarico.uniforme)
                {
                    CalcolaCaricoUniforme(carico);
                }
                else if (carico.forma == TipoFormaCarico.forza_orizzontale ||
                    carico.forma == TipoFormaCarico.forza_verticale ||
                    carico.forma == TipoFormaCarico.coppia)
                {
                    CalcolaCaricoConcentrato(carico);
                }
            }
            //
            //a questo punto sappiamo il totale delle forze per i carichi uniformi, lineari e concentrati
            //
            Spiq = SpiqUnif + SpiqLin + SpiqConc;
            Orq = OrqUnif + OrqLin + OrqConc;
            Veq = VeqUnif + VeqLin + VeqConc;
            // Lanq is the combined moment over the total, e.g. moments 30 over thrust 10 gives 3;
            // zero thrust gives 0.
            if (Spiq > 0)
            {
                Lanq = (LaqqUnif + LaqqLin + LaqqConc) / Spiq;
            }
            else
            {
                Lanq = 0;
            }
            //
            // aggiorna lo strato di terreno superiore
            //
            strato = Strati[0];
            // Only the top layer's Spiq total is refreshed.
            strato.Spiq = strato.SpiqUnif + strato.SpiqLin + strato.SpiqConc;
            SpintaQ.set(Spiq, Orq, Veq, Lanq);
        }

        /// <summary>
        /// Calcola le grandezze risultanti dal carico uniforme
        /// </summary>
        /// <param name="carico">(Carico) definizione del carico</param>
        void CalcolaCaricoUniforme(Carico carico)
        {
            // HK is the depth down to the bottom of the current layer.
            double HK = 0;
            double K = eps_terreno * Math.PI / 180;

            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                HK += strato._s();
                // HQ scales the surcharge for the backfill slope; with eps_terreno 0 it is
                // sinβ/sinβ = 1.
                double HQ = Math.Sin(beta) / Math.Sin(beta + K);
                // Constant pressure q·HQ·ka over the thickness, e.g. q 10, ka 0.3, s 2 gives 6.
                double SPT = carico.q * HQ * strato._s() * strato.ka;
                strato.pqunif = carico.q * HQ * strato.ka;
                // pq and SpiqUnif add to their existing values, so each uniform load stacks on the
                // earlier ones.
                strato.pq = strato.pq + strato.pqunif;
                strato.SpiqUnif += SPT;
                SpiqUnif += SPT;
                OrqUnif += SPT * Math.Sin(beta - strato._deltaR());
                VeqUnif += SPT * Math.Cos(beta - strato._deltaR());
                // Lever at mid-layer measured from the base, e.g. FH 4 with one 4-thick layer
                // gives 2.
                double AlHa = FH - HK + strato._s() / 2;
                LaqqUnif += SPT * AlHa;
            }
        }

        /// <summary>
        /// Calcola le grandezze risultanti dalla pressione dovuta all'acqua
        /// </summary>
        /// <param name="z">(double) quota di calcolo</param>
        void CalcolaSpintaIdrostatica(double z)
        {
            AddLog("CalcolaSpintaIdrostatica(z=" + z + ")");
            double Alth;
            // Alth is the water depth at z, e.g. z 4, Hmuro 5, hw 2 gives 1, thrust 0.5·gw, lever
            // 1/3.
            Alth = z - (Hmuro - hw);
            if (Alth > 0)
            {
                // Water pressure and thrust are stored on the top layer only.
                strato = Strati[0];
                Spiw = 0.5 * gw * Math.Pow(Alth, 2);
                FLanw = Alth / 3;
                FOrw = Spiw;
                strato.pw = gw * Alth;
                strato.Sw = Spiw;
            }
            else
            {
                // strato is not reassigned on this path, so pw and Sw are cleared on the layer it
                // last referenced.
                Spiw = FLanw = FOrw = strato.pw = strato.Sw = 0;
            }
            // Water thrust is taken as purely horizontal, with zero vertical component.
            SpintaW.set(Spiw, FOrw, 0, FLanw);
        }

        /// <summary>
        /// Calcola le grandezze risultanti dal carico dovuto alla presenza della coesione nel terreno
        /// </summary>
        /// <param name="modo">(int) modo di calcolo</param>
        void CalcolaCoesione(int modo)
        {
            AddLog("CalcolaCoesione(modo=" + modo + ")");
            double K = eps_terreno * Math.PI / 180;
            double SPT = 0;
            double ART = 0;
            double S1, HGK;
            double SPrT = 0;
            double HK = 0;
            double S;
            double ARR;
            double OR;
            Vec = Orc = Swc = Lwc = 0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                // With FlagHwCoes, a layer with its top at or below hw gets no cohesion, and
                // otherwise only the part above water counts, e.g. y 5, s 3, hw 3 gives S 2.
                if (FlagHwCoes)
                {
                    if (strato.y <= hw)
                    {
                        strato.pc = 0;
                        continue;
                    }
                    else if (strato._s() < strato.y - hw)
                    {
                        S = strato._s();
                    }
                    else
                    {
                        S = strato.y - hw;
                    }
                }
                else
                {
                    S = strato._s();
                }
                // HK advances by the counted part S, not always by the full thickness.
                HK += S;
                if (strato._cR() != 0)
                {
                    ARR = Math.Sqrt(strato.ka);
                    // Cohesion lowers the pressure by 2c√ka, e.g. c 10, ka 0.25 gives pc -10 and,
                    // over S 2, a thrust S1 of -20.
                    strato.pc = -2 * strato._cR() * ARR;
                    S1 = -2 * strato._cR() * S * ARR;
                    // Lever at the middle of the counted part, measured from the base.
                    HGK = FH - HK + S / 2;
                    SPT += S1;
                    ART += S1 * HGK;
                    SPrT = S1 * Math.Sin(beta - strato._deltaR());
                    OR = S1 * Math.Cos(beta - strato._deltaR());
                    Orc += SPrT;
                    strato.Spic = S1;
                    Vec += OR;
                }
            }
            // Without cohesion the method returns before writing Spic, Lanc or SpintaC, so they
            // keep their previous values.
            if (SPT == 0)
            {
                return;
            }
            Spic = SPT;
            // Moment and thrust are both negative, so Lanc comes out as a positive height.
            Lanc = ART / Spic;
            SpintaC.set(Spic, Orc, Vec, Lanc);
        }

        /// <summary>
        /// Restituisce true se il muro non ha fondazione
        /// </summary>
        /// <returns></returns>
        bool isGravitàSenzaFondazione()
        {
            if (Tipo == 0)
            {
                return false;
            }
            else
            {
                // && binds before ||, so the wall counts as foundationless when free geometry is
                // off and either both Hestm and Hintm are under 0.005 or Lm is under 0.005.
                return !bFreeGeometry && (Hestm < 0.005 && Hintm < 0.005 || Lm < 0.005);
            }
        }

        /// <summary>
        /// Calcola le azioni risultanti sul muro dovute al prisma di terra
        /// </summary>
        void CalcolaPrismaTerra()
        {
            AddLog("CalcolaPrismaTerra()");
            // Pbx holds a closed polygon of five points, the last repeating the first, outlining
            // the earth prism over the heel.
            double[,] Pbx = new double[5, 2];

            FPpt = 0;
            Psm = 0;
            // With no layers, FPpt and Psm are zero and FTxb, FTyb and FPpq are left untouched.
            if (Strati.Count == 0) return;
            double PP, TYYB, TXXB, BB, HH;
            double HK = 0;
            // Psm becomes the thickness-weighted unit weight over HParamInt, e.g. layers (18, 2)
            // and (20, 2) with HParamInt 3 give (36+20)/3≈18.67; it uses the raw s, not _s().
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                if (HK + strato.s < HParamInt)
                {
                    Psm += strato._gammaR() * strato.s;
                }
                else
                {
                    Psm += strato._gammaR() * (HParamInt - HK);
                }
                HK += strato.s;
                if (HK >= HParamInt)
                {
                    break;
                }
            }
            // If the layers together are thinner than HParamInt, the sum is still divided by
            // HParamInt.
            Psm /= HParamInt;
            PP = FTxb = FTyb = 0;
            // A foundationless gravity wall carries no prism; Psm is still set.
            if (isGravitàSenzaFondazione())
            {
                FPpt = FTxb = FTyb = 0;
                return;
            }
            // Rows 5, 4 and 6 are vertices 6, 5 and 7; the two outer points sit at Lfond, the
            // upper one raised by the slope rise over Lm.
            Pbx[0, 0] = Vertici[5, 0];
            Pbx[0, 1] = Vertici[5, 1];
            Pbx[1, 0] = Vertici[4, 0];
            Pbx[1, 1] = Vertici[4, 1];
            Pbx[2, 0] = Lfond;
            Pbx[2, 1] = Pbx[1, 1];
            if (eps_terreno != 0)
            {
                double J = Lm * Math.Tan(eps_terreno * Math.PI / 180);
                Pbx[2, 1] += J;
            }
            Pbx[3, 0] = Lfond;
            Pbx[3, 1] = Vertici[6, 1];
            Pbx[4, 0] = Pbx[0, 0];
            Pbx[4, 1] = Pbx[0, 1];
            // Signed area and first moments from polygon edges, e.g. square
            // (0,0),(1,0),(1,1),(0,1) gives PP -1, FTxb -0.5, FTyb -0.5, and after division a
            // centroid of (0.5, 0.5); the sign of traversal cancels.
            for (int i = 0; i < 4; i++)
            {
                HH = Pbx[i, 1];
                BB = Pbx[i + 1, 1];
                TXXB = Pbx[i, 0];
                TYYB = Pbx[i + 1, 0];
                PP += (HH + BB) * (TYYB - TXXB) / 2;
                FTxb += (TXXB * TXXB + TXXB * TYYB + TYYB * TYYB) * (HH - BB) / 6;
                FTyb += (HH * HH + HH * BB + BB * BB) * (TYYB - TXXB) / 6;
            }
            double QA = 0;
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Carico carico = Carichi[i - 1];
                if (carico.forma == TipoFormaCarico.uniforme)
                {
                    // Only uniform loads count, spread over the heel length Lm per unit width.
                    QA += carico.q * 1 * Lm;
                }
            }
            FPpq = QA;
            // Prism weight is area times the average unit weight Psm.
            FPpt = PP * Psm;
            // A near-zero area would blow up the centroid, so it is set to zero instead.
            if (Math.Abs(PP) > 0.00001)
            {
                FTxb /= PP;
                FTyb /= PP;
            }
            else
            {
                FTxb = 0;
                FTyb = 0;
            }
        }

        /// <summary>
        /// Calcola le grandezze dovute al sisma
        /// </summary>
        /// <returns>(int) restituisce <b>1</b></returns>
        int CalcolaSpintaSisma()
        {
            AddLog("CalcolaSpintaSisma()");

            double KKh;
            double COMBRZ;
            double COrV;
            double LaK;
            double Bie;
            double HP;
            double Cie;
            double Die;
            double Ks1 = 0;
            double Abi;
            double Bbi;
            double FSPIRO;
            double Aie;
            double SFWE2;
            double Win;
            double SPe;
            double LanerW = 0;
            double Ks2 = 0;
            double SinB;
            double SinX;

            PressInerzia = 0;
            Delta = 0;
            Deltas = 0;
            Lans = 0;
            SPe = 0;
            SspitOR = 0;
            SspitVER = 0;
            SinB = SinX = 0;

            double keps = eps_terreno * Math.PI / 180;
            // w comes from Fs, e.g. Fs 12 gives 0.1 and KKh = atan(0.1) ≈ 5.71°; the same w later
            // scales the inertia forces.
            double w = (Fs - 2) / 100;
            KKh = Math.Atan(w); //a kh
            COMBRZ = keps + KKh;

            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];

                FSPIRO = Math.PI / 2 - beta;
                // The first layer with nonzero La uses the wedge form of
                // CalcolaCoeffTerrenoSpezzato with the seismic angle added.
                if (La != 0 && i == 1)
                {
                    Aie = -FSPIRO;
                    COrV = beta - KKh;
                    LaK = La * Math.Tan(COMBRZ);
                    HP = FH - (Hintv - Hintv * (Alfa * Math.PI / 180));
                    Bie = Math.Tan(Aie) + (La - LaK * Math.Tan(Aie)) * LaK / Math.Pow(HP + LaK, 2);
                    Cie = Math.Sqrt(Math.Pow(1 - Math.Tan(strato._fiR()), 2) * (1 + Bie / Math.Tan(strato._fiR())));
                    Die = Math.Atan(-Math.Tan(strato._fiR()) + Cie);
                    Ks1 = (Math.Tan(Die) - Bie) / Math.Tan(Die + strato._fiR());
                }
                else
                {
                    COrV = beta - KKh;
                    // Same guard as the static case: a friction angle below the combined angle
                    // switches strato to the first layer, sets hw to Fhw_True and records
                    // Err.Eps_Sisma.
                    if (strato._fiR() - COMBRZ < 0)
                    {
                        strato = Strati[0];
                        hw = Fhw_True;
                        SetError(Err.Eps_Sisma);
                    }
                    double DBI = Math.Pow(Math.Sin(COrV + strato._fiR()), 2);
                    Abi = Math.Pow(Math.Sin(COrV), 2) * Math.Sin(COrV - strato._deltaR());
                    Bbi = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - COMBRZ) / Math.Sin(COrV - strato._deltaR()) / Math.Sin(COrV + COMBRZ));
                    Ks2 = DBI / Abi / Math.Pow(1 + Bbi, 2);
                }
                // Face correction factor; for a vertical face (FSPIRO 0) it reduces to cos KKh.
                SFWE2 = Math.Pow(Math.Cos(FSPIRO + KKh), 2) / Math.Pow(Math.Cos(FSPIRO), 2) / Math.Cos(KKh);
                Win = Ks2;
                // ksisma records Ks2 even when Win switches to Ks1 for the first layer.
                ksisma = Win;
                if (La != 0 && i == 1)
                {
                    Win = Ks1;
                }
                // Static soil, cohesion and uniform-load thrust rescaled from ka to Win, e.g. 10
                // with ka 0.3, Win 0.36, factor 1 gives 12.
                SPe = (strato.Spit + strato.Spic + strato.SpiqUnif) / strato.ka * Win * SFWE2;
                // The components are taken from SPe before the next line adds it to itself.
                SinB = SPe * Math.Sin(beta - strato._deltaR());
                SinX = SPe * Math.Cos(beta - strato._deltaR());
                SPe += SPe;
                SspitOR = SspitOR + SinB;
                SspitVER = SspitVER + SinX;
                Delta = Delta + SPe - (strato.Spit + strato.Spic + strato.SpiqUnif);
            }
            // Lan1 is two thirds of FH.
            Lan1 = 2 * FH / 3;
            // Only an FH exactly equal to Hmuro takes this branch: wall inertia from the full
            // weight Gm, plus the prism and surcharge inertia and the water term.
            if (FH == Hmuro)
            {
                SIner = Gm * w;
                if (PosSper == 1 || bMarc)
                {
                    // With a spur or sidewalk, the lever comes from FYYb instead of Yb.
                    Laner = FYYb;
                }
                else
                {
                    Laner = Yb;
                }
                SInerT = (FPpt + FPpq) * w;
                LanerT = FTyb;
                // Water term, e.g. hw 2, w 0.1 gives 7·4·0.1/12≈0.233 with lever 0.802.
                SFW = 7 * hw * hw * w / 12;
                LanerW = 0.401 * hw;
            }
            else
            {
                // Otherwise the wall is a Lsommita × FH rectangle plus two triangular wedges from
                // the face inclinations, with levers FH/2, FH/3 and FH/3.
                double PesoMuro = Lsommita * FH * Ga;
                double BraccioMuro = FH / 2;
                double LarmT = FH * Math.Tan(Inclv * Math.PI / 180) * FH / 2 * Ga;
                double BraccioLarmT = FH / 3;
                double FLarm = FH * Math.Tan(Inclm * Math.PI / 180) * FH / 2 * Ga;
                double BraccioFLarm = FH / 3;
                double secondaParte = PesoMuro + LarmT + FLarm;
                SIner = secondaParte * w;
                if (secondaParte != 0)
                {
                    Laner = (PesoMuro * BraccioMuro + LarmT * BraccioLarmT + FLarm * BraccioFLarm) / secondaParte;
                }
                else
                {
                    Laner = 0;
                }

                if (FH != 0)
                {
                    // The wedge weights are doubled here, and a zero FH gives 0 instead of a
                    // division by zero.
                    PressInerzia = w / FH * (PesoMuro + LarmT * 2 + FLarm * 2);
                }
                else
                {
                    PressInerzia = 0;
                }

                SInerT = 0;
                LanerT = 0;
            }

            // The F-prefixed increment, inertia and water terms are combined into one weighted
            // lever; the local LanerW stays 0 on the second branch.
            FDeltas = FDelta + FSIner + FSInerT + FSFW;
            if (FDeltas != 0)
            {
                FLans = (FDelta * FLan1 + FSIner * FLaner + FSInerT * FLanerT + FSFW * LanerW) / FDeltas;
            }
            else
            {
                FLans = 0;
            }
            // The return value is 1 on every path.
            return 1;
        }

        /// <summary>
        /// Corregge il termine incrementale dovuto al sisma; si rende necessario dopo che è stata completata la verifica del terreno.
        /// </summary>
        void CorreggiIncrementoSismico()
        {
            double KKh;
            double comrzk;
            double COrV;
            double LaK;
            double Bie;
            double HP;
            double Cie;
            double Die;
            double Ks1 = 0;
            double Abi;
            double Bbi;
            double Ks2 = 0;
            double FSPIRO;
            double Aie;
            double SFWE2;
            double Win = 0;
            double SpaSisma = 0;
            double LanerW = 0;

            PressInerzia = 0;
            FDelta = 0;
            FDeltas = 0;
            FLans = 0;
            double Fepss = eps_terreno * Math.PI / 180;
            // Same seismic angle as in CalcolaSpintaSisma, from (Fs-2)/100.
            KKh = Math.Atan((Fs - 2) / 100);
            comrzk = Fepss + KKh;

            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                FSPIRO = Math.PI / 2 - beta;
                // Ks1 and Ks2 are derived exactly as in CalcolaSpintaSisma.
                if (this.La != 0 && i == 1)
                {
                    Aie = -FSPIRO;
                    COrV = beta - KKh;
                    LaK = this.La * Math.Tan(comrzk);
                    HP = FH - (Hintv - Hintv * (FAlfa * Math.PI / 180));
                    Bie = Math.Tan(Aie) + (La - LaK * Math.Tan(Aie)) * LaK / Math.Pow(HP + LaK, 2);
                    Cie = Math.Sqrt(Math.Pow(1 - Math.Tan(strato._fiR()), 2) * (1 + Bie / Math.Tan(strato._fiR())));
                    Die = Math.Atan(-Math.Tan(strato._fiR()) + Cie);
                    Ks1 = (Math.Tan(Die) - Bie) / Math.Tan(Die + strato._fiR());
                }
                else
                {
                    COrV = beta - KKh;
                    double DBI = Math.Pow(Math.Sin(COrV + strato._fiR()), 2);
                    Abi = Math.Pow(Math.Sin(COrV), 2) * Math.Sin(COrV - strato._deltaR());
                    Bbi = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - comrzk) / Math.Sin(COrV - strato._deltaR()) / Math.Sin(COrV + comrzk));
                    Ks2 = DBI / Abi / Math.Pow(1 + Bbi, 2);
                }
                SFWE2 = Math.Pow(Math.Cos(FSPIRO + KKh), 2) / Math.Pow(Math.Cos(FSPIRO), 2) / Math.Cos(KKh);
                Win = Ks2;
                ksisma = Win;
                if (this.La != 0 && i == 1)
                {
                    Win = Ks1;
                }
                // Only a nonzero SpNeg changes the increment: no seismic thrust up to AltezzaC,
                // else Spa rescaled to Win. Each pass overwrites SpaSisma and FDelta, so the last
                // layer's values remain.
                if (this.SpNeg != 0 && FH <= this.AltezzaC)
                {
                    SpaSisma = 0;
                    FDelta = 0;
                }
                else if (this.SpNeg != 0 && FH > this.AltezzaC)
                {
                    SpaSisma = Spa / strato.ka * Win * SFWE2;
                    FDelta = SpaSisma - Spa;
                }
            }
            // FSspit takes the last computed seismic thrust, 0 when no pass set it.
            FSspit = SpaSisma;
            // Recombined as in CalcolaSpintaSisma, but the local LanerW is 0 here, so the water
            // term adds thrust without moment.
            FDeltas = FDelta + FSIner + FSInerT + FSFW;
            if (FDeltas != 0)
            {
                this.FLans = (FDelta * this.FLan1 + FSIner * this.FLaner + FSInerT * this.FLanerT + FSFW * LanerW) / FDeltas;
            }
            else
            {
                this.FLans = 0;
            }
        }

        /// <summary>
        /// Adds each layer's seismic uniform-load thrust to SpiqUnifSisma, using ks above water and
        /// ksw below it; nothing is reset here, so repeated calls stack.
        /// </summary>
        void CalcolaCaricoUniformeSisma(Carico carico)
        {
            double SPq = 0;
            double FFi = eps_terreno * Math.PI / 180;
            double HQ;
            {
                for (int i = 1; i <= Strati.Count; i++)
                {
                    strato = Strati[i - 1];
                    HQ = Math.Sin(beta) / Math.Sin(beta + FFi);
                    // hw above the layer's bottom splits it, e.g. s 3, bottom 2, hw 3 gives AlH 1
                    // at ksw and AlT 2 at ks.
                    if (this.hw != 0 && this.hw > strato.y - strato._s())
                    {
                        double AlH = this.hw - (strato.y - strato._s());
                        double AlT = strato._s() - AlH;
                        SPq = carico.q * HQ * (AlH * strato.ksw + AlT * strato.ks);
                    }
                    else if (this.hw != 0 && strato.y <= this.hw)
                    {
                        SPq = carico.q * HQ * strato._s() * strato.ksw;
                    }
                    else
                    {
                        SPq = carico.q * HQ * strato._s() * strato.ks;
                    }
                    strato.SpiqUnifSisma += SPq;
                }
            }
        }

        /// <summary>
        /// Seismic cohesion thrust per layer, -2c·HK·√ks, stored in SpicSisma.
        /// </summary>
        void CalcolaCoesioneSisma()
        {
            double K = eps_terreno * Math.PI / 180;
            double HK;
            double SI;
            {
                for (int i = 1; i <= Strati.Count; i++)
                {
                    strato = Strati[i - 1];
                    if (FlagHwCoes)
                    {
                        // With FlagHwCoes, the counted height is the thickness minus hw.
                        HK = strato._s() - hw;
                    }
                    else
                    {
                        HK = strato._s();
                    }
                    // A zero cohesion or zero height leaves SpicSisma unchanged for that layer.
                    if (strato._cR() != 0 && HK != 0)
                    {
                        double ARR = Math.Sqrt(strato.ks);
                        SI = -2 * strato._cR() * HK * ARR;
                        strato.SpicSisma = SI;
                    }
                }
            }
        }
    }
}
