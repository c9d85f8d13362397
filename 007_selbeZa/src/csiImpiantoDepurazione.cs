/*
 * Models a wastewater treatment plant as a chain of compartments joined by wells and pipes. From
 * the inhabitants and the per-capita loads it computes the inlet loads, concentrations and flows,
 * then builds the compartment set, links and drawing for the chosen plant type, and produces a
 * calculation report. A change of Tipo or TipoFognatura goes through recalc, which sets the
 * compartment flags (setVars), binds the compartment objects and wells (setModelObjects),
 * recreates the links with their flows (setTipoImpianto), resets each compartment to its defaults
 * (redimImpianto) and recomputes the inlet values. The flags, the o-prefixed references and the
 * variables read through getVarD, getVarB and getVarS are state shared by every method: draw and
 * printRelazioneCalcolo rebind the references first, while calcPdcFromSollev uses them as last
 * bound. Plant types are recognised by substring tests on Tipo, so the order of the else-if
 * branches decides where a name falls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    ///  Descrizione del modello di impianto di depurazione
    /// </summary>
    public class csiImpiantoDepurazione : csiReteTrasporto // csiObject
    {
        /// <summary>
        /// Category names for the property grid. Each starts with a letter and a parenthesis, so
        /// that when categories are listed in name order the groups run from sewer data (B) through
        /// to checks (V).
        /// </summary>
        public const string catFognatura = "B) Fognatura";
        public const string catCarichiSpecifici = "C) Carichi specifici";
        public const string catCarichiInquinanti = "D) Carichi inquinanti";
        public const string catCCInquinantiIngresso = "E) Concentrazione inquinanti in ingresso";
        public const string catPortate = "F) Portate";
        public const string catLineaAcque = "G) Linea Acque";
        public const string catLineaFanghi = "H) Linea Fanghi";
        public const string catRiepilogo = "R) Riepilogo";
        public const string catCCInquinantiUscita = "S) Concentrazione inquinanti in uscita";
        public const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// Compartment and well references, bound by setModelObjects from the component's objects.
        /// A compartment field is null when the component holds no object of that type code. The
        /// link, draw and print methods all read these fields, so setModelObjects must run after
        /// the model's objects change and before the fields are used.
        /// </summary>
        public csiPozzettoFogna oArrivo;
        public csiPozzettoFogna oPozzSfioratore;
        public csiPozzettoAcquedotto oPozzSed1;
        public csiPozzettoAcquedotto oPozzOssid;
        public csiPozzettoAcquedotto oPozzFiltro;
        public csiPozzettoAcquedotto oPozzSed2;
        public csiPozzettoAcquedotto oUscita;
        public csiDepGrigliatura oGrigliatura;
        public csiDepDissabbiatura oDissabiatura;
        public csiDepDisoleazione oDisoleazione;
        public csiDepSfioratore oSfioratore;
        public csiDepSollevamento oSollevamento;
        public csiDepSedimentazionePrimaria oSedimentazione1;
        public csiDepOssidazione oOssidazione;
        public csiDepFiltroPercolatore oFiltroPercolatore;
        public csiDepDenitrificazione oDenitrificazione;
        public csiDepStrippaggioAzoto oStrippaggioAzoto;
        public csiDepContattoStabilizzazione oContattoStabilizzazione;
        public csiDepSedimentazioneSecondaria oSedimentazione2;
        public csiDepClorazione oClorazione;
        public csiDepDigestioneAnaerobica oDigestioneAnaerobica;
        public csiDepDigestioneAerobica oDigestioneAerobica;
        public csiDepPreispessimento oPreispessimento;
        public csiDepDisidratazione oDisidratazione;
        public csiDepStabilizzazioneChimica oStabilizzazioneChimica;

        /// <summary>
        /// Builds the object without calling init, unlike the overload with an index, so neither
        /// the zero-to-default substitutions nor the assignment of _ListofTipo happen here.
        /// </summary>
        public csiImpiantoDepurazione(csiComponent component)
            : base(component)
        {


        }

        /// <summary>
        /// Runs init once the base is built, which fills every input still at zero with its default
        /// and binds the list of plant types.
        /// </summary>
        public csiImpiantoDepurazione(csiComponent component, int index)
                         : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Calls base.init first, then gives each input still at zero its default. The defaults are
        /// written through the property setters and all fall inside the declared ranges (Phi 0.8 in
        /// [0.5;1], Co 60 in [50;100], ab 1000 in [10;100000], Diluizione 6 in [1;10]), so
        /// checkRange rejects none of them.
        /// </summary>
        public override void init()
        {
            base.init();

            // Zero counts as unset, so an input that was deliberately set to zero is replaced by
            // its default the next time init runs.
            if (Phi == 0)
            {
                Phi = 0.8;
            }
            if (Co == 0)
            {
                Co = 60;
            }
            if (Cidr == 0)
            {
                Cidr = 200;
            }
            if (Ctkn == 0)
            {
                Ctkn = 2.2;
            }
            if (Cph == 0)
            {
                Cph = 2;
            }
            if (Csst == 0)
            {
                Csst = 90;
            }
            if (k == 0)
            {
                k = 3;
            }
            if (ab == 0)
            {
                ab = 1000;
            }
            // _ListofTipo is bound to the plant-type list here. setWizardData later picks entries
            // 0 and 3 from it, so that list needs at least four entries.
            _ListofTipo = ImpDep._ListofTipoImpianto;

            // The default of 6 matches the value redimImpianto sets for any sewer other than a
            // separate one.
            if (Diluizione == 0)
            {
                Diluizione = 6;
            }

            

        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "ImpiantoDepurazione"; }

        /// <summary>
        /// Tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 5037;
        }

        /// <summary>
        /// Icona dell'oggetto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode) { return 1311; }

        /// <summary>
        /// Starts from the base's hidden names plus a fixed set, then hides what the sewer type and
        /// the plant type make irrelevant. Plant types are matched by substring and the first
        /// matching branch wins, so a name containing classico never reaches the later branches.
        /// </summary>
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> hiddenProperties = new System.Collections.Generic.List<string>(base.getHideProperties())
            {
                "Nome",
                "Anno",
                "Nord",
                "LungCalcAutom",
                "PendCalcAutom",
                "StabilizzazioneChimica",
                "Preispessimento",
                "Qp",
                "Disoleazione",
                "Sfioratore",
                "Disidratazione"
            };
            

            // Only the exact string separata hides the dilution, the overflow and the rain-tank
            // flow. Any other TipoFognatura value leaves them visible.
            if (TipoFognatura.Equals("separata"))
            {
                // Fognatura separata
                hiddenProperties.AddRange(new string[] { "Diluizione", "Sfioratore", "Qvp" });
            }

            // The semplificato and azione prolungata branches hide the same names. semplificato is
            // tested first, so a name containing both words lands in its branch, with the same
            // effect.
            if (Tipo.Contains("classico"))
            {
                // classico aeroben. fanghi attivi
                hiddenProperties.AddRange(new string[] { "Denitrificazione",
                                                          "StrippaggioAzoto",
                                                          "FiltriPercolatori",
                                                          "ContattoStabilizzazione",
                                                          "DigestioneAerobica" });
            }
            else if (Tipo.Contains("semplificato"))
            {
                // Semplificato ossidazione prolungata
                hiddenProperties.AddRange(new string[] { "Qsed",
                                                          "Denitrificazione",
                                                          "StrippaggioAzoto",
                                                          "FiltriPercolatori",
                                                          "SedimentazionePrimaria",
                                                          "ContattoStabilizzazione",
                                                          "DigestioneAnaerobica" });
            }
            else if (Tipo.Contains("azione prolungata"))
            {
                // Ossidazione prolungata
                hiddenProperties.AddRange(new string[] { "Qsed",
                                                          "Denitrificazione",
                                                          "StrippaggioAzoto",
                                                          "FiltriPercolatori",
                                                          "SedimentazionePrimaria",
                                                          "ContattoStabilizzazione",
                                                          "DigestioneAnaerobica" });
            }
            else if (Tipo.Contains("stabilizzazione"))
            {
                // contatto e stabilizzazione
                hiddenProperties.AddRange(new string[] { "Qsed",
                                                          "Denitrificazione",
                                                          "StrippaggioAzoto",
                                                          "FiltriPercolatori",
                                                          "SedimentazionePrimaria",
                                                          "Ossidazione",
                                                          "DigestioneAnaerobica" });
            }
            else if (Tipo.Contains("filtri percolatori"))
            {
                // Filtri percolatori
                hiddenProperties.AddRange(new string[] {
                                                          "Denitrificazione",
                                                          "StrippaggioAzoto",
                                                          "Ossidazione",
                                                          "ContattoStabilizzazione",
                                                          "DigestioneAerobica" });
                // With a separate sewer, trickling-filter plants also hide anaerobic digestion and
                // primary sedimentation. This matches setVars, which enables DigestioneAnaerobica
                // for this plant type only on a combined sewer.
                if (TipoFognatura.Equals("separata"))
                {
                    hiddenProperties.Add("DigestioneAnaerobica");
                    hiddenProperties.Add("SedimentazionePrimaria");
                }
            }
            else if (Tipo.Contains("nitro-denitro"))
            {
                // nitro-denitro
                hiddenProperties.AddRange(new string[] { "Qsed",
                    "SedimentazionePrimaria",
                    "FiltriPercolatori",
                    "ContattoStabilizzazione",  
                    "DigestioneAnaerobica" });
            }
            else if (Tipo.Contains("denitro-nitro"))
            {
                // denitro-nitro
                hiddenProperties.AddRange(new string[] { "Qsed",
                                                          "StrippaggioAzoto",
                                                          "SedimentazionePrimaria",
                                                          "FiltriPercolatori",
                                                          "ContattoStabilizzazione",
                                                          "DigestioneAnaerobica" });
            }

            

            // Qfs is the primary-sedimentation sludge. It is hidden whenever the stored
            // SedimentazionePrimaria flag is false, whatever the plant type.
            if (!SedimentazionePrimaria)
            {
                hiddenProperties.Add("Qfs");
            }

            return hiddenProperties.ToArray();
        }

        /// <summary>
        /// Calcola la variabile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override double calc(object sender, string varname, double value)
        {
            // Supplies a computed value only for k. Every other varname gets the passed value back
            // unchanged. setTipoImpianto calls it as k = calc(this, "k", k), which stores the
            // result. A combined sewer always gives 3. Otherwise the coefficient falls as the
            // equivalent inhabitants rise.
            if (varname.Equals("k"))
            {
                // coefficiente portata in depurazione
                if (TipoFognatura.Equals("mista"))
                {
                    // fognatura mista
                    return 3;
                }

                // altrimenti pilotato dagli abitanti equivalenti
                if (ab <= 1000)
                {
                    // Each threshold is inclusive and they are tested from the smallest up. ab =
                    // 1000 gives 3, ab = 5000 gives 2, ab = 5001 gives 1.7 and ab = 30000 gives
                    // 1.5.
                    return 3;
                }
                else if (ab <= 3000)
                {
                    return 2.4;
                }
                else if (ab <= 5000)
                {
                    return 2;
                }
                else if (ab <= 7500)
                {
                    return 1.7;
                }
                else if (ab <= 30000)
                {
                    return 1.5;
                }
                else if (ab <= 125000)
                {
                    return 1.3;
                }

                // Above 125000 inhabitants the coefficient is 1.2. The ab property's range stops
                // at 100000, so only a stored value beyond that declared range gets here.
                return 1.2;

            }

            return value;
        }


        /// <summary>
        /// Restituisce i dati usati nella creazione guidata dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override object getWizardData()
        {
            // Starts the wizard at 5000 equivalent inhabitants and a BOD load of 60. The other
            // wizard fields keep whatever csiWizardDataImpianto gives them.
            return new csiWizardDataImpianto(component)
            {
                abEq = 5000,
                BOD = 60
            };
        }


        /// <summary>
        /// Imposta i dati usati nella creazione guidata dell'oggetto
        /// </summary>
        /// <param name="data"></param>
        public override void setWizardData(object data)
        {
            // The cast throws if data is not a csiWizardDataImpianto, so this method must receive
            // the object produced by getWizardData or another of the same type.
            csiWizardDataImpianto wData = (csiWizardDataImpianto)data;

            // TipoFognatura and Tipo are stored first because the recalc at the end branches on
            // both of them.
            setVar("TipoFognatura", wData.TipoFognatura);
            // "fanghi attivi" selects the first plant type in the list. Any other choice selects
            // the fourth, "filtri percolatori".
            if (wData.TipoImpianto.Equals("fanghi attivi"))
            {
                setVar("Tipo", _ListofTipo[0]);
            }
            else
            {
                setVar("Tipo", _ListofTipo[3]);
            }
            // The loads are stored with setVar rather than through the property setters. The
            // closing recalc("Tipo") then takes the full rebuild path: flags, objects, links,
            // compartment defaults and inlet values. For example, 5000 inhabitants on a separate
            // sewer make calc return k = 2 during that rebuild.
            setVar("ab", wData.abEq);
            setVar("Co", wData.BOD);
            setVar("Cidr", wData.Cidr);
            setVar("Ctkn", wData.Azoto);
            setVar("Cph", wData.Fosforo);
            setVar("Csst", wData.SST);

            // rigenera l'impianto come recalc al cambio di tipo
            recalc("Tipo");
        }

        /// <summary>
        /// Calcola la perdita di carico da sollevamento ad uscita
        /// </summary>
        /// <returns></returns>
        public double calcPdcFromSollev()
        {

            // Sums the head loss along the water line from the lift station to the outlet. Index i
            // of oCompFrom pairs with index i of oCompTo, giving each pipe's start and end in flow
            // order, so the two arrays must keep the same length. With primary sedimentation the
            // chain has eight steps. Without it there are six, skipping the Sed1 well and tank.
            csiObject[] oCompFrom = null;
            csiObject[] oCompTo = null;
            // The flag chooses the chain. It must agree with the links setTipoImpianto built,
            // because pipes are found by their endpoints.
            if (SedimentazionePrimaria)
            {
                oCompFrom = new csiObject[] {
                                        oSollevamento,
                                        oPozzSed1,
                                        oSedimentazione1,
                                        oPozzOssid,
                                        oOssidazione,
                                        oSedimentazione2,
                                        oPozzSed2,
                                        oClorazione
                                    };
                oCompTo = new csiObject[] {
                                        oPozzSed1,
                                        oSedimentazione1,
                                        oPozzOssid,
                                        oOssidazione,
                                        oSedimentazione2,
                                        oPozzSed2,
                                        oClorazione ,
                                        oUscita
                                    };
            }
            else
            {

                oCompFrom = new csiObject[] {
                                        oSollevamento,
                                        oPozzOssid,
                                        oOssidazione,
                                        oSedimentazione2,
                                        oPozzSed2,
                                        oClorazione
                                    };
                oCompTo = new csiObject[] {
                                        oPozzOssid,
                                        oOssidazione,
                                        oSedimentazione2,
                                        oPozzSed2,
                                        oClorazione ,
                                        oUscita
                                    };

            }

            // calcolo perdita di carico da sollevamento a uscita
            double sollevExitDH = 0;
            // The loop runs from 1 to Length and reads index i-1, so it visits every pair once. A
            // pair with a null end adds nothing. So does a pair for which no pipe has that Origine
            // and Recapito.
            for (int i = 1; i <= oCompFrom.Length; i++)
            {
                if (oCompFrom[i - 1] != null && oCompTo[i - 1] != null)
                {
                    // The pipe is found by its two endpoint link names, not by its own name. It is
                    // looked up under type code 124 and cast to csiCondotta, the same code
                    // checkLink uses for pressure pipes.
                    csiCondotta oCond = (csiCondotta)component.getObject(124,
                                    "Origine", oCompFrom[i - 1].getLinkName(),
                                     "Recapito", oCompTo[i - 1].getLinkName());
                    if (oCond != null)
                    {
                        // Each pipe adds its own DH plus the local loss Kv·V²/(2g), with g = 9.81.
                        // For Kv = 1 and V = 1 m/s the local term is 1/19.62 ≈ 0.051, so a pipe
                        // with DH = 0.1 adds about 0.151.
                        sollevExitDH += oCond.DH + oCond.Kv * Math.Pow(oCond.V, 2) / (2 * 9.81);
                    }
                }
            }

            // The primary settler's hs is added on top of the pipe losses, but only when that
            // compartment is both enabled and bound.
            if (SedimentazionePrimaria && oSedimentazione1 != null)
            {
                sollevExitDH += oSedimentazione1.hs;
            }

            return sollevExitDH;
        }

        public override bool recalc(string name)
        {
            // Runs before anything else so that Qtot and Qdep are current when setTipoImpianto
            // passes them to checkLink.
            calcParametriIngresso();
            // The order matters. setVars sets the flags that setModelObjects reads to decide which
            // wells to create. setTipoImpianto needs those objects to build links and also stores
            // k. redimImpianto resets Diluizione. The second calcParametriIngresso then recomputes
            // the flows with the new k and Diluizione.
            if (name.existsString("Tipo;TipoFognatura") || name == "@default")
            {
                setVars();
                setModelObjects();
                setTipoImpianto();
                redimImpianto();
                calcParametriIngresso();
            }
            else if (name.existsString(
                "ab;Phi;k;Diluizione;"+
                "Co;Cidr;Ctkn;Cph;Csst"))
            {
                // On yes, only the objects are rebound and the compartments reset to their
                // defaults, while the flags and links stay as they are. On no, nothing happens
                // beyond the calcParametriIngresso already run.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Riconfigurare l'intero impianto?"))
                {
                    setModelObjects();
                    redimImpianto();
                }
            }


            return true;
        }

        /// <summary>
        /// Restituisce true se l'impianto è a filtri percolatori
        /// </summary>
        /// <returns></returns>
        public bool isFiltri()
        {
            // A substring test, so any plant type name that contains filtri counts.
            return Tipo.Contains("filtri");
        }

        /// <summary>
        /// Restitusice true se l'impianto è ad aerazione prolungata
        /// </summary>
        /// <returns></returns>
        public bool isAerazioneProlungata()
        {
            return Tipo.Contains("prolungata");
        }

        /// <summary>
        /// Resituisce true se la fongatura è mista
        /// </summary>
        /// <returns></returns>
        public bool isMista()
        {
            // An exact, case-sensitive comparison, the same one calc and calcParametriIngresso use
            // to detect a combined sewer.
            return TipoFognatura.Equals("mista");
        }

        /// <summary>
        /// Restituisce il modello di depurazione limiti allo scarico
        /// </summary>
        /// <returns></returns>
        public csiDepLimiti getLimiti()
        {
            // Returns the first object under type code 293, the same code the Limiti command
            // opens. The cast throws if that object is of another type. A null result passes
            // through as null.
            return (csiDepLimiti)component.getObject(293, 1);
        }

        /// <summary>
        /// Stores one of two texts in the named variable depending on the test result. A check such
        /// as Verifica1 holds verOK when bVerifica is true and verKO otherwise.
        /// </summary>
        public void checkVerifica(string verifica, bool bVerifica, string verOK, string verKO)
        {
            if (bVerifica)
            {
                setVar(verifica, verOK);
            }
            else
            {
                setVar(verifica, verKO);
            }
        }


        /// <summary>
        /// Ensures a named link between two compartments. A gravity link is a csiCollettoreScarico
        /// under type code 115 and a pressure link is a csiCondotta under code 124. A missing link
        /// is created between the two compartments' model-space points with its type, design
        /// length, slope, flow and style, and with its origin and destination set to the
        /// compartments' link names. An existing link only has its two end coordinates moved.
        /// </summary>
        public void checkLink(string Nome, csiProduct oComparto1, csiProduct oComparto2, string Tipologia, double L, double pend, double Qo, bool bPressione, string style)
        {
            if (!bPressione)
            {
                // collettore di scarico 
                csiCollettoreScarico oCollettore =
                    (csiCollettoreScarico)component.getObject(115, "Nome", Nome);

                // A missing link is created only when both compartments exist. Otherwise the
                // method returns without creating anything, and the plant simply lacks that link.
                if (oCollettore == null)
                {
                    if (oComparto1 != null && oComparto2 != null)
                    {
                        oCollettore = csiCollettoreScarico.add(component, Nome, new point3D[] { oComparto1.getPoint(CoordsSystemsEnumerationType.ModelSpace),
                                                                          oComparto2.getPoint(CoordsSystemsEnumerationType.ModelSpace) });
                        oCollettore.Tipologia = Tipologia;
                        oCollettore.lunghezza_calc = L;
                        oCollettore.pendenza_calc = pend;
                        // Qo arrives in m³/h and is stored per second. With the default inputs
                        // Qdep is 20 m³/h, which becomes 20 / 3600 ≈ 0.00556.
                        oCollettore.Qo = Qo / 3600;
                        // After the fields are set, the coordinates loaded from user space are
                        // saved back into model space.
                        oCollettore.saveCoords(CoordsSystemsEnumerationType.ModelSpace, oCollettore.loadCoords(CoordsSystemsEnumerationType.UserSpace));
                        oCollettore.Origine = oComparto1.getLinkName();
                        oCollettore.Recapito = oComparto2.getLinkName();
                        oCollettore.Stile = style;
                    }
                }
                else
                {
                    // An existing link takes its endpoints straight from both compartments, so
                    // here both must be non-null. Its type, length, slope, flow, origin and
                    // destination are left as they were.
                    oCollettore.saveCoords(CoordsSystemsEnumerationType.ModelSpace,
                        new point3D[] { oComparto1.getPoint(CoordsSystemsEnumerationType.ModelSpace), oComparto2.getPoint(CoordsSystemsEnumerationType.ModelSpace) });
                }
            }
            else
            {
                // acquedotto
                csiCondotta oCondotta =
                    (csiCondotta)component.getObject(124, "Nome", Nome);

                // The same logic as the gravity branch, applied to pressure pipes looked up by
                // name under code 124.
                if (oCondotta == null)
                {
                    if (oComparto1 != null && oComparto2 != null)
                    {
                        oCondotta = csiCondotta.add(component, Nome, new point3D[] { oComparto1.getPoint(CoordsSystemsEnumerationType.ModelSpace),
                                                                          oComparto2.getPoint(CoordsSystemsEnumerationType.ModelSpace) });
                        oCondotta.Tipologia = Tipologia;
                        oCondotta.lunghezza_calc = L;
                        oCondotta.pendenza_calc = pend;
                        oCondotta.Qo = Qo / 3600;
                        oCondotta.saveCoords(CoordsSystemsEnumerationType.ModelSpace, oCondotta.loadCoords(CoordsSystemsEnumerationType.UserSpace));
                        oCondotta.Origine = oComparto1.getLinkName();
                        oCondotta.Recapito = oComparto2.getLinkName();
                        oCondotta.Stile = style;
                    }


                }
                else
                {
                    oCondotta.saveCoords(CoordsSystemsEnumerationType.ModelSpace,
                       new point3D[] { oComparto1.getPoint(CoordsSystemsEnumerationType.ModelSpace),
                                                                              oComparto2.getPoint(CoordsSystemsEnumerationType.ModelSpace) });
                }
            }


        }


        /// <summary>
        /// Returns the gravity collector that feeds the given compartment. Type 270 is the code
        /// setModelObjects binds to the screen, and it gets the collector named Arrivo. Type 271 is
        /// the sand trap, and it gets Gri-Dissab. These are the names setTipoImpianto gives the
        /// links into those compartments.
        /// </summary>
        public csiCollettoreScarico getCollettoreArrivo(csiElementoDep elem)
        {
            // collettore 
            string nome = "";
            if (elem.csiType() == 270)
            {
                nome = "Arrivo";
            }
            else if (elem.csiType() == 271)
            {
                nome = "Gri-Dissab";
            }

            if (!nome.Equals(""))
            {
                return (csiCollettoreScarico)component.getObject(115,
                                                              "Nome", nome);
            }

            // Any other compartment type gets null, as does a name that has no matching collector.
            return null;

        }

        /// <summary>
        /// Derives the inlet loads, concentrations and flows from the per-capita inputs and stores
        /// them with setVar, where the read-only properties read them. It must run again after any
        /// change to ab, Phi, Cidr, the specific loads, k, Diluizione or TipoFognatura, which
        /// recalc does.
        /// </summary>
        public void calcParametriIngresso()
        {
            // calcolo parametri ingresso
            setVar("QBOD5", Co * ab / 1000);
            // Daily water per inhabitant, given in litres, becomes m³/h as Phi × (Cidr/1000) × ab
            // / 24. With Phi 0.8, Cidr 200 and 1000 inhabitants this gives 0.8 × 0.2 × 1000 / 24 ≈
            // 6.67 m³/h.
            setVar("Qn", Phi * (Cidr / 1000) * ab / 24);   // mc/h
            // Grams per inhabitant per day times inhabitants, divided by 1000, gives kg/d. With
            // 1000 inhabitants the defaults give 60 kg BOD5/d above and 2.2 kg N/d here. Qph and
            // Qsst follow the same rule: 2 kg P/d and 90 kg/d.
            setVar("Qtkn", Ctkn * ab / 1000);
            setVar("Qph", Cph * ab / 1000);
            setVar("Qsst", Csst * ab / 1000);

            // ab appears above and below the line and cancels, so the result is Co / (Phi × Cidr)
            // × 1000 in mg/l. With the defaults that is 60 / (0.8 × 200) × 1000 = 375. A zero ab
            // makes the expression 0/0 and stores NaN.
            setVar("CcBOD5", Co * ab / (Phi * Cidr * ab) * 1000);
            // COD is taken as 2.5 times BOD5, which is 937.5 mg/l with the defaults. The three
            // lines below use the same formula and give 13.75 mg/l of TKN, 12.5 of P and 562.5 of
            // suspended solids with the defaults.
            setVar("CcCOD", 2.5 * CcBOD5);

            setVar("Cctkn", Ctkn * ab / (Phi * Cidr * ab) * 1000);
            setVar("Ccph", Cph * ab / (Phi * Cidr * ab) * 1000);
            setVar("Ccsst", Csst * ab / (Phi * Cidr * ab) * 1000);

            // This comparison is ordinal and exact, so only mista takes the combined-sewer branch.
            // Every other value is treated as a separate sewer.
            if (TipoFognatura == "mista")
            {
                // fognatura mista

                // calcolo della portata totale
                setVar("Qtot", Qn * Diluizione);

                // Rain flow is the diluted flow minus the dry-weather part. With Qn 6.67 and
                // Diluizione 6, Qtot = 40 and Qp ≈ 33.3. With k = 3, Qvp = Qdep = 20. Qsed is 3 Qn
                // = 20 in this branch whatever k is.
                setVar("Qp", Qn * (Diluizione - 1));

                // portata avviata alla vasca di pioggia con fognatura mista
                setVar("Qvp", k * Qn);

                // portata avviata a sedimentazione primaria con fognatura mista
                setVar("Qsed", 3 * Qn);

                // portata di ingresso in depurazione con fognatura mista
                setVar("Qdep", k * Qn);
            }
            else
            {
                // fognatura separata
                setVar("Qtot", Qn);
                // A separate sewer carries no rain flow, so the total equals the dry-weather flow
                // and every downstream flow is k × Qn. With k = 3 and Qn = 6.67 that is 20 m³/h.
                setVar("Qp", 0);
                setVar("Qvp", k * Qn);
                setVar("Qsed", k * Qn);
                setVar("Qdep", k * Qn);
            }
        }

        /// <summary>
        /// Binds each compartment field to the first object of its type code and gives it a fixed
        /// short name, then finds or creates the wells by name. These names are the ones checkLink,
        /// calcPdcFromSollev and drawLink meet through getLinkName. A repeat call finds by name the
        /// wells created earlier, so they are not added twice.
        /// </summary>
        public void setModelObjects()
        {
            // grigliatura
            oGrigliatura = (csiDepGrigliatura)component.getObject(270, 1);
            // The name is reassigned on every call, so a compartment renamed elsewhere gets its
            // short name back here.
            if (oGrigliatura != null) oGrigliatura.Nome = "Gri";
            // dissabiatrice
            oDissabiatura = (csiDepDissabbiatura)component.getObject(271, 1);
            if (oDissabiatura != null) oDissabiatura.Nome = "Dissab";
            // disoleazione
            oDisoleazione = (csiDepDisoleazione)component.getObject(286, 1);
            if (oDisoleazione != null) oDisoleazione.Nome = "Disol";
            // sfioratore
            oSfioratore = (csiDepSfioratore)component.getObject(291, 1);
            if (oSfioratore != null) oSfioratore.Nome = "Sfio";
            // sollevamento
            oSollevamento = (csiDepSollevamento)component.getObject(272, 1);
            if (oSollevamento != null) oSollevamento.Nome = "Sollev";
            // sedimentazione
            oSedimentazione1 = (csiDepSedimentazionePrimaria)component.getObject(274, 1);
            if (oSedimentazione1 != null) oSedimentazione1.Nome = "Sed1";
            // ossidazione
            oOssidazione = (csiDepOssidazione)component.getObject(276, 1);
            if (oOssidazione != null) oOssidazione.Nome = "Ossid";
            // denitrificazione
            oDenitrificazione = (csiDepDenitrificazione)component.getObject(287, 1);
            if (oDenitrificazione != null) oDenitrificazione.Nome = "Denit";
            // strippaggio azoto
            oStrippaggioAzoto = (csiDepStrippaggioAzoto)component.getObject(288, 1);
            if (oStrippaggioAzoto != null) oStrippaggioAzoto.Nome = "StrAz";
            // filtri percolatori
            oFiltroPercolatore = (csiDepFiltroPercolatore)component.getObject(289, 1);
            if (oFiltroPercolatore != null) oFiltroPercolatore.Nome = "Filtro";
            // contatto e stabilizzazione
            oContattoStabilizzazione = (csiDepContattoStabilizzazione)component.getObject(281, 1);
            if (oContattoStabilizzazione != null) oContattoStabilizzazione.Nome = "ContStab";
            // sedimentazione secondaria
            oSedimentazione2 = (csiDepSedimentazioneSecondaria)component.getObject(275, 1);
            if (oSedimentazione2 != null) oSedimentazione2.Nome = "Sed2";
            // clorazione
            oClorazione = (csiDepClorazione)component.getObject(273, 1);
            if (oClorazione != null) oClorazione.Nome = "Cloro";
            // digestione anaerobica
            oDigestioneAnaerobica = (csiDepDigestioneAnaerobica)component.getObject(279, 1);
            if (oDigestioneAnaerobica != null) oDigestioneAnaerobica.Nome = "DigAna";
            // digestione aerobica
            oDigestioneAerobica = (csiDepDigestioneAerobica)component.getObject(278, 1);
            if (oDigestioneAerobica != null) oDigestioneAerobica.Nome = "DigAer";
            // preispessimento
            oPreispessimento = (csiDepPreispessimento)component.getObject(277, 1);
            if (oPreispessimento != null) oPreispessimento.Nome = "Preisp";
            // disidratazione
            oDisidratazione = (csiDepDisidratazione)component.getObject(290, 1);
            if (oDisidratazione != null) oDisidratazione.Nome = "Disid";
            // Stabilizzazione chimica
            oStabilizzazioneChimica = (csiDepStabilizzazioneChimica)component.getObject(280, 1);
            if (oStabilizzazioneChimica != null) oStabilizzazioneChimica.Nome = "StabChim";

            // pozzetti di impianto, dopo sfioratore
            oArrivo = (csiPozzettoFogna)component.getObject(116, "Nome", "Arrivo");
            // The inlet and overflow wells are always present: a missing one is added, and the
            // well type is reset on every call.
            if (oArrivo == null) oArrivo = csiPozzettoFogna.add(component, "Arrivo");
            if (oArrivo != null) oArrivo.Tipologia = "POZZC-DN1000g";
            oPozzSfioratore = (csiPozzettoFogna)component.getObject(116, "Nome", "Sfioratore");
            if (oPozzSfioratore == null) oPozzSfioratore = csiPozzettoFogna.add(component, "Sfioratore");
            if (oPozzSfioratore != null) oPozzSfioratore.Tipologia = "POZZC-DN1000g";

            //pozzetto sedimentazione
            if (SedimentazionePrimaria)
            {
                // The Sed1, Ossid and Filtro wells are looked up or created only when their flag
                // is set. When a flag is false the field keeps whatever it held before rather than
                // being set to null.
                oPozzSed1 = (csiPozzettoAcquedotto)component.getObject(143, "Nome", "Sed1");
                if (oPozzSed1 == null) oPozzSed1 = csiPozzettoAcquedotto.add(component, "Sed1");
                if (oPozzSed1 != null) oPozzSed1.Tipologia = "POZZR-50x50";
            }
            // pozzetto ossidazione
            if (Ossidazione)
            {
                oPozzOssid = (csiPozzettoAcquedotto)component.getObject(143, "Nome", "Ossid");
                if (oPozzOssid == null) oPozzOssid = csiPozzettoAcquedotto.add(component, "Ossid");
                if (oPozzOssid != null) oPozzOssid.Tipologia = "POZZR-50x50";
            }
            // pozzetto filtri percolatori
            if (FiltriPercolatori)
            {
                oPozzFiltro = (csiPozzettoAcquedotto)component.getObject(143, "Nome", "Filtro");
                if (oPozzFiltro == null) oPozzFiltro = csiPozzettoAcquedotto.add(component, "Filtro");
                if (oPozzFiltro != null) oPozzFiltro.Tipologia = "POZZR-50x50";
            }
            // pozzetto sedimentazione secondaria
            oPozzSed2 = (csiPozzettoAcquedotto)component.getObject(143, "Nome", "Sed2");
            // The secondary-settler and outlet wells are found or created unconditionally, like
            // the inlet wells.
            if (oPozzSed2 == null) oPozzSed2 = csiPozzettoAcquedotto.add(component, "Sed2");
            if (oPozzSed2 != null) oPozzSed2.Tipologia = "POZZR-50x50";

            // pozzetto uscita
            oUscita = (csiPozzettoAcquedotto)component.getObject(143, "Nome", "Uscita");
            if (oUscita == null) oUscita = csiPozzettoAcquedotto.add(component, "Uscita");
            if (oUscita != null) oUscita.Tipologia = "POZZR-50x50";
        }


        public void redimImpianto()
        {

            // Only the exact string separata gives Diluizione 1, which makes Qtot equal Qn. Every
            // other value gets 6.
            if (TipoFognatura.Equals("separata"))
            {
                // fognatura separata
                Diluizione = 1;
            }
            else
            {
                // fognatura mista
                Diluizione = 6;
            }


            // Branch order matters: semplificato is tested before prolungata, so a semplificato
            // name never falls into the plain extended-aeration branch. A type that matches none
            // of these branches gets only the Diluizione change.
            if (Tipo.Contains("classico"))
            {
                // classico aeroben. fanghi attivi
                oGrigliatura.recalc("@default");
                oGrigliatura.refresh();

                oDissabiatura.recalc("@default");
                oDissabiatura.refresh();


                oSollevamento.recalc("@default");
                oSollevamento.refresh();

                oSedimentazione1.recalc("@default");
                oSedimentazione1.refresh();

                oOssidazione.recalc("@default");
                oOssidazione.refresh();

                oSedimentazione2.recalc("@default");
                oSedimentazione2.refresh();

                oClorazione.recalc("@default");
                oClorazione.refresh();

                oDigestioneAnaerobica.recalc("@default");
                oDigestioneAnaerobica.refresh();
            }
            else if (Tipo.Contains("semplificato"))
            {
                // Semplificato ossidazione prolungata

                oGrigliatura.recalc("@default");
                oGrigliatura.refresh();

                oDissabiatura.recalc("@default");
                oDissabiatura.refresh();


                oSollevamento.recalc("@default");
                oSollevamento.refresh();

                oOssidazione.recalc("@default");
                oOssidazione.refresh();

                oSedimentazione2.recalc("@default");
                oSedimentazione2.refresh();

                oClorazione.recalc("@default");
                oClorazione.refresh();

                oDigestioneAerobica.recalc("@default");
                oDigestioneAerobica.refresh();
            }
            else if (Tipo.Contains("prolungata"))
            {
                // Ossidazione prolungata
                oGrigliatura.recalc("@default");
                oGrigliatura.refresh();

                oDissabiatura.recalc("@default");
                oDissabiatura.refresh();


                oSollevamento.recalc("@default");
                oSollevamento.refresh();

                oOssidazione.recalc("@default");
                oOssidazione.refresh();

                oSedimentazione2.recalc("@default");
                oSedimentazione2.refresh();

                oClorazione.recalc("@default");
                oClorazione.refresh();
            }
            else if (Tipo.Contains("filtri"))
            {
                // Filtri percolatori

                oGrigliatura.recalc("@default");
                oGrigliatura.refresh();

                oDissabiatura.recalc("@default");
                oDissabiatura.refresh();

                oSollevamento.recalc("@default");
                oSollevamento.refresh();


                oSedimentazione1.recalc("@default");
                oSedimentazione1.refresh();

                oFiltroPercolatore.recalc("@default");
                oFiltroPercolatore.refresh();

                oSedimentazione2.recalc("@default");
                oSedimentazione2.refresh();

                oClorazione.recalc("@default");
                oClorazione.refresh();

                oDigestioneAnaerobica.recalc("@default");
                oDigestioneAnaerobica.refresh();
            }
        }


        /// <summary>
        /// Rebuilds the links of the current plant type. It clears all gravity collectors, stores k
        /// from calc, resets the primary settler's Imhoff flag, adjusts the digester settings for
        /// some types and then calls checkLink for each link. Because the collectors were cleared
        /// they are created afresh with the current flows, while existing pressure pipes are kept
        /// and only moved. It ends by refreshing, redrawing and reloading the component's XML
        /// settings.
        /// </summary>
        public void setTipoImpianto()
        {

            // Clears the data under type code 115, the code checkLink and drawLink use for gravity
            // collectors, so those links are rebuilt below.
            component.clearData(115);

            // k is computed here, after recalc's first calcParametriIngresso, so the second
            // calcParametriIngresso in recalc is the one that uses this value.
            k = calc(this, "k", k);

            // Imhoff is set false for every plant type. Only the trickling-filter branch sets it
            // again.
            if (oSedimentazione1 != null)
            {
                oSedimentazione1.setVar("Imhoff", false);
            }

            if (Tipo.Contains("classico"))
            {
                // classico aeroben. fanghi attivi

                if (oDigestioneAnaerobica != null)
                {
                    // Activated-sludge plants get a two-stage, medium-load anaerobic digester. The
                    // trickling-filter branch sets a single-stage, low-load one.
                    oDigestioneAnaerobica.Tipo = "Doppio stadio";
                    oDigestioneAnaerobica.TipoCarico = "Medio carico";
                }

                // The gravity links up to the overflow well carry the whole flow, Qtot. From the
                // overflow well on they carry Qdep, the flow admitted to treatment. With the
                // defaults on a combined sewer that is 40 m³/h and then 20 m³/h.
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                // From the lift station on the links are pressure pipes and take the csiCondotta
                // branch of checkLink. The Oss-Sed2 and Exit pipes are 10 long and the well
                // connections 5.
                checkLink("Sollev-PozzSed1", oSollevamento, oPozzSed1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed1-Sed1", oPozzSed1, oSedimentazione1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed1-PozzOssid", oSedimentazione1, oPozzOssid, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzOssid-Oss", oPozzOssid, oOssidazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Oss-Sed2", oOssidazione, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");

                // The recirculation pipe from the secondary well back to the primary well and the
                // sludge pipe to the digester are the ones draw passes with bRetto, so they get a
                // bent path instead of a straight line. The sludge pipe starts at the primary
                // settler itself.
                checkLink("PozzSed2-PozzSed1", oPozzSed2, oPozzSed1, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
                checkLink("PozzSed1-DigAna", oSedimentazione1, oDigestioneAnaerobica, "ACC-DN100-N", 10, 1, Qdep, true, "CondottaFanghi");
            }
            else if (Tipo.Contains("semplificato"))
            {
                // Semplificato ossidazione prolungata

                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzOssid", oSollevamento, oPozzOssid, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzOssid-Oss", oPozzOssid, oOssidazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Oss-Sed2", oOssidazione, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");

                checkLink("PozzSed2-PozzOssid", oPozzSed2, oPozzOssid, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
                checkLink("PozzSed2-DigAero", oPozzSed2, oDigestioneAerobica, "ACC-DN100-N", 10, 1, Qdep, true, "CondottaFanghi");

            }
            else if (Tipo.Contains("prolungata"))
            {
                // Ossidazione prolungata
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzOssid", oSollevamento, oPozzOssid, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzOssid-Oss", oPozzOssid, oOssidazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Oss-Sed2", oOssidazione, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");

                checkLink("PozzSed2-PozzOssid", oPozzSed2, oPozzOssid, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
            }
            else if (!Tipo.Contains("contatto") && Tipo.Contains("filtri"))
            {
                // A type containing contatto is kept out of this branch even if it also contains
                // filtri. A type that matches no branch has its collectors cleared above and gets
                // no new links here.
                if (oSedimentazione1 != null)
                {
                    // The primary settler becomes an Imhoff tank only for a separate sewer.
                    oSedimentazione1.setVar("Imhoff", TipoFognatura.Equals("separata"));
                }
                if (oDigestioneAnaerobica != null)
                {
                    oDigestioneAnaerobica.Tipo = "Singolo stadio";
                    oDigestioneAnaerobica.TipoCarico = "Basso carico";
                }

                // Filtri percolatori
                checkLink("Arrivo", oArrivo, oGrigliatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Gri-Dissab", oGrigliatura, oDissabiatura, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Dissab-Sfioro", oDissabiatura, oPozzSfioratore, "CLS-DN1000", 10, 1, Qtot, false, "CollettoreScaricoAcque");
                checkLink("Sfioro-Sollev", oPozzSfioratore, oSollevamento, "CLS-DN1000", 10, 1, Qdep, false, "CollettoreScaricoAcque");
                checkLink("Sollev-PozzSed1", oSollevamento, oPozzSed1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed1-Sed1", oPozzSed1, oSedimentazione1, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed1-PozzFiltro", oSedimentazione1, oPozzFiltro, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzFiltro-Filtro", oPozzFiltro, oFiltroPercolatore, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("Filtro-Sed2", oFiltroPercolatore, oSedimentazione2, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("Sed2-PozzSed2", oSedimentazione2, oPozzSed2, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-Clo", oPozzSed2, oClorazione, "ACC-DN300-N", 5, 1, Qdep, true, "CondottaAcque");

                checkLink("Exit", oClorazione, oUscita, "ACC-DN300-N", 10, 1, Qdep, true, "CondottaAcque");
                checkLink("PozzSed2-PozzSed1", oPozzSed2, oPozzSed1, "ACC-DN200-N", 10, 1, Qdep, true, "CondottaRicircolo");
                checkLink("PozzSed1-DigAna", oSedimentazione1, oDigestioneAnaerobica, "ACC-DN100-N", 10, 1, Qdep, true, "CondottaFanghi");
            }

            // refresh, redraw and ReloadXMLIni run in every case, including when no branch
            // matched.
            refresh();
            redraw();
            component.ReloadXMLIni();
        }

        /// <summary>
        /// Sets the compartment flags for the current plant type. The flags drive setModelObjects,
        /// draw and the report sections. Types are matched by substring in the order classico,
        /// semplificato, prolungata, contatto, filtri, and then by the prefixes nitro and denitro.
        /// A name starting with denitro does not start with nitro, so those two stay apart. A type
        /// that matches no branch leaves every flag as it was.
        /// </summary>
        public void setVars()
        {
            if (Tipo.Contains("classico"))
            {
                // classico aeroben. fanghi attivi
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                // In every plant type the overflow is present only for a combined sewer.
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);

                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("semplificato"))
            {
                // Semplificato ossidazione prolungata
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);

                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", true);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("prolungata"))
            {
                // Ossidazione prolungata
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);

                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("contatto"))
            {
                // contatto e stabilizzazione
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", false);

                setVar("Ossidazione", false);
                setVar("ContattoStabilizzazione", true);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", false);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.Contains("filtri"))
            {
                // Filtri percolatori
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                // Oil removal is switched on only for trickling filters. Every other branch sets
                // it false.
                setVar("Disoleazione", true);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);

                setVar("Ossidazione", false);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", true);
                setVar("Denitrificazione", false);
                setVar("StrippaggioAzoto", false);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                // For trickling filters anaerobic digestion is enabled only on a combined sewer.
                // On a separate sewer, setTipoImpianto makes the primary settler an Imhoff tank.
                setVar("DigestioneAnaerobica", TipoFognatura.Equals("mista"));
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);


            }
            else if (Tipo.StartsWith("nitro"))
            {
                //nitro-denitro
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("Ossidazione", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", true);
                setVar("StrippaggioAzoto", true);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
            else if (Tipo.StartsWith("denitro"))
            {
                // denitro-nitro
                setVar("Grigliatura", true);
                setVar("Dissabbiatura", true);
                setVar("Disoleazione", false);
                setVar("Sfioratore", TipoFognatura.Equals("mista"));
                setVar("Sollevamento", true);
                setVar("SedimentazionePrimaria", true);
                setVar("ContattoStabilizzazione", false);
                setVar("FiltriPercolatori", false);
                setVar("Denitrificazione", true);
                setVar("StrippaggioAzoto", false);

                setVar("SedimentazioneSecondaria", true);
                setVar("Clorazione", true);
                setVar("DigestioneAnaerobica", true);
                setVar("DigestioneAerobica", false);
                setVar("Disidratazione", false);
            }
        }

        /// <summary>
        /// Places a compartment at the given model-space point and draws it, skipping a null
        /// compartment. In draw the x step is taken in the argument before this null check, so a
        /// compartment whose flag is set but whose field is null still leaves a gap in the row.
        /// </summary>
        public void drawComparto(csiDrawMode mode, csiElementoDep oComparto, double x, double y)
        {
            if (oComparto != null)
            {
                oComparto.setX(CoordsSystemsEnumerationType.ModelSpace, x);
                oComparto.setY(CoordsSystemsEnumerationType.ModelSpace, y);
                oComparto.draw(mode);
            }
        }

        /// <summary>
        /// The straight-line overload.
        /// </summary>
        public void drawLink(csiDrawMode mode, string Nome)
        {
            drawLink(mode, Nome, false);
        }

        /// <summary>
        /// Redraws a named link between its current endpoints. Gravity collectors are searched
        /// first and pressure pipes second, so if a collector and a pipe share a name, the
        /// collector is used. With bRetto the link is routed with right angles instead of a
        /// straight segment.
        /// </summary>
        public void drawLink(csiDrawMode mode, string Nome, bool bRetto)
        {
            // The height, in model units, by which a link between two points at the same height is
            // lifted above both of them.
            double offset = 5;
            // collettore di scarico 
            csiEMTrasporto oLink =
                (csiCollettoreScarico)component.getObject(115, "Nome", Nome);

            if (oLink == null)
            {
                // condotta
                oLink = (csiCondotta)component.getObject(124, "Nome", Nome);
            }
            if (oLink != null)
            {
                // The endpoints are resolved from the Origine and Recapito names that checkLink
                // wrote from getLinkName. If either cannot be found, the stored coordinates are
                // kept.
                csiProduct source = (csiProduct)csiObjectLink.getCsiObjectByName(component, oLink.Origine);
                csiProduct dest = (csiProduct)csiObjectLink.getCsiObjectByName(component, oLink.Recapito);

                if (source != null && dest != null)
                {
                    point3D[] coor = null;
                    point3D s = source.getPoint(CoordsSystemsEnumerationType.ModelSpace);
                    point3D d = dest.getPoint(CoordsSystemsEnumerationType.ModelSpace);
                    if (!bRetto)
                    {
                        coor = new point3D[] { s, d };
                    }
                    else
                    {
                        // verifica se sono sulla stessa retta
                        if (s.y == d.y)
                        {
                            // Same height gives a U shape raised by offset. In the full classico
                            // layout, PozzSed2 at (33,10) and PozzSed1 at (18,10) give (33,10),
                            // (33,15), (18,15), (18,10).
                            coor = new point3D[4];
                            coor[0] = s;
                            coor[1] = new point3D(s.x, s.y + offset, 0);
                            coor[2] = new point3D(d.x, d.y + offset, 0);
                            coor[3] = d;
                        }
                        else
                        {
                            // Different heights give one vertical leg from the source down or up
                            // to the destination's height, then a horizontal leg. Sed1 at (21,10)
                            // and the digester at (27,5) give (21,10), (21,5), (27,5).
                            coor = new point3D[3];
                            coor[0] = s;
                            coor[1] = new point3D(s.x, d.y, 0);
                            coor[2] = d;
                        }
                    }

                    oLink.saveCoords(CoordsSystemsEnumerationType.ModelSpace, coor);
                }

                // The link is drawn even when its endpoints could not be resolved, using the
                // coordinates it already had.
                oLink.draw(mode);
            }
        }

        /// <summary>
        /// Removes the object from the view of the given mode. A null object is skipped.
        /// </summary>
        public void hideComparto(csiDrawMode mode, csiProduct oComparto)
        {
            if (oComparto != null)
            {
                oComparto.removeFromDraw(mode.view);
            }
        }

        /// <summary>
        /// Clears the wells and compartments that the layouts in draw place, so draw starts from an
        /// empty scheme and then shows only what it places again.
        /// </summary>
        public void hideAllComparti(csiDrawMode mode)
        {
            hideComparto(mode, oArrivo);
            hideComparto(mode, oGrigliatura);
            hideComparto(mode, oDissabiatura);
            hideComparto(mode, oPozzSfioratore);
            hideComparto(mode, oPozzSed1);
            hideComparto(mode, oPozzFiltro);
            hideComparto(mode, oPozzOssid);
            hideComparto(mode, oPozzSed2);

            hideComparto(mode, oSollevamento);
            hideComparto(mode, oSedimentazione1);
            hideComparto(mode, oOssidazione);
            hideComparto(mode, oFiltroPercolatore);
            hideComparto(mode, oContattoStabilizzazione);
            hideComparto(mode, oSedimentazione2);
            hideComparto(mode, oClorazione);
            hideComparto(mode, oDigestioneAnaerobica);
            hideComparto(mode, oDigestioneAerobica);
            hideComparto(mode, oUscita);
        }

        /// <summary>
        /// Removes every gravity collector and every pressure pipe of the component from the view
        /// of the given mode, whatever plant they belong to.
        /// </summary>
        public void hideAllLink(csiDrawMode mode)
        {
            csiObject[] links = component.getObjects(115);
            if (links != null)
            {
                foreach (csiObject oo in links)
                {
                    oo.removeFromDraw(mode.view);
                }
            }

            links = component.getObjects(124);
            if (links != null)
            {
                foreach (csiObject oo in links)
                {
                    oo.removeFromDraw(mode.view);
                }

            }

        }


        /// <summary>
        /// Draws the scheme of the current plant type. It rebinds the objects, erases the layers of
        /// wells and collectors, hides every compartment, and then places the wells and enabled
        /// compartments left to right along the water line. The named links are drawn last, so they
        /// join the new positions. Sludge compartments sit on the lower line, under the compartment
        /// drawn just before them.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // Rebinding first makes the fields match the component's current objects even if
            // compartments were added or removed since the last rebuild.
            setModelObjects();

            // Layout in model units: the water line is at y 10, the sludge line at y 5, and each
            // placed item moves x on by 3. In the classico layout with every flag set, the items
            // land at x 3, 6, 9 and so on, up to the outlet at 39.
            double lineaAcque = 10;
            double lineaFanghi = 5;
            double stepH = 0;
            double stepV = 3;

            // Only the first object of type 116 and of type 115 is fetched, to get the layer names
            // to erase for this mode. Both must exist, because getLayerName is called on them.
            csiObject oPozz = component.getObject(116, 1);
            csiObject oCond = component.getObject(115, 1);

            mode.view.eraseLayers(
                new string[] {
                                oPozz.getLayerName(mode),
                                oCond.getLayerName(mode)
                            }
                );



            hideAllComparti(mode);

            if (oArrivo != null)
            {
                // stepH += stepV is evaluated before the value is used, so the inlet well sits at
                // x 3, not 0.
                oArrivo.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                oArrivo.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                oArrivo.draw(mode);
            }


            // In each layout a well is placed whenever its field is non-null, while a compartment
            // also needs its flag.
            if (Tipo.Contains("classico"))
            {
                // classico aeroben. fanghi attivi

                if (Grigliatura)
                {
                    drawComparto(mode, oGrigliatura, stepH += stepV, lineaAcque);
                }

                if (Dissabbiatura)
                {
                    drawComparto(mode, oDissabiatura, stepH += stepV, lineaAcque);
                }

                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSfioratore.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSfioratore.draw(mode);
                }

                if (Sollevamento)
                {
                    drawComparto(mode, oSollevamento, stepH += stepV, lineaAcque);
                }

                if (oPozzSed1 != null)
                {
                    oPozzSed1.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSed1.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSed1.draw(mode);
                }

                if (SedimentazionePrimaria)
                {
                    drawComparto(mode, oSedimentazione1, stepH += stepV, lineaAcque);
                }

                if (oPozzOssid != null)
                {
                    oPozzOssid.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzOssid.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzOssid.draw(mode);
                }

                if (Ossidazione)
                {
                    drawComparto(mode, oOssidazione, stepH += stepV, lineaAcque);
                }

                if (DigestioneAnaerobica)
                {
                    // The digester reuses stepH without adding a step, so it sits directly under
                    // the oxidation tank, at (27,5) in the full classico layout, and takes no x
                    // position of its own.
                    drawComparto(mode, oDigestioneAnaerobica, stepH, lineaFanghi);
                }

                if (SedimentazioneSecondaria)
                {
                    drawComparto(mode, oSedimentazione2, stepH += stepV, lineaAcque);
                }

                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSed2.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSed2.draw(mode);
                }

                if (Clorazione)
                {
                    drawComparto(mode, oClorazione, stepH += stepV, lineaAcque);
                }

                if (oUscita != null)
                {
                    oUscita.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oUscita.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oUscita.draw(mode);
                }

                drawLink(mode, "Arrivo");
                drawLink(mode, "Gri-Dissab");
                drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzSed1");
                drawLink(mode, "PozzSed1-Sed1");
                drawLink(mode, "Sed1-PozzOssid");
                drawLink(mode, "PozzOssid-Oss");
                drawLink(mode, "Oss-Sed2");
                drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                // The sludge and recirculation links are drawn with bRetto, so drawLink gives them
                // the L and U paths instead of straight lines across the water line.
                drawLink(mode, "PozzSed1-DigAna", true);
                drawLink(mode, "PozzSed2-PozzSed1", true);
                drawLink(mode, "Exit");


            }
            // The simplified layout has no primary settler. The aerobic digester sits under the
            // oxidation tank, and recirculation returns to the Ossid well.
            if (Tipo.Contains("semplificato"))
            {
                // Semplificato ossidazione prolungata
                if (Grigliatura)
                {
                    drawComparto(mode, oGrigliatura, stepH += stepV, lineaAcque);
                }

                if (Dissabbiatura)
                {
                    drawComparto(mode, oDissabiatura, stepH += stepV, lineaAcque);
                }

                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSfioratore.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSfioratore.draw(mode);
                }

                if (Sollevamento)
                {
                    drawComparto(mode, oSollevamento, stepH += stepV, lineaAcque);
                }

                if (oPozzOssid != null)
                {
                    oPozzOssid.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzOssid.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzOssid.draw(mode);
                }

                if (Ossidazione)
                {
                    drawComparto(mode, oOssidazione, stepH += stepV, lineaAcque);
                }

                if (DigestioneAerobica)
                {
                    // The same placement rule as the anaerobic digester in classico: it goes under
                    // the last water-line item and takes no x step.
                    drawComparto(mode, oDigestioneAerobica, stepH, lineaFanghi);
                }

                if (SedimentazioneSecondaria)
                {
                    drawComparto(mode, oSedimentazione2, stepH += stepV, lineaAcque);
                }

                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSed2.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSed2.draw(mode);
                }

                if (Clorazione)
                {
                    drawComparto(mode, oClorazione, stepH += stepV, lineaAcque);
                }

                if (oUscita != null)
                {
                    oUscita.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oUscita.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oUscita.draw(mode);
                }

                drawLink(mode, "Arrivo");
                drawLink(mode, "Gri-Dissab");
                drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzOssid");
                drawLink(mode, "PozzOssid-Oss");
                drawLink(mode, "Oss-Sed2");
                drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                drawLink(mode, "PozzSed2-DigAero", true);
                drawLink(mode, "PozzSed2-PozzOssid", true);
                drawLink(mode, "Exit");
            }
            // Extended aeration has no sludge compartment in this layout, so only the
            // recirculation link is bent.
            if (Tipo.Contains("prolungata"))
            {
                // Ossidazione prolungata
                if (Grigliatura)
                {
                    drawComparto(mode, oGrigliatura, stepH += stepV, lineaAcque);
                }

                if (Dissabbiatura)
                {
                    drawComparto(mode, oDissabiatura, stepH += stepV, lineaAcque);
                }

                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSfioratore.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSfioratore.draw(mode);
                }

                if (Sollevamento)
                {
                    drawComparto(mode, oSollevamento, stepH += stepV, lineaAcque);
                }

                if (oPozzOssid != null)
                {
                    oPozzOssid.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzOssid.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzOssid.draw(mode);
                }

                if (Ossidazione)
                {
                    drawComparto(mode, oOssidazione, stepH += stepV, lineaAcque);
                }

                if (SedimentazioneSecondaria)
                {
                    drawComparto(mode, oSedimentazione2, stepH += stepV, lineaAcque);
                }

                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSed2.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSed2.draw(mode);
                }

                if (Clorazione)
                {
                    drawComparto(mode, oClorazione, stepH += stepV, lineaAcque);
                }

                if (oUscita != null)
                {
                    oUscita.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oUscita.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oUscita.draw(mode);
                }

                drawLink(mode, "Arrivo");
                drawLink(mode, "Gri-Dissab");
                drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzOssid");
                drawLink(mode, "PozzOssid-Oss");
                drawLink(mode, "Oss-Sed2");
                drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                drawLink(mode, "PozzSed2-PozzOssid", true);
                drawLink(mode, "Exit");
            }
            // The contact-stabilisation layout places no overflow, primary or secondary wells, so
            // its compartments follow one another directly from the screen to the outlet.
            if (Tipo.Contains("contatto"))
            {
                // contatto e stabilizzazione
                if (Grigliatura)
                {
                    drawComparto(mode, oGrigliatura, stepH += stepV, lineaAcque);
                }

                if (Dissabbiatura)
                {
                    drawComparto(mode, oDissabiatura, stepH += stepV, lineaAcque);
                }

                if (Sollevamento)
                {
                    drawComparto(mode, oSollevamento, stepH += stepV, lineaAcque);
                }

                // In this layout the contact-stabilisation tank takes the place of both the
                // primary settler and the oxidation tank.
                if (ContattoStabilizzazione)
                {
                    drawComparto(mode, oContattoStabilizzazione, stepH += stepV, lineaAcque);
                }

                if (SedimentazioneSecondaria)
                {
                    drawComparto(mode, oSedimentazione2, stepH += stepV, lineaAcque);
                }

                if (Clorazione)
                {
                    drawComparto(mode, oClorazione, stepH += stepV, lineaAcque);
                }

                if (oUscita != null)
                {
                    oUscita.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oUscita.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oUscita.draw(mode);
                }

                drawLink(mode, "Arrivo");
                drawLink(mode, "GriDissab");
                drawLink(mode, "DissabSollev");
                drawLink(mode, "SollevCont");
                drawLink(mode, "ContSed2");
                drawLink(mode, "Sed2Clo");
                drawLink(mode, "Exit");
            }
            // The trickling-filter layout follows the classico one, with the Filtro well and the
            // filter in place of the Ossid well and the oxidation tank.
            if (Tipo.Contains("percolatori"))
            {
                // Filtri percolatori
                if (Grigliatura)
                {
                    drawComparto(mode, oGrigliatura, stepH += stepV, lineaAcque);
                }

                if (Dissabbiatura)
                {
                    drawComparto(mode, oDissabiatura, stepH += stepV, lineaAcque);
                }

                if (oPozzSfioratore != null)
                {
                    oPozzSfioratore.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSfioratore.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSfioratore.draw(mode);
                }

                if (Sollevamento)
                {
                    drawComparto(mode, oSollevamento, stepH += stepV, lineaAcque);
                }

                if (oPozzSed1 != null)
                {
                    oPozzSed1.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSed1.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSed1.draw(mode);
                }

                if (SedimentazionePrimaria)
                {
                    drawComparto(mode, oSedimentazione1, stepH += stepV, lineaAcque);
                }

                if (oPozzFiltro != null)
                {
                    oPozzFiltro.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzFiltro.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzFiltro.draw(mode);
                }

                if (FiltriPercolatori)
                {
                    drawComparto(mode, oFiltroPercolatore, stepH += stepV, lineaAcque);
                }

                if (DigestioneAnaerobica)
                {
                    // When enabled, the digester sits under the filter, with the same no-step rule
                    // as in classico.
                    drawComparto(mode, oDigestioneAnaerobica, stepH, lineaFanghi);
                }

                if (SedimentazioneSecondaria)
                {
                    drawComparto(mode, oSedimentazione2, stepH += stepV, lineaAcque);
                }

                if (oPozzSed2 != null)
                {
                    oPozzSed2.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oPozzSed2.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oPozzSed2.draw(mode);
                }

                if (Clorazione)
                {
                    drawComparto(mode, oClorazione, stepH += stepV, lineaAcque);
                }

                if (oUscita != null)
                {
                    oUscita.setX(CoordsSystemsEnumerationType.ModelSpace, stepH += stepV);
                    oUscita.setY(CoordsSystemsEnumerationType.ModelSpace, lineaAcque);
                    oUscita.draw(mode);
                }

                drawLink(mode, "Arrivo");
                drawLink(mode, "Gri-Dissab");
                drawLink(mode, "Dissab-Sfioro");
                drawLink(mode, "Sfioro-Sollev");
                drawLink(mode, "Sollev-PozzSed1");
                drawLink(mode, "PozzSed1-Sed1");
                drawLink(mode, "Sed1-PozzFiltro");
                drawLink(mode, "PozzFiltro-Filtro");
                drawLink(mode, "Filtro-Sed2");
                drawLink(mode, "Sed2-PozzSed2");
                drawLink(mode, "PozzSed2-Clo");
                drawLink(mode, "PozzSed1-DigAna", true);
                drawLink(mode, "PozzSed2-PozzSed1", true);
                drawLink(mode, "Exit");
            }




        }

        /// <summary>
        /// Takes the base commands, hides the base's Disegna and Check modello entries from the
        /// tree and edit views, and adds four commands of its own keyed by title. Dictionary.Add
        /// throws if the base already holds a command with one of these titles. ExecuteAction
        /// builds this dictionary again on each call to map an action to its title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> baseCommands = base.getCommands();
            if (baseCommands == null)
            {
                baseCommands = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand command;
            // TryGetValue leaves the dictionary untouched when an entry is absent, so a base
            // without Disegna or Check modello is accepted.
            if (baseCommands.TryGetValue("Disegna", out command))
            {
                command.bDataTreeView = false;
                command.bDataEditView = false;
            }
            if (baseCommands.TryGetValue("Check modello", out command))
            {
                command.bDataTreeView = false;
                command.bDataEditView = false;
            }

            // Limiti opens the object of type 293, the same code getLimiti reads, and has the
            // fixed command number 6.
            command = new csiActionCommand(component, this)
            {
                cmd = 6,
                ot_type = 293,
                objID = 0,
                title = "Limiti",
                icon = 1037,
                bDataEditView = true
            };
            baseCommands.Add(command.title, command);

            // The number comes from the count at this moment. With three base commands, Limiti
            // makes four, so Imposta default gets 5; after Disegna schema is added, Calcolo gets
            // 7.
            command = new csiActionCommand(component, this)
            {
                cmd = baseCommands.Count + 1,
                bSend2obj = true,
                ot_type = csiType(),
                objID = ID,
                icon = 446,
                title = "Imposta default",
                bDataEditView = true,
                bCADView = true,
            };
            baseCommands.Add(command.title, command);

            // Disegna schema uses the draw-model action in Model draw mode rather than a counted
            // number.
            command = new csiActionCommand(component, this)
            {
                cmd = (int)csiActionCommand.csiActionCmd.acDrawModel,
                ot_type = csiType(),
                objID = ID,
                title = "Disegna schema",
                drawmode = (int)csiDrawMode.enDrawMode.Model,
                icon = 1293,
                bDataEditView = true,
            };
            baseCommands.Add(command.title, command);

            // ExecuteAction recognises Calcolo and Imposta default by title, so their titles must
            // stay exactly as written.
            command = new csiActionCommand(component, this)
            {
                cmd = baseCommands.Count + 1,
                bSend2obj = true,
                ot_type = csiType(),
                objID = ID,
                icon = 1055,
                title = "Calcolo",
                bDataEditView = true,
                bCADView = true,
            };
            baseCommands.Add(command.title, command);

            return baseCommands;
        }

        /// <summary>
        /// Maps the action number to a command title through a fresh getCommands, then handles
        /// synchronisation, Calcolo and Imposta default itself. Calcolo starts the calculation and
        /// then still falls through to the base. Imposta default returns at once. Every other
        /// action goes straight to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string commandKey = component.getCommandKey(getCommands(), action);
            // Synchronisation only refreshes and returns, before any title is compared.
            if (action == (int)csiActionCommand.csiActionCmd.acSynchronize)
            {
                refresh();
                return true;
            }
            else
            {
                if (commandKey.Equals("Calcolo"))
                {
                    // calcolo impianto
                    csiActionCommand comm = new csiActionCommand(component, sender);
                    // The component is cast to csiDepMod and its calculate method is handed to
                    // CalculateProcess. The cast throws if the component is of another type.
                    comm.CalculateProcess("Calcola", ((csiDepMod)component).calculate, 0);
                   
                }
                else if (commandKey.Equals("Imposta default"))
                {
                    // imposta default impianto
                    recalc("@default");
                    // recalc("@default") has just taken the full rebuild path, the same as a type
                    // change, so the flags, links and compartment defaults are all regenerated
                    // before this refresh and the message.
                    refresh();
                    csiActionCommand.ShowMessage(component, this, "Valori di default impostati per il tipo di impianto");
                    return true;
                }
                // Reached by Calcolo and by every command not handled above; its result is
                // returned.
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }

        }

        /// <summary>
        /// Builds the template path and, for index 1 only, starts the report through PrintProcess
        /// with printRelazioneCalcolo as the worker. It returns an empty string in every case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string basePath = component.getOutputPath();
            // The model extension loses its first character. An extension of ".xyz" would give the
            // folder xyz under the output path, and for index 1 the file object.Template.1.docx
            // inside it.
            string template = $"{basePath}{component.getModelExt().Substring(1)}\\object.Template.{index}.docx";
            csiActionCommand command = new csiActionCommand(component, this);
            if (index == 1)
            {
                command.PrintProcess(title, printRelazioneCalcolo, template, mode);
            }

            return "";
        }

        /// <summary>
        /// Renders the report section of one compartment from that compartment's own data-edit
        /// template into a docx and returns the path of the result. checkPrint then appends this to
        /// the main report.
        /// </summary>
        public string generaSezione(csiElementoDep oComparto, int mode)
        {
            string template = oComparto.getDataEditTemplate(mode);
            csiPrintDocument printD = new csiPrintDocument(component, oComparto.objectName(), oComparto.index);
            printD.setFormatExt("docx");
            printD.open(template);
            // The output is redirected only when this plant has a non-empty data-edit output.
            // Otherwise setOutput is not called.
            if (!getDataEditOutput().Equals(""))
            {
                printD.setOutput(getDataEditOutput());
            }
            printD.expandTables(true);
            printD.expandBlocks();
            printD.expandImages();
            printD.convertText();
            printD.close();
            return printD.getOutput();
        }

        /// <summary>
        /// Appends a compartment's section only when its flag is set, the compartment is bound and
        /// the generated path is not empty.
        /// </summary>
        public void checkPrint(csiPrintDocument print, int mode, bool bComparto, csiElementoDep oComparto)
        {
            if (bComparto && oComparto != null)
            {
                string sezione = generaSezione(oComparto, mode);
                if (!sezione.Equals(""))
                {
                    print.appendDocument(sezione);
                }
            }
        }

        /// <summary>
        /// Stampa la relazione di calcolo
        /// </summary>
        /// <param name="template"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            
            // The plant type's position in csiReteTrasporto._ListofTipo, as returned by
            // ExtStrings.indexOf, picks the template variant. A position of 0 ends the print with
            // an empty path before any work is done.
            int tipo = ExtStrings.indexOf(Tipo, csiReteTrasporto._ListofTipo);
            if (tipo == 0)
            {
                return "";
            }

            // ExtPath.AppendTo adds _ and the variant number to the template path. If the
            // resulting file does not exist, the print ends with an empty path.
            template = ExtPath.AppendTo(template, "_" + tipo);
            if (!System.IO.File.Exists(template))
            {
                return "";
            }


            // imposta i riferimenti agli oggetti modello
            setModelObjects();

            // printProcess and printProcessLabel report progress on the component: 0 and 25 here,
            // then 30, 35, 85, 95 and 100 as the stages run.
            component.printProcess = 0;

            component.printProcess = 25;


            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            // The view format defaults to pdf. In CALC mode the editable format, which defaults to
            // docx, replaces it.
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == (int)csiDrawMode.enDrawMode.CALC)
            {
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }

            // The final report path is built from two parts of the active file name, followed by
            // .Relazione di calcolo and the chosen extension. The document is written elsewhere
            // first and copied here at the end.
            string storeDefOut = component.getActiveFileName(3) + component.getActiveFileName(2) +
                ".Relazione di calcolo." + print.formatExt;

            // The work document is opened under the dep folder of the output path. If that fails,
            // progress is set to 100 with an error label and the method returns an empty path.
            if (!print.open(template, component.getOutputPath() + "dep\\"))
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }

            // espande le sezioni da fare con concatenazione documenti
            checkPrint(print, mode, Grigliatura, oGrigliatura);
            // Sections are appended in water-line order, so their order here is their order in the
            // report. Only these eight compartments get sections.
            checkPrint(print, mode, Dissabbiatura, oDissabiatura);
            checkPrint(print, mode, Sollevamento, oSollevamento);
            checkPrint(print, mode, SedimentazionePrimaria, oSedimentazione1);
            checkPrint(print, mode, Ossidazione, oOssidazione);

            checkPrint(print, mode, SedimentazioneSecondaria, oSedimentazione2);
            checkPrint(print, mode, Clorazione, oClorazione);
            checkPrint(print, mode, DigestioneAnaerobica, oDigestioneAnaerobica);



            // After the sections are appended, the document goes through a fixed sequence:
            // includes, conditional blocks, blocks, tables, and then text conversion.
            component.printProcessLabel = "Inclusione file...";
            // include eventuali file esterni (solo html)
            print.checkInclude();

            component.printProcess = 30;
            // elabora blocchi condizionali
            print.testConditionalBlocks();

            component.printProcessLabel = "Espansione blocchi...";
            // consente di espandere la diversa struttura dei blocchi
            print.expandBlocks();

            component.printProcess = 35;

            component.printProcessLabel = "Espansione tabelle...";
            // consente di espandere la diversa struttura delle tabelle
            print.expandTables(true);

            component.printProcess = 85;
            component.printProcessLabel = "Conversione testo...";
            // sostituisce testo nei vari formati
            print.convertText();
            // chiude il documento di stampa
            component.printProcess = 95;
            component.printProcessLabel = "Aggiunta sezioni...";
            print.close();
            component.printProcess = 100;
            // The work file is copied over any existing final report, then deleted, and the final
            // path is returned.
            try
            {
                System.IO.File.Copy(print.getOutput(), storeDefOut, true);
                System.IO.File.Delete(print.getOutput());
                return storeDefOut;
            }
            catch
            {
                // If the copy or the delete throws, the label reports the failure and the work
                // file's path is returned instead. When only the delete failed, the copy already
                // exists at the final path.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return print.getOutput();
            }
        }


        /// <summary>
        /// Appends the printObject output of the first object of the given type code when bPresent
        /// is set and the result is not empty. Unlike checkPrint, it starts from a type code rather
        /// than a bound compartment.
        /// </summary>
        private void checkSection(csiPrintDocument print, int mode, bool bPresent, int ot_type)
        {
            if (bPresent)
            {
                csiProduct oProd = (csiProduct)component.getObject(ot_type, 1);
                if (oProd != null)
                {
                    string sezione = oProd.printObject(mode);
                    if (!sezione.Equals(""))
                    {
                        print.appendDocument(sezione);
                    }
                }
            }
        }


        #region Properties

        /// <summary>
        /// Read with getCheckString, which is given the first entry of ImpDep._ListofTipoFognatura
        /// as its default. The converter limits editing to that list. Several methods compare this
        /// value with the exact strings mista and separata.
        /// </summary>
        [System.ComponentModel.DisplayName("Tipo di fognatura")]
        [System.ComponentModel.Description("Tipo di fognatura")]
        [System.ComponentModel.Category(catFognatura)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string TipoFognatura
        {
            get { return getCheckString("TipoFognatura", ImpDep._ListofTipoFognatura[0]); }
            set { setVar("TipoFognatura", value); }
        }

        /// <summary>
        /// Supplies a closed drop-down list. Standard values are supported and exclusive, so free
        /// text cannot be typed in the property grid.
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoFognatura has a list; every other property gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoFognatura"))
                {
                    // fognatura mista o separata
                    return new StandardValuesCollection(ImpDep._ListofTipoFognatura);
                }
                return null;
            }
        }

        /// <summary>
        /// Runoff coefficient in [0.5;1]. A value outside the range is not stored: showRange is
        /// called and the old value stays. The same guard applies to every ranged input below.
        /// </summary>
        [Range("[0.5;1]")]
        [System.ComponentModel.DisplayName("Coefficiente di afflusso")]
        [System.ComponentModel.Description("Coefficiente di afflusso in fognatura")]
        [System.ComponentModel.Category(catFognatura)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set
            {
                if (checkRange("Phi", value))
                {
                    setVar("Phi", value);
                }
                else
                {
                    showRange("Phi");
                }
            }
        }

        /// <summary>
        /// Used only for a combined sewer, where Qtot = Qn × Diluizione. redimImpianto sets it to 1
        /// or 6 on every rebuild, replacing any value typed in.
        /// </summary>
        [Range("[1;10]")]
        [System.ComponentModel.DisplayName("Coefficiente di diluizione")]
        [System.ComponentModel.Description("Coefficiente di diluizione per fognatura mista")]
        [System.ComponentModel.Category(catFognatura)]
        public double Diluizione
        {
            get { return getVarD("Diluizione"); }
            set
            {
                if (checkRange("Diluizione", value))
                {
                    setVar("Diluizione", value);
                }
                else
                {
                    showRange("Diluizione");
                }
            }
        }

        /// <summary>
        /// Can be typed by hand within [1;10], but setTipoImpianto replaces it with the value from
        /// calc on each rebuild.
        /// </summary>
        [Range("[1;10]")]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Coefficiente depurazione")]
        [System.ComponentModel.Description("Massimo multiplo della portata nera ammessa in depurazione")]
        [System.ComponentModel.Category(catFognatura)]
        public double k
        {
            get { return getVarD("k"); }
            set
            {
                if (checkRange("k", value))
                {
                    setVar("k", value);
                }
                else
                {
                    showRange("k");
                }
            }
        }


        /// <summary>
        /// Co, Cidr and the three specific loads below are per inhabitant per day.
        /// calcParametriIngresso turns them into kg/d and mg/l.
        /// </summary>
        [Range("[50;100]")]
        [System.ComponentModel.DisplayName("Carico organico")]
        [System.ComponentModel.Description("Carico organico specifico g BOD5/(ab x d)")]
        [System.ComponentModel.Category(catCarichiSpecifici)]
        public double Co
        {
            get { return getVarD("Co"); }
            set
            {
                if (checkRange("Co", value))
                {
                    setVar("Co", value);
                }
                else
                {
                    showRange("Co");
                }
            }
        }

        /// <summary>
        /// Cidr is in litres per inhabitant per day. calcParametriIngresso divides it by 1000 to
        /// get m³.
        /// </summary>
        [Range("[100;500]")]
        [System.ComponentModel.DisplayName("Carico idraulico")]
        [System.ComponentModel.Description("Carico idraulico specifico g l/(ab x d)")]
        [System.ComponentModel.Category(catCarichiSpecifici)]
        public double Cidr
        {
            get { return getVarD("Cidr"); }
            set
            {
                if (checkRange("Cidr", value))
                {
                    setVar("Cidr", value);
                }
                else
                {
                    showRange("Cidr");
                }
            }
        }

        [Range("[1;10]")]
        [System.ComponentModel.DisplayName("Composti azotati")]
        [System.ComponentModel.Description("Carico specifico composti azotati g N(TKN)/(ab x d)")]
        [System.ComponentModel.Category(catCarichiSpecifici)]
        public double Ctkn
        {
            get { return getVarD("Ctkn"); }
            set
            {
                if (checkRange("Ctkn", value))
                {
                    setVar("Ctkn", value);
                }
                else
                {
                    showRange("Ctkn");
                }
            }
        }

        [Range("[1;10]")]
        [System.ComponentModel.DisplayName("Composti fosforo")]
        [System.ComponentModel.Description("Carico specifico composti fosforo g P/(ab x d)")]
        [System.ComponentModel.Category(catCarichiSpecifici)]
        public double Cph
        {
            get { return getVarD("Cph"); }
            set
            {
                if (checkRange("Cph", value))
                {
                    setVar("Cph", value);
                }
                else
                {
                    showRange("Cph");
                }
            }
        }

        [Range("[10;100]")]
        [System.ComponentModel.DisplayName("Composti solidi sospesi totali")]
        [System.ComponentModel.Description("Carico specifico solidi sospesi totali g /(ab x d)")]
        [System.ComponentModel.Category(catCarichiSpecifici)]
        public double Csst
        {
            get { return getVarD("Csst"); }
            set
            {
                if (checkRange("Csst", value))
                {
                    setVar("Csst", value);
                }
                else
                {
                    showRange("Csst");
                }
            }
        }

        /// <summary>
        /// An integer. Every load and flow in calcParametriIngresso scales linearly with it, while
        /// the inlet concentrations do not depend on it.
        /// </summary>
        [Range("[10;100000]")]
        [System.ComponentModel.DisplayName("Abitanti equivalenti")]
        [System.ComponentModel.Description("Numero di abitanti equivalenti")]
        [System.ComponentModel.Category(catFognatura)]
        public int ab
        {
            get { return getVarI("ab"); }
            set
            {
                if (checkRange("ab", value))
                {
                    setVar("ab", value);
                }
                else
                {
                    showRange("ab");
                }
            }
        }

        /// <summary>
        /// Carico organico Kg BOD5/d
        /// </summary>
        [System.ComponentModel.DisplayName("Carico organico")]
        [System.ComponentModel.Description("Carico organico Kg BOD5/d")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCarichiInquinanti)]
        public double QBOD5
        {
            // Read-only. The loads and flows from here down to Qvp are written by
            // calcParametriIngresso and change only when it runs, as it does in every recalc.
            get { return getVarD("QBOD5"); }
        }

        /// <summary>
        /// portata nera mc/h
        /// </summary>
        [System.ComponentModel.DisplayName("Portata nera")]
        [System.ComponentModel.Description("Carico idraulico mc/h")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCarichiInquinanti)]
        public double Qn
        {
            // Dry-weather flow in m³/h. Qtot, Qp, Qvp, Qsed and Qdep are all multiples of it.
            get { return getVarD("Qn"); }
        }

        /// <summary>
        /// Composti azotati Kg N(TKN)/d
        /// </summary>
        [System.ComponentModel.DisplayName("Composti azotati")]
        [System.ComponentModel.Description("Composti azotati Kg N(TKN)/d")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCarichiInquinanti)]
        public double Qtkn
        {
            get { return getVarD("Qtkn"); }
        }

        /// <summary>
        /// Composti al fosforo Kg P/d
        /// </summary>
        [System.ComponentModel.DisplayName("Composti al fosforo")]
        [System.ComponentModel.Description("Composti al fosforo Kg P/d")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCarichiInquinanti)]
        public double Qph
        {
            get { return getVarD("Qph"); }
        }

      
        /// <summary>
        /// Solidi sospesi totali Kg SST/d
        /// </summary>
        [System.ComponentModel.DisplayName("Solidi sospesi totali")]
        [System.ComponentModel.Description("Solidi sospesi totali Kg SST/d")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCarichiInquinanti)]
        public double Qsst
        {
            get { return getVarD("Qsst"); }
        }

        /// <summary>
        /// Concentrazione BOD5 a 20° mg BOD5/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione BOD")]
        [System.ComponentModel.Description("Concentrazione BOD5 a 20° mg BOD5/l")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCCInquinantiIngresso)]
        public double CcBOD5
        {
            // The inlet concentrations do not depend on ab, because it cancels in
            // calcParametriIngresso.
            get { return getVarD("CcBOD5"); }
        }

        /// <summary>
        /// Concentrazione COD mg COD/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione COD")]
        [System.ComponentModel.Description("Concentrazione COD mg COD/l")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCCInquinantiIngresso)]
        public double CcCOD
        {
            get { return getVarD("CcCOD"); }
        }


        /// <summary>
        /// Composti azotati mg N(TKN)/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione azotati")]
        [System.ComponentModel.Description("Concentrazione composti azotati mg N(TKN)/l")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCCInquinantiIngresso)]
        public double Cctkn
        {
            get { return getVarD("Cctkn"); }
        }

        /// <summary>
        /// Composti al fosforo mg P/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione fosforo")]
        [System.ComponentModel.Description("Concentrazione composti al fosforo mg P/l")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCCInquinantiIngresso)]
        public double Ccph
        {
            get { return getVarD("Ccph"); }
        }

        /// <summary>
        /// Solidi sospesi totali mg SST/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione solidi sospesi")]
        [System.ComponentModel.Description("Concentrazione solidi sospesi totali mg SST/l")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catCCInquinantiIngresso)]
        public double Ccsst
        {
            get { return getVarD("Ccsst"); }
        }

        /// <summary>
        /// Portata massima in tempo di pioggia
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata totale")]
        [System.ComponentModel.Description("Portata massima in tempo di pioggia")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catPortate)]
        public double Qtot
        {
            // Qn × Diluizione for a combined sewer and Qn for a separate one. checkLink uses it
            // for the links up to the overflow well.
            get { return getVarD("Qtot"); }
        }

        /// <summary>
        /// Portata in apporto per pioggia
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata acque meteoriche")]
        [System.ComponentModel.Description("Portata acque meteoriche")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catPortate)]
        public double Qp
        {
            // Zero for a separate sewer. getHideProperties hides it in every case.
            get { return getVarD("Qp"); }
        }

        /// <summary>
        /// Portata ammessa alla depurazione
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata in depurazione")]
        [System.ComponentModel.Description("Portata ammessa alla depurazione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catPortate)]
        public double Qdep
        {
            // k × Qn for both sewer types. It sets the flow of every link from the overflow well
            // onward.
            get { return getVarD("Qdep"); }
        }

        /// <summary>
        /// Portata ammessa alla sedimentazione primaria
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata in sedimentazione")]
        [System.ComponentModel.Description("Portata ammessa alla sedimentazione primaria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catPortate)]
        public double Qsed
        {
            // 3 × Qn for a combined sewer, whatever k is, and k × Qn for a separate one.
            get { return getVarD("Qsed"); }
        }

        /// <summary>
        /// La portata avviata alla vasca di prima pioggia
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [System.ComponentModel.DisplayName("Portata alla vasca di pioggia")]
        [System.ComponentModel.Description("Portata alla vasca di pioggia")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catPortate)]
        public double Qvp
        {
            // k × Qn for both sewer types. It is hidden for a separate sewer.
            get { return getVarD("Qvp"); }
        }

        /// <summary>
        /// The compartment flags are read-only here and are written by setVars for each plant type.
        /// draw and printRelazioneCalcolo use them to decide which compartments appear.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di grigliatura")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Grigliatura
        {
            get { return getVarB("Grigliatura"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di dissabbiatura")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Dissabbiatura
        {
            get { return getVarB("Dissabbiatura"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di disoleazione")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Disoleazione
        {
            get { return getVarB("Disoleazione"); }
            // Disoleazione, DigestioneAerobica and Disidratazione also have setters, which store
            // the value with setVar without a range check. setVars overwrites them on the next
            // type change.
            set { setVar("Disoleazione", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Sfioratore dopo i trattamenti primari")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Sfioratore
        {
            get { return getVarB("Sfioratore"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Impianto di sollevamento")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Sollevamento
        {
            get { return getVarB("Sollevamento"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Sedimentazione primaria")]
        [System.ComponentModel.Description("Comparto di sedimentazione primaria")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool SedimentazionePrimaria
        {
            // Read by setModelObjects to create the Sed1 well, by calcPdcFromSollev to choose the
            // longer chain, and by getHideProperties to hide Qfs.
            get { return getVarB("SedimentazionePrimaria"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di ossidazione")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Ossidazione
        {
            get { return getVarB("Ossidazione"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Filtri percolatori")]
        [System.ComponentModel.Description("Comparto di filtri percolatori")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool FiltriPercolatori
        {
            get { return getVarB("FiltriPercolatori"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Contatto e stabilizzazione")]
        [System.ComponentModel.Description("Comparto di contatto e stabilizzazione")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool ContattoStabilizzazione
        {
            get { return getVarB("ContattoStabilizzazione"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di denitrificazione")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Denitrificazione
        {
            get { return getVarB("Denitrificazione"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Strippaggio azoto")]
        [System.ComponentModel.Description("Comparto di strippaggio azoto")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool StrippaggioAzoto
        {
            get { return getVarB("StrippaggioAzoto"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Sedimentazione secondaria")]
        [System.ComponentModel.Description("Comparto di sedimentazione primaria")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool SedimentazioneSecondaria
        {
            get { return getVarB("SedimentazioneSecondaria"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di clorazione")]
        [System.ComponentModel.Category(catLineaAcque)]
        public bool Clorazione
        {
            get { return getVarB("Clorazione"); }
        }

        /// <summary>
        /// Fango di supero della sedimentazione primaria
        /// </summary>
        [System.ComponentModel.DisplayName("Fango di supero primario")]
        [System.ComponentModel.Description("Fango di supero della sedimentazione primaria in Kg SST/d")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double Qfs
        {
            // This class only reads the sludge, head-loss, area, power, energy and outlet values
            // from here on, as stored in the component's variables.
            get { return getVarD("Qfs"); }
        }

        /// <summary>
        /// Fango di supero della sedimentazione secondaria
        /// </summary>
        [System.ComponentModel.DisplayName("Fango di supero secondario")]
        [System.ComponentModel.Description("Fango di supero della sedimentazione secondaria in Kg SST/d")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double Qfs2
        {
            get { return getVarD("Qfs2"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.Description("Comparto di preispessimento")]
        [System.ComponentModel.Category(catLineaFanghi)]
        public bool Preispessimento
        {
            get { return getVarB("Preispessimento"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Digestione aerobica")]
        [System.ComponentModel.Description("Comparto di digestione aerobica")]
        [System.ComponentModel.Category(catLineaFanghi)]
        public bool DigestioneAerobica
        {
            get { return getVarB("DigestioneAerobica"); }
            set { setVar("DigestioneAerobica", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Digestione anaerobica")]
        [System.ComponentModel.Description("Comparto di digestione anaerobica")]
        [System.ComponentModel.Category(catLineaFanghi)]
        public bool DigestioneAnaerobica
        {
            get { return getVarB("DigestioneAnaerobica"); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Disidratazione e smaltimento")]
        [System.ComponentModel.Description("Comparto di smaltimento e disidratazione fanghi")]
        [System.ComponentModel.Category(catLineaFanghi)]
        public bool Disidratazione
        {
            get { return getVarB("Disidratazione"); }
            set { setVar("Disidratazione", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Stabilizzazione chimica")]
        [System.ComponentModel.Description("Comparto di stabilizzazione chimica")]
        [System.ComponentModel.Category(catLineaFanghi)]
        public bool StabilizzazioneChimica
        {
            get { return getVarB("StabilizzazioneChimica"); }
        }

        /// <summary>
        /// Perdita di carico nella linea acque
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Perdita di carico")]
        [System.ComponentModel.Description("Perdita di carico nella linea acque")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double DHtot
        {
            get { return getVarD("DHtot"); }
        }

        /// <summary>
        /// Superficie occupato dall'impianto
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Superficie totale")]
        [System.ComponentModel.Description("Superficie totale")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double Stot
        {
            get { return getVarD("Stot"); }
        }

        /// <summary>
        /// Potenza totale installata
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [System.ComponentModel.DisplayName("Potenza installata")]
        [System.ComponentModel.Description("Potenza installata")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double Ptot
        {
            get { return getVarD("Ptot"); }
        }

        /// <summary>
        /// Consumo di energia totale
        /// </summary>
        [SdM(uSdM.kWh, uSdM.kWh)]
        [System.ComponentModel.DisplayName("Consumo annuale")]
        [System.ComponentModel.Description("Consumo annuale del sistema")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double Etot
        {
            get { return getVarD("Etot"); }
        }

        /// <summary>
        /// Consumo specifico
        ///</summary>
        [System.ComponentModel.DisplayName("Consumo specifico")]
        [System.ComponentModel.Description("Consumo annuale specifico del sistema kWh/ab x anno")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catRiepilogo)]
        public double Etotspec
        {
            get { return getVarD("Etotspec"); }
        }


        /// <summary>
        /// Concentrazione BOD5 a 20° mg BOD5/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione BOD")]
        [System.ComponentModel.Description("Concentrazione BOD5 a 20° mg BOD5/l")]
        [System.ComponentModel.Category(catCCInquinantiUscita)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcBOD5_u
        {
            get { return getVarD("CcBOD5_u"); }
        }

        /// <summary>
        /// Concentrazione COD mg COD/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione COD")]
        [System.ComponentModel.Description("Concentrazione COD mg COD/l")]
        [System.ComponentModel.Category(catCCInquinantiUscita)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CcCOD_u
        {
            get { return getVarD("CcCOD_u"); }
        }

        /// <summary>
        /// Composti azotati mg N(TKN)/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione azotati")]
        [System.ComponentModel.Description("Concentrazione composti azotati mg N(TKN)/l")]
        [System.ComponentModel.Category(catCCInquinantiUscita)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cctkn_u
        {
            get { return getVarD("Cctkn_u"); }
        }

        /// <summary>
        /// Composti al fosforo mg P/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione fosforo")]
        [System.ComponentModel.Description("Concentrazione composti al fosforo mg P/l")]
        [System.ComponentModel.Category(catCCInquinantiUscita)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ccph_u
        {
            get { return getVarD("Ccph_u"); }
        }

        /// <summary>
        /// Solidi sospesi totali mg SST/l
        /// </summary>
        [System.ComponentModel.DisplayName("Concentrazione solidi sospesi")]
        [System.ComponentModel.Description("Concentrazione solidi sospesi totali mg SST/l")]
        [System.ComponentModel.Category(catCCInquinantiUscita)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ccsst_u
        {
            get { return getVarD("Ccsst_u"); }
        }



        /// <summary>
        /// Verifica sul BOD5
        /// </summary>
        [System.ComponentModel.DisplayName("Limiti BOD5")]
        [System.ComponentModel.Description("Verifica limiti BOD5")]
        [System.ComponentModel.Category(catVerifiche)]
        public string Verifica1
        {
            // Verification texts, stored as strings. In this class, checkVerifica is the method
            // that writes a pass or fail text into such a variable.
            get { return getVarS("Verifica1"); }
        }

        /// <summary>
        /// Verifica sul COD
        /// </summary>
        [System.ComponentModel.DisplayName("Limiti COD")]
        [System.ComponentModel.Description("Verifica limiti COD")]
        [System.ComponentModel.Category(catVerifiche)]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }



        /// <summary>
        /// Verifica sull'azoto
        /// </summary>
        [System.ComponentModel.DisplayName("Limiti azoto")]
        [System.ComponentModel.Description("Verifica limiti azoto")]
        [System.ComponentModel.Category(catVerifiche)]
        public string Verifica3
        {
            get { return getVarS("Verifica3"); }
        }

        /// <summary>
        /// Verifica sul fosforo
        /// </summary>
        [System.ComponentModel.DisplayName("Limiti fosforo")]
        [System.ComponentModel.Description("Verifica limiti fosforo")]
        [System.ComponentModel.Category(catVerifiche)]
        public string Verifica4
        {
            get { return getVarS("Verifica4"); }
        }

        /// <summary>
        /// Verifica solidi sospesi totali
        /// </summary>
        [System.ComponentModel.DisplayName("Limiti solidi sospesi totali")]
        [System.ComponentModel.Description("Verifica solidi sospesi totali")]
        [System.ComponentModel.Category(catVerifiche)]
        public string Verifica5
        {
            get { return getVarS("Verifica5"); }
        }
        #endregion
    }
}
