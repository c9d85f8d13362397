/*
 * Models one branch of a heating circuit as a flow segment whose inputs and results live in the
 * base variable store under string keys. The store holds Kv, La, csiLoc, G, T, DH and DH_m, plus
 * Tipo and Tipologia. Tipo is "mandata", "ritorno" or "mandata/ritorno". It sets the drawing
 * colour, doubles the length for the combined case, and decides which way getImpiantoProperty
 * propagates flow. checkOrigini and checkRecapiti build the name lists of elements that can be
 * linked, and most candidate types are filtered by floor. initResult clears results before a
 * calculation, and getVerifica then checks the flow, speed and unit loss left behind.
 */
using System;
using MSGraph;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe selbeZa di tipo generico per impianti
    /// </summary>
    public class csiDiramazioneTermico : csiFlowSegment
    {
        // costruttore
        public csiDiramazioneTermico(csiComponent component) : base(component) { }

        /// <summary>
        /// Unlike the single-argument constructor, this one calls init, so _ListofTipo is filled
        /// and the colour code in getShape2D and getShape3D can index it.
        /// </summary>
        public csiDiramazioneTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller skip init, for example when the object is filled right after creation.
        /// </summary>
        public csiDiramazioneTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        //proprietà
        #region Definizione proprietà di progetto

        [DisplayName("Coefficiente volumetrico valvole")]
        [Description("Coefficiente volumetrico valvole sulla diramazione")]
        [Category("D) Calcolo")]
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        public double Kv
        {
            get
            {
                // Reads the stored "Kv" value; the setter writes the same key, so this property
                // and setVar("Kv") are interchangeable.
                return getVarD("Kv");
            }
            set
            {
                setVar("Kv", value);
            }
        }

        [DisplayName("Lunghezza aggiuntiva")]
        [Description("Lunghezza aggiuntiva equivalente per il calcolo delle perdite di carico")]
        [Category("D) Calcolo")]
        [SdM(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double La
        {
            get
            {
                // Additional equivalent length, in metres, kept in the variable store under "La".
                return getVarD("La");
            }
            set
            {
                setVar("La", value);
            }
        }

        [DisplayName("Coeff. perdita localizzata")]
        [Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula DH=csiLoc*V^2/2g")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double csiLoc
        {
            get
            {
                // Dimensionless local loss coefficient stored under "csiLoc"; calc_csiLoc shows
                // how such a coefficient becomes a head value.
                return getVarD("csiLoc");
            }
            set
            {
                setVar("csiLoc", value);
            }
        }

        [DisplayName("Portata")]
        [Description("Portata circolante")]
        [Category("D) Calcolo")]
        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get
            {
                // Read-only here, because the flow is written only through setVar("G", ...) by
                // getImpiantoProperty, copyFrom and initResult.
                return getVarD("G");
            }
        }

        [DisplayName("Temperatura media")]
        [Description("Temperatura media del fluido nella diramazione")]
        [Category("D) Calcolo")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T
        {
            get
            {
                // Read-only mean temperature; getImpiantoProperty passes it to the next element
                // before asking that element for the flow.
                return getVarD("T");
            }
        }

        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro nella diramazione")]
        [Category("D) Calcolo")]
        [SdM(uSdM.kPa, uSdM.kPa)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m
        {
            get
            {
                // Read-only unit loss that getVerifica compares against the rmax_dir limit.
                return getVarD("DH_m");
            }
        }

        [DisplayName("Perdita totale")]
        [Description("Perdita di carico totale nella diramazione")]
        [Category("D) Calcolo")]
        [SdM(uSdM.kPa, uSdM.kPa)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            get
            {
                // Read-only total loss that the "Hct" branches of getImpiantoProperty add up along
                // the chain.
                return getVarD("DH");
            }
        }

        #endregion

        //Metodi
        public override void init()
        {
            base.init();
            // The order matters: index 0 is the combined type, index 1 is supply, and any other
            // value is treated as return by the shape methods.
            _ListofTipo = new string[] { "mandata/ritorno", "mandata", "ritorno" };
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "DiramazioneTermico";
        }
        public override string objectListName()
        {
            return "Diramazioni impianto termico";
        }
        public override int csiType()
        {
            // Reports the object type code used when component.getObjects is queried for this kind
            // of element.
            return (int)uObjectType.tilldt;
        }
        public override int csiParent()
        {
            // The parent type is dt, which the inline note calls the plant container.
            return (int)uObjectType.dt;//oggetto contenitore impianto
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Builds a multi-line tooltip from name, pipe type, the origin-->destination pair and
            // the calculated length rounded to two decimals.
            string txt = "Diramazione " + Nome;
            txt += "\r\n" + Tipologia;
            txt += "\r\n" + Origine + "-->" + Recapito;
            txt += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // Flow and loss lines appear only after a calculation has produced a positive flow;
            // with G = 0 the tooltip stops at the length.
            if (G > 0)
            {
                txt += "\r\nG=" + G.ToString("0.##") + " l/h DH=" + DH.ToString("0.##")
                    + " kPa DH/m=" + DH_m.ToString("0.##") + " kPa/m";
                // The extra-loss line is added only if at least one of La, csiLoc or Kv is
                // positive, and only those positive values are printed.
                if (La > 0 || csiLoc > 0 || Kv > 0)
                {
                    txt += "\r\n";
                    if (La > 0)
                        txt += " La=" + La.ToString("0.##");
                    if (csiLoc > 0)
                        txt += " csi=" + csiLoc.ToString("0.##");
                    if (Kv > 0)
                        txt += " Kv=" + Kv.ToString("0.##");
                }
            }
            return txt;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
                // The roughness comes from the pipe type parameter "Kcw"; the messages read it as
                // millimetres.
                double eps = getParamDTipologia("Kcw");
                // Checks run in order and the first failure is returned. For example, eps = 0 or
                // 1.5 fails the range, eps = 0.5 gives the high-roughness warning, and eps = 0.05
                // with a valid length falls through to the base check.
                if (eps <= 0 || eps > 1)
                {
                    return csiCheck.getFalse("Valore della scabrezza non corretto ]0;1]: " + eps.ToString("0.##"));
                }
                else if (eps > 0.2)
                {
                    return csiCheck.getFalse("Attenzione tubazione ad alta rugosità eps > 0.2 mm: " + eps.ToString("0.##"));
                }
                else if (lunghezza_calc <= 0)
                {
                    return csiCheck.getFalse("Attenzione la lunghezza non e valida");
                }
                return base.getCheck(mode);
            }
            return base.getCheck(mode);
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws if csiObj is not a csiDiramazioneTermico, so copying between
            // different element types is not supported.
            csiDiramazioneTermico obj = (csiDiramazioneTermico)csiObj;
            this.Tipo = obj.Tipo;
            // G and T have no setters, so they are copied through setVar on the same keys.
            this.setVar("G", obj.G);
            this.setVar("T", obj.T);
            this.La = obj.La;
            this.csiLoc = obj.csiLoc;
            this.Kv = obj.Kv;
        }
        public override double getLunghezza(int drawmode)
        {
            double len = base.getLunghezza(drawmode);
            // Any Tipo containing "/" (the combined "mandata/ritorno") counts both pipes. For
            // example, a base length of 12 m becomes 24 m, while "mandata" or "ritorno" keeps 12
            // m.
            if (!this.Tipo.Contains("/"))
                return len;
            return 2 * len;
        }
        public override csiObject getImpianto()
        {
            // Returns the object of type impt at index 1 in the component.
            return component.getObject((int)uObjectType.impt, 1);
        }
        public override string getNewObjectName()
        {
            return "Crea diramazione mandata/ritorno";
        }
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea diramazione mandata", "Crea diramazione ritorno" };
        }
        public override string[] getHideProperties()
        {
            // Copies the base list of hidden properties and adds DN, so the nominal diameter is
            // not shown for this branch.
            List<string> list = new List<string>(base.getHideProperties());
            list.Add("DN");
            return list.ToArray();
        }
        /// <summary>
        /// Restituisce la lista dei tipi di elemento che si possono collegare a monte di questa diramazione termica
        /// </summary>
        /// <returns>La lista dei tipi origini</returns>
        public override List<int> getTipiOrigine()
        {
            // Allowed upstream types; dtf appears only in the downstream list.
            return new List<int>
            {
                (int)uObjectType.calr,
                (int)uObjectType.gend,
                (int)uObjectType.genr,
                (int)uObjectType.trtt, //Raccordo termico
                (int)uObjectType.trct, //Collettore termico
            };
        }
        /// <summary>
        /// Restituisce la lista dei tipi di elemento che si possono collegare a valle di questa diramazione termica
        /// </summary>
        /// <returns>La lista dei tipi recapiti</returns>
        public override List<int> getTipiRecapito()
        {
            // Allowed downstream types; compared with the origins, this list also includes dtf.
            return new List<int>
            {
                (int)uObjectType.calr,
                (int)uObjectType.genr,
                (int)uObjectType.trct, //Collettore termico
                (int)uObjectType.dtf, //Diramazione fredda
                (int)uObjectType.trtt, //Raccordo termico
                (int)uObjectType.gend,
            };
        }
        /// <returns>La lista degli elementi interni</returns>
        public override List<int> getTipoElementiInterni()
        {
            // The branch declares no internal element types. calc_DHa instead finds attached
            // fittings by the fields that name their position.
            List<int> list = new List<int>();
            return list;
        }
        /// <summary>
        /// Inizializza i risultati del calcolo idraulico. Viene chiamato prima di propagare il calcolo.
        /// </summary>
        public override void initResult()
        {
            //Rimetto a zero i risultati del calcolo
            this.setVar("G", 0);
            // Clears every calculated value, including V. A branch that propagation never reaches
            // therefore keeps G = 0, and getVerifica reports it as having no flow.
            this.setVar("V", 0);
            this.setVar("DH", 0);
            this.setVar("DH_m", 0);
            this.setVar("T", 0);
        }
        public override void checkOrigini()
        {
            // The node stays empty when there is no floor, so floor-filtered candidates then match
            // only elements whose floor name is also empty.
            string node = "";
            csiPiano p = (csiPiano)getObjPiano();
            if (p != null) node = p.Nome;
            csiObject[] objs = null;
            List<string> list = new List<string>();
            // The placeholder always comes first; getShape2D and getShape3D compare Origine and
            // Recapito with this exact text to tell whether the branch is linked.
            list.Add("(non assegnato)");
            // gend, genr and calr elements are offered from any floor.
            objs = component.getObjects((int)uObjectType.gend);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.genr);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.calr);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    list.Add(((csiProduct)obj).getLinkName());
                }
            }
            // trtt and trct candidates are offered only if they sit on the same floor as this
            // branch.
            objs = component.getObjects((int)uObjectType.trtt);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    if(((ICsiElementoImpianto)obj).getNomePiano().Equals(node))
                        list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.trct);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(node))
                        list.Add(((csiProduct)obj).getLinkName());
                }
            }
            // Replaces the whole origin list on every call, so elements that were removed
            // disappear from the choices.
            _ListofOrigini = list.ToArray();
        }
        public override void checkRecapiti()
        {
            string node = "";
            csiPiano p = (csiPiano)getObjPiano();
            // Without a floor the method returns early, and _ListofRecapiti keeps its previous
            // contents.
            if (p != null) node = p.Nome;
            else return;
            csiObject[] objs = null;
            List<string> list = new List<string>();
            list.Add("(non assegnato)");
            // trct, dtf, genr and trtt are filtered by floor; calr and gend below are added from
            // any floor.
            objs = component.getObjects((int)uObjectType.trct);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(node))
                        list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.dtf);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(node))
                        list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.genr);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(node))
                        list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.calr);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.gend);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    list.Add(((csiProduct)obj).getLinkName());
                }
            }
            objs = component.getObjects((int)uObjectType.trtt);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(node))
                        list.Add(((csiProduct)obj).getLinkName());
                }
            }
            _ListofRecapiti = list.ToArray();
        }
        /// <summary>
        /// Restituisce un comando modificato al volo prima della sua elaborazione
        /// </summary>
        /// <returns>Comando al volo</returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only for the list command in mode 0 does it replace the columns with this
            // semicolon-separated set. Other commands pass through unchanged.
            if (ac.cmd == (int)uActionCmd.list && ac.mode == 0)
            {
                // The names are property or variable names; lunghezza_calc is the same calculated
                // length used in the tooltip and in getCheck.
                ac.columns = "Nome;Tipologia;Tipo;Origine;Recapito;lunghezza_calc;G;DH_m;Kv;La;csiLoc";
            }
            return ac;
        }
        /// <summary>
        /// Codice da eseguire prima di creare un oggetto grafico nella lista degli oggetti grafici
        /// </summary>
        /// <param name="req">Descrizione</param>
        /// <returns>Codice da eseguire prima dell'aggiunta della grafica</returns>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // edsview is used only inside the branches below, which set the new object's drawing
            // colour.
            IEdsCADView edsview = req.view as IEdsCADView;
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "DiramazioneTermico");
                // The combined type must be tested before "mandata" because "mandata/ritorno" also
                // contains "mandata". An empty query selects the combined type.
                if (req.query.Equals("") || req.query.Contains("mandata/ritorno"))
                {
                    req.ac.csiObj.setVar("Tipo", "mandata/ritorno");
                    edsview.setColor(csiColor.grey);
                    // A default pipe type is set only when Tipologia is empty or "0", so an
                    // existing choice is kept.
                    if (Tipologia.Equals("") || Tipologia.Equals("0"))
                        setVar("Tipologia", "MS20-DN15");
                }
                else if (req.query.Equals("") || req.query.Contains("mandata"))
                {
                    req.ac.csiObj.setVar("Tipo", "mandata");
                    edsview.setColor(csiColor.red);
                    if (Tipologia.Equals("") || Tipologia.Equals("0"))
                        setVar("Tipologia", "MS20-DN15");
                }
                else if (req.query.Equals("") || req.query.Contains("ritorno"))
                {
                    req.ac.csiObj.setVar("Tipo", "ritorno");
                    edsview.setColor(csiColor.blue);
                    if (Tipologia.Equals("") || Tipologia.Equals("0"))
                        setVar("Tipologia", "MS20-DN15");
                }
            }
        }
        /// <summary>
        /// Restituisce la classe di tipo csiShape2D che rappresenta graficamente l'elemento in vista 2D
        /// </summary>
        /// <param name="mode">Tipo di visualizzazione grafica prevista</param>
        /// <param name="rif">Riferimento grafico per gli oggetti interni</param>
        /// <returns>Returns the csiShape2D</returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape2d = base.getShape2D(mode, rif);
            // Colours are applied only when the base shape exists and both ends are linked;
            // unlinked branches keep the base appearance.
            if (shape2d != null && !this.Origine.Equals("(non assegnato)") && !this.Recapito.Equals(("(non assegnato)")))
            {
                // The combined type is drawn grey, and the first auxiliary block is removed rather
                // than recoloured.
                if (this.Tipo.Equals(_ListofTipo[0]))
                {
                    csiColor c = new csiColor();
                    c.setByName("Grigio");
                    shape2d.color = c;
                    if (shape2d.AuxiliaryBlocks.Count > 0)
                        shape2d.AuxiliaryBlocks.Remove(shape2d.AuxiliaryBlocks[0]);
                }
                else if (this.Tipo.Equals(_ListofTipo[1]))
                {
                    csiColor c = new csiColor();
                    c.setByName("Rosso");
                    shape2d.color = c;
                    if (shape2d.AuxiliaryBlocks.Count > 0)
                        shape2d.AuxiliaryBlocks[0].color = c;
                }
                else {
                    // Any Tipo other than the first two entries falls here and is drawn blue with
                    // a dashed pen.
                    csiColor c = new csiColor();
                    c.setByName("Blu");
                    shape2d.color = c;
                    shape2d.setPenStyle(PenStyle.dash);
                    if (shape2d.AuxiliaryBlocks.Count > 0)
                        shape2d.AuxiliaryBlocks[0].color = c;
                }
            }
            return shape2d;
        }
        /// <summary>
        /// Restituisce la classe csiShape3D che rappresenta graficamente l'oggetto in 3D
        /// </summary>
        /// <param name="mode">Tipo di visualizzazione grafica</param>
        /// <param name="rif">Riferimento per oggetti interni</param>
        /// <returns>Returns the csiShape3D</returns>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D shape3d = base.getShape3D(mode, rif);
            // Same linking condition and colour choice as getShape2D, but without the pen style or
            // auxiliary blocks.
            if (shape3d != null && !this.Origine.Equals("(non assegnato)") && !this.Recapito.Equals(("(non assegnato)")))
            {
                if (this.Tipo.Equals(_ListofTipo[0]))
                {
                    csiColor c = new csiColor();
                    c.setByName("Grigio");
                    shape3d.color = c;
                }
                else if (this.Tipo.Equals(_ListofTipo[1]))
                {
                    csiColor c = new csiColor();
                    c.setByName("Rosso");
                    shape3d.color = c;
                }
                else
                {
                    csiColor c = new csiColor();
                    c.setByName("Blu");
                    shape3d.color = c;
                }
            }
            return shape3d;
        }
        /// <summary>
        /// Calcolo impiantistico (in propagazione) della classe di un canale a 2 terminali
        /// </summary>
        /// <param name="Name">Nome della proprietà</param>
        /// <param name="end">Origine della ricerca (null se è l'inizio della ricerca)</param>
        /// <returns>Valore calcolato della proprietà</returns>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Each name is handled by at most one branch; an unknown name, or "DH" with a non-zero
            // dir, returns 0.
            double result = 0;
            if (Name.Equals("G"))
            {
                // Supply and combined branches pass the flow request downstream to the destination
                // with dir 1; return branches pass it upstream to the origin with dir -1.
                if (!Tipo.Equals("ritorno"))
                {
                    ICsiElementoImpianto recapito = getRecapito();
                    if (!Object.Equals(recapito, null))
                    {
                        // The branch temperature is handed over before the request. For trtt it
                        // goes into the static csiRaccordoTermico._temperatura, which all fittings
                        // share; for gend it is written into that element's "T" variable.
                        if (recapito.csiType() == (int)uObjectType.trtt)
                        {
                            csiRaccordoTermico._temperatura = T;
                        }
                        else if (recapito.csiType() == (int)uObjectType.gend)
                        {
                            ((csiObject)recapito).setVar("T", T);
                        }
                        // The neighbour's answer is stored as G and then returned, so a single
                        // call both computes and records the flow of the whole path.
                        setVar("G", recapito.getImpiantoProperty(Name, 1, end)); //---->Propagazione
                        return G;
                    }
                }
                else
                {
                    ICsiElementoImpianto origine = this.getOrigine();
                    if (!Object.Equals(origine, null))
                    {
                        if (origine.csiType() == (int)uObjectType.trtt)
                        {
                            csiRaccordoTermico._temperatura = T;
                        }
                        else if (origine.csiType() == (int)uObjectType.gend)
                        {
                            ((csiObject)origine).setVar("T", T);
                        }
                        setVar("G", origine.getImpiantoProperty(Name, -1, end)); //---->Propagazione
                        return G;
                    }
                }
                // With no linked neighbour, 0 is returned and the stored G is left as it was.
                return result;
            }
            else if (Name.Equals("Q"))
            {
                if (!Tipo.Equals("ritorno"))
                {
                    ICsiElementoImpianto recapito = getRecapito();
                    if (!Object.Equals(recapito, null)) return 0;
                }
                else
                {
                    ICsiElementoImpianto origine = getOrigine();
                    if (!Object.Equals(origine, null)) return 0;
                }
                return result;
            }
            else if (Name.Equals("DH") && dir == 0)
            {
                // With dir 0 only this branch's own loss is returned; the Hct branches use this
                // value when the chain reaches the end element.
                return DH;
            }
            else if (Name.Equals("Hct") && dir > 0)
            {
                // Starts from this branch's own loss and adds what the next element returns. For
                // example, 3 kPa here plus 2 kPa from the destination, which is end and answers
                // with dir 0, gives 5 kPa.
                result = DH;
                ICsiElementoImpianto recapito = getRecapito();
                if (!Object.Equals(recapito, null))
                {
                    // The comparison is by link name, and end is dereferenced here, so callers of
                    // "Hct" supply a non-null end.
                    if (recapito.getLinkName() == end.getLinkName())
                    {
                        result += recapito.getImpiantoProperty(Name, 0, end);
                    }
                    else
                    { 
                        // In the supply direction, reaching a gend or genr stops the sum without
                        // adding that element.
                        if (recapito.csiType() == (int)uObjectType.gend || recapito.csiType() == (int)uObjectType.genr)
                            //Se arrivo nella mandata a un impianto so che è la fine della propagazione
                            return result;
                        result += recapito.getImpiantoProperty(Name, dir, end); //---->Propagazione
                    }
                }
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                // In this direction the chain also follows the destination, but only a gend stops
                // the sum.
                result = DH;
                ICsiElementoImpianto recapito = getRecapito();
                if (!Object.Equals(recapito, null))
                {
                    if (recapito.getLinkName() == end.getLinkName())
                    {
                        result += recapito.getImpiantoProperty(Name, 0, end);
                    }
                    else
                    {
                        if (recapito.csiType() == (int)uObjectType.gend)
                            //Se arrivo nel ritorno alle termiche so che è la fine della propagazione
                            return result;
                        result += recapito.getImpiantoProperty(Name, dir, end); //---->Propagazione
                    }
                }
            }
            // Only the "Hct" paths reach this point, because the other branches return early.
            // Positive totals are logged with level 2.
            if (result > 0)
                component.addLog(getLinkName() + ": " + result.ToString("0.##"), 2);
            return result;
        }
        #region Verifica
        /// <summary>
        /// Esegue la verifica su un nodo (solo se è dotato di calcolo idraulico)
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            // Both limits are read from the plant settings; a value of zero or less turns that
            // check off.
            double Vmax = csiParser.resolveD(component, "ImpiantoTermico.Vmax_dir");
            double Rmax = csiParser.resolveD(component, "ImpiantoTermico.rmax_dir");
            // Checks run in order and only the first failure is reported. For example, with G =
            // 120, Vmax = 1 and V = 1.4, the result is the speed message even if DH_m also exceeds
            // Rmax.
            if (this.G == 0)
            {
                verifica.bResult = false;
                verifica.status = "Portata nulla";
            }
            else if (Vmax > 0 && this.V > Vmax)
            {
                verifica.bResult = false;
                verifica.status = "Velocità fuori limite " + this.V.ToString("0.##") + ">" + Vmax.ToString("0.##");
            }
            else if (Rmax > 0 && this.DH_m > Rmax)
            {
                verifica.bResult = false;
                verifica.status = "Perdita distribuita unitaria fuori limite " + this.DH_m.ToString("0.##") + ">" + Rmax.ToString("0.##");
            }
            else
            {
                verifica.bResult = true;
                verifica.status = "Verifica soddisfatta";
            }
            // The status text is also stored on the object under "Verifica" for later display or
            // listing.
            this.setVar("Verifica", verifica.status);
            return verifica;
        }
        #endregion
        #region Variazioni esterne
        public double calc_csiLoc(double csi)
        {
            // Converts a loss coefficient into a head using the fluid density at the branch
            // temperature and the current speed V. For example, if H2O.ro returned 1000 and V were
            // 1, then csi = 2 gives 2*1000*1/19.62 ≈ 101.9.
            double ro = H2O.ro(this.T);
            return csi * ro * V * V / (2 * 9.81);
        }
        public double calc_DHa()
        {
            //Calcola i supplementi di calcolo idraulico dai raccordi termici interni
            double csi = 0;
            // This local DH hides the DH property, so the method adds up only the fittings' HLoc
            // values and never includes the branch's own loss.
            double DH = 0;
            // Fittings are selected by their TipoPos and NomePos fields, so they count only if
            // they point to a DiramazioneTermico with this exact Nome. A renamed branch loses its
            // fittings.
            csiObject[] objs = component.getObjects((int)uObjectType.trvv, "TipoPos", "DiramazioneTermico", "NomePos", Nome, false);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    csi += obj.getVarD("csiLoc");
                    DH += obj.getVarD("HLoc");
                }
            }
            objs = component.getObjects((int)uObjectType.trtt, "TipoPos", "DiramazioneTermico", "NomePos", Nome, false);
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                {
                    csi += obj.getVarD("csiLoc");
                    DH += obj.getVarD("HLoc");
                }
            }
            // The summed coefficients are turned into a head once with calc_csiLoc, then added to
            // the fixed losses. Two fittings with csi 0.5 and 1.5 behave like one with csi 2.
            return DH + calc_csiLoc(csi);
        }
        #endregion
    }
}
