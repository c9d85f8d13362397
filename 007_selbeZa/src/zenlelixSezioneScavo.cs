/*
 * Models an excavation cross-section around a buried conduit, computes its areas and draws it. Its
 * values live in the base object's variable store. setDefault seeds the seven layer thicknesses,
 * and init allocates the nine-slot Aree array that calcolaAree fills; calcolaAree also writes the
 * overall area into Ascavo. The area code reads the thicknesses, Bo, beta, Qt, Qfs and H from this
 * object. draw instead reads its geometry from the linked conduit object and from a type looked up
 * through it, so the two can disagree. Geometry is drawn only in draw mode 0, inside a layer named
 * after the object.
 */
using System;
using System.ComponentModel;
using selbeZa.Grafici;

namespace selbeZa
{
    public class csiSezioneScavo: csiObject 
    {
        /// <summary>
        /// One slot per trapezoidal band, at the trapezio number minus one: bed, pipe zone, cover,
        /// backfill, fondazione, misto, base, binder, usura. The array stays null until init runs.
        /// </summary>
        public double[] Aree;
        /// <summary>
        /// Skips init, so Aree stays null and calcolaAree would throw a NullReferenceException
        /// until init is called.
        /// </summary>
        public csiSezioneScavo(csiComponent component): base(component)
        {
        }
        public csiSezioneScavo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false the object is built without allocating Aree, so init must run before
        /// calcolaAree.
        /// </summary>
        public csiSezioneScavo(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            // The defaults below sum to 0.75. Of that, 0.55 is in the five layers from fondazione
            // up to usura, which calcolaAree subtracts from Qt - Qfs when it sizes the backfill.
            base.setDefault();
            sUsura = 0.03; 
            sBinder = 0.07; 
            sBase = 0.1; 
            sMisto = 0.15;
            sFondazione = 0.2;
            sRicoprimento = 0.1; 
            sPosa = 0.1; 
        }
        public override void init()
        {
            base.init();
            // Exactly nine entries, matching the index range 0..8 that calcolaAree clears and
            // fills.
            Aree = new double[9];

        }
        public override String objectName()
        {
            return "SezioneScavo";
        }
        public override String objectListName()
        {
            return "SezioniScavo";
        }
        public override int csiType()
        {
            return 485;

        }
        public override int getIcon(int mode)
        {
            return 1110;
        }
        //------------------------------
        public virtual double gethProg()
        {
            // Height of the pipe zone used by calcolaAree; it returns H, and because it is virtual
            // a subclass can supply another height.
            return H;
        }
        /// <summary>
        /// Area taken out of the pipe-zone band. It is the surface of the tipologia named by
        /// Progetto, divided by 10000 to give square metres as the inline note says, or 0 when no
        /// tipologia comes back, in which case the pipe zone counts in full.
        /// </summary>
        public virtual double getAProg()
        {
            csiTipologia tipol;
            tipol = component.getTipologia(Progetto, true);
            if (!Object.Equals(tipol, null))
                return tipol.getSuperficie() / 10000; //mq
            else
                return 0;
        }
        public void calcolaAree()
        {
            // Held at true, which selects the layered breakdown in both branches below.
            Boolean bDivisa_terreno = true;
            double B, B1;
            double h;
            double Qp = Qfs;
            double hmax = 0;
            double L, t, d, s;

            //CALCOLO DELLE AREE PARZIALI
            double beta_rad = Math.Tan(beta * Math.PI / 180);
            // Clears all nine slots so that any band a branch does not fill reads as 0. beta_rad
            // holds the tangent of the wall angle, not radians, so each metre of height widens the
            // trench by that amount on each side; beta 45 gives 1.
            for (int i = 1; i <= 9; i++)
                Aree[i - 1] = 0;

            // hmax is the full depth used for Ascavo when Qt lies below Qfs: all seven layers plus
            // H plus the difference. It stays 0 when Qt equals or exceeds Qfs.
            if (Qt < Qp)
            {
                double dQsc = Qp - Qt;
                if (bDivisa_terreno)
                    hmax = sUsura + sBinder + sBase + sMisto + sFondazione + sRicoprimento + sPosa + H + dQsc;
                else
                    hmax = H + dQsc;
            }

            // Qt above Qfs: bands stack upward from the floor. Each band's widths are Bo plus
            // twice its lower or upper height times beta_rad, so its lower width equals the upper
            // width of the band beneath.
            if (Qt > Qp)
            {
                if (bDivisa_terreno)
                {
                    //trapezio #1
                    s = sPosa; B = Bo;            //B = larghezza interna minore
                        B1 = Bo + (2 * s * beta_rad);  //B1 = larghezza interna maggiore
                    // Example with Bo = 1, beta = 45 and the 0.1 default bed: B = 1, B1 = 1.2,
                    // area (1 + 1.2) * 0.1 / 2 = 0.11.
                    Aree[0] = ((B + B1) * s) / 2;  //area

                    //trapezio #2
                    s = gethProg(); B = Bo + (2 * sPosa * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (sPosa + gethProg()) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[1] = ((B + B1) * s) / 2;  //area
                    // Because the pipe section is subtracted, this band goes negative if the
                    // tipologia surface exceeds the trapezoid.
                    Aree[1] -= getAProg();          //al netto della tubazione

                    //trapezio #3
                    s = sRicoprimento; B = Bo + (2 * (sPosa + gethProg()) * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (sPosa + gethProg() + sRicoprimento) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[2] = ((B + B1) * s) / 2;  //area

                    //trapezio #4
                    h = Qt - Qfs - (sUsura + sBinder + sBase + sMisto + sFondazione); s = Qt - Qfs - gethProg() - (sUsura + sBinder + sBase + sMisto + sFondazione + sRicoprimento + sPosa); B = Bo + (2 * (sPosa + gethProg() + sRicoprimento) * beta_rad);            //B = larghezza interna minore
                        // h is the height from the floor to the underside of fondazione. s is the
                        // backfill left after the bed, pipe zone, cover and five pavement layers,
                        // and goes negative with this band if Qt - Qfs is smaller than that stack.
                        // Since sPosa + H + sRicoprimento + s equals h, B1 meets the next band's
                        // lower width.
                        B1 = Bo + (2 * h * beta_rad);  //B1 = larghezza interna maggiore
                    // Example with Qt - Qfs = 2, H = 0.5, the defaults, Bo = 1 and beta = 45: h =
                    // 1.45, s = 0.75, B = 2.4, B1 = 3.9, area (2.4 + 3.9) * 0.75 / 2 = 2.3625.
                    Aree[3] = ((B + B1) * s) / 2;  //area

                    //trapezio #5
                    s = sFondazione; h = Qt - Qfs - (sUsura + sBinder + sBase + sMisto + sFondazione); B = Bo + (2 * h * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (h + sFondazione) * beta_rad);  //B1 = larghezza interna maggiore
                    // From here h carries the cumulative height, and each layer adds its thickness
                    // to both widths of the next band.
                    Aree[4] = ((B + B1) * s) / 2;  //area

                    //trapezio #6
                    s = sMisto; B = Bo + (2 * (h + sFondazione) * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (h + sFondazione + sMisto) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[5] = ((B + B1) * s) / 2;  //area

                    //trapezio #7
                    s = sBase; B = Bo + (2 * (h + sFondazione + sMisto) * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (h + sFondazione + sMisto + sBase) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[6] = ((B + B1) * s) / 2;  //area

                    //trapezio #8
                    s = sBinder; B = Bo + (2 * (h + sFondazione + sMisto + sBase) * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (h + sFondazione + sMisto + sBase + sBinder) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[7] = ((B + B1) * s) / 2;  //area

                    //trapezio #9
                    s = sUsura; B = Bo + (2 * (h + sFondazione + sMisto + sBase + sBinder) * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (h + sFondazione + sMisto + sBase + sBinder + sUsura) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[8] = ((B + B1) * s) / 2;  //area              
                }
                else
                {
                    //trapezio #2
                    s = gethProg(); B = Bo;            //B = larghezza interna minore
                        B1 = B + (2 * s * beta_rad);   //B1 = larghezza interna maggiore
                    Aree[1] = ((B + B1) * s) / 2;  //area
                    Aree[1] -= getAProg();         //al netto della tubazione

                    //trapezio #4
                    h = Qt - Qfs - gethProg(); B = Bo + (2 * gethProg() * beta_rad);            //B = larghezza interna minore
                        B1 = Bo + (2 * (h + gethProg()) * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[3] = ((B + B1) * h) / 2;  //area
                }
            }
            else
            {
                // Qt at or below Qfs. The chain starts at width Bo in the usura layer and widens
                // through binder, base, misto, fondazione, cover, pipe zone and bed, then a last
                // band of depth Qp - Qt. Each time, t takes the previous band's wider edge.
                double Bsup = 0;
                if (bDivisa_terreno)
                {
                    //trapezio #9
                    t = sUsura; B = Bo;            //B = larghezza interna minore
                        // Here d is the wider edge of the usura band and becomes t for the binder
                        // band.
                        d = Bo + (2 * t * beta_rad);  //B1 = larghezza interna maggiore
                    Aree[8] = ((d + B) * t) / 2;

                    //trapezio #8
                    L = sBinder;
                    t = d;
                    d = t + (2 * L * beta_rad);
                    Aree[7] = ((d + t) * L) / 2;

                    //trapezio #7
                    L = sBase;
                    t = d;
                    d = t + (2 * L * beta_rad);
                    Aree[6] = ((d + t) * L) / 2;

                    //trapezio #6
                    L = sMisto;
                    t = d;
                    d = t + (2 * L * beta_rad);
                    Aree[5] = ((d + t) * L) / 2;

                    //trapezio #5
                    L = sFondazione;
                    t = d;
                    d = t + (2 * L * beta_rad);
                    Aree[4] = ((d + t) * L) / 2;

                    //trapezio #3
                    L = sRicoprimento;
                    t = d;
                    d = t + (2 * L * beta_rad);
                    Aree[2] = ((d + t) * L) / 2;

                    //trapezio #2
                    L = gethProg();
                    t = d;
                    // Bsup is the wider edge of the pipe zone, which the bed band then starts
                    // from.
                    Bsup = t + (2 * L * beta_rad);
                    Aree[1] = ((Bsup + t) * L) / 2;
                    Aree[1] -= getAProg();

                    //trapezio #1
                    L = sPosa;
                    t = Bsup;
                    d = t + (2 * (L * beta_rad));
                    Aree[0] = ((d + t) * L) / 2;

                    //trapezio #4
                    L = Qp - Qt;
                    t = d;
                    d = t + (2 * L * beta_rad);
                    Aree[3] = ((d + t) * L) / 2;
                }
                else
                {
                    L = gethProg();
                    t = Bo;
                    t += (2 * L * beta_rad);
                    Aree[1] = ((Bsup + t) * L) / 2;
                    Aree[1] -= getAProg();
                }
            }

            // The sign of L follows the branch: it is Qt - Qp when the ground is higher, otherwise
            // -hmax. So Ascavo comes out negative when Qt is below Qfs, and 0 when they are equal
            // because hmax stays 0 then.
            if (Qt > Qp)
                L = Qt - Qp;
            else
                L = (hmax) * -1;

            //AREA TOTALE
            t = Bo + (2 * (Math.Abs(L) * beta_rad));
            // Abs keeps the top width growing outward whatever the sign of L. Example: Qt - Qfs =
            // 2, Bo = 1, beta = 45 gives t = 5 and Ascavo = (1 + 5) * 2 / 2 = 6. This total
            // ignores Aree and does not subtract the pipe section.
            Ascavo = ((Bo + t) * L) / 2;
        }

        /// <summary>
        /// Kept as text. draw converts it with Convert.ToInt16 and uses it as a 1-based index into
        /// the linked object's coords, so it must parse as a number from 1 to the coordinate count.
        /// </summary>
        [Browsable(false)]
        public String LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }
        /// <summary>
        /// Each property reads and writes the base variable store under a key equal to its own
        /// name; changing a key string cuts the property off from values already stored under the
        /// old key.
        /// </summary>
        [SdM(uSdM.m, uSdM.m), Description("Quota del terreno"), Category("C) Geometria")]
        public double Qt
        {
            get { return getVarD("Qt"); }
            set { setVar("Qt", value); }
        }
        [SdM(uSdM.m, uSdM.m), Description("Quota di fondo scavo"), Category("C) Geometria")]
        public double Qfs
        {
            get { return getVarD("Qfs"); }
            set { setVar("Qfs", value); }
        }


        //DATI
        [SdM(uSdM.m, uSdM.ft), Description("Larghezza fondo scavo"), Category("C) Geometria")]
        public double Bo
        {
            get { return getVarD("Bo"); }
            set { setVar("Bo", value); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Description("Inclinazione delle pareti di scavo"), Category("C) Geometria")]
        public double beta
        {
            get { return getVarD("beta"); }
            set { setVar("beta", value); }
        }
        /// <summary>
        /// Name passed by getAProg to component.getTipologia to find the section subtracted from
        /// the pipe zone.
        /// </summary>
        [Description("Progetto"), Category("C) Geometria")]
        public String Progetto
        {
            get { return getVarS("Progetto"); }
            set { setVar("Progetto", value); }
        }
        [Description("Tipo di manutatto"), Category("C) Geometria")]
        public String Manufatto
        {
            get { return getVarS("Manufatto"); }
            set { setVar("Manufatto", value); }
        }
        /// <summary>
        /// calcolaAree and draw each declare a local variable B, which hides this property inside
        /// those methods.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Larghezza della tubazione"), Category("C) Geometria")]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }
        /// <summary>
        /// Returned by gethProg as the pipe-zone height in calcolaAree.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Altezza della tubazione"), Category("C) Geometria")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdM(uSdM.m, uSdM.ft), Description("Spessore strato di usura"), Category("C) Geometria")]
        public double sUsura
        {
            get { return getVarD("sUsura"); }
            set { setVar("sUsura", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore strato di binder"), Category("C) Geometria")]
        public double sBinder
        {
            get { return getVarD("sBinder"); }
            set { setVar("sBinder", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore strato di base"), Category("C) Geometria")]
        public double sBase
        {
            get { return getVarD("sBase"); }
            set { setVar("sBase", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore strato di misto cementato"), Category("C) Geometria")]
        public double sMisto
        {
            get { return getVarD("sMisto"); }
            set { setVar("sMisto", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore strato di fondazione"), Category("C) Geometria")]
        public double sFondazione
        {
            get { return getVarD("sFondazione"); }
            set { setVar("sFondazione", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore del ricoprimento tubazione"), Category("C) Geometria")]
        public double sRicoprimento
        {
            get { return getVarD("sRicoprimento"); }
            set { setVar("sRicoprimento", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore del letto di posa"), Category("C) Geometria")]
        public double sPosa
        {
            get { return getVarD("sPosa"); }
            set { setVar("sPosa", value); }
        }

        /// <summary>
        /// Written by calcolaAree from Qt, Qfs, Bo, beta and the layer stack; negative when Qt is
        /// below Qfs.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq), Description("Area di scavo"), Category("C) Geometria")]
        public double Ascavo
        {
            get { return getVarD("Ascavo"); }
            set { setVar("Ascavo", value); }
        }

        //---------------------------------------------------------------------------------------------
        public override void draw(csiDrawMode mode)
        {
            // Coordinates put the trench floor at y = 0 with its left edge at x = 0 and y growing
            // upward. The trench bottom is B wide, where B is taken from the excavation type
            // rather than from Bo.
            csiEMTIInterrato oEMTI;
            var oCadView = mode.cadView();
            component.getDrawObject(mode.view); //-disegna anche EMTi
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            var oldLayer = mode.view.changeLayer(objectName());

            if (mode.drawmode == 0)
            {
                double larghezza = 0, lunghezza = 0, diametro = 0;
                string forma = "(non assegnato)";
                csiTipologia tipol_scavo = component.getTipologia("scavo.tipo", true);
                csiTipologia tipol_scavo_emti = null;
                // The cast throws InvalidCastException if the object found through Link is of
                // another type.
                oEMTI = (csiEMTIInterrato)csiObjectLink.getCsiObject(component, Link);
                oEMTI.coords = oEMTI.loadCoords(mode.drawmode);

                // LinkPos is 1-based: a value of 1 picks coords[0].
                int intPos = System.Convert.ToInt16(LinkPos);
                point3D p = oEMTI.coords[intPos - 1];

                //codice provvisorio per adattare il disegno dei manufatti alle altezze 
                //dei tubi 
                csiForma2D f2D = oEMTI.getTipologia().Forma2D;
                larghezza = f2D.Larghezza;
                lunghezza = f2D.Lunghezza;
                diametro = f2D.Diametro;
                forma = f2D.Tipo;

                tipol_scavo_emti = oEMTI.getTipologia();
                // The point's z is scaled by 100. Through y1, this value sets the height of the
                // backfill band drawn below.
                double Qm = p.z * 100;// quota asse della condotta

                if (Object.Equals(tipol_scavo_emti, null))
                    return;
                csiTipo oTipo = component.getTipo("Sezioni scavo", oEMTI.TipologiaScavo);
                if (oTipo == null)
                    return;
                // These casts unbox, so each parameter must be stored as a boxed double; an int or
                // a string there throws InvalidCastException.
                double B = (double)oTipo.getParameter("Bo");
                double beta = (double)oTipo.getParameter("beta");
                double sp_usura = (double)oTipo.getParameter("sp_usura");
                double sp_binder = (double)oTipo.getParameter("sp_binder");
                double sp_base = (double)oTipo.getParameter("sp_base");
                double sp_misto = (double)oTipo.getParameter("sp_misto");
                double sp_fondazione = (double)oTipo.getParameter("sp_fondazione");
                double sp_ricopimento = (double)oTipo.getParameter("sp_ricoprimento");
                double sp_posa = (double)oTipo.getParameter("sp_posa");
                
                //spessore del manto in asfalto
                double sp_manto = (double)sp_ricopimento + sp_fondazione + sp_misto + sp_base + sp_binder + sp_usura;

                //diametro o larghezza manufatto
                double diametro_standard = diametro;
                // Rectangular and box shapes use their width as the drawn pipe height; every other
                // shape uses the diameter.
                if (forma.Equals("Rettangolare") || forma.Equals("Scatolare"))
                    diametro_standard = larghezza;
                
                //codice non provvisorio
                double y1 = Qm - sp_manto; //quota fondo manufatto
                // y2 reduces to sp_posa + diametro_standard + Qm, because the sp_manto added here
                // cancels the one subtracted in y1.
                double y2 = sp_posa + diametro_standard + y1 + sp_manto; //profondità totale di scavo
                // x is how far one wall leans outward over the full depth y2, so the walls end at
                // -x and B + x.
                double x = y2 * Math.Tan((beta * Math.PI) / 180); //larghezza di scavo in basso
                double qq = 0, yt = 0;
                //-----------------------------------

                //profilo esterno scavo
                double Bi = B + 2 * x;

                if (tipol_scavo.Forma2D.Equals("(non assegnato)"))
                {
                    // The ground line runs from -Bi to B + Bi, past both wall ends at -x and B +
                    // x.
                    oCadView.addLine(-Bi, y2, B + Bi, y2);
                    oCadView.addLine(0, 0, B, 0);
                    oCadView.addLine(0, 0, -x, y2);
                    oCadView.addLine(B, 0, B + x, y2);
                    oCadView.setTooltip(tipol_scavo_emti.Nome + " " + tipol_scavo_emti.Descrizione);

                    //profilo condotta
                    //#irreale#
                    if (forma.Equals("Circolare") || forma.Equals("Ovoidale"))
                        oCadView.addCircle((B / 2), sp_posa + diametro_standard / 2, diametro_standard / 2.0);
                    else if (forma.Equals("Rettangolare") || forma.Equals("Scatolare"))
                    {
                        // A rectangle lunghezza wide, centred on B / 2, resting on the bed at
                        // sp_posa and diametro_standard tall.
                        oCadView.polyline3DStart(csiColor.green, "VUOTO", 4);
                        oCadView.polyline3DAdd(B / 2 - (lunghezza / 2), sp_posa, 0);
                        oCadView.polyline3DAdd(B / 2 + (lunghezza / 2), sp_posa, 0);
                        oCadView.polyline3DAdd(B / 2 + (lunghezza / 2), sp_posa + diametro_standard, 0);
                        oCadView.polyline3DAdd(B / 2 - (lunghezza / 2), sp_posa + diametro_standard, 0);
                        oCadView.polylineEnd(true);
                    }

                    //posa tubo
                    yt = sp_posa;
                    // Each layer line spans between the two walls at its height yt; qq = yt times
                    // the tangent of beta is how far each wall has moved outward there.
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //tubazione
                    yt += diametro_standard;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //ricoprimento
                    yt += sp_ricopimento;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //terreno
                    yt += y1;
                    // Adding y1 for the backfill makes the running total reach sp_posa +
                    // diametro_standard + y1 + sp_manto = y2 after usura, so the last layer line
                    // lies on the ground line. Example: 0.1 + 0.5 + 0.1 + 1.0 + 0.55 pavement =
                    // 2.25.
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //fondazione
                    yt += sp_fondazione;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //misto
                    yt += sp_misto;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //base
                    yt += sp_base;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //binder
                    yt += sp_binder;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);
                    //asfalto -> usura
                    yt += sp_usura;
                    qq = yt * Math.Tan((beta * Math.PI) / 180);
                    oCadView.addLine(-qq, yt, B + qq, yt);

                    oCadView.setMisure(1, 0);
                    oCadView.setTextHeight(5.0);
                    // Listed in the same order as the layer lines above, so the vertical dimension
                    // chain matches them band for band. It sits at x = -20 - x, to the left of the
                    // upper wall end.
                    double[] quote = { sp_posa, diametro_standard, sp_ricopimento, y1, sp_fondazione, sp_misto, sp_base, sp_binder, sp_usura };
                    oCadView.misureV(0, 0, -20 - x, quote);//quote verticali

                    double[] @base = { B };
                    // One horizontal dimension for the trench floor width B, placed at y = -20
                    // below the floor.
                    oCadView.misureH(0, 0, -20, @base);//larghezza base scavo
                }
            }

            // Puts back the layer that was active before draw switched to its own.
            mode.view.changeLayer(oldLayer);
        }
    }
}
