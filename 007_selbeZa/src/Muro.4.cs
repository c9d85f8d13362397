/*
 * Retaining-wall analysis for the Muro class. It finds the depth where the computed pressure
 * changes sign and builds the resulting thrust, then works out foundation resultants and moments
 * and the sliding, overturning and bearing safety ratios. It also lays out a pile grid and shares
 * the foundation loads among the piles and their rows. CalcolaMuro rewrites shared state (FPress,
 * SpintaA, SpintaG), so the order of calls decides which thrust values later steps read. The
 * checks use the partial factors and Kh/Kv set by ImpostaDatiCombinazione, so values from an
 * earlier combination stay in place until it runs again.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace selbeZa
{
    public partial class Muro
    {
	    /// <summary>
	    /// Bisection on the pressure FPress that CalcolaMuro produces at a depth between 0 and FH.
	    /// It returns 0 and sets AltezzaC when the end pressures have opposite signs. It returns -1
	    /// when the product is not negative and the top pressure is negative, and 1 otherwise,
	    /// including when the top pressure is exactly zero. CalcolaMuro's state is left as set by
	    /// the last call made here.
	    /// </summary>
	    private int CalcolaAltezzaC()
	    {
		    double p1, p2, x1, x2, x, xx, p;
		
		    // Each CalcolaMuro call overwrites FPress, so every result is copied out before the
		    // next call.
		    CalcolaMuro(0);
		    p1 = FPress;
		
		    CalcolaMuro(FH);
		    p2 = FPress;
		
		    // Example: p(0) = -5 and p(FH = 10) = +3 give a product below zero, so the search
		    // starts at x = 5.
		    if (p1 * p2 < 0)
		    {
			    x1 = 0;
			    x2 = FH;
			    x = (x1 + x2) / 2;
			
			    // At most 101 rounds. The left end is recomputed each round because CalcolaMuro
			    // keeps only one pressure at a time.
			    for (int i = 0; i <= 100; i++)
                {
				    CalcolaMuro(x1);
				    p1 = FPress;
				    CalcolaMuro(x);
				    p2 = FPress;
				    p = p1 * p2;
				
				    // A zero product means one of the two points is an exact root. A negative
				    // product keeps the root in [x1, x], and a positive one keeps it in [x, x2].
				    if (p == 0)
                        break;
				    else if (p < 0)
					    x2 = x;
				    else if (p > 0)
					    x1 = x;
				
				    xx = (x1 + x2) / 2;
				    // Stops when the new midpoint moves by less than 0.001 percent of its own
				    // value. The xx == 0 test avoids dividing by zero.
				    if (xx == 0 || Math.Abs((xx - x) / xx) * 100 < 0.001)
                        break;
				    x = xx;
			    }
			
			    // The result is the midpoint of the final bracket, which can differ from the last
			    // x that CalcolaMuro was run at.
			    AltezzaC = (x1 + x2) / 2;
			    return 0;
		    }
		    else if (p1 < 0)
			    return -1;
		    else
			    return 1;
	    }

	    /// <summary>
	    /// Fills SpNeg, SpNegOr, SpNegV and LNeg from SpintaA according to CalcolaAltezzaC's
	    /// result, then pushes them into SpintaN. When the result is positive, nothing is assigned
	    /// and SpintaN gets whatever those fields already held.
	    /// </summary>
	    private void CalcolaDiagrammaNeg()
	    {
		    int c = CalcolaAltezzaC();
		
		    if (c == 0)
            {
			    SpNeg = SpintaA.R;
			    SpNegOr = SpintaA._H();
			    SpNegV = SpintaA._V();
			    LNeg = SpintaA.y;
			
			    // Example: FH = 6 and hw = 2 with a root found at 5 gives 5 > 4, so AltezzaC is
			    // cut to 4 and the wall is recomputed there.
			    if (hw != 0 && AltezzaC > FH - hw)  // SII XKa<z0
                {
				    // The values are zeroed first so that nothing from the bisection depth
				    // survives if the recomputation below leaves SpintaA unset.
				    SpNeg = SpNegOr = SpNegV = LNeg = 0;
				    AltezzaC = FH - hw;
				    CalcolaMuro(AltezzaC);
				    SpNeg = SpintaA.R;
				    SpNegOr = SpintaA._H();
				    SpNegV = SpintaA._V();
				    LNeg = SpintaA.y;
			    }
			
		    } else
            {
			    // Both end pressures fall on the negative side, so the whole height FH is used as
			    // the depth.
			    if (c < 0)
                {
				    AltezzaC = FH;
				    CalcolaMuro(AltezzaC);
				    SpNeg = SpintaA.R;
				    SpNegOr = SpintaA._H();
				    SpNegV = SpintaA._V();
				    LNeg = SpintaA.y;
			    }
		    }
		
		    // SpintaN receives the resultant, its horizontal and vertical parts, and its lever
		    // arm, in that order.
		    SpintaN.set(SpNeg, SpNegOr, SpNegV, LNeg);
	    }

	    /// <summary>
	    /// Limit pressure per unit width for a footing of width FLar2, length FLun and depth FHpc.
	    /// It uses the foundation layer's design angle, cohesion and unit weight, and the load
	    /// inclination tetaRAD. The return value is a pressure, and the caller multiplies it by the
	    /// reduced width.
	    /// </summary>
	    private double calcQlimMeyerhof(double fiRAD, double tetaRAD)
	    {
		    // ksi = tan²(45° + φ/2), where φ is read in radians from StratoFond and turned into
		    // degrees for the 45° sum. For φ = 30°, ksi = tan²(60°) = 3.
		    double ksi = Math.Pow(Math.Tan((45 + StratoFond._fiR() * 180 / Math.PI / 2) * Math.PI / 180), 2);
		    // eta = e^(π·tanφ)·ksi. It is the overburden factor and also the base for the cohesion
		    // factor below.
		    double eta = Math.Exp(Math.PI * Math.Tan(fiRAD)) * ksi;
		
		    // Nc = (eta − 1)·cotφ. The variable Nq holds (eta − 1)·tan(1.4φ), which multiplies the
		    // unit-weight term in the return expression.
		    double Nc = (eta - 1) * Math.Cos(fiRAD) / Math.Sin(fiRAD);
		    double Nq = (eta - 1) * Math.Tan(1.4 * fiRAD);
		    // Shape terms grow with the width-to-length ratio FLar2/FLun. The factors for fiRAD >
		    // 0 stay 0 when fiRAD is negative.
		    double Ng = 1 + 0.2 * ksi * FLar2 / FLun;
		
		    double iqc = 0, iqq = 0;
		    double BcTeta = 0, BqTeta = 0, BGTeta = 0;
		
		    if (fiRAD == 0) iqc = iqq = 1;
		    else if (fiRAD > 0) iqc = iqq = 1 + 0.1 * ksi * FLar2 / FLun;
		
		    // Depth terms grow with FHpc/FLar2. Nc_cu is applied whatever the angle, while ic_cu
		    // and iq_cu are 1 when φ = 0.
		    double Nc_cu = 1 + 0.2 * Math.Sqrt(ksi) * FHpc / FLar2;
		
		    double ic_cu = 0, iq_cu = 0;
		    if (fiRAD == 0) ic_cu = iq_cu = 1;
		    else if (fiRAD > 0) ic_cu = iq_cu = 1 + 0.1 * Math.Sqrt(ksi) * FHpc / FLar2;
		
		    // fTeta = 1 − θ°/90. For θ = 10°, fTeta = 0.889 and its square is 0.790.
		    double fTeta = 1 - (Math.Abs(tetaRAD) * 180 / Math.PI) / 90;
		    // fTetaPhi = 1 − θ/φ. With θ = 10° and φ = 30° it is 0.667, and its square 0.444
		    // scales the unit-weight term when φ > 0. That term becomes 0 when φ = 0.
		    double fTetaPhi = 1 - (Math.Abs(tetaRAD) * 180 / Math.PI) / (StratoFond._fiR() * 180 / Math.PI);
		    double fTeta_f = 0, fTetaPhi_f = 0, fTeta_g = 0;
		
		    fTeta_f = fTetaPhi_f = Math.Pow(fTeta, 2);
		
		    if (fiRAD == 0) fTeta_g = 0;
		    else if (fiRAD > 0) fTeta_g = Math.Pow(fTetaPhi, 2);
		
		    // Below 0.001 rad the load counts as vertical and the shape factors are used.
		    // Otherwise the inclination factors replace them, and the depth factors apply in both
		    // cases.
		    if (Math.Abs(tetaRAD) < 0.001)
            {
			    BGTeta = Nq * iqq * iq_cu;
			    BcTeta = Nc * Ng * Nc_cu;
			    BqTeta = eta * iqc * ic_cu;
		    } else
            {
			    BGTeta = Nq * fTeta_g * iq_cu;
			    BcTeta = Nc * fTeta_f * Nc_cu;
			    BqTeta = eta * fTetaPhi_f * ic_cu;
		    }
		
		    // Sum of the unit-weight term (½·B·γ), the cohesion term, and the surcharge term. The
		    // surcharge term uses FSovr plus the soil weight above the foundation level, FHpc·γ.
		    return 0.5 * FLar2 * StratoFond._gammaR() * BGTeta + StratoFond._cR() * BcTeta + (FSovr + FHpc * StratoFond._gammaR()) * BqTeta;
	    }

	    /// <summary>
	    /// Projects the factored vertical and horizontal resultants onto the base plane, which is
	    /// tilted by FAlfa degrees. It writes the normal force FSnv and the tangential force
	    /// FTaglio, which VerificaScorrimento and VerificaPortanza read.
	    /// </summary>
	    private void CalcolaRisultantiInFondazione(double VSGm)
	    {
		    double St = this.FAlfa * Math.PI / 180;
		    // Ru adds the external vertical load, the factored wall weight VSGm, the factored
		    // loads on the base, the vertical inertia terms, and the vertical part of SpintaG. The
		    // vertical part of SpintaP is subtracted.
		    double Ru = this.Fvert + VSGm * gammaA_Gm + (this.FPpt * gammaA_Ppt + this.FPpq * gammaA_Ppq) + this.SpintaG._V() - this.SpintaP._V() + this.InerVPm * gammaA_Gm + this.InerVPt * gammaA_Ppt;
		    double Rv = (this.SpintaG._H() - this.SpintaP._H());

		    // The normal force loses hw times the sloped base length Base/cos(St). For a flat base
		    // (St = 0), FSnv = Ru − hw·Base and FTaglio = Rv + Fo.
		    this.FSnv = Ru * Math.Cos(St) + Rv * Math.Sin(St) - hw * Base / Math.Cos(St);
		    this.FTaglio = Rv * Math.Cos(St) - Ru * Math.Sin(St) + this.Fo;
	    }

	    /// <summary>
	    /// Builds the overturning moment FMrib and the stabilising moment FMstab per unit length
	    /// from separate lever-arm terms. The sign of Mo, Fo and Fvert decides which side each term
	    /// is added to.
	    /// </summary>
	    private void CalcolaMomentiRS(double VSGm)
	    {
		    double b = this.FAlfa * Math.PI / 180, su = 0, sv = 0, sw = 0, sx = 0, sy = 0, sz = 0, sz2 = 0, sGm = 0, sSpG = 0, sFvRib = 0, sFvStab = 0, xR, xS;
		
		    this.FMrib = 0;	//Momento instabilizzante per unità di lunghezza
		    this.FMstab = 0;	//Momento stabilizzante per unità di lunghezza

            // With FPosSper = 0 only the thrust su acts, taken about a point lowered by
            // Base·tan(b). For any value other than 0 or 1, su and sx stay 0.
            if (this.FPosSper == 0)
            {
			    su = this.SpintaG.H * (this.SpintaG.y - this.Base * Math.Tan(b));
            } else if (this.FPosSper == 1)
            {
			    su = 0;

			    // These two CalcolaMuro calls overwrite SpintaG and leave it at the full height
			    // FH. The later sSpG term and anything run after this method read that final
			    // state.
			    this.CalcolaMuro(this.Hparz);
			    double sup = this.SpintaG.H;
			    double yy1p = this.SpintaG.y + this.FHsper;
			    su = this.SpintaG.H * (this.SpintaG.y - this.Base * Math.Tan(b));

			    this.CalcolaMuro(this.FH);
			    double suh = this.SpintaG.H;
			    double yy2p = this.SpintaG.y;

			    // Lever arm of the extra thrust between Hparz and FH, from (suh·yy2p −
			    // sup·yy1p)/(suh − sup), measured relative to FHsper. sx is that extra thrust
			    // times this arm.
			    double FHspCor = (suh * yy2p - sup * yy1p) / (suh - sup) - this.FHsper;

			    sx = (suh - sup) * FHspCor;
		    }

            if (hw <= 0.0001)   //Il calcolo del contributo al momento ribaltante dell'azione idrostatica va fatto con le pressioni nette.
            {					//Il momento instabilizzante dell'acqua sul lato di valle è azzerato							
			    sv = 0;
            }
            else if (hw > 0.0001)
            {
			    // xR and xS are the water heads at the two ends of a base tilted by b. Their
			    // average is always hw.
			    xR = hw - Base * Math.Tan(b) / 2;
			    xS = hw + Base * Math.Tan(b) / 2;
			    // Force hw·Base/cos(b) times the centroid distance Base·(2xR + xS)/(3(xR + xS)).
			    // Example: b = 0, hw = 2, Base = 3 gives an arm of 3·6/12 = 1.5 and sv = 9.
			    sv = hw * Base / Math.Cos(b) * (Base * (2 * xR + xS) / (3 * (xR + xS)));
		    }

		    // A positive or zero Fo, acting at height FH, overturns the wall. A negative Fo counts
		    // as stabilising.
		    if (this.Fo >= 0)
            {
			    sy = Math.Abs(this.Fo) * this.FH;
			    sz = 0;
            } else
            {
			    sy = 0;
			    sz = Math.Abs(this.Fo) * this.FH;
		    }

		    // Loads on the base act at FTxb and the wall weight at Xb, each with its combination
		    // factor.
		    sw = (this.FPpq * gammaA_Ppq + (this.FPpt + this.InerVPt) * gammaA_Ppt) * this.FTxb;

		    sGm = (VSGm + this.InerVPm) * gammaA_Gm * this.Xb;

		    // Uses the field beta here, not the base angle b.
		    sSpG = this.SpintaG.V * (this.Base - this.SpintaG.y * Math.Cos(beta));

            if (this.FSpip == 0)
            {
			    sz2 = 0;
            }
            else
            {
			    sz2 = this.SpintaP.H * this.HPiede / 3;
            }

            // A downward (non-negative) Fvert at Lv + Lsommita/2 stabilises. A negative one adds
            // to overturning with the same arm.
            if (this.Fvert >= 0)
            {
			    sFvStab = Math.Abs(this.Fvert) * (this.Lv + this.Lsommita / 2);
			    sFvRib = 0;
            }
            else
            {
			    sFvRib = Math.Abs(this.Fvert) * (this.Lv + this.Lsommita / 2);
			    sFvStab = 0;
		    }

		    // A non-negative Mo is added to the overturning side together with sx. A negative Mo
		    // goes to the stabilising side, and this branch adds no sx.
		    if (this.Mo >= 0)
            {
			    this.FMrib = Math.Abs(this.Mo) + su + sv + sy + sFvRib + sx;
			    this.FMstab = sw + sGm + sSpG + sz2 + sFvStab + sz;
            }
            else
            {
			    this.FMrib = su + sv + sy + sFvRib;
			    this.FMstab = Math.Abs(this.Mo) + sw + sGm + sSpG + sz2 + sFvStab + sz;
		    }
	    }

	    /// <summary>
	    /// Sets the partial factors on weights and thrusts, the soil-strength factors, and the
	    /// seismic coefficients for the current combMuro. Every lookup falls back to 1 (or 0 for
	    /// seismic values) when the key is absent.
	    /// </summary>
	    private void ImpostaDatiCombinazione()
	    {
	
		    //Default
		    gammaA_Gm = 1;
		    gammaA_Ppt = 1;
		    gammaA_Ppq = 1;

		    SpintaW.gammaAH = 1;
		    SpintaQ.gammaAH = 1;
		    SpintaQ.gammaAV = 1;
		    SpintaT.gammaAH = 1;
		    SpintaT.gammaAV = 1;

		    // Factors are read only for static analysis. Seismic analyses keep the defaults of 1
		    // set above.
		    if (combMuro.analisi == TipoAnalisi.statica)
            {
			    if (combMuro.verifica == TipoVerifica.scorrimento)
                {
				    // Resisting weights take the favourable factor, while horizontal thrusts take
				    // the unfavourable one.
				    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

				    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				
				    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
				    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);
				
				    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
			    } else if (combMuro.verifica == TipoVerifica.portanza)
                {
				    // For bearing capacity the weights and vertical thrust parts take the
				    // unfavourable factors, since they raise the load on the soil.
				    gammaA_Gm = combMuro.condizioni.get("G1_sfav", 1);
				    gammaA_Ppt = combMuro.condizioni.get("G1_sfav", 1);
				    gammaA_Ppq = combMuro.condizioni.get("Q_sfav", 1);

				    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				
				    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
				    SpintaQ.gammaAV = combMuro.condizioni.get("Q_sfav", 1);
				
				    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				    SpintaT.gammaAV = combMuro.condizioni.get("G1_sfav", 1);
			    } else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
				    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

				    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				
				    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
				    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);
				
				    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
			    } else if (combMuro.verifica == TipoVerifica.SLU_str)
                {
				    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

				    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				
				    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
				    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);
				
				    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
			    } else if (combMuro.verifica == TipoVerifica.stabilità_globale)
                {
				    gammaA_Gm = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppt = combMuro.condizioni.get("G1_fav", 1);
				    gammaA_Ppq = combMuro.condizioni.get("Q_fav", 1);

				    SpintaW.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				
				    SpintaQ.gammaAH = combMuro.condizioni.get("Q_sfav", 1);
				    SpintaQ.gammaAV = combMuro.condizioni.get("Q_fav", 1);
				
				    SpintaT.gammaAH = combMuro.condizioni.get("G1_sfav", 1);
				    SpintaT.gammaAV = combMuro.condizioni.get("G1_fav", 1);
			    }
            }
		
		    //parametri geotecnici
		    if (combMuro.verifica == TipoVerifica.scorrimento)
            {
			    // The same tanPhi and c factors go to the foundation layer and to the first layer
			    // behind the wall. If no branch matches, the factors from the previous combination
			    // remain.
			    StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);

			    //strato di terreno a monte
			    Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
            } else if (combMuro.verifica == TipoVerifica.portanza)
            {
			    StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
			
			    //strato di terreno a monte
			    Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.verifica == TipoVerifica.ribaltamento)
            {
			    StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
			
			    //strato di terreno a monte
			    Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.verifica == TipoVerifica.stabilità_globale)
            {
			    StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
			
			    //strato di terreno a monte
			    Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
            }
            else if (combMuro.IsVerificaStrutturale())
            {
			    StratoFond.setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
			
			    //strato di terreno a monte
			    Strati[0].setCoeffParziali(combMuro.condizioni.get("tanPhi", 1), combMuro.condizioni.get("c", 1), 1, 1);
		    }
		
		    //coefficiente sismico
		    if (combMuro.analisi == TipoAnalisi.statica)
            {
			    // Static analysis has no inertia. Any analysis type not handled below leaves Kh
			    // and Kv unchanged.
			    Kh = 0;
			    Kv = 0;
            }
            else if (combMuro.analisi == TipoAnalisi.sismica_positiva)
            {
			    if (combMuro.verifica == TipoVerifica.scorrimento|| combMuro.verifica == TipoVerifica.portanza|| combMuro.verifica == TipoVerifica.SLU_str)
                {
				    // Each check reads its own pair of keys. Checks not listed use the SLD pair.
				    Kh = combMuro.opzioniSismiche.get("Kh_SLV", 0);
				    Kv = combMuro.opzioniSismiche.get("Kv_SLV", 0);
                }
                else if (combMuro.verifica == TipoVerifica.stabilità_globale)
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_Stab", 0);
				    Kv = combMuro.opzioniSismiche.get("Kv_Stab", 0);
                }
                else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_Rib", 0);
				    Kv = combMuro.opzioniSismiche.get("Kv_Rib", 0);
                }
			    else
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_SLD", 0);
				    Kv = combMuro.opzioniSismiche.get("Kv_SLD", 0);
			    }
            }
            else if (combMuro.analisi == TipoAnalisi.sismica_negativa)
            {
			    if (combMuro.verifica == TipoVerifica.scorrimento|| combMuro.verifica == TipoVerifica.portanza|| combMuro.verifica == TipoVerifica.SLU_str)
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_SLV", 0);
				    // In the negative case only the SLV and SLD vertical coefficients are negated.
				    // The Stab and Rib values keep the sign of the positive case.
				    Kv = -combMuro.opzioniSismiche.get("Kv_SLV", 0);
                }
                else if (combMuro.verifica == TipoVerifica.stabilità_globale)
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_Stab", 0);
				    Kv = combMuro.opzioniSismiche.get("Kv_Stab", 0);
                }
                else if (combMuro.verifica == TipoVerifica.ribaltamento)
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_Rib", 0);
				    Kv = combMuro.opzioniSismiche.get("Kv_Rib", 0);
                }
			    else
                {
				    Kh = combMuro.opzioniSismiche.get("Kh_SLD", 0);
				    Kv = -combMuro.opzioniSismiche.get("Kv_SLD", 0);
			    }
		    }
		
	    }

	    /// <summary>
	    /// Sliding ratio Fktt. Fktt = 1000 when the tangential force is below 0.0001, and Fktt is
	    /// left untouched for PosSper values other than 0 or 1.
	    /// </summary>
	    private void VerificaScorrimento(double VSGm)
	    {
		    AddLog("Verifica allo scorrimento");
		
		    // Resistance divisor, 1 when the key is missing.
		    double ARes = combMuro.condizioni.get("TauMuro", 1);
		    double St = FAlfa * Math.PI / 180;		
		
		    CalcolaRisultantiInFondazione(VSGm);
		
		    // Adhesion FFad over the sloped base length.
		    double c = FFad * Base / Math.Cos(St);
		
		    Fcoeff = Math.Tan(StratoFond._deltaR());
		
		    // Example for PosSper 0: N = 100, tanδ = 0.5, c = 10, ARes = 1.1, T = 40 gives Rd =
		    // 54.5 and k = 1.36.
		    if (FTaglio < 0.0001)
			    Fktt = 1000;
		    else if (this.PosSper == 0)
            {
			    Rd = (this.FSnv * Fcoeff + c) / ARes;
			    Ed = this.FTaglio;
			    Fktt = Rd / Ed;
            } else if (this.PosSper == 1)
            {
			    // With PosSper = 1 the check runs on a plane at angle Teta3, taken from the
			    // Vertici corner coordinates, FHsper and Bsper. The weight of the soil over that
			    // plane is added to the normal force, and the soil angle replaces δ. Rd and Ed are
			    // not updated in this case.
			    double delta_y = this.Vertici[7, 0] - this.Bsper;
			    double Teta3 = Math.Atan2(Math.Abs(this.Vertici[0, 1] - this.FHsper), delta_y);
			    double BpesoSper = StratoFond._gammaR() * this.FHsper * (this.Base - this.Bsper) / 2;    //Peso gravante per unità di lunghezza muro
			    double N3 = (this.FSnv + BpesoSper) * Math.Cos(Teta3) + this.FTaglio * Math.Sin(Teta3);
			    double T3 = this.FTaglio * Math.Cos(Teta3) - (this.FTaglio + BpesoSper) * Math.Sin(Teta3);

			    if (T3 < 0.0001)
				    Fktt = 1000;
			    else
				    Fktt = (N3 * Math.Tan(StratoFond._fiR()) + c) / T3 / ARes;
		    }

		    // Logs normal force, friction coefficient, tangential force and ratio.
		    AddLog("N=" + FSnv + " F=" + Fcoeff + " T=" + FTaglio + " k=" + Fktt);
	    }

	    /// <summary>
	    /// Overturning ratio Fkrr = (FMstab/RibMuro)/FMrib. When the overturning moment is below
	    /// 0.0001, Fkrr is set to 0.
	    /// </summary>
	    private void VerificaRibaltamento(double VSGm)
	    {
		    AddLog("Verifica a ribaltamento");
		
		    CalcolaRisultantiInFondazione(VSGm);
		    CalcolaMomentiRS(VSGm);
		
		    // Example: Mstab = 300, Mrib = 150, A = 1.15 give Rd = 260.9 and k = 1.74.
		    if (FMrib < 0.0001)
			    Fkrr = 0;
		    else
            {
			    double A = combMuro.condizioni.get("RibMuro", 1);
			
			    Rd = FMstab / A;
			    Ed = FMrib;
			    Fkrr = Rd / Ed;
		    }
		
		    AddLog("Mstab=" + FMstab + " MRib=" + FMrib + " k=" + Fkrr);
	    }

	    /// <summary>
	    /// Bearing check. It gets the normal and tangential forces and both moments, derives the
	    /// eccentricity and edge pressures, and compares the Meyerhof limit load on the reduced
	    /// width with FSnv to give Fkqq.
	    /// </summary>
	    private void VerificaPortanza(double VSGm)
	    {
		    AddLog("Verifica portanza suolo-fondazione");
		
		    double A = combMuro.condizioni.get("QlimMuro", 1);
		    double St = FAlfa * Math.PI / 180;
		
		    CalcolaRisultantiInFondazione(VSGm);
		    CalcolaMomentiRS(VSGm);
		
		    // When FFlagSottofond is nonzero, FLar2 and FHpc keep their earlier values. Otherwise
		    // the depth is HPiede, or Hintv − Lv·tan(St) on a tilted base, plus FHsper when
		    // FPosSper is nonzero.
		    if (this.FFlagSottofond == 0)
            {
			    FLar2 = this.Base / Math.Cos(St);    //Larghezza soggetta a pressione per unità di lunghezza
			
			    if (FPosSper == 0)			
				    if (FAlfa == 0)
					    FHpc = HPiede;
				    else
					    FHpc = Hintv - Lv * Math.Tan(St);			
			    else
				    if (FAlfa == 0)
					    FHpc = HPiede + this.FHsper;
				    else
					    FHpc = Hintv - Lv * Math.Tan(St) + this.FHsper;
            }
		
		    // FU is the distance of the resultant from the moment point, and FEcc is its offset
		    // from mid-width.
		    FU = (FMstab - FMrib) / FSnv;
		    FEcc = this.Base / Math.Cos(St) / 2 - FU;
		
		    // Example: B = 3, N = 200, FU = 1.2 gives e = 0.3 ≤ 0.5, so q1 = 106.7 and q2 = 26.7.
		    // A negative FEcc also takes this branch.
		    if (FEcc <= this.Base / Math.Cos(St) / 6)
            {
			    FQQ1 = FSnv / FLar2 * (1 + 6 * FEcc / FLar2);
			    FQQ2 = FSnv / FLar2 * (1 - 6 * FEcc / FLar2);
			    FAsseN = 10000;
            }
            else
            {
			    // Outside the middle third the pressure diagram is triangular over 3·FU. Example:
			    // FU = 0.8 gives q1 = 2·200/2.4 = 166.7 and FAsseN = 2.4.
			    FQQ1 = 2.0 / 3 * FSnv / (FU * 1);
			    FQQ2 = 0;
			    FAsseN = 3 * FU;
		    }
		
		    // theta is the load inclination from vertical, passed in radians to the limit formula
		    // and stored in degrees in FTheta.
		    R = Math.Sqrt(Math.Pow(FSnv, 2) + Math.Pow(FTaglio, 2));
		
		    double theta = Math.Atan2(FTaglio, FSnv);
		    FTheta = theta * 180 / Math.PI;
		
		    if (FFlagSottofond == 0)
			    FLar2 = this.Base / Math.Cos(St);
		
		    // Reduced width B − 2|e|. Example: B = 3 and e = 0.3 give 2.4.
		    double FBbarra = FLar2 - 2 * Math.Abs(FEcc);

		    //Formula piano di Meyerhof
		    double Qlim = calcQlimMeyerhof(StratoFond._fiR(), theta);
		
		    // The limit load is the unit limit pressure times the reduced width.
		    Fqlimite = FBbarra * Qlim;
		
		    Rd = Fqlimite / A;
		    Ed = FSnv;
		    Fkqq = Rd / Ed;
		
		    AddLog("Pressione limite: qlim=" + Fqlimite + " k=" + Fkqq);
	    }
	
	    /// <summary>
	    /// Appends piles to Pali row by row: rows along x every iPaliX, piles along y every iPaliY,
	    /// each tagged with its 1-based row. A row or pile stops being placed once its edge reaches
	    /// Lfond or FLun.
	    /// </summary>
	    private void CreaListaPali()
	    {
		    double y, x;
		    // Convert.ToInt16 rounds to the nearest integer. Example: FLun = 10 and iPaliY = 2.5
		    // give 4.
		    int nPali = Convert.ToInt16(FLun / iPaliY);
            for (int i = 1; i <= nFilePali; i++)
            {
                x = deltaXPali + DiamPali / 2 + iPaliX * (i - 1);
                if (x + DiamPali / 2 >= Lfond)
                    break;
                for (int j = 1; j <= nPali; j++)
                {
                    // With alignPali = 1 the even rows start a full spacing in. Example with D =
                    // 0.5: odd rows at 1.25, 3.75, 6.25, 8.75. Even rows at 2.5, 5, 7.5, with the
                    // pile at 10 rejected.
                    if (alignPali == 1 && i % 2 == 0)
                        y = iPaliY + iPaliY * (j - 1);
                    else
                        y = iPaliY / 2 + iPaliY * (j - 1);

                    if (y + DiamPali / 2 >= FLun)
                        break;
                    Palo palo = new Palo(y, x);
                    palo.filay = i;
                    Pali.Add(palo);
                }
            }
	    }
	
	    /// <summary>
	    /// Tests whether all piles lie on one line and stores it as coeffy·y + coeffm·x + coeffn =
	    /// 0. It needs at least two piles because Pali[1] is read directly. The tolerance is 0.001.
	    /// </summary>
	    private bool IsPaliUnicaDirezione()
	    {
		    double x1, x2, y1, y2, m, q, err = 0.001;
		    double xUltima;
		    Palo palI;
		
		    palI = Pali[0];
		    x1 = palI.x; y1 = palI.y;	//Coordinate primo punto
		
		    palI = Pali[1];
		    x2 = palI.x; y2 = palI.y;	//Coordinate secondo punto
		
		    xUltima = x2;
		
		    // When the first two x values match, the line is vertical, and each further pile must
		    // share the second pile's x.
		    if (Math.Abs(x2 - x1) < err)
            {
			    if (Pali.Count>2)
                {
				    xUltima = palI.x;
				    for (int i=3; i <=Pali.Count;i++)
                    {
					    //ultimo punto
					    palI = Pali[i-1];
					    if (Math.Abs(xUltima-palI.x)>err)
						    return false;
				    }
			    }
			
			    //E' una retta verticale
			    coeffy = 0;	// y*a+m*x+b=0
			    // This gives −x + xUltima = 0, that is x = xUltima.
			    coeffm = -1;
			    coeffn = xUltima;
			    return true;
		    }
		
		    // Otherwise the line y = m·x + q through the first two piles is used, and each further
		    // pile must lie within 0.001 of it in y.
		    m = (y2 - y1) / (x2 - x1);
		    q = y1 - m * x1;
		
		    if (Pali.Count>2)
            {
			    for (int i=3; i <=Pali.Count; i++)
                {
				    palI = Pali[i-1];
				
				    if (Math.Abs(m * palI.x + q - palI.y) > err)
					    return false;
			    }
		    }
		
		    //E' una retta
		    coeffy = -1;	//y*a+m*x+b=0
		    // This gives −y + m·x + q = 0.
		    coeffm = m;
		    coeffn = q;
		    return true;
	    }
	
	    /// <summary>
	    /// Returns whether nFile rows fit within Lfond. The needed length is deltaX plus nFile
	    /// diameters plus nFile − 1 clear gaps of intX − DiamPali. Example: 0.5 + 3·0.6 + 2·1.2 =
	    /// 4.7.
	    /// </summary>
	    private bool VerificaDisposizionePali(int nFile, double D, double intX, double deltaX)
	    {
		    // The length works out to deltaX + (nFile − 1)·intX + DiamPali.
		    if (deltaX + nFile * DiamPali + (nFile - 1) * (intX - DiamPali) <= Lfond)
			    return true;
		    return false;
	    }
	
	    /// <summary>
	    /// Distributes the wall's foundation loads to the piles. It sets each pile's axial force N
	    /// by the rigid-cap rule (share N/n plus moment terms over the group's second moments). It
	    /// also sets the tangential forces and copies one pile's values per row into PaloN and
	    /// PaloT. Errors are reported through SetError.
	    /// </summary>
	    private void CalcolaSforziNPali()
	    {
		    double sy = 0, baricy = 0, baricz = 0, su1 = 0, sv = 0, sx1 = 0, sy1 = 0, sx2 = 0, sy2 = 0, sz1 = 0, lambday = 0, lambdaz = 0, su2 = 0, su3 = 0, su4 = 0, su5 = 0, su6 = 0, k = 0, NPaliMax = 0, dx, dy;
		
		    double FNTerreno, FNPali, FTscarico, FNTerreno2, MTerreno;
		
		    //Carichi di verifica al piano di posa
		    FNTerreno = 0;
		    // Horizontal forces for the whole length FLun.
		    FTscarico = (this.FSpor + this.Fo - this.FPiph) * FLun;
		
		    //Carico assiale sul plinto dovuto al terreno ed al muro
		    FNTerreno = (this.Fvert + Gm + this.FSpve + this.FPpt - this.FPipv - k * this.Base + this.InerVPm + this.InerVPt) * FLun;

		    // Position of the vertical loads' resultant, measured from the middle of Lfond.
		    baricy = ((Fvert * (Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita / 2) + FPpt * FTxb + Gm * Xb + FSpve * this.Lfond) / (FNTerreno / FLun) - Lfond / 2);
            FNTerreno2 = FNTerreno / FLun * baricy;

		    // sv is reused here for the moment of the horizontal forces, and later for the mean y
		    // of the piles.
		    sv = this.FSpor * this.FLda + this.Fo * this.FH - this.FPiph * 0;
		
		    MTerreno = (FNTerreno2 - sv) * FLun;
		
		    //Forze assiali e tangenziali per unità di lunghezza
		    dx = 0;
		    // All shear is taken along dy, so FNPali equals |FTscarico|.
		    dy = FTscarico;
			
		    FNPali = System.Math.Sqrt(dx * dx + dy * dy);
		    FSnv = FNTerreno / FLun;
		    FTaglio = FNPali / FLun;

            FTheta = Math.Atan2(FTaglio, FSnv) * 180 / Math.PI;

		    // Eccentricity as moment over normal force, both per unit length.
		    FEcc = MTerreno / FLun / FSnv;
		
		    //Calcola pressioni sui pali
		    for (int i=1; i <= this.Pali.Count; i++)
            {
			    Palo palI = this.Pali[i-1];
			    sx1 = sx1 + palI.x;
			    sy1 = sy1 + palI.y;
		    }
		
		    // su1 and sv are the pile group's centroid (mean x, mean y).
		    su1 = sx1 / this.Pali.Count;
		    sv = sy1 / this.Pali.Count;
		
		    // With FNTerreno nonzero, the resultant coordinates are these sums divided by it.
		    // lambday and lambdaz are FNTerreno times the offsets computed below. With FNTerreno
		    // zero, the sums themselves are used and the baric values are set to 0.
		    sx2 = MTerreno + FNTerreno * Lfond / 2;
		    sy2 = sy + FNTerreno * FLun / 2;
		
		    if (FNTerreno != 0)
            {
			    baricz = sx2 / FNTerreno;
			    baricy = sy2 / FNTerreno;

			    double ssy = baricy - su1;
			    double ssz = baricz - sv;

			    lambdaz = ssy * FNTerreno;
			    lambday = ssz * FNTerreno;
            }
            else
            {
			    lambdaz = sy2;
			    lambday = sx2;
			    baricz = 0;
			    baricy = 0;
		    }
		
            //Dimensionamento pali            
            for (int i = 1; i <= this.Pali.Count; i++)
            {
                // su5 = Σdx², su4 = Σdy² and su6 = Σdx·dy, all about the centroid.
                Palo palI = this.Pali[i - 1];
                su2 = palI.x - su1;
                su3 = palI.y - sv;
                su4 = su4 + su3 * su3;
                su5 = su5 + su2 * su2;
                su6 = su6 + su2 * su3;
            }          

            //calcolo azioni assiali
            if (FNTerreno != 0 || lambday != 0 || lambdaz != 0)
            {
                // If the load and both lambdas are zero, no pile's N is changed. ParI is the equal
                // share of the vertical load.
                double ParI = FNTerreno / this.Pali.Count;
				
				if(IsPaliUnicaDirezione())
                {
					// All piles share one x. Forces vary only with the y offset, and the resultant
					// must lie on that line.
					if(coeffy == 0)
                    {
						Palo p2;
						double d1 = 0;
						
						if(FNTerreno != 0 && Math.Abs(baricy - coeffn) < 0.001)
                        {							
							for(int j=1;j<=Pali.Count;j++)
                            {								
								sz1 = Pali[j-1].y - sv;
								d1 += sz1*sz1;
							}
							
							// Example: piles at y = 1, 3, 5 give Σdy² = 8. With N = 300 and baricz
							// − sv = 0.4, the forces are 70, 100 and 130.
							for(int i=1;i<=Pali.Count;i++)
                            {
								p2 = Pali[i-1];
								sz1 = p2.y - sv;
								
								if(d1 != 0)
									p2.N = ParI + FNTerreno * (baricz - sv) * sz1 / d1;
								else
									SetError(Err.Internal);
							}

						}else if(FNTerreno == 0 && lambday != 0)
                        {
							// With no vertical load, only the moment lambday is shared: N_i =
							// lambday·dy_i/Σdy².
							for(int j=1;j<=Pali.Count;j++)
                            {								
								sz1 = Pali[j-1].y - sv;
								d1 += sz1*sz1;
							}
							
							for(int i=1;i<=Pali.Count;i++)
                            {								
                                p2 = Pali[i-1];
								sz1 = p2.y - sv;
								
								if(d1 != 0)
									p2.N = lambday * sz1/d1;
								else
									SetError(Err.Internal);
							}
						}else
							SetError(Err.Internal);
						
					}
					else if(coeffm == 0)
                    {
						Palo p2; 
						double d1 = 0;
						
						// All piles share one y, so the same rule runs on x offsets from su1.
						if(FNTerreno != 0 && Math.Abs(baricz - coeffn) < 0.001)
                        {
							for(int j=1;j<=Pali.Count;j++)
                            {
								sx1 = Pali[j-1].x - su1;
								d1 += sx1*sx1;
							}
							
							for(int i=1;i<=Pali.Count;i++)
                            {
								p2 = Pali[i-1]; 
								sx1 = p2.x - su1;
								
								if(d1 != 0)
									p2.N = ParI + FNTerreno * (baricy - su1) * sx1 / d1;
								else
									SetError(Err.Internal);
							}
						}
						else if(FNTerreno == 0 && lambdaz != 0)
                        {							
							for(int j=1;j<=Pali.Count;j++)
                            {
								sx1 = Pali[j-1].x - su1;
								d1 += sx1*sx1;
							}
							
							for(int i=1;i<=Pali.Count;i++)
                            {
								p2 = Pali[i-1]; 
								sx1 = p2.x - su1;
								
								if(d1 != 0)
									p2.N = lambdaz * sx1/d1;
								else
									SetError(Err.Internal);
							}
						}else
							SetError("Equilibrio impossibile");
						
					}
					else
                    {
						Palo p2;
						// Sloping line. Offsets are distances from the centroid. The moment arm is
						// y1 − y0, the difference of the resultant's and the centroid's distances
						// from the origin.
						double yRetta = coeffm * baricy + coeffn, y0, y1, y2, d1 = 0;
						
						if(FNTerreno != 0 && Math.Abs(yRetta - baricz) < 0.001)
                        {
							y0 = Math.Sqrt(Math.Pow(sv, 2) + Math.Pow(su1, 2));
							y1 = Math.Sqrt(Math.Pow(baricz, 2) + Math.Pow(baricy, 2));
							
							for(int j=1;j<=Pali.Count;j++)
                            {
								p2 = Pali[j-1];
								sz1 = p2.y - sv;
								sx1 = p2.x - su1;

								y2 = Math.Sqrt(Math.Pow(sz1, 2) + Math.Pow(sx1, 2));
								d1 += y2*y2;
							}
							
							for(int i=1;i<=Pali.Count;i++)
                            {
								p2 = Pali[i-1]; 
								sz1 = p2.y - sv;
								sx1 = p2.x - su1;

								y2 = Math.Sqrt(Math.Pow(sz1, 2) + Math.Pow(sx1, 2));
								
								if(d1 != 0)
									p2.N = ParI + FNTerreno * (y1 - y0) * y2 / d1;
								else
									SetError(Err.Internal);
							}
						}else
							SetError(Err.Internal);
					}
				}
                else
                {
					// den is the determinant of the group's second-moment matrix, and it is zero
					// when the piles do not span two directions.
					double den = su4 * su5 - su6 * su6;
					
					if(den == 0)
						SetError(Err.Internal);
				
					for(int i=1;i<=Pali.Count;i++)
                    {
						Palo p1 = Pali[i-1];
						sx1 = p1.x - su1;
						sz1 = p1.y - sv;
						// Biaxial rigid-cap formula using the inverse of that 2×2 matrix. NPaliMax
						// keeps the largest value in this branch only.
						p1.N = ParI + lambday * (su5 * sz1 - su6 * sx1) / den + lambdaz * (su4 * sx1 - su6 * sz1) / den;
						
						if(p1.N > NPaliMax)
							NPaliMax = p1.N;
					}
				}
                
			}

			//calcolo delle azioni tangenziali
            double tempT = 0;
            // Shear is split equally among all piles.
            double PaloTX = dx / this.Pali.Count;
            double PaloTY = dy / this.Pali.Count;

            for (int i=1; i <= Pali.Count; i++)
            {
				Palo p1 = Pali[i-1];
				p1.Tx = PaloTX;
				p1.Ty = PaloTY;
				p1.T = Math.Sqrt(Math.Pow(p1.Tx, 2) + Math.Pow(p1.Ty, 2));
				if(p1.T > tempT)
					tempT = p1.T;
			}
		
			//assegnazione di N e T per singola fila di pali
			for(int i=1; i <= nFilePali; i++)
            {
				// Each row takes N and T from the first pile in Pali that has that row number.
				for(int j=1; j <= Pali.Count; j++)
                {
					Palo p1 = Pali[j-1];
					if(p1.filay == i)
                    {
						PaloN[i-1] = p1.N;
						PaloT[i-1] = p1.T;
						break;
					}
				}
			}
        }

        /// <summary>
        /// Per-row totals of pile axial and tangential force divided by FLun, with y[i − 1] set to
        /// the y of the row's last pile. It reads the N and T values that CalcolaSforziNPali stores
        /// on the piles.
        /// </summary>
        private void AssegnaForzeConcentrate()
        {
            double sap, saq;

            // A row without piles gets N and T of 0 and leaves y unchanged.
            for (int i = 1; i <= nFilePali; i++)
            {
                sap = saq = 0;
                
                for (int j = 1; j <= Pali.Count; j++)
                {
                    Palo palI = Pali[j-1];
                    if (palI.filay == i)
                    {
                        y[i-1] = palI.y;
                        sap = sap + palI.N;
                        saq = saq + palI.T;
                    }
                }
                // Dividing by FLun turns the row totals into loads per unit length of wall.
                N[i-1] = sap / FLun;
                T[i-1] = saq / FLun;
            }
        }
    }
}
